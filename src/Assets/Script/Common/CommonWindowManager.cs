/*
 * Runs a general page window that may sit under a UICenterOnChild pager. It has arrow navigation
 * and a swipe sound through the static isSwipeSe and nowPanelName, which are shared by all
 * instances of this class. CloseWindow, with its guards and sound, or CloseWindowNoSe, without
 * them, schedules CloseWindowAnimation after 0.3 s. That method shrinks the window, reverses the
 * background fade, and destroys either the CommonScrollWindow wrapper or, through
 * OnFadeOutComplete, this object. How Escape behaves depends on the player's MysteryProgress.
 */
using UnityEngine;

/// <summary>
/// 共有ウインドウ管理クラス
/// </summary>
public class CommonWindowManager : MonoBehaviour {

	/// <summary>ウインドウトゥイーン</summary>
	public UITweener windowTweener;
	/// <summary>メニューUI</summary>
	public GameObject menuUI;
	/// <summary>閉じるボタン</summary>
	public GameObject closeBtn;
	/// <summary>ウインドウタイトル</summary>
	public UILabel windowTitle;
	/// <summary>左ボタン</summary>
	public GameObject leftBtn;
	/// <summary>右ボタン</summary>
	public GameObject rightBtn;
	/// <summary>背景トゥイーン</summary>
	public TweenAlpha bgCommonTween;
	/// <summary>閉じているか否か</summary>
	public bool isClose = false;

	private int nowPage;
	/// <summary>
	/// These statics are separate from the fields of the same name in other window classes. Arrow
	/// clicks clear isSwipeSe so the center event they cause stays silent.
	/// </summary>
	private static bool isSwipeSe = true;
	private static string nowPanelName = "KeyQuestWindow";

	void Start() {
		if(transform.parent.GetComponent<UICenterOnChild>() != null) {
			transform.parent.GetComponent<UICenterOnChild>().onCenter = ChaneCenter;
		}
	}

	/// <summary>
	/// ウインドウが開かさればESCキーで閉じるようにする
	/// </summary>
	public void Update() {
		if(Input.GetKeyUp(KeyCode.Escape)) {
			Transform rootUI = CommonFunc.GetUIRoot().transform;
			// Until MysteryProgress passes 6, Escape opens the app exit prompt, at most one of
			// them, and never closes this window.
			if(PlayerDataCenter.PlayerData.MysteryProgress <= 6) {
				// アプリ終了ウインドウ
				if(rootUI.FindChild("ExitConfirmWindow") != null) {
					return;
				}

				GameObject prefab = CommonFunc.CreateWindow("Prefabs/Common/Window/ExitConfirmWindow", "ExitConfirmWindow", SoundManager.SeName.WindowOpen, false);

			} else {
				if(gameObject.name == rootUI.GetChild(rootUI.childCount - 1).name) {
					// 最後のウインドウの時だけ動く
					CloseWindow();
				}
			}
		}
	}

	public void ChaneCenter(GameObject obj) {
		if(isSwipeSe && nowPanelName != obj.name) {
			SoundManager.Instance.PlaySe(SoundManager.SeName.Swipe, 1.0f);
		}
		isSwipeSe = true;
		nowPanelName = obj.name;
	}

	/// <summary>
	/// ウインドウが閉じた時のアニメーションを再生
	/// </summary>
	public void CloseWindow() {
		// A close is ignored while more than one finger is touching the screen.
		if(Input.touchCount > 1) {
			return;
		}

		if(isClose) {
			return;
		}

		// At progress 6 or below, the window cannot be closed while the event status is waiting on
		// the key quest order.
		if(PlayerDataCenter.PlayerData.MysteryProgress <= 6) {
			if(PlayerDataCenter.PlayerData.EventStatus == CommonFunc.EventState.WAIT_ORDER_KEYQUSET) {
				return;
			}
		}

		// isClose is set only after every guard passes, so a close attempt that was rejected can
		// be tried again later.
		isClose = true;
		SoundManager.Instance.PlaySe(SoundManager.SeName.WindowClose, 1.0f);
		Invoke("CloseWindowAnimation", 0.3f);
	}

