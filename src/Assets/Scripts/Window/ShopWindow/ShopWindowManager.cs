/*
 * Builds and drives a four-tab shop list inside an NGUI scroll view. Tabs 1 to 3 list master shop
 * rows keyed by the tab number, and tab 4 lists the player's stock entries with a count above
 * zero. Every tab switch or refresh goes through UpdateWindow, which destroys the old rows,
 * instantiates one ShopItem prefab per qualifying entry stacked downward, and records rowCount,
 * the scroll bounds and an optional scrollTarget. Update animates the selected tab's widening and
 * toggles the arrows from those bounds, while ScrollNewItem eases the list toward scrollTarget.
 * selectWindowNo is 1-based and indexes tabList and newList as selectWindowNo - 1, and the badge
 * loop reads four newList entries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ShopWindow管理クラス
/// </summary>
public class ShopWindowManager : MonoBehaviour
{
	/// <summary>
	/// Base width and height passed to SetRect for the selected tab sprite. The width grows by
	/// nowTabMove up to tabMovePos, so it goes from 225 to 265.
	/// </summary>
	const int tabSize = 225;
	const int iconPosx = 116;
	const float tabMovePos = 40f;
	/// <summary>
	/// Vertical spacing between rows: the row placed at index n sits at y = -n * 320.
	/// </summary>
	private const int SHOP_ITEM_HEIGHT = 320;
	
	/// <summary>
	/// One panel per tab; only the one at selectWindowNo - 1 is active.
	/// </summary>
	public GameObject[] tabList;
	/// <summary>
	/// Per-tab badge objects holding a NewLabel child that shows the stored new-item count.
	/// </summary>
	public GameObject[] newList;
	private int selectWindowNo;
	
	public GameObject scrollView;
	public GameObject arrowTop;
	public GameObject arrowBottom;
	private Transform scrollViewTran;
	
	/// <summary>
	/// Extra tab width added so far in the current animation; tabMoveFlg stays true while it is
	/// still growing.
	/// </summary>
	private float nowTabMove;
	private bool tabMoveFlg;
	
	/// <summary>
	/// Shop rows keyed by tab number as a string ("1" to "3"); sell-limit rows keyed by item id.
	/// </summary>
	private Dictionary<string, List<MasterShop>> masterShop;
	private Dictionary<string, List<MasterShopSellLimit>> masterShopSellLimit;
	
	/// <summary>
	/// Scroll y at the top of the list. arrowTop is hidden at or below it, and scrollBottomY is
	/// derived from it in UpdateWindow.
	/// </summary>
	private float scrollTopY = 290f;
	private float scrollBottomY;
	private float lastScrollPos;
	/// <summary>
	/// Tab shown at the previous rebuild. Comparing it with selectWindowNo decides whether the
	/// saved scroll position is restored.
	/// </summary>
	private int prevSelectWindowNo;
	
	/// <summary>
	/// Number of rows placed by the last completed rebuild. The arrows and scrolling depend on it
	/// being above three.
	/// </summary>
	private int rowCount;
	
	/// <summary>
	/// Cleared by every tab click so a running ScrollNewItem stops at its next step.
	/// </summary>
	private bool scroll_now;
	private GameObject scrollTarget;
	
	/// <summary>
	/// 初期化
	/// </summary>
	private void Awake()
	{
		lastScrollPos = 0;
		
		selectWindowNo = 1;
		
		nowTabMove = 0f;
		tabMoveFlg = true;
		
		// The master dictionaries must be cached before UpdateWindow runs, because it indexes them
		// directly.
		masterShop = MasterDataCenter.getMasterShop;
		masterShopSellLimit = MasterDataCenter.getMasterShopSellLimit;
		
		scrollViewTran = scrollView.transform;
		
		for (int i = 0; i < tabList.Length; i++) {
			if (i == (selectWindowNo - 1)) {
				tabList[i].SetActive(true);
			}
			else {
				tabList[i].SetActive(false);
			}
		}
		
		// Builds the first list for tab 1.
		UpdateWindow();
	}

	/// <summary>
	/// 動きの更新
	/// </summary>
	private void Update()
	{
		if (tabMoveFlg == true) {
			// At 640 units per second the width reaches tabMovePos (40) in 1/16 of a second, and
			// is then clamped.
			nowTabMove += 640f * Time.deltaTime;
			if (nowTabMove >= tabMovePos) {
				nowTabMove = tabMovePos;
				tabMoveFlg = false;
			}
			
			// Looks up the corner sprite at "Tab<n>/BgCornerBottomLeft" under the active tab. The
			// Update throws if that path is missing.
			GameObject tabObj = tabList[selectWindowNo - 1].transform.FindChild("Tab" + selectWindowNo + "/BgCornerBottomLeft").gameObject;
			tabObj.GetComponent<UISprite>().SetRect(0, tabObj.transform.localPosition.y , (tabSize + nowTabMove), tabSize);
			tabObj.transform.SetLocalPositionX(0f);
		}
		
		// With three or fewer rows the arrows are left as UpdateWindow set them (hidden).
		if (rowCount > 3) {
			if (scrollViewTran.localPosition.y <= scrollTopY) {
				arrowTop.SetActive(false);
			}
			else {
				arrowTop.SetActive(true);
			}
			
			if (scrollViewTran.localPosition.y >= scrollBottomY) {
				arrowBottom.SetActive(false);
			}
			else {
				arrowBottom.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// チュートリアル用
	/// </summary>
	public void Tutorial()
	{
		// Each tutorial step below has one target item. The matching row gets a hand once (the
		// "Hand" child check stops duplicates) and becomes scrollTarget.
		foreach (Transform t in scrollView.transform) {
			ShopItem shopItem = t.GetComponent<ShopItem>();
			if (CommonFunc.TutorialNo == "3015100010") {
				if (shopItem.ItemId == "2030001001") {
					if (t.transform.FindChild("Hand") == null) {
						CommonFunc.CreateHand(t.transform, new Vector3(500f, 0f, 0f));
						scrollTarget = t.gameObject;
					}
				}
			}
			if (CommonFunc.TutorialNo == "3015100030") {
				if (shopItem.ItemId == "2031001315") {
					if (t.transform.FindChild("Hand") == null) {
						CommonFunc.CreateHand(t.transform, new Vector3(500f, 0f, 0f));
						scrollTarget = t.gameObject;
					}
					// Here the tab 1 new count is cleared whether or not the hand already existed.
					// In the next case it is cleared only when the hand is created.
					PlayerDataCenter.ShopData.SetShopTabNewCount(1, 0);
				}
			}
			if (CommonFunc.TutorialNo == "3015100210") {
				if (shopItem.ItemId == "2031001010") {
					if (t.transform.FindChild("Hand") == null) {
						CommonFunc.CreateHand(t.transform, new Vector3(500f, 0f, 0f));
						scrollTarget = t.gameObject;
						PlayerDataCenter.ShopData.SetShopTabNewCount(1, 0);
					}
				}
			}
		}
		
		// During any tutorial step, dragging on rows and icons is turned off so the list stays
		// where the tutorial put it.
		if (CommonFunc.TutorialNo != null) {
			foreach (Transform t in scrollView.transform) {
				t.GetComponent<UIDragScrollView>().enabled = false;
				t.FindChild("ShopIcon").GetComponent<UIDragScrollView>().enabled = false;
			}
		}
		
		ScrollItem();
	}
	
	public void ScrollItem()
	{
		// Jumps to the fixed start y of 273, which ScrollNewItem measures its distance from,
		// before starting the eased scroll.
		if (scrollTarget != null) {
			scrollView.transform.SetLocalPositionY(273f);
			scrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, -288f);
			StartCoroutine(ScrollNewItem());
		}
	}
	
	public void SetLastScrollPos()
	{
		scrollView.transform.SetLocalPositionY(lastScrollPos);
		// The clip offset is kept paired with the position as -y + 15, the same relation
		// ScrollNewItem keeps.
		scrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, -lastScrollPos + 15);
	}
	
	public void ResetWidow()
	{
		UpdateWindow();
	}
	
	public void UpdateNew()
	{
		// Clears NEW on every row and hides the current tab's badge. Clearing scrollTarget makes a
		// later ScrollItem do nothing.
		foreach (Transform t in scrollView.transform) {
			ShopItem shopItem = t.GetComponent<ShopItem>();
			shopItem.SetNewIcon(false);
			newList[selectWindowNo - 1].SetActive(false);
		}
		scrollTarget = null;
	}
	
	/// <summary>
	/// Picks the variant to display from how many are already bought. After one purchase it uses
	/// ItemId2, and after two it uses ItemId3, each only if set (not "0") and unlocked; otherwise
	/// it uses the base ItemId. Example: nowBuyCount 1 with ItemId2 "0" returns ItemId.
	/// </summary>
	private string GetSellBuildingId(MasterShop masterShop, int nowBuyCount)
	{
		string retItemId = masterShop.ItemId;
		
		if (nowBuyCount == 1 && masterShop.ItemId2 != "0" && CommonFunc.SystemOpenCheckItem(masterShop.ItemId2)) {
			retItemId = masterShop.ItemId2;
		}
		else if (nowBuyCount == 2 && masterShop.ItemId3 != "0" && CommonFunc.SystemOpenCheckItem(masterShop.ItemId3)) {
			retItemId = masterShop.ItemId3;
		}
		
		return retItemId;
	}
	
	/// <summary>
	/// Looks up the item's limit rows, throwing if the id is absent. Every row whose Lv is at or
	/// below the player level overwrites the result, so the last qualifying row wins, and 0 is
	/// returned if none qualifies.
	/// </summary>
	private int GetSellLimit(MasterShop shopItemData)
	{
		int retSellLimit = 0;
		MasterShop masterShop = shopItemData;
		string itemId = masterShop.ItemId;
		List<MasterShopSellLimit> sellLimitDataList = masterShopSellLimit[itemId];
		int nowLv = PlayerDataCenter.PlayerData.Lv;
		for (int i = 0; i < sellLimitDataList.Count; i++) {
			if (int.Parse(sellLimitDataList[i].Lv) <= nowLv) {
				retSellLimit = int.Parse(sellLimitDataList[i].Limit);
				// On tab 1 the limit instead counts unlocked variants. For example, ItemId2
				// unlocked and ItemId3 locked gives 2. ItemId3 is only considered when ItemId2 is
				// not "0".
				if (selectWindowNo == 1) {
					retSellLimit = 1;
					if (masterShop.ItemId2 != "0") {
						if (CommonFunc.SystemOpenCheckItem(masterShop.ItemId2)) {
							retSellLimit = 2;
						}
						if (masterShop.ItemId3 != "0" && CommonFunc.SystemOpenCheckItem(masterShop.ItemId3)) {
							retSellLimit = 3;
						}
					}
				}
			}
		}

		return retSellLimit;
	}
	
	public void UpdateWindow()
	{
		// Saves the current position before the rebuild so SetLastScrollPos can return to it.
		lastScrollPos = scrollViewTran.localPosition.y;
		
		arrowTop.SetActive(false);
		arrowBottom.SetActive(false);
		
		// Unity's Destroy takes effect after the current frame's update, so the old rows remain
		// children until then.
		foreach (Transform t in scrollView.transform) {
			Destroy(t.gameObject);
		}
				
		int index = 0;
		
		if (selectWindowNo != 4) {
			if (selectWindowNo == 1) {
				// Returning here leaves the list empty and skips everything below, so rowCount,
				// the badges and the scroll bookkeeping keep their previous values.
				if (CommonFunc.SystemOpenCheckSystem("6010200028") == false) {
					return;
				}
			}
			if (selectWindowNo == 3) {
				if (CommonFunc.SystemOpenCheckSystem("6010200031") == false || PlayerDataCenter.PlayerData.MysteryProgress < 7) {
					return;
				}
			}
			
			scrollView.GetComponent<UIScrollView>().ResetPosition();
			
			// Throws if the master data has no rows for this tab number.
			List<MasterShop> dataList = masterShop[selectWindowNo.ToString()];
			
			string shopMessage = string.Empty;
			scrollTarget = null;
			
			// 通常のリスト
			int myLv = PlayerDataCenter.PlayerData.Lv;
			// First pass: on tab 1 it places only items built in the current scene, and the second
			// pass appends the rest. On tabs 2 and 3 every item is placed here.
			for (int i = 0; i < dataList.Count; i++) {
				MasterShop shopItemData = dataList[i];
				string itemId = shopItemData.ItemId;
				
				// Items with no release-condition entry are skipped in both passes.
				if (!MasterDataCenter.getMasterFunctionReleaseItemCondition.ContainsKey(itemId)) {
					continue;
				}
				
				int buyCount = PlayerDataCenter.ShopData.GetBuyItemCount(itemId);
				// The limit comes from the base row, while on tab 1 the displayed id switches to
				// the variant matching buyCount.
				int sellLimit = GetSellLimit(dataList[i]);
				if (selectWindowNo == 1) {
					itemId = GetSellBuildingId(shopItemData, buyCount);
				}
				
				// A row is dropped only when all of these hold: tab 1, at least one bought,
				// buyCount equals sellLimit, and the displayed id contains "20310010". Example:
				// tab 1, 2 bought of limit 2, and a matching id means no row.
				if (buyCount == 0 || buyCount != sellLimit || selectWindowNo != 1 || itemId.IndexOf("20310010") == -1) {
					if (selectWindowNo != 1 || CommonFunc.GetSceneStr(GetBuildAreaName(shopItemData)) == Application.loadedLevelName) {
						GameObject obj = Instantiate(ResourceManager.Load("Prefabs/Common/Window/ShopItem")) as GameObject;
						obj.transform.parent = scrollView.transform;
						obj.transform.localScale = Vector3.one;
						// index counts only placed rows, so there are no gaps.
						obj.transform.localPosition = new Vector3(0f, -index * SHOP_ITEM_HEIGHT, 0f);
						obj.name = "ShopItem";
						
						// 解放レベルチェック
						int lv = int.Parse(shopItemData.Lv);
						int no = int.Parse(shopItemData.MysteryProgress);
						if (selectWindowNo == 1) {
							// On tab 1 the progress threshold comes from the release condition of
							// the displayed variant.
							no = int.Parse(MasterDataCenter.getMasterFunctionReleaseItemCondition[itemId].MysteryProgress);
						}
						// Lock checks run in order (level, progress, area), and the first failure
						// builds a locked row with its message.
						if (myLv < lv) {
							shopMessage = string.Format(LocalizeManager.LoadText("SHOPTEXT_12_ShopTabBuildingUnlockLevel"), shopItemData.Lv);
							obj.GetComponent<ShopItem>().SetData(shopItemData, itemId, buyCount, sellLimit, false, shopMessage);
						}
						// 解放クエストの進行状況のチェック
						else if (PlayerDataCenter.PlayerData.MysteryProgress < no) {
							shopMessage = string.Format(LocalizeManager.LoadText("SHOPTEXT_13_ShopTabBuildingUnlockKQuest"), shopItemData.MysteryProgress);
							obj.GetComponent<ShopItem>().SetData(shopItemData, itemId, buyCount, sellLimit, false, shopMessage);
						}
						else if (selectWindowNo < 3 && CommonFunc.GetSceneStr(GetBuildAreaName(shopItemData)) != Application.loadedLevelName) {
							shopMessage = string.Format(LocalizeManager.LoadText("SHOPTEXT_14_ShopTabBuildingUnlockArea"), CommonFunc.GetSceneName(CommonFunc.GetSceneStr(GetBuildAreaName(shopItemData))));
							obj.GetComponent<ShopItem>().SetData(shopItemData, itemId, buyCount, sellLimit, false, shopMessage);
						}
						else {
							// 2個目から解禁状態をチェックする			
							if (selectWindowNo == 1 && buyCount == sellLimit) {
								if (sellLimit == 1 && shopItemData.ItemId2 != "0") {
									int no2 = int.Parse(MasterDataCenter.getMasterFunctionReleaseItemCondition[shopItemData.ItemId2].MysteryProgress);
									shopMessage = string.Format(LocalizeManager.LoadText("SHOPTEXT_13_ShopTabBuildingUnlockKQuest"), no2);
									obj.GetComponent<ShopItem>().SetData(shopItemData, itemId, buyCount, sellLimit + 1, false, shopMessage);
								}
								else if (sellLimit == 2 && shopItemData.ItemId3 != "0") {
									int no2 = int.Parse(MasterDataCenter.getMasterFunctionReleaseItemCondition[shopItemData.ItemId3].MysteryProgress);
									shopMessage = string.Format(LocalizeManager.LoadText("SHOPTEXT_13_ShopTabBuildingUnlockKQuest"), no2);
									obj.GetComponent<ShopItem>().SetData(shopItemData, itemId, buyCount, sellLimit + 1, false, shopMessage);
								}
								else {
									obj.GetComponent<ShopItem>().SetData(shopItemData, itemId, buyCount, sellLimit);
								}
							}
							else {
								obj.GetComponent<ShopItem>().SetData(shopItemData, itemId, buyCount, sellLimit);
							}
						
							
						}
						
						ShopItem shopItem = obj.GetComponent<ShopItem>();
						// NEW is shown until the item is marked as seen, provided it is unlocked
						// by level and progress. Outside tutorials the first such row becomes
						// scrollTarget.
						if (PlayerDataCenter.ShopData.GetShopShowEndFlg(shopItemData.ItemId) == false && myLv >= int.Parse(shopItemData.Lv) && PlayerDataCenter.PlayerData.MysteryProgress >= int.Parse(shopItemData.MysteryProgress)) {
							shopItem.SetNewIcon(true);
							shopItem.SetNewIcon(true);
							if (CommonFunc.TutorialNo == null && scrollTarget == null) {
								scrollTarget = obj;
							}
						}
						else {
							shopItem.SetNewIcon(false);
						}
						
						index++;
					}
				}
			}
			
			// Second pass for tab 1: items from other scenes, using the base ItemId rather than
			// the variant.
			if (selectWindowNo == 1) {
				for (int i = 0; i < dataList.Count; i++) {
					MasterShop shopItemData = dataList[i];
					
					string itemId = shopItemData.ItemId;
					if (!MasterDataCenter.getMasterFunctionReleaseItemCondition.ContainsKey(itemId)) {
						continue;
					}
					int sellCount = PlayerDataCenter.ShopData.GetBuyItemCount(itemId);
					int sellLimit = GetSellLimit(dataList[i]);
					
					// Skipped only when the purchase count equals the limit and the id contains
					// the substring.
					if(sellCount != sellLimit || itemId.IndexOf("20310010") == -1){
						if (CommonFunc.GetSceneStr(GetBuildAreaName(shopItemData)) != Application.loadedLevelName){
							GameObject obj = GameObject.Instantiate(ResourceManager.Load("Prefabs/Common/Window/ShopItem")) as GameObject;
							obj.transform.parent = scrollView.transform;
							obj.transform.localScale = Vector3.one;
							obj.transform.localPosition = new Vector3(0f, -index * SHOP_ITEM_HEIGHT, 0f);
							obj.name = "ShopItem";
							
							// 解放レベルチェック
							int lv = int.Parse(shopItemData.Lv);
							int no = int.Parse(shopItemData.MysteryProgress);
							if (selectWindowNo == 1) {
								no = int.Parse(MasterDataCenter.getMasterFunctionReleaseItemCondition[itemId].MysteryProgress);
							}
							
							// The scene differs here, so when the level and progress checks pass,
							// the area branch always applies. Every row in this pass is therefore
							// set as locked.
							if (myLv < lv) {
								shopMessage = string.Format(LocalizeManager.LoadText("SHOPTEXT_12_ShopTabBuildingUnlockLevel"), shopItemData.Lv);
								obj.GetComponent<ShopItem>().SetData(shopItemData, itemId, sellCount, sellLimit, false, shopMessage);
							}
							// 解放クエストの進行状況のチェック
							else if (PlayerDataCenter.PlayerData.MysteryProgress < no) {
								shopMessage = string.Format(LocalizeManager.LoadText("SHOPTEXT_13_ShopTabBuildingUnlockKQuest"), shopItemData.MysteryProgress);
								obj.GetComponent<ShopItem>().SetData(shopItemData, itemId, sellCount, sellLimit, false, shopMessage);
							}
							else if (selectWindowNo < 3 && CommonFunc.GetSceneStr(GetBuildAreaName(shopItemData)) != Application.loadedLevelName) {
								shopMessage = string.Format(LocalizeManager.LoadText("SHOPTEXT_14_ShopTabBuildingUnlockArea"), CommonFunc.GetSceneName(CommonFunc.GetSceneStr(GetBuildAreaName(shopItemData))));
								obj.GetComponent<ShopItem>().SetData(shopItemData, itemId, sellCount, sellLimit, false, shopMessage);
							}
							
							ShopItem shopItem = obj.GetComponent<ShopItem>();
							if (PlayerDataCenter.ShopData.GetShopShowEndFlg(shopItemData.ItemId) == false && myLv >= int.Parse(shopItemData.Lv) && PlayerDataCenter.PlayerData.MysteryProgress >= int.Parse(shopItemData.MysteryProgress)) {
								shopItem.SetNewIcon(true);
								shopItem.SetNewIcon(true);
								if (CommonFunc.TutorialNo == null && scrollTarget == null) {
									scrollTarget = obj;
								}
							}
							else {
								shopItem.SetNewIcon(false);
							}
							
							index++;
						}
					}
				}
				
				// During this tutorial step the grid is re-laid out 0.1 s later.
				if (CommonFunc.TutorialNo != null && CommonFunc.TutorialNo == "3015100010") {
					Invoke("Reposition", 0.1f);
				}
			}
			
			scrollView.GetComponent<UIScrollView>().ResetPosition();
			
			rowCount = index;
			// Three rows fit in view. Example: 5 rows gives 320 * 2 + 290 - 30 = 900.
			scrollBottomY = SHOP_ITEM_HEIGHT * (rowCount - 3) + scrollTopY - 30f;
			if (rowCount > 3) {
				arrowBottom.SetActive(true);
			}
			
			if (scrollTarget != null) {
				scrollView.transform.SetLocalPositionY(273f);
				scrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, -288f);
				StartCoroutine(ScrollNewItem());
			}
			
			// Refreshes all four badges from stored counts. When the shop menu flag is set, the
			// selected tab's stored count is zeroed, but its badge stays visible until the next
			// rebuild.
			for (int i = 0; i < 4; i++) {
				int nowShopNew = PlayerDataCenter.ShopData.GetShopTabNewCount(i + 1);
				if (nowShopNew == 0) {
					newList[i].SetActive(false);
				}
				else {
					newList[i].transform.FindChild("NewLabel").GetComponent<UILabel>().text = nowShopNew.ToString();
					newList[i].SetActive(true);
					if (nowShopNew != 0 && CommonFunc.getUIController().shopMenuOpenFlg == true) {
						PlayerDataCenter.ShopData.SetShopTabNewCount(selectWindowNo, 0);
					}
				}
			}
		}
		else if (selectWindowNo == 4) { // 売却
			// Sale tab: each stock key must exist in the decoration master, and entries with a
			// count of zero get no row.
			scrollView.GetComponent<UIScrollView>().ResetPosition();
			
			// 通常のリスト
			Dictionary<string, int> list = PlayerDataCenter.ShopData.ShopStockList;
			foreach (string key in list.Keys) {
				string itemId = key;
				int count = list[key];
				if (count > 0) {
					MasterDecoration masterDeco = MasterDataCenter.getMasterDecoration[itemId];
					
					GameObject obj = Instantiate(ResourceManager.Load("Prefabs/Common/Window/ShopItem")) as GameObject;
					obj.transform.parent = scrollView.transform;
					obj.transform.localScale = Vector3.one;
					obj.transform.localPosition = new Vector3(0f, -index * SHOP_ITEM_HEIGHT, 0f);
					obj.name = "ShopItem";
					
					ShopItem shopItem = obj.GetComponent<ShopItem>();
					shopItem.SetStockData(masterDeco, count, true);
					shopItem.SetNewIcon(false);
					
					index++;
				}
			}
			
			// No arrow is turned on here; Update handles it on the next frame when there are more
			// than three rows.
			rowCount = index;
			scrollBottomY = SHOP_ITEM_HEIGHT * (rowCount - 3) + scrollTopY - 30f;
			
			scrollView.GetComponent<UIScrollView>().ResetPosition();
		}
		
		// 一つ前のScrollViewと扱いが違ったら一番上まで戻す
		if (scrollTarget == null && prevSelectWindowNo == selectWindowNo) {
			SetLastScrollPos();
		}
		else {
			lastScrollPos = 0f;
			prevSelectWindowNo = selectWindowNo;
		}
		
		// 未読Newを最小限に表示するチェック
		CommonFunc.ShopNewCheck();
		
		// 子供がいない場合は止めておく
		if (rowCount < 3) {
			scrollViewTran.GetComponent<UIScrollView>().enabled = false;
			scrollTarget = null;
		}
		else {
			scrollViewTran.GetComponent<UIScrollView>().enabled = true;
		}
	}
	
	/// <summary>
	/// リロケーション
	/// </summary>
	public void Reposition()
	{
		// Requires a UIGrid on the scroll view object.
		scrollView.GetComponent<UIGrid>().Reposition();
	}
	
	/// <summary>
	/// 新規商品表示時のアニメーション
	/// </summary>
	private IEnumerator ScrollNewItem()
	{
		scroll_now = true;
		
		// The wait lets the rebuilt rows settle and lets later code clear scrollTarget before the
		// distance is read.
		yield return new WaitForSeconds(0.1f);
		if (scrollTarget == null) {
			scroll_now = false;
			yield break;
		}
		float targetPos = scrollTarget.transform.localPosition.y;
		
		// Example: at y 273 with the target row at index 4 (y -1280), diff is 1280, moved 51.2 per
		// step over 25 steps.
		float diff = scrollView.transform.localPosition.y - 273f - targetPos;
		UIPanel panel = scrollView.GetComponent<UIPanel>();
		
		for (int i = 0; i < 25; i++) {
			if (scroll_now == false) break;
			
			float move = diff / 25;
			scrollView.transform.AddLocalPositionY(move);
			
			// Keeps the clip region following the moved content, with the same +15 relation as
			// SetLastScrollPos.
			panel.clipOffset = new Vector2(0f, -scrollView.transform.localPosition.y + 15);
			
			yield return new WaitForSeconds(0.01f);
		}
		
		scroll_now = false;
	}
	
	/// <summary>
	/// 商品の土地の場所を取得する
	/// </summary>
	public string GetBuildAreaName(MasterShop masterShop)
	{
		// Kind "1" reads the building table and "3" the decoration table. Kind "2" picks the
		// field-ridge or tree table by MoveType. Each lookup throws if the id is absent, and any
		// other kind returns an empty string.
		if (masterShop.Kind == "2" && masterShop.MoveType == "1") {
			return MasterDataCenter.getMasterFieldRidge[masterShop.ItemId].Area;
		}
		else if (masterShop.Kind == "2" && masterShop.MoveType == "2") {
			return MasterDataCenter.getMasterTree[masterShop.ItemId].Area;
		}
		else if (masterShop.Kind == "1") {
			return MasterDataCenter.getMasterBuilding[masterShop.ItemId].Area;
		}
		else if (masterShop.Kind == "3") {
			return MasterDataCenter.getMasterDecoration[masterShop.ItemId].Area;
		}
		
		return string.Empty;
	}
	
	public void OnTab1Click(GameObject obj = null)
	{
		// Stops any eased scroll before the list is rebuilt underneath it.
		scroll_now = false;
		
		// 制作リストチュートリアル中は抑止
		if (CommonFunc.TutorialNo == "3015100010") {
			return;
		}
		if (CommonFunc.SystemOpenCheckSystem("6080000011") == false) {
			return;
		}
		
		// The sound plays only when a sender is passed; calls from code with null stay silent.
		if (obj != null) {
			SoundManager.Instance.PlaySe(SoundManager.SeName.TabChangeArrowPush, 1f, 1f);
		}
		
		selectWindowNo = 1;
		for (int i = 0; i < tabList.Length; i++) {
			if (i == (selectWindowNo - 1)) {
				tabList[i].SetActive(true);
			}
			else {
				tabList[i].SetActive(false);
			}
		}
		
		nowTabMove = 0;
		tabMoveFlg = true;
		UpdateWindow();
		
		// ScrollViewの位置を戻す
		scrollView.transform.SetLocalPositionY(275);
		scrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, -255);
	}
	
	public void OnTab2Click(GameObject obj = null)
	{
		scroll_now = false;
		
		// 制作リストチュートリアル以外のチュートリアル中は抑止
		if (CommonFunc.TutorialNo != null && CommonFunc.TutorialNo != "3015100010") {
			return;
		}
		if (CommonFunc.SystemOpenCheckSystem("6080000021") == false) {
			return;
		}
		
		if (obj != null) {
			SoundManager.Instance.PlaySe(SoundManager.SeName.TabChangeArrowPush, 1f, 1f);
		}
		
		selectWindowNo = 2;
		for (int i = 0; i < tabList.Length; i++) {
			if (i == (selectWindowNo - 1)) {
				tabList[i].SetActive(true);
			}
			else {
				tabList[i].SetActive(false);
			}
		}
		
		nowTabMove = 0;
		tabMoveFlg = true;
		UpdateWindow();
		
		// ScrollViewの位置を戻す
		scrollView.transform.SetLocalPositionY(275);
		scrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, -255);
	}
	
	public void OnTab3Click(GameObject obj = null)
	{
		scroll_now = false;
		
		// Refused during any tutorial.
		if (CommonFunc.TutorialNo != null) {
			return;
		}
		if (CommonFunc.SystemOpenCheckSystem("6080000031") == false) {
			return;
		}
		
		if (obj != null) {
			SoundManager.Instance.PlaySe(SoundManager.SeName.TabChangeArrowPush, 1f, 1f);
		}
		
		selectWindowNo = 3;
		for (int i = 0; i < tabList.Length; i++) {
			if (i == (selectWindowNo - 1)) {
				tabList[i].SetActive(true);
			}
			else {
				tabList[i].SetActive(false);
			}
		}
		
		nowTabMove = 0;
		tabMoveFlg = true;
		UpdateWindow();
		
		// ScrollViewの位置を戻す
		scrollView.transform.SetLocalPositionY(275);
		scrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, -255);
	}
	
	public void OnTab4Click(GameObject obj = null)
	{
		scroll_now = false;
		
		// Refused during any tutorial.
		if (CommonFunc.TutorialNo != null) {
			return;
		}
		if (CommonFunc.SystemOpenCheckSystem("6080000041") == false) {
			return;
		}
		
		if (obj != null) {
			SoundManager.Instance.PlaySe(SoundManager.SeName.TabChangeArrowPush, 1f, 1f);
		}
		
		selectWindowNo = 4;
		for (int i = 0; i < tabList.Length; i++) {
			if (i == (selectWindowNo - 1)) {
				tabList[i].SetActive(true);
			}
			else {
				tabList[i].SetActive(false);
			}
		}
		
		nowTabMove = 0;
		tabMoveFlg = true;
		UpdateWindow();
		
		// ScrollViewの位置を戻す
		scrollView.transform.SetLocalPositionY(275);
		scrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, -255);
	}
	
	public void ResetShopItem()
	{
		// Captured before the rebuild so the stock list stays at the same scroll place afterwards.
		// Other tabs ignore the call.
		float posY = scrollViewTran.localPosition.y;
		
		if (selectWindowNo != 4) {
			return;
		}
		
		nowTabMove = 0f;
		tabMoveFlg = true;
		UpdateWindow();
		
		scrollViewTran.GetComponent<UIPanel>().clipOffset = new Vector2(0, -posY);
		scrollViewTran.SetLocalPositionY(posY);
	}
}
