/*
 * Runs a three-tab collection window. The character and fish tabs are swipeable grids of pages,
 * and the achievement tab is a vertical list of rows. Each tab method checks a touch-event gate,
 * refreshes the new-item badges and tab animations, sets pageKind, then starts the ShowPage
 * coroutine. On the first visit that coroutine builds the tab's children one per frame, and it
 * sets maxPage. The arrow buttons, the per-frame DoUpdate poll and the centering callbacks share
 * nowPage and maxPage, and each ends in UpdatePageController to show or hide the prev/next
 * buttons. While a build runs, loadFlg blocks the character and fish tabs and closing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CollectingWindowManager : WindowBase
{
		/// <summary>
		/// Declared in the same order as the _tag and _new arrays: index 0 is the character tab, 1
		/// achievements and 2 fish.
		/// </summary>
		public enum PageKind
		{
				CHARA,
				ARCHIEVE,
				FISH
		}
		private const string TUB_ON = "tub_on";
		private const string TUB_OFF = "tub_off";
		/// <summary>
		/// Assigned to each grid's cellWidth so that every page takes exactly one step and
		/// centering snaps page by page.
		/// </summary>
		private const float PAGE_WIDTH = 1360;
		public GameObject collectingPage;
		[SerializeField]
		private GameObject[] _tag = new GameObject[3];
		[SerializeField]
		private GameObject[] _new = new GameObject[3];
		public GameObject prevBtn;
		public GameObject nextBtn;
		public GameObject peoplePage;
		public GameObject fishPage;
		public GameObject achievePage;
		public GameObject achieveScrollView;
		/// <summary>
		/// Cached transform, read every frame by DoUpdate while the achievement tab is shown.
		/// </summary>
		private Transform achieveScrollViewTran;
		public GameObject topArrow;
		public GameObject bottomArrow;
		/// <summary>
		/// Zero-based index of the centered page. ShowPage resets it to 0 and the arrow buttons and
		/// centering callbacks update it.
		/// </summary>
		private int nowPage;
		/// <summary>
		/// Page count for the current tab, used by UpdatePageController to decide when the next
		/// button disappears.
		/// </summary>
		private int maxPage;
		private PageKind pageKind;
		private Coroutine showPageCoroutine;

		/// <summary>
		/// Local Y of the scroll content when the first row is at the top. Content at or below this
		/// value hides the top arrow.
		/// </summary>
		private float scrollTopY = 350f;
		/// <summary>
		/// Computed once, when the achievement rows are first built.
		/// </summary>
		private float scrollBottomY;
		/// <summary>
		/// Number of achievement rows built so far, which is also the slot of the next row. It is
		/// never reset, so the list is built once.
		/// </summary>
		private int rowCount;
		/// <summary>
		/// Static, so it is shared by every instance and survives closing the window. Code that
		/// centers pages itself sets it to false so that ChaneCenter stays silent once.
		/// </summary>
		private static bool isSwipeSe = true;
		/// <summary>
		/// Static name of the last centered page. Centering the same page again plays no sound.
		/// </summary>
		private static string nowPanelName = string.Empty;
		/// <summary>
		/// Zero-based character page to jump to, with -1 meaning none. ShowPage consumes it and
		/// resets it.
		/// </summary>
		private int setPage = -1;
		/// <summary>
		/// False until the first tab method runs, so the tab switch made while opening the window
		/// makes no sound.
		/// </summary>
		private bool isSe;
		/// <summary>
		/// True from the start to the end of the ShowPage coroutine's build.
		/// </summary>
		private bool loadFlg;

		/// <summary>
		/// Counts entries that deserve a badge and shows that number on the badge, or hides the
		/// badge when the count is zero. The achievement kind has no branch and changes nothing.
		/// </summary>
		private void SetTabNewCount (PageKind kind)
		{
				int count = 0;
				if (kind == PageKind.FISH) {
						Dictionary<string,CollectingFish> dic = PlayerDataCenter.CollectingFishData ();
						// A null fish dictionary leaves the badge exactly as it was.
						if (dic != null) {
								foreach (string key in dic.Keys) {
										if (dic [key].NewFlg) {
												count++;
										}
								}
								if (count > 0) {
										_new [2].transform.FindChild ("Bg/NewLabel").GetComponent<UILabel> ().text = count.ToString();
										_new [2].gameObject.SetActive (true);
								} else {
										_new [2].SetActive (false);
								}
						}
				} else if (kind == PageKind.CHARA) {
						Dictionary<string,MasterChara> masterChara = MasterDataCenter.getMasterChara;
						Dictionary<string,NpcData> npcList = PlayerDataCenter.NpcList;
						foreach (string key in masterChara.Keys) {
								// 図鑑にだすか否か
								if (masterChara [key].IsPictureBookDisp == "1") {
										// For example, key "Char3" gives "3", which selects index
										// 2 of SYSTEM_MY_SHOP_CHAR_LIST. Keys must be "Char"
										// followed by a number starting at 1.
										string charNo = key.Replace ("Char", string.Empty);
										// An unlocked character not yet looked at counts once.
										// Otherwise its special entries are checked.
										if (CommonFunc.SystemOpenCheckSystem (CommonConstSystem.SYSTEM_MY_SHOP_CHAR_LIST [int.Parse (charNo) - 1]) && npcList [key].isFirstLook) {
												count++;
										} else {
												List<MasterPictureBookSpecial> specialList = MasterDataCenter.getMasterPictureBookSpecial [key];
												for (int i = 0; i < specialList.Count; i++) {
														// Characters 7–9 of QuestId read as a number. A
														// special counts when the quest progress has reached
														// it and it is not yet viewed. Example:
														// LookSpecialCount 1, specials at quests 5 and 12,
														// progress 12: i=0 fails because 1<=0 is false; i=1
														// passes, and break stops at one count per
														// character.
														int questNum = int.Parse (specialList [i].QuestId.Substring (7, 3));
														if (npcList [key].PeopleQuestProgress >= questNum && npcList [key].LookSpecialCount <= i) {
																count++;
																break;
														}
												}
										}
								}
						}
						if (count > 0) {
								_new [0].transform.FindChild ("Bg/NewLabel").GetComponent<UILabel> ().text = count.ToString();
								_new [0].gameObject.SetActive (true);
						} else {
								_new [0].SetActive (false);
						}
				}
		}
		
		/// <summary>
		/// Hides the fish tab when its gate fails, starts on the character tab, and fills both
		/// badges before anything is shown.
		/// </summary>
		private void Awake ()
		{
				if (!CommonFunc.TouchEventCheck ("6010200012",true,true,true)) {
						_tag [2].transform.parent.gameObject.SetActive (false);
				} else {
						_tag [2].transform.parent.gameObject.SetActive (true);
				}
				achieveScrollViewTran = achieveScrollView.transform;
				pageKind = PageKind.CHARA;
				SetTabNewCount (PageKind.FISH);
				SetTabNewCount (PageKind.CHARA);
				peoplePage.transform.GetComponent<UICenterOnChild> ().onCenter += UpdatePageController;
				fishPage.transform.GetComponent<UICenterOnChild> ().onCenter += UpdatePageController;

				if (fishPage.GetComponent<UICenterOnChild> () != null) {
						// Plain assignment replaces every handler already on onCenter, including
						// the one added above, so centering reaches only ChaneCenter. DoUpdate
						// polls the centered page each frame to refresh the buttons.
						fishPage.GetComponent<UICenterOnChild> ().onCenter = ChaneCenter;
				}
				if (peoplePage.GetComponent<UICenterOnChild> () != null) {
						peoplePage.GetComponent<UICenterOnChild> ().onCenter = ChaneCenter;
				}
		}

		/// <summary>
		/// Plays the swipe sound only when isSwipeSe is set and the centered page differs from the
		/// last one.
		/// </summary>
		public void ChaneCenter (GameObject obj)
		{
				if (isSwipeSe && nowPanelName != obj.name) {
						SoundManager.Instance.PlaySe (SoundManager.SeName.Talk, 1, 1);
				}
				// Re-armed after every centering, so only the one centering right after a tab
				// switch or arrow press stays silent.
				isSwipeSe = true;
				nowPanelName = obj.name;
		}

		/// <summary>
		/// On the achievement tab the arrows only change when there are more than 4 rows. The top
		/// arrow hides once the content is at or above scrollTopY, and the bottom arrow hides at or
		/// past scrollBottomY.
		/// </summary>
		protected override void DoUpdate ()
		{
				if (pageKind == PageKind.ARCHIEVE) {
						if (rowCount > 4) {
								if (achieveScrollViewTran.transform.localPosition.y <= scrollTopY) {
										topArrow.SetActive (false);
								} else {
										topArrow.SetActive (true);
								}
								if (achieveScrollViewTran.localPosition.y >= scrollBottomY) {
										bottomArrow.SetActive (false);
								} else {
										bottomArrow.SetActive (true);
								}
						}
				} else if (pageKind == PageKind.CHARA) {
						UpdatePageController (peoplePage.GetComponent<UICenterOnChild> ().centeredObject);
				} else if (pageKind == PageKind.FISH) {
						UpdatePageController (fishPage.GetComponent<UICenterOnChild> ().centeredObject);
				}
		}

		/// <summary>
		/// For characters, param is a 1-based page number, so "3" jumps to zero-based page 2. An
		/// empty param on the character tab does nothing.
		/// </summary>
		public void SetPage (PageKind pageKind, string param)
		{
				if (pageKind == PageKind.CHARA && param != string.Empty) {
						setPage = int.Parse (param) - 1;
						ShowPeople ();
				} else if (pageKind == PageKind.ARCHIEVE) {
						ShowArchieve ();
				} else if (pageKind == PageKind.FISH) {
						ShowFish ();
				}

		}

		/// <summary>
		/// The build spreads instantiation over frames by yielding after each child. Every tab
		/// skips the build when its container already has children.
		/// </summary>
		public IEnumerator ShowPage ()
		{
				nowPage = 0;
				loadFlg = true;

				CommonFunc.CreateLoading (false);
				if (pageKind == PageKind.ARCHIEVE) {
						collectingPage.SetActive (false);
						peoplePage.SetActive (false);
						fishPage.SetActive (false);
						achievePage.SetActive (true);
						Dictionary<string,MasterAchievement> masterAhieve = MasterDataCenter.getMasterAchievement;

						maxPage = masterAhieve.Count;
						int pageNo = 0;
						// Rows are built only on the first visit; later visits reuse them.
						if (achieveScrollView.transform.childCount == 0) {
								foreach (string key in masterAhieve.Keys) {
										GameObject page = Instantiate (ResourceManager.Load ("Prefabs/Common/Window/CollectingAchieveItem")) as GameObject;
										page.transform.parent = achieveScrollView.transform;
										page.transform.localScale = Vector3.one;
										// Rows are spaced 230 units apart going down: row 0 at 0,
										// row 1 at -230. rowCount is incremented after the yield,
										// so it still holds this row's slot here.
										page.transform.localPosition = new Vector3 (0, rowCount * -230, 0);
										page.GetComponent<CollectingAchieveItem> ().SetPage (key);
										page.name = pageNo.ToString ();
										pageNo++;
										yield return null;
										rowCount++;
								}
								// Example: 10 rows give 230*(10-4)+350-30 = 1700, the content Y at
								// which the last row comes into view.
								scrollBottomY = 230 * (rowCount - 4) + scrollTopY - 30f;
								if (rowCount > 4) {
										bottomArrow.SetActive (true);
								}
						}
				} else if (pageKind == PageKind.FISH) {
						peoplePage.SetActive (false);
						fishPage.SetActive (true);
						collectingPage.SetActive (true);
						achievePage.SetActive (false);
						fishPage.GetComponent<UIGrid> ().cellWidth = PAGE_WIDTH;
						Dictionary<string,MasterFish> masterFish = MasterDataCenter.getMasterFish;

						//ページ画像、personPage追加
						maxPage = masterFish.Count;
						int pageNo = 0;

						prevBtn.SetActive (false);
						if (fishPage.transform.childCount == 0) {

								foreach (string key in masterFish.Keys) {
										GameObject page = Instantiate (ResourceManager.Load ("Prefabs/Common/Window/CollectingFishPage")) as GameObject;
										page.transform.parent = fishPage.transform;
										page.transform.localScale = Vector3.one;
										// Pages are named by their zero-based index so that
										// UpdatePageController(GameObject) can parse the centered
										// page's name.
										page.name = pageNo.ToString();
										page.GetComponent<CollectingFishPage> ().SetPage (key, pageNo, maxPage);

										pageNo++;
										// Repositioning after each add keeps the grid laid out
										// while pages keep arriving frame by frame.
										fishPage.GetComponent<UIGrid> ().Reposition ();
										yield return null;
								}
						}
						UpdatePageController ();
				} else if (pageKind == PageKind.CHARA) {

						collectingPage.SetActive (true);
						peoplePage.SetActive (true);
						fishPage.SetActive (false);
						achievePage.SetActive (false);
						peoplePage.GetComponent<UIGrid> ().cellWidth = PAGE_WIDTH;
						Dictionary<string,MasterChara> masterChara = MasterDataCenter.getMasterChara;

						//ページ画像、personPage追加
						maxPage = 0;
						int pageNo = 0;

						prevBtn.SetActive (false);
						
						if (peoplePage.transform.childCount == 0) {
								foreach (string key in masterChara.Keys) {
										// 図鑑にだすか否か
										if (masterChara [key].IsPictureBookDisp == "1") {
												GameObject page = Instantiate (ResourceManager.Load ("Prefabs/Common/Window/CollectingPeoplePage")) as GameObject;
												page.transform.parent = peoplePage.transform;
												page.transform.localScale = Vector3.one;
												page.name = pageNo.ToString();
												page.GetComponent<CollectingPeoplePage> ().SetPage (key, pageNo, maxPage);
												maxPage++;
												pageNo++;
												peoplePage.GetComponent<UIGrid> ().Reposition ();
												yield return null;
										}
								}
						} else {
								maxPage = peoplePage.transform.childCount;
						}
						// A maximum spring strength makes the jump to the requested page
						// practically instant. The last line restores 8 after 0.02 seconds.
						if (setPage != -1) {
								int count = 0;
								// Walks the children to index setPage. An index out of range
								// matches no child, so nothing is centered.
								foreach (Transform tran in peoplePage.transform) {
										if (count == setPage) {
												peoplePage.GetComponent<UICenterOnChild> ().springStrength = float.MaxValue;
												peoplePage.GetComponent<UICenterOnChild> ().CenterOn (tran);
										}
										count++;
								}
								setPage = -1;
						}
						UpdatePageController ();
				}
				CommonFunc.DeleteLoading (false);
				loadFlg = false;
				yield return new WaitForSeconds (0.02f);
				peoplePage.GetComponent<UICenterOnChild> ().springStrength = 8f;
		}

		/// <summary>
		/// Animates one tab. It does nothing when the tab is inactive in the hierarchy, such as the
		/// hidden fish tab. Rows of position2 select the active tab (trueNum) and columns select
		/// this tab's number minus 1. Example: fish active (trueNum 2) with this tab's parent name
		/// starting "1" gives (-212,0,0), while the fish tab itself gets (-101,14,0).
		/// </summary>
		private void SetTab (GameObject animation, bool isActive, int trueNum)
		{
				if (animation.activeInHierarchy) {
						TweenAlpha alpha = animation.transform.parent.GetComponentInChildren<TweenAlpha> ();
						
						TweenScale scale = animation.GetComponent<TweenScale> ();
						TweenPosition position = animation.GetComponent<TweenPosition> ();
						UILabel label = alpha.gameObject.transform.GetComponent<UILabel> ();
						int pageType = int.Parse (animation.transform.parent.name.Substring (0, 1));
						Vector3[,] position2 = new Vector3[,] {
								{
										new Vector3 (-101f, 14f, 0),
										new Vector3 (10f, 0f, 0),
										new Vector3 (10f, 0f, 0)
								},
								{
										new Vector3 (-212f, 0, 0),
										new Vector3 (-101f, 14f, 0),
										new Vector3 (10f, 0f, 0)
								},
								{
										new Vector3 (-212f, 0, 0),
										new Vector3 (-212f, 0, 0),
										new Vector3 (-101f, 14f, 0)
								}
						};
						// The active tab plays forward to its target, with a larger label, the on
						// sprite and depth 5 so that it draws over the others. Inactive tabs
						// reverse from the same table entry.
						if (isActive) {
								
								position.to = position2 [trueNum, pageType - 1];
								alpha.PlayForward ();
								label.fontSize = 35;
								position.PlayForward ();
								scale.PlayForward ();
								scale.GetComponent<UISprite> ().spriteName = TUB_ON;
								scale.GetComponent<UISprite> ().depth = 5;
						} else {
								position.from = position2 [trueNum, pageType - 1];
								alpha.PlayReverse ();
								label.fontSize = 24;
								position.PlayReverse ();
								scale.PlayReverse ();
								scale.GetComponent<UISprite> ().spriteName = TUB_OFF;//画像の差し替え
								scale.GetComponent<UISprite> ().depth = 4;
						}
				}
		}

		public void ShowArchieve ()
		{
			if (!CommonFunc.TouchEventCheck("6010200011",true,true,true))
			{
					return;
			}
				if (isSe) {
						SoundManager.Instance.PlaySe (SoundManager.SeName.TabChangeArrowPush, 1, 1);
				} else {
						isSe = true;
				}
				SetTabNewCount (PageKind.FISH);
				SetTabNewCount (PageKind.CHARA);
				SetTab (_tag [1], true, 1);
				SetTab (_tag [0], false, 1);//違うタブにする
				SetTab (_tag [2], false, 1);
				pageKind = PageKind.ARCHIEVE;
				isSwipeSe = false;
				showPageCoroutine = StartCoroutine (ShowPage ());
		}

		/// <summary>
		/// Stops any running build before starting another, so that two coroutines never fill grids
		/// at once.
		/// </summary>
		public void ShowFish ()
		{
			if (loadFlg) {
					return;
			}
			if (!CommonFunc.TouchEventCheck("6010200012",true,true,true))
			{
					return;
			}
				if (isSe) {
						SoundManager.Instance.PlaySe (SoundManager.SeName.TabChangeArrowPush, 1, 1);
				} else {
						isSe = true;
				}
				SetTabNewCount (PageKind.FISH);
				SetTabNewCount (PageKind.CHARA);
				SetTab (_tag [2], true, 2);
				SetTab (_tag [0], false, 2);//違うタブにする
				SetTab (_tag [1], false, 2);
				pageKind = PageKind.FISH;
				isSwipeSe = false;
				if (showPageCoroutine != null) {
						StopCoroutine (showPageCoroutine);
				}
				showPageCoroutine = StartCoroutine (ShowPage ());
		}

		/// <summary>
		/// Same sequence as ShowFish, for the character tab with _tag[0] raised.
		/// </summary>
		public void ShowPeople ()
		{
			//タブ切り替え制限チェック
			if (loadFlg) {
					return;
			}
			if (!CommonFunc.TouchEventCheck("6010200010",true,true,true))
			{
					return;
			}

				if (isSe) {
						SoundManager.Instance.PlaySe (SoundManager.SeName.TabChangeArrowPush, 1, 1);
				} else {
						isSe = true;
				}
				SetTabNewCount (PageKind.FISH);
				SetTabNewCount (PageKind.CHARA);
				SetTab (_tag [0], true, 0);
				SetTab (_tag [1], false, 0);//違うタブにする
				SetTab (_tag [2], false, 0);
				pageKind = PageKind.CHARA;
				isSwipeSe = false;
				if (showPageCoroutine != null) {
						StopCoroutine (showPageCoroutine);
				}
				showPageCoroutine = StartCoroutine (ShowPage ());
		}

		/// <summary>
		/// The page's name must parse as an int, as it does for pages built in ShowPage. A null
		/// object is ignored.
		/// </summary>
		public void UpdatePageController (GameObject centerObj)
		{
				if (centerObj == null) {
						return;
				}
				nowPage = int.Parse (centerObj.name);
				UpdatePageController ();
		}

		/// <summary>
		/// Example with maxPage 5: page 0 hides prev and page 4 hides next. With maxPage 1 both
		/// buttons hide.
		/// </summary>
		private void UpdatePageController ()
		{
				if (nowPage == 0) {
						prevBtn.SetActive (false);
				} else {
						prevBtn.SetActive (true);
				}

				if (nowPage == maxPage - 1) {
						nextBtn.SetActive (false);
				} else {
						nextBtn.SetActive (true);
				}
		}

		/// <summary>
		/// Reads the centered page's PageNo from its component and centers its previous sibling
		/// under the same parent. On page 0 no child matches -1, so nothing moves.
		/// </summary>
		public void OnBtnLeftClick ()
		{
				GameObject centerObj = null;
				if (pageKind == PageKind.CHARA) {
						centerObj = peoplePage.GetComponent<UICenterOnChild> ().centeredObject;
				} else {
						centerObj = fishPage.GetComponent<UICenterOnChild> ().centeredObject;
				}
				if (centerObj.GetComponent<CollectingFishPage> () != null) {
						nowPage = centerObj.GetComponent<CollectingFishPage> ().PageNo;
				} else if (centerObj.GetComponent<CollectingPeoplePage> () != null) {
						nowPage = centerObj.GetComponent<CollectingPeoplePage> ().PageNo;
				} else if (centerObj.GetComponent<CollectingAchievePage> () != null) {
						nowPage = centerObj.GetComponent<CollectingAchievePage> ().PageNo;
				}
				isSwipeSe = false;
				SoundManager.Instance.PlaySe (SoundManager.SeName.Talk, 1, 1);

				int count = 0;
				foreach (Transform tran in centerObj.transform.parent) {
						if (count == nowPage - 1) {
								centerObj.transform.parent.GetComponent<UICenterOnChild> ().CenterOn (tran);
								break;
						}
						count++;
				}
				UpdatePageController ();
		}

		/// <summary>
		/// Centers the sibling after the current page. On the last page no child matches, so the
		/// view stays.
		/// </summary>
		public void OnBtnRightClick ()
		{
				GameObject centerObj = null;
				if (pageKind == PageKind.CHARA) {
						centerObj = peoplePage.GetComponent<UICenterOnChild> ().centeredObject;
				} else {
						centerObj = fishPage.GetComponent<UICenterOnChild> ().centeredObject;
				}
				if (centerObj == null) {
						nowPage = 0;
				} else if (centerObj.GetComponent<CollectingFishPage> () != null) {
						nowPage = centerObj.GetComponent<CollectingFishPage> ().PageNo;
				} else if (centerObj.GetComponent<CollectingPeoplePage> () != null) {
						nowPage = centerObj.GetComponent<CollectingPeoplePage> ().PageNo;
				} else if (centerObj.GetComponent<CollectingAchievePage> () != null) {
						nowPage = centerObj.GetComponent<CollectingAchievePage> ().PageNo;
				} else {
						nowPage = 0;
				}
				isSwipeSe = false;
				SoundManager.Instance.PlaySe (SoundManager.SeName.Talk, 1, 1);
				int count = 0;
				foreach (Transform tran in centerObj.transform.parent) {
						if (count == nowPage + 1) {
								centerObj.transform.parent.GetComponent<UICenterOnChild> ().CenterOn (tran);
								break;
						}
						count++;
				}
				UpdatePageController ();
		}

		/// <summary>
		/// count starts at 1 and the match is count == pageNo + 1, so the zero-based child at index
		/// pageNo is centered. For example, pageNo 2 selects the third child.
		/// </summary>
		public void ShowPage (int pageNo)
		{
				GameObject centerObj = null;
				if (pageKind == PageKind.CHARA) {
						centerObj = peoplePage.GetComponent<UICenterOnChild> ().centeredObject;
				} else {
						centerObj = fishPage.GetComponent<UICenterOnChild> ().centeredObject;
				}

				nowPage = pageNo;
				int count = 1;
				foreach (Transform tran in centerObj.transform.parent) {
						if (count == nowPage + 1) {
								centerObj.transform.parent.GetComponent<UICenterOnChild> ().CenterOn (tran);
								break;
						}
						count++;
				}
		}

		/// <summary>
		/// Ignored while a build is running. Otherwise it stops the coroutine, clears
		/// CommonFunc.UIWindow, and lets the background fade's finish call OnFadeOutComplete.
		/// </summary>
		public override void CloseWindow ()
		{
				if (loadFlg) {
						return;
				}
				if (showPageCoroutine != null) {
						StopCoroutine (showPageCoroutine);
				}
				CommonFunc.UIWindow = null;
				EventDelegate.Set (bgCommonTween.onFinished, OnFadeOutComplete);
				SoundManager.Instance.PlaySe (SoundManager.SeName.WindowClose, 1f, 1f);
				windowTweener.GetComponent<TweenPosition> ().PlayReverse ();//ウィンドウ
				bgCommonTween.PlayReverse ();
		}
}
