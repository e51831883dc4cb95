/*
 * Runs one page of a storage/silo window that can sit among sibling pages under a parent with a
 * UICenterOnChild pager. SetWindow fills the title, the "count/max" text and the fill slider from
 * player item data, while ShowMenuUI sets which arrows and jump buttons show for the current page.
 * The arrow handlers center the neighbouring sibling page. Closing runs CloseWindow, then
 * CloseWindowAnimation after 0.3 s, then a reverse background fade whose finish calls
 * OnFadeInComplete. That last step destroys either this window or its CommonScrollWindow wrapper,
 * and first opens an extend window if the extend button started the close.
 */
using UnityEngine;

/// <summary>
/// CommonストレージWindowManager
/// </summary>
public class CommonStorageWindowManager : MonoBehaviour {
	/// <summary>ウインドウトゥイーン</summary>
	public UITweener windowTweener;
	/// <summary>メニューUI</summary>
	public GameObject menuUI;
	/// <summary>閉じるボタン</summary>
	public GameObject closeBtn;
	/// <summary>左ボタン</summary>
	public GameObject leftBtn;
	/// <summary>右ボタン</summary>
	public GameObject rightBtn;
	/// <summary>ストレージスライダー</summary>
	public UISlider storageSlider;
	/// <summary>ウインドウタイトル</summary>
	public UILabel windowTitle;
	/// <summary>ストレージカウント</summary>
	public UILabel storageCount;
	/// <summary>ストレージボタン</summary>
	public GameObject storageBtn;
	/// <summary>サイロボタン</summary>
	public GameObject siloBtn;
	/// <summary>背景トゥイーン</summary>
	public TweenAlpha bgCommonTween;
	/// <summary>ストレージか否か ストレージ→true / サイロ→false</summary>
	public bool isStorage = false;
	/// <summary>閉じているか否か</summary>
	public bool isClose = false;

	/// <summary>
	/// Static, so every instance shares it. Arrow clicks clear it so the center change they cause
	/// does not add a swipe sound to the arrow sound, and ChaneCenter sets it back to true on each
	/// center event.
	/// </summary>
	private static bool isSwipeSe = true;
	/// <summary>
	/// Static name of the last centered page. A center event on a page with this same name plays no
	/// swipe sound, so the first centering on a page named "SiloWindow" is silent.
	/// </summary>
	private static string nowPanelName = "SiloWindow";

	/// <summary>
	/// Page index counted from 1, as given to ShowMenuUI. The arrow handlers use it to pick the
	/// previous or next sibling under the parent.
	/// </summary>
	private int nowPage;
	/// <summary>
	/// Chosen in CloseWindowAnimation and destroyed in OnFadeInComplete once the background fade
	/// has finished.
	/// </summary>
	private GameObject destroyTarget;
	/// <summary>
	/// Set only by OnExtendClick. OnFadeInComplete reads it to open the extend window after this
	/// one has closed.
	/// </summary>
	private bool isExtendOpen;

	void Start() {
		// The swipe sound hook is wired only when the parent is a pager. Without one, ChaneCenter
		// never runs for this page.
		if(transform.parent.GetComponent<UICenterOnChild>() != null) {
			transform.parent.GetComponent<UICenterOnChild>().onCenter = ChaneCenter;
		}
	}

	public void Update() {
		// While a tutorial is running, Escape opens the exit prompt instead of closing the window.
		// Otherwise Escape closes the window only when it is the last child of the UI root, which
		// is the window added most recently.
		if(Input.GetKeyUp(KeyCode.Escape)) {
			Transform rootUI = CommonFunc.GetUIRoot().transform;
			if(CommonFunc.TutorialNo != null) {
				// Keeps Escape from stacking a second exit prompt on top of an open one.
				if(rootUI.FindChild("ExitConfirmWindow") != null) {
					return;
				}

				GameObject prefab = CommonFunc.CreateWindow("Prefabs/Common/Window/ExitConfirmWindow", "ExitConfirmWindow", SoundManager.SeName.WindowOpen, false);

			} else {
				if(gameObject.name == rootUI.GetChild(rootUI.childCount - 1).name) {
					// 最後のウインドウの時だけ動く
					CloseWindow();
				} else if ("CommonScrollWindow" == rootUI.GetChild(rootUI.childCount - 1).name) {
					CloseWindow();
				}
			}
		}
	}

	public void ChaneCenter(GameObject obj) {
		// The sound plays only for a change to a different page, and only when no arrow click has
		// just cleared isSwipeSe.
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
		// isClose turns repeated calls into no-ops. It is set before the tutorial check, so a call
		// made during a tutorial leaves the window open and makes every later CloseWindow call on
		// this instance return at once.
		if(isClose) {
			return;
		}

		isClose = true;
		if(CommonFunc.TutorialNo != null) {
			return;
		}
		SoundManager.Instance.PlaySe(SoundManager.SeName.WindowClose, 1.0f);
		Invoke("CloseWindowAnimation", 0.3f);
	}

