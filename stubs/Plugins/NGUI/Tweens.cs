// Stand-in for NGUI (tweens): UITweener and TweenAlpha/Position/Scale/Color play from `from` to `to` on the frame driver and apply the value to the object.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style;
	public AnimationCurve animationCurve;
	public bool ignoreTimeScale = true;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor;
	float mDuration;
	float mAmountPerDelta = 1000f;

	// Factor change per second, signed by the direction of play.
	float amountPerDelta
	{
		get
		{
			if (mDuration != duration)
			{
				mDuration = duration;
				mAmountPerDelta = (duration > 0f ? 1f / duration : 1000f) * Mathf.Sign(mAmountPerDelta);
			}
			return mAmountPerDelta;
		}
	}

	public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01(value); } }

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		mFactor += amountPerDelta * delta;
		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mAmountPerDelta = -mAmountPerDelta;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor - Mathf.Floor(-mFactor);
				mAmountPerDelta = -mAmountPerDelta;
			}
		}
		if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else Sample(mFactor, false);
	}

	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		// Only animationCurve shapes the factor in this stub, and there is no easing method.
		// NGUI's Sample first eases the clamped factor by the tween's method.
		OnUpdate(animationCurve != null ? animationCurve.Evaluate(val) : val, isFinished);
	}

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	public void Play(bool forward)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!forward) mAmountPerDelta = -mAmountPerDelta;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		mFactor = amountPerDelta < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	// Gets or adds the tween on the object and plays it once forward from the start.
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mFactor = 0f;
		comp.duration = duration;
		comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
		comp.style = Style.Once;
		comp.enabled = true;
		return comp;
	}

	// The widget that colour and alpha go to: the object's own, else the first one below it.
	protected UIWidget Widget()
	{
		UIWidget w = GetComponent<UIWidget>();
		return w != null ? w : GetComponentInChildren<UIWidget>();
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	// A widget's own alpha; on a panel without a widget (NGUI multiplies it into all the panel's widgets) the panel's.
	public float value
	{
		get
		{
			UIPanel p = Panel();
			if (p != null) return p.alpha;
			UIWidget w = Widget();
			return w != null ? w.alpha : 1f;
		}
		set
		{
			UIPanel p = Panel();
			UIWidget w = Widget();
			if (p != null) p.alpha = value;
			else if (w != null) w.alpha = value;
		}
	}

	UIPanel Panel() { return GetComponent<UIWidget>() == null ? GetComponent<UIPanel>() : null; }

	protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		if (duration <= 0f)
		{
			comp.value = alpha;
			comp.enabled = false;
		}
		return comp;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished) { transform.localPosition = from * (1f - factor) + to * factor; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor, bool isFinished) { transform.localScale = from * (1f - factor) + to * factor; }
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIWidget w = Widget();
		if (w != null) w.color = new Color(Mathf.Lerp(from.r, to.r, factor), Mathf.Lerp(from.g, to.g, factor), Mathf.Lerp(from.b, to.b, factor), Mathf.Lerp(from.a, to.a, factor));
	}
}
