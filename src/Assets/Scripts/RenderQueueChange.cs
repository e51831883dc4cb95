/*
 * RestRenderQ sets renderQueue on the material of every active Renderer on this object and its
 * children; reading material gives each renderer its own material instance.
 */
using UnityEngine;

/// <summary>
/// 子のレンダラーの描画順を決まった値に戻す（NGUIのパネルに描画順を変えられたときに使う）
/// </summary>
public class RenderQueueChange : MonoBehaviour
{
    // 描画順
    public int renderQueue = 3000;

    public void RestRenderQ()
    {
        foreach (Renderer r in GetComponentsInChildren<Renderer>())
        {
            r.material.renderQueue = renderQueue;
        }
    }
}
