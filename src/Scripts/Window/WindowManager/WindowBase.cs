/*
 * Base class for windows, providing shared back-key handling and a shared close sequence. Update
 * checks each frame for a release of Escape, which is the Android back button; on other frames it
 * calls the subclass's DoUpdate. CloseWindow plays a close sound and, after 0.3 s, runs
 * CloseWindowAnimation. That method clears CommonFunc.UIWindow, shrinks the windowTweener object
 * and reverses bgCommonTween, whose finish calls OnFadeOutComplete to destroy the window.
 * Subclasses override CloseWindow or OnFadeOutComplete to add steps around this order.
 */
using UnityEngine;
using QL;

/// <summary>
/// ウインドウの基底クラス
/// </summary>
public abstract class WindowBase : MonoBehaviour {

    public UITweener windowTweener;
    public TweenAlpha bgCommonTween;
    
    /// <summary>
    /// ウインドウごとの更新
    /// </summary>
    protected abstract void DoUpdate();

    /// <summary>
    /// escbtnを有効にするか 
    /// </summary>
    protected bool enableEscBtnFlg = true;

    public void Update(){
        // esckey(android Back)を使う時だけ
        if (enableEscBtnFlg == true) {
            //本体キー「戻る」　新　旧通信切れずの後方確認のため追加した
            if(Input.GetKeyUp(KeyCode.Escape)) {
                Debug.Log("back Click");
                //チュートリアル中に「戻る」ボタンが押され 確認ポップアップが出る場合
                if(CommonFunc.TutorialNo != null) {
                    Transform uiObj = CommonFunc.GetUIRoot().transform;
                    //確認ポップアップが出ていたらはい　いいえボタンをSEND_MESSAGEに届くように招待も「InputBackExitOkClick」
                    //　　　　　　　　　　　　　　　ExitConfirmWindow
                    if(uiObj.FindChild("ExitConfirmWindow") != null) {
                        if(gameObject.name == "ExitConfirmWindow") {
                            CloseWindow();
                        }
                        //客層側でesckey処理を行なっていると思うが・・・
                        //その他の場合はreturnでbreakしてる
                        //プレイ人口の少ない、その他の画面は目をつぶります。
                        return;
                    }
                    CommonFunc.CreateWindow("Prefabs/Common/Window/ExitConfirmWindow", "ExitConfirmWindow");
                    return;
                }
                //KiyakuWindowの特別処理
                if(gameObject.name == "KiyakuWindow") {
                    //WebViweが開いていれば何もしない
                    if(transform.parent.FindChild("WebViewWindow") == null) {
                        if(transform.FindChild("Window/Kiyaku").gameObject.activeSelf) {
                            GameMain.ResetAndGotoGameStart(gameObject);
                        }else if(transform.FindChild("Window/Waiting").gameObject.activeSelf) {
                            
                        }else{
                            gameObject.GetComponent<KiyakuWindowManager>().onClickBack();
                        }
                    }
                    return;
                }
                //レベルアップウィンドウ
                if(gameObject.name == "LvUpWindow") {
                    Debug.Log("LvUpWindow OkClick SendMessage");
                    gameObject.SendMessage("OkClick", SendMessageOptions.DontRequireReceiver);
                    return;
                }
                //一番上に表示されているウインドウが選択された場合のみ戻るキー操作を受け付ける
                Transform uirootObj = CommonFunc.GetUIRoot().transform;
                // Only the window whose name matches the UI root's last child closes, so lower
                // windows ignore the key.
                if(gameObject.name == uirootObj.GetChild(uirootObj.childCount-1).name) {
                    CloseWindow();
                }
            }else{
				DoUpdate();
			}
        }else{
			DoUpdate();
		}
    }

		/// <summary>
		/// Closes the window no se.
		/// </summary>
		public virtual void CloseWindowNoSe()
		{
			// Runs the same delayed close animation as CloseWindow, but plays no sound.
			Invoke("CloseWindowAnimation", 0.3f);
		}

    /// <summary>
    /// ウインドウを閉じる
    /// </summary>
    public virtual void CloseWindow()
    {
        //SE再生
        if(gameObject.name == "WishWindow") {
            SoundManager.Instance.PlaySe(SoundManager.SeName.LetterClose, 1.0f, 1.0f);
        }else {
            SoundManager.Instance.PlaySe(SoundManager.SeName.WindowClose, 1.0f, 1.0f);
        }

        //ウインドウを一番前にしていたのを解除して、サイズを0にしていく
        Invoke("CloseWindowAnimation", 0.3f);
    }
	
	/// <summary>
	/// Closes the window animation.
	/// </summary>
	public void CloseWindowAnimation()
	{
		//ウインドウを閉じるのでnullを入れる
		//OrbWindowのトレードの場合はタッチだけグレーアウトして
		//ここでうまく初期化出来ないタイミングがある
		if ( gameObject.name != "OrbWindow" || gameObject.name != "ExitConfirmWindow" ) {
            CommonFunc.UIWindow = null;
		}

        // Set replaces any earlier onFinished handlers, so OnFadeOutComplete, including any
        // subclass override, is the only callback when the reverse fade ends.
        EventDelegate.Set(bgCommonTween.onFinished, new EventDelegate.Callback(OnFadeOutComplete));
        // The window shrinks to zero in 0.3 s while the background fades out.
        iTween.ScaleTo(windowTweener.gameObject , iTween.Hash("x", 0f, "y", 0f, "easeType", "easeInQuad", "time", 0.3f));
        bgCommonTween.PlayReverse();
	}

    /// <summary>
    /// ウインドウが閉じのアニメーションが終わった時アップデートの許可解除
    /// </summary>
    //windowBaseに手で下からアニメが帰ってきたときに呼ばれるメソッド
    public virtual void OnFadeOutComplete()
    {
        // These two tutorial IDs end when any window other than ExitConfirmWindow finishes
        // closing.
        if(CommonFunc.TutorialNo == "3015100160" || CommonFunc.TutorialNo == "3015100161") {
            if(gameObject.name != "ExitConfirmWindow") {
                CommonFunc.EndTutorial();
            }
        }
        //ウインドウを削除する
        Destroy( gameObject );
    }
}
