/*
 * Sets the renderer's main texture from the number in an id, so "fish3" selects fishTexture
 * element 2.
 */
using UnityEngine;

public class EffectFishing : MonoBehaviour {

    public Texture[] fishTexture;
    
    public void SetData(string fishId) {
        int textureNum = int.Parse(fishId.Replace("fish", string.Empty)) - 1;
        gameObject.GetComponent<Renderer>().material.mainTexture = fishTexture[textureNum];
    }	
}
