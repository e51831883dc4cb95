using System;
using UnityEngine;

/// <summary>
/// Shows one message; closing plays the close sound, shrinks the window to zero over 0.3 seconds
/// while reversing the background tween, and that tween's end runs the optional _onClosed callback
/// before the base fade-out handling.
/// </summary>
public class SimpleMessageWindow : WindowBase {
	[SerializeField]
	private UILabel _messageLabel;

	public Action _onClosed;

	public void SetData ( string message ) {
		_messageLabel.text = message;
	}
	
	public override void CloseWindow()
	{
		SoundManager.Instance.PlaySe(SoundManager.SeName.WindowClose,1,1);
		EventDelegate.Set(bgCommonTween.onFinished,OnFadeOutComplete);
		iTween.ScaleTo(windowTweener.gameObject, iTween.Hash(
			"x", 0.0f,
			"y", 0.0f,
			"easeType", "easeInQuad",
			"time", 0.3f));
		bgCommonTween.PlayReverse();
	}

	public override void OnFadeOutComplete(){
		if( _onClosed != null ) {
			_onClosed();
		}
		base.OnFadeOutComplete();
	}

	protected override void DoUpdate () {
	}
}
