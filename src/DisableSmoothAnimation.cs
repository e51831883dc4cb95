/*
 * Each frame, after animation, snaps the scale of every direct child of this object to either zero
 * or one, hiding a child whose animated x scale is below 0.5 and showing it at full size
 * otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// パタパタのスケール０を０にして描画しないように修正
/// </summary>
public class DisableSmoothAnimation : MonoBehaviour
{
    private GameObject _pataLayer;
    private MeshFilter[] meshes;
    private List<GameObject> meshObjects;

    // Use this for initialization
    void Start()
    {
        // The field is private and unset, so this object becomes the layer.
        if (_pataLayer == null) _pataLayer = this.gameObject;
        meshObjects = new List<GameObject>();

        // Only the direct children present at Start are captured; children added later are not
        // handled.
        for (int i = 0; i < _pataLayer.transform.childCount; i++)
        {
            meshObjects.Add(_pataLayer.transform.GetChild(i).gameObject);
        }
    }

    // Update is called once per frame
    void LateUpdate()
    {
        foreach (GameObject mesh in meshObjects)
        {
            // The x scale alone decides all three axes: an x of 0.3 becomes zero, an x of 0.7
            // becomes one.
            if (mesh.transform.localScale.x < 0.5f) {
                mesh.transform.localScale = Vector3.zero;
            } else {
                mesh.transform.localScale = Vector3.one;
            }
        }
    }
}
