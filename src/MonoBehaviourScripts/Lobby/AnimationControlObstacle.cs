/*
 * Plays an obstacle's clips on its Animation component: idle loops and cut plays once.
 */
using UnityEngine;

/// <summary>
/// 障害物（岩、草など）のアニメーションを再生する
/// </summary>
public class AnimationControlObstacle : MonoBehaviour
{
	const string animationIdle = "idle";
	const string animationCut = "cut";
	private Animation anim;

	void Awake()
	{
		anim = GetComponent<Animation>();
	}

	public void Idle()
	{
		anim.Play(animationIdle);
		anim[animationIdle].wrapMode = WrapMode.Loop;
	}

	/// <summary>
	/// 取り除く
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
		// Stops every clip and rewinds them to their first frame.
		anim.Rewind();
	}
}
