/*
 * Hides this object's SpriteRenderer when EndAnimation is called, leaving the GameObject active.
 */
using UnityEngine;

public class AreaOpenEffect : MonoBehaviour {
    private SpriteRenderer _render;

    public void EndAnimation()
    {
        _render = GetComponent<SpriteRenderer>();
        _render.enabled = false;
    }
}
