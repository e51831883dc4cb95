/*
 * Squashes and stretches the object each LateUpdate from an elapsed-time counter: one pulse over
 * stretchTime, then it either stops (AnimationOnce) or waits interval more seconds and restarts;
 * Reset starts the pulse again.
 */
using UnityEngine;

/// <summary>
/// 吹き出しのマークなどの板を縦に伸ばして戻すアニメーション
/// 一定の間隔で繰り返す（AnimationOnceなら一度だけ）
/// </summary>
public class SimplePlaneTweenStretch : MonoBehaviour
{
	// 伸びて戻るまでの秒数
	public float stretchTime = 0.4f;
	// 伸びる割合
	public float stretchRate = 0.2f;
	// 一度だけ伸び縮みする
	public bool AnimationOnce = true;

	// 次に伸びるまでの秒数
	int interval;
	float time;
	bool isEnd;

	public void SetAnimationInterval(int interval)
	{
		this.interval = interval;
	}

	/// <summary>
	/// 最初から伸び縮みし直す
	/// </summary>
	public void Reset()
	{
		time = 0f;
		isEnd = false;
	}

	void LateUpdate()
	{
		if (isEnd)
		{
			return;
		}
		time += Time.deltaTime;
		// Half a sine wave: with stretchRate 0.2 and stretchTime 0.4, at 0.2 s stretch is 1.2 and
		// scale is (0.83, 1.2, 1), x taking the inverse so the area stays the same.
		float stretch = 1f + stretchRate * Mathf.Sin(Mathf.Min(time / stretchTime, 1f) * Mathf.PI);
		transform.localScale = new Vector3(1f / stretch, stretch, 1f);
		if (time < stretchTime)
		{
			return;
		}
		if (AnimationOnce)
		{
			isEnd = true;
		}
		else if (time >= stretchTime + interval)
		{
			time = 0f;
		}
	}
}
