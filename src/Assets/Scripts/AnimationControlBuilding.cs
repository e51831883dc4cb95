/*
 * Wraps the object's Animation component: Awake caches it, GetClipList reports the names of its
 * clip states, and Play, Idle and Making start clips by name, the last two looping.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 建物（工房）のアニメーションを再生する
/// </summary>
public class AnimationControlBuilding : MonoBehaviour
{
    const string animationIdle = "idle";
    const string animationMaking = "making";
    private Animation anim;

    void Awake()
    {
        anim = GetComponent<Animation>();
    }

    /// <summary>
    /// 持っているアニメーションの名前
    /// </summary>
    public string[] GetClipList()
    {
        List<string> list = new List<string>();
        foreach (AnimationState state in anim)
        {
            list.Add(state.name);
        }
        return list.ToArray();
    }

    public void Play(string name)
    {
        anim.Play(name);
    }

    public void Idle()
    {
        anim.Play(animationIdle);
        // The wrap mode is set on the state after Play, so the idle clip keeps repeating until
        // another clip is played.
        anim[animationIdle].wrapMode = WrapMode.Loop;
    }

    /// <summary>
    /// 製作中
    /// </summary>
    public void Making()
    {
        anim.Play(animationMaking);
        anim[animationMaking].wrapMode = WrapMode.Loop;
    }
}
