/*
 * Fades out every child mesh and then destroys the effect. Awake collects the renderers and draws
 * them late with render queue 5100, and Update starts fading after 0.2 seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectMoveEnd : MonoBehaviour {
	
	
	private const string animationMoveEnd = "Take 001";
    
    MeshRenderer[] _meshRenderers;
    float nowTime;

    float _fadeOutTime = 0.2f;
    
    void Awake() {
        
        List<MeshRenderer> _rendererList = new List<MeshRenderer>();
        MeshRenderer[] renderers = transform.GetComponentsInChildren<MeshRenderer>();
        foreach(MeshRenderer _mesh in renderers) {
            _rendererList.Add(_mesh);
            _mesh.GetComponent<Renderer>().material.renderQueue = 5100;
        }
        _meshRenderers = _rendererList.ToArray();
    }

    void Start() {
        
    }
    
    void Update() {
        nowTime += Time.deltaTime;
        if (nowTime > _fadeOutTime) {
            // Alpha rises at 2 per second after the delay, so it reaches 1 and the object is
            // destroyed at 0.7 seconds. With no child renderers, the loop never runs and nothing
            // is destroyed.
            float alpha = (nowTime - _fadeOutTime) * 2;

            foreach (MeshRenderer _mesh in _meshRenderers) {
                _mesh.material.color = new Vector4(1.0f, 1.0f, 1.0f, 1.0f - alpha);
                alpha = Mathf.Clamp(alpha, 0, 1);

                if (alpha>=1) { 
                    Destroy(gameObject);
                    break;
                }
            }
        }

    }
}
