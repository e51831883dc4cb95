/*
 * Drives the legacy Animation on the same object: idle loops, select and cut play once, and Reset
 * stops playback and rewinds all states.
 */
using UnityEngine;

/// <summary>
/// 木のアニメーションを再生する
/// </summary>
public class AnimationControlPlant : MonoBehaviour
{
	const string animationIdle = "idle";
	const string animationSelect = "select";
	const string animationCut = "cut";
	private Animation anim;

	void Awake()
	{
		// Cached in Awake, so every method needs an Animation component on this object.
		anim = GetComponent<Animation>();
	}

	public void Idle()
	{
		anim.Play(animationIdle);
		anim[animationIdle].wrapMode = WrapMode.Loop;
	}

	public void Select()
	{
		anim.Play(animationSelect);
		anim[animationSelect].wrapMode = WrapMode.Once;
	}

	/// <summary>
	/// 伐採
	/// </summary>
	public void Cut()
	{
		anim.Play(animationCut);
		anim[animationCut].wrapMode = WrapMode.Once;
	}

	/// <summary>
	/// アニメーションを止めて最初の状態に戻す
	/// </summary>
	public void Reset()
	{
		anim.Stop();
		anim.Rewind();
	}
}
