/*
 * Confirmation window for leaving a mini game. Escape or cancel just close it with a scale and
 * fade animation. OK sets abortFlg, so that when the fade finishes the parent's
 * MysteryQuestManager is told of the failure before the window destroys itself.
 */
using UnityEngine;

public class MiniGameAbortWindowManager : MonoBehaviour
{
	public UITweener windowTweener;
	public TweenAlpha bgCommonTween;
	
	/// <summary>
	/// Read only in OnFadeOutComplete, after the fade.
	/// </summary>
	private bool abortFlg = false;	//無事に抜けることが決まったかどうか

	// Use this for initialization
	void Awake()
	{
		abortFlg = false;
	}
	
	//画面更新
	public void Update()
	{
		if( Input.GetKeyUp( KeyCode.Escape ) )
		{
			CloseWindow();
			return;
		}
	}
	
	//閉じるボタンの処理
	public virtual void CloseWindow()
	{
		SoundManager.Instance.PlaySe( SoundManager.SeName.WindowClose, 1.0f, 1.0f);
		
		Invoke( "CloseWindowAnimation", 0.3f );
	}
	
	//閉じる演出部分
	public void CloseWindowAnimation()
	{
		if( gameObject.name != "OrbWindow" )
		{
			// Every window other than one named "OrbWindow" clears the shared UIWindow reference.
			CommonFunc.UIWindow = null;
		}
		
		EventDelegate.Set( bgCommonTween.onFinished, OnFadeOutComplete );
		//閉じる演出生成.

		iTween.ScaleTo( windowTweener.gameObject, iTween.Hash( "x", 0.00f, "y", 0.00f, "easeType", "easeInQuad", "time", 0.3f ) );
		
		//動き.
		bgCommonTween.PlayReverse();
	}

	public virtual void OnFadeOutComplete()
	{
		if( abortFlg )
		{
			// Requires the parent object to carry a MysteryQuestManager.
			transform.parent.GetComponent<MysteryQuestManager>().FaildBtnClick();
		}
		Destroy( gameObject );	//自分を破棄する.
	}


	/// <summary>
	/// 抜けることを決定
	/// </summary>
	public void AbortOkClick()
	{
		// 操作してる指が２つ以上時処理を飛ばす
		if( Input.touchCount > 1 ) return;

		SoundManager.Instance.PlaySe( SoundManager.SeName.Ok, 1.0f, 1.0f);

		abortFlg = true;
		// Together with CloseWindow, this schedules CloseWindowAnimation twice, both 0.3 s later.
		Invoke( "CloseWindowAnimation", 0.3f );
		CloseWindow();
	}
	
	
	/// <summary>
	/// 抜けることをキャンセル
	/// </summary>
	public void AbortCancelClick()
	{
		if( Input.touchCount > 1 ) return;

		SoundManager.Instance.PlaySe( SoundManager.SeName.Ok, 1.0f, 1.0f);

		Invoke( "CloseWindowAnimation", 0.3f );
	}

}
