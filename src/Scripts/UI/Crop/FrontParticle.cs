/*
 * Lets callers set the render queue, and so the draw order, of this object's own material.
 */
using UnityEngine;

/// <summary>
/// 手前に出すパーティクル（描画順を指定できる）
/// </summary>
public class FrontParticle : MonoBehaviour
{
	public void ChangeRenderQueue(int renderQueue)
	{
		GetComponent<Renderer>().material.renderQueue = renderQueue;
	}
}
