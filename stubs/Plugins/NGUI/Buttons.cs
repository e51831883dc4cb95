// Stand-in for NGUI (buttons and input): UIButton, UIButtonMessage, UIEventTrigger answer the OnClick that NGUIHost.Click sends; UIInput, UIProgressBar/UISlider, TypewriterEffect hold and pass on values.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		if (!enabled) return;
		UIButton before = current;
		current = this;
		EventDelegate.Execute(onClick);
		current = before;
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick() { Send(); }

	// Sends functionName, with this object as argument, to the target or else to this object.
	void Send()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		GameObject to = target != null ? target : gameObject;
		to.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIButtonScale : MonoBehaviour
{
}

public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick() { EventDelegate.Execute(onClick); }
}

public class UIInput : MonoBehaviour
{
	public static UIInput current;

	public UILabel label;
	public Color activeTextColor = Color.white;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] string mValue = "";

	// Setting a new text shows it on the label and runs onChange with UIInput.current set, as typing does; a text set while an
	// onChange runs (UIInput.current not null) runs no onChange of its own, as in NGUI.
	public string value
	{
		get { return mValue; }
		set
		{
			if (mValue == value) return;
			mValue = value;
			UpdateLabel();
			if (current != null) return;
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}

	public void UpdateLabel()
	{
		if (label == null) return;
		label.text = mValue;
		label.color = activeTextColor;
	}
}

public class UIProgressBar : MonoBehaviour
{
	[SerializeField] float mValue = 1f;

	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UISlider : UIProgressBar
{
}

// Shows the label's whole text at once: the effect finishes on its next frame (or at Finish) and runs onFinished.
public class TypewriterEffect : MonoBehaviour
{
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	bool mActive = true;

	public void ResetToBeginning() { mActive = true; }

	void Update() { Finish(); }

	public void Finish()
	{
		if (!mActive) return;
		mActive = false;
		EventDelegate.Execute(onFinished);
	}
}