	/// <summary>
	/// ウインドウを閉じるアニメーションを再生
	/// </summary>
	public void CloseWindowAnimation() {
		CommonFunc.UIWindow = null;

		// If a MarketWindow is under this window, its background is faded back in and reactivated
		// as this window closes.
		if(CommonFunc.GetUIRoot().transform.FindChild("MarketWindow") != null) {
			CommonFunc.GetUIRoot().transform.FindChild("MarketWindow/BgCommon").GetComponent<TweenAlpha>().PlayForward();
			CommonFunc.GetUIRoot().transform.FindChild("MarketWindow/BgCommon").gameObject.SetActive(true);
		}

		// The window shrinks to zero scale over 0.3 s while the background alpha plays in reverse.
		iTween.ScaleTo(windowTweener.gameObject, iTween.Hash("x", 0f, "y", 0f, "easeType", "easeInQuad", "time", 0.3f));
		// Inside a CommonScrollWindow, the wrapper owns the background. The whole wrapper is
		// destroyed, so all its pages go with it.
		if(transform.parent.parent != null && transform.parent.parent.gameObject.name == "CommonScrollWindow") {

			destroyTarget = transform.parent.parent.gameObject;
			TweenAlpha ta = transform.parent.parent.FindChild("BgCommon").GetComponent<TweenAlpha>();
			// EventDelegate.Set replaces any handlers already on onFinished, so only
			// OnFadeInComplete runs when the reverse fade ends.
			EventDelegate.Set(ta.onFinished, OnFadeInComplete);
			ta.PlayReverse();
		} else {
			destroyTarget = this.gameObject;
			EventDelegate.Set(bgCommonTween.onFinished, OnFadeInComplete);
			bgCommonTween.PlayReverse();
		}
	}

	/// <summary>
	/// フェードアウト完了時
	/// </summary>
	public void OnFadeInComplete() {
		// Opens the extend window that matches isStorage before the old window is destroyed.
		// Storage and silo each have their own tutorial number that adds a hand pointer at a fixed
		// offset.
		if(isExtendOpen) {
			if(isStorage) {
				GameObject window = CommonFunc.CreateExtendWindow(ExtendWindowManager.WindowType.STORAGE);
				if(CommonFunc.TutorialNo == "3015100161" && gameObject.name != "ExitConfirmWindow") {
					CommonFunc.CreateHand(window.transform, new Vector3(400f, -440f, 0f), true);
				}
			} else {
				GameObject window = CommonFunc.CreateExtendWindow(ExtendWindowManager.WindowType.SILO);
				if(CommonFunc.TutorialNo == "3015100160" && gameObject.name != "ExitConfirmWindow") {
					CommonFunc.CreateHand(window.transform, new Vector3(400f, -440f, 0f), true);
				}
			}
			
		} 
		Destroy(destroyTarget);
	}

	/// <summary>
	/// メニューを表示する
	/// </summary>
	/// <param name="showFlg">表示フラグ</param>
	/// <param name="nowPage">現在のページ</param>
	public void ShowMenuUI(bool showFlg, int nowPage = 1, int maxPage = 1) {
		// Buttons are only ever hidden here, never shown again, so the result depends on their
		// state in the prefab. For example, nowPage 1 and maxPage 2 hide the left arrow and the
		// storage button and show the silo button. maxPage 1 hides both arrows.
		if(showFlg) {
			this.nowPage = nowPage;

			menuUI.SetActive(true);
			if(nowPage == 1) {
				leftBtn.SetActive(false);
			}
			if(nowPage == maxPage) {
				rightBtn.SetActive(false);
			}
			if(nowPage == 1) {
				storageBtn.SetActive(false);
				siloBtn.SetActive(true);
			} else {
				storageBtn.SetActive(true);
				siloBtn.SetActive(false);
			}
		} else {
			menuUI.SetActive(false);
		}
	}

	/// <summary>
	/// ウインドウデータをセットする
	/// </summary>
	/// <param name="isStorage">ストレージかサイロ</param>
	public void SetWindow(bool isStorage) {
		this.isStorage = isStorage;
		if(isStorage) {
			windowTitle.text = string.Format(LocalizeManager.LoadText("STORAGETEXT_0"));
			int itemCount = PlayerDataCenter.PlayerItemData.GetStorageItemCount();
			int max = PlayerDataCenter.PlayerItemData.StorageMax;
			storageCount.text = itemCount + "/" + max;
			// The slider gets the fill ratio as a float division. For example, 30 items out of 50
			// gives "30/50" and a value of 0.6.
			storageSlider.value = (float)itemCount / (float)max;
		} else {
			windowTitle.text = string.Format(LocalizeManager.LoadText("GRANARYTEXT_0_GranaryTitle"));
			int itemCount = PlayerDataCenter.PlayerItemData.GetSiloItemCount();
			int max = PlayerDataCenter.PlayerItemData.SiloMax;
			storageCount.text = itemCount + "/" + max;
			storageSlider.value = (float)itemCount / (float)max;
		}
	}

	/// <summary>
	/// 左矢印ボタンを押した時
	/// </summary>
	public void OnBtnLeftClick() {
		// Arrow navigation is ignored during a tutorial.
		if(CommonFunc.TutorialNo != null) {
			return;
		}
		isSwipeSe = false;
		SoundManager.Instance.PlaySe(SoundManager.SeName.TabChangeArrowPush, 1.0f);
		// Counts the children from 1 to find the page before nowPage. For example, nowPage 2
		// centers the first child. With nowPage 1 no child matches and nothing is centered.
		int num = 1;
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
		if(CommonFunc.TutorialNo != null) {
			return;
		}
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

	/// <summary>
	/// 拡張ボタンを押した時
	/// </summary>
	public void OnExtendClick() {
		// CloseWindow returns early whenever a tutorial is running. In the two tutorial steps
		// checked here, the method therefore removes the hand pointer and schedules the close
		// animation itself.
		isExtendOpen = true;
		if(CommonFunc.TutorialNo == "3015100160" || CommonFunc.TutorialNo == "3015100161") {
			if(transform.FindChild("Window/Contents/Hand") != null) {
				Destroy(transform.FindChild("Window/Contents/Hand").gameObject);
			}
			SoundManager.Instance.PlaySe(SoundManager.SeName.WindowClose, 1.0f);
			Invoke("CloseWindowAnimation", 0.3f);
		} else {
			CloseWindow();
		}

	}
}
