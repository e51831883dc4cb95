/*
 * Wraps the legacy Animation component found on a given GameObject and plays a fixed set of named
 * clips on it. Idle, Stand and Walk always loop, and Select plays once. Joy, Ask and Some take a
 * repeat count, where 0 means loop forever and any other value plays the clip once and queues
 * further copies, with Ask and Some then queuing the stand clip. Some remembers the last clip name
 * it was given, so later calls may omit it. Every method uses the component looked up in the
 * constructor, so the object passed in must carry an Animation component.
 */
using UnityEngine;

/// <summary>
/// アニメーションを再生フラグ管理する
/// </summary>
public class AnimationControlNpc
{
    const string animationIdle = "idle";
    const string animationStand = "stand";
    const string animationWalk = "walk";
    const string animationJoy = "joy";
    const string animationAsk = "ask";
    const string animationSelect = "select";
    /// <summary>
    /// Last custom clip name given to Some; stays empty until Some receives a non-empty name.
    /// </summary>
    private string animationSome = string.Empty;
    private Animation animation;
    public System.Action<bool> callbackFlipDidChange = null;

    public AnimationControlNpc(GameObject obj)
    {
        GameObject objectNpc = obj;
        animation = objectNpc.transform.GetComponent<Animation>();
    }
  
    public Animation Animation
    {
        get { return animation; }
    }

    public bool isPlaying()
    {
        return animation.isPlaying;
    }

    public bool isPlaying(string name)
    {
        return animation.IsPlaying(name);
    }

    public void Idle()
    {
        animation.Play(animationIdle);
        animation[animationIdle].wrapMode = WrapMode.Loop;
    }

    public void Stand()
    {
        animation.Play(animationStand);
        animation[animationStand].wrapMode = WrapMode.Loop;
    }

    public void Walk()
    {
        animation.Play(animationWalk);
        animation[animationWalk].wrapMode = WrapMode.Loop;
    }

    public void Joy(int count = 0, System.Action<string> _start = null)
    {
        animation.Play(animationJoy);
        // Counted mode traced: count 3 plays once and queues two more, so the clip runs three
        // times; count 1 plays once and queues nothing.
        if (count == 0)
        {
            animation[animationJoy].wrapMode = WrapMode.Loop;
            return;
        }
        else
        {
            animation[animationJoy].wrapMode = WrapMode.Once;
            if (count >= 2) { for (int i = 0; i < count - 1; i++) { animation.PlayQueued(animationJoy); } }

            // The callback fires with the clip name right after queuing, not when playback ends,
            // and only in counted mode.
            if (_start != null) _start.Invoke(animationJoy);
        }
    }

    public void Ask(int count = 0)
    {
        animation.Play(animationAsk);
        if (count == 0)
        {
            animation[animationAsk].wrapMode = WrapMode.Loop;
            return;
        }
        else
        {
            animation[animationAsk].wrapMode = WrapMode.Once;
            if (count >= 2) { for (int i = 0; i < count - 1; i++) { animation.PlayQueued(animationAsk); } }
            // After the last repetition the character moves into the stand clip, which keeps
            // whatever wrap mode Stand last gave it.
            animation.PlayQueued(animationStand);
        }
    }

    public void Some(int count = 0, string action_name = "")
    {
        // With no new name and none remembered there is no clip to play, so the call does nothing.
        if(action_name == string.Empty && animationSome == string.Empty) return;
        if(action_name != string.Empty) animationSome = action_name;
        animation.Play(animationSome);
        if (count == 0)
        {
            animation[animationSome].wrapMode = WrapMode.Loop;
            return;
        }
        else
        {
            animation[animationSome].wrapMode = WrapMode.Once;
            if (count >= 2) { for (int i = 0; i < count - 1; i++) { animation.PlayQueued(animationSome); } }
            animation.PlayQueued(animationStand);
        }
    }

    public void Select()
    {
        animation.Play(animationSelect);
        animation[animationSelect].wrapMode = WrapMode.Once;
    }
}
