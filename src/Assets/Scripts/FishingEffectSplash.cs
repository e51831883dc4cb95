/*
 * Splash that starts opaque and waits about 0.18 seconds once active. It then lowers its material
 * alpha by 0.2 each frame, from 1 to about 0.
 */
using UnityEngine;
using System.Collections;

public class FishingEffectSplash : MonoBehaviour {

    MeshRenderer _mesh;

    void Awake() {
        _mesh = GetComponent<MeshRenderer>();
        _mesh.materials[0].color = new Color(1, 1, 1, 1);
    }

    void OnEnable() {
    }

    IEnumerator Start() {
        while (!gameObject.activeSelf) yield return null;
        yield return new WaitForSeconds(0.18333334f);

        float count = 1.0f;
        while (count >= 0) {
            _mesh.materials[0].color = new Color(1, 1, 1, count);
            count -= 0.2f;
            yield return new WaitForEndOfFrame();
        }
    }
}