	/// <summary>
	/// Skips the sound and every guard, isClose included, so calling it twice schedules the
	/// animation twice.
	/// </summary>
	public void CloseWindowNoSe() {
		Invoke("CloseWindowAnimation", 0.3f);
	}

	/// <summary>
	/// ウインドウを閉じるアニメーションを再生
	/// </summary>
	public void CloseWindowAnimation() {
		CommonFunc.UIWindow = null;
		iTween.ScaleTo(windowTweener.gameObject, iTween.Hash("x", 0f, "y", 0f, "easeType", "easeInQuad", "time", 0.3f));
		// The wrapper is destroyed after 0.3 s, in step with the scale tween. A window without a
		// wrapper waits 0.4 s, through OnFadeOutComplete, before it is destroyed.
		if(transform.parent.parent != null && transform.parent.parent.gameObject.name == "CommonScrollWindow") {
			transform.parent.parent.FindChild("BgCommon").GetComponent<TweenAlpha>().PlayReverse();
			Destroy(transform.parent.parent.gameObject, 0.3f);
		} else {
			bgCommonTween.PlayReverse();
			Invoke("OnFadeOutComplete", 0.4f);
		}
	}

	/// <summary>
	/// フェードアウト完了時
	/// </summary>
	public virtual void OnFadeOutComplete() {
		// This method is virtual, so an override decides what happens once the fade completes.
		Destroy(gameObject);
	}

	/// <summary>
	/// メニューを表示する
	/// </summary>
	/// <param name="showFlg">表示フラグ</param>
	/// <param name="nowPage">現在のページ</param>
	public void ShowMenuUI(bool showFlg, int nowPage = 1, int maxPage = 1) {
		if(showFlg) {
			this.nowPage = nowPage;

			menuUI.SetActive(true);
			// With exactly two pages, the BtnMenu child is hidden. Hidden buttons are never shown
			// again by this method.
			if(maxPage == 2) {
				menuUI.transform.FindChild("BtnMenu").gameObject.SetActive(false);
			}
			if(nowPage == 1) {
				leftBtn.SetActive(false);
			}
			if(nowPage == maxPage) {
				rightBtn.SetActive(false);
			}
		} else {
			menuUI.SetActive(false);
		}
	}

	/// <summary>
	/// ウインドウのタイトルを変更する
	/// </summary>
	/// <param name="title"></param>
	public void SetWindowTitle(string title) {
		// An empty title hides the label's parent instead of showing blank text. A later title
		// that is not empty does not re-enable that parent.
		if(title == string.Empty) {
			windowTitle.transform.parent.gameObject.SetActive(false);
		} else {
			windowTitle.text = title;
		}
	}

	/// <summary>
	/// 左矢印ボタンを押した時
	/// </summary>
	public void OnBtnLeftClick() {
		isSwipeSe = false;
		SoundManager.Instance.PlaySe(SoundManager.SeName.TabChangeArrowPush, 1.0f);
		int num = 1;
		// The page before nowPage is found by counting children from 1. For example, nowPage 3
		// centers the second child.
		foreach(Transform item in transform.parent) {
			if(num == nowPage - 1) {
				transform.parent.GetComponent<UICenterOnChild>().CenterOn(item);

				break;
			}
			num += 1;
		}
	}

	/// <summary>
	/// 右矢印ボタンを押した時
	/// </summary>
	public void OnBtnRightClick() {
		isSwipeSe = false;
		SoundManager.Instance.PlaySe(SoundManager.SeName.TabChangeArrowPush, 1.0f);
		int num = 1;
		foreach(Transform item in transform.parent) {
			if(num == nowPage + 1) {
				transform.parent.GetComponent<UICenterOnChild>().CenterOn(item);
				break;
			}
			num += 1;
		}
	}
}
