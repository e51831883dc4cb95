/*
 * Drives the tutorial popup window. On waking it forces its own scale and starts a coroutine that
 * hides the OK button, finds the picture set for the current tutorial number, waits for that
 * picture's current animation to play out, then shows the OK button and refreshes the text label.
 * Exec does nothing, and Update re-forces the scale every frame.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CommandTutorialController : EventCommand
{
    public static readonly string Id = typeof(CommandTutorialController).Name.Replace(Tag, string.Empty);

    #region 初期化

    public void Awake()
    {
        transform.localScale = new Vector3(100, 100, 0);
		
		//チュートリアルポップ開始
		StartCoroutine(CheckPopUp());
    }

    /// <summary>
    /// Exec this instance.
	/// 初期化
    /// </summary>
    public override void Exec()
    {
    }
    #endregion
	
	public override void Update()
	{
		base.Update();
		
		transform.localScale = new Vector3(100, 100, 0);
	}
	
	/// <summary>
	/// チュートリアル用のウィンドウを操作
	/// </summary>
	public IEnumerator CheckPopUp()
	{
		GameObject window = CommonFunc.GetUIRoot().transform.Find("TutorialWindow/Window").gameObject;

		//OKボタンを消す
		window.transform.Find("Button/BtnOk").gameObject.SetActive(false);
		// The OK button is hidden both by deactivating it and by disabling its sprite; both are
		// restored after the wait.
		window.transform.Find("Button/BtnOk").GetComponent<UISprite>().enabled = false;
		
		//チュートリアルで画像を表示
		GameObject sprite = window.transform.Find("Contents/" + CommonFunc.TutorialNo + "/Sprite").gameObject;
		
        sprite.transform.localScale = new Vector3(100, 100, 100);
		
		// ローカルから指定の名前の入った画像を取得して画面に表示
		GameObject objs = null;

		// Picks the animated child for the tutorial number; 3015100011 uses tut02_set, and several
		// numbers share base2.
		switch(CommonFunc.TutorialNo)
		{
		case "3015100000":
			objs = sprite.transform.Find("tut01_set").gameObject;
			break;			
		case "3015100011":
			objs = sprite.transform.Find("tut02_set").gameObject;
			break;
		case "3015100003":
			objs = sprite.transform.Find("tut03_set").gameObject;
			break;
		case "3015100010":
			objs = sprite.transform.Find("base2").gameObject;
			break;
		case "3015100030":
			objs = sprite.transform.Find("base2").gameObject;
			break;
		case "3015100020":
			objs = sprite.transform.Find("tut16_set").gameObject;
			break;
		case "3015101301":
			objs = sprite.transform.Find("ita").gameObject;
			break;
		case "3015100180":
			objs = sprite.transform.Find("base2").gameObject;
			break;
		default:
			objs = null;
			break;
		}
		
		Animator animator = objs.GetComponent<Animator>();
		// The wait length is read once from the current state of layer 0 at this moment; later
		// state changes do not extend it.
		AnimatorStateInfo animStateInfo = animator.GetCurrentAnimatorStateInfo(0);
		
		// アニメーション完了までWait
		yield return new WaitForSeconds(animStateInfo.length);
		
		//OKボタンをつける
		window.transform.Find("Button/BtnOk").gameObject.SetActive(true);
		window.transform.Find("Button/BtnOk").GetComponent<UISprite>().enabled = true;
		
		//文字を表示
		UILabel label = window.transform.Find("Contents/" + CommonFunc.TutorialNo + "/Panel/Label").GetComponent<UILabel>();
		label.CheckLayer();
	}	
}
