using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Shows the player's items in a three-column grid filtered by the selected tab, rebuilding the
/// grid on each tab change through UpdateWindow and ShowItem. The selected tab's sprite widens and
/// its icon slides over a short animation driven from Update, which also toggles the up and down
/// arrows from the scroll position and, when the window is nested in an outer scroll view, picks
/// which of an item's two drag components stays active from the first move of a drag. The extend
/// button is disabled at the highest storage level and hidden in the market window, and one
/// tutorial step locks tab changes.
/// </summary>
public class StorageWindowManager : MonoBehaviour {
	/// <summary>
	/// Tab sprite base size; the animation adds up to tabMovePos to its width, so a selected tab
	/// ends 264 wide.
	/// </summary>
	private const int tabSize = 224;
	/// <summary>
	/// Tab icon base x; it ends at -16 + 40 = 24 when the animation finishes.
	/// </summary>
	private const int iconPosx = -16;
	private const float tabMovePos = 40.0f;

	public GameObject[] tabList;

	public GameObject upScrollArrow;
	public GameObject downScrollArrow;

	public UIScrollView scrollview;
	public GameObject extendBtn;

	private Transform scrollViewTran;
	private float scrollTopY = 185.0f;			// 一番上のポジション
	private float scrollBottomY;	// 一番下のポジション



	/// <summary>
	/// Selected tab number, 1-based, used as tabList index plus one and in the child path "Tab{n}".
	/// </summary>
	private int selectWindowNo;
	/// <summary>
	/// Current animation offset, reset to 0 on each tab change and clamped at tabMovePos.
	/// </summary>
	private float nowTabMove;
	private bool tabMoveFlg;
	private int rowCount;
	private GameObject toolTipObj;
	private UIDragScrollView[] dragScrollView;
	private UIDragScrollView[] iconDragScrollView;
	private Vector3 prevPos;
	private bool isMoveCheck;



	public void Awake() {
		selectWindowNo = 1;
		nowTabMove = 0.0f;
		// Starting with the flag set makes tab 1 animate in on the first frames.
		tabMoveFlg = true;
		scrollViewTran = scrollview.transform;
		if (CommonFunc.TutorialNo == "3015100161") {
			CommonFunc.CreateHand(transform, new Vector3(430f,-486f, 0f), true);
		}
	}

	public void Start() {
		UpdateWindow();
		extendBtn.GetComponent<UIButtonMessage>().target = transform.parent.parent.gameObject;
		int storage = PlayerDataCenter.PlayerItemData.StorageLv;

		var storages = MasterDataCenter.getMasterExtendStorage;

		// No master entry for the next storage level means the button is greyed and its collider
		// turned off.
		if (!storages.ContainsKey((storage + 1).ToString())) {
			extendBtn.GetComponent<BoxCollider>().enabled = false;
			extendBtn.GetComponent<UISprite>().spriteName = "btt_L_base_bk";
		}

		if (CommonFunc.GetUIRoot().transform.FindChild("MarketWindow") != null) {
			extendBtn.SetActive (false);
		}
	}

	//scrollViewを登録する
	public void SetToolTipObj(GameObject obj) {
		toolTipObj = obj;
		dragScrollView = toolTipObj.GetComponents<UIDragScrollView>();
		iconDragScrollView = toolTipObj.transform.FindChild("Icon").GetComponents<UIDragScrollView>();
	}

	private void Update() {
		if (tabMoveFlg) {
			// At 640 units per second the 40-unit offset is reached in 1/16 s, after which the
			// flag stops further updates.
			nowTabMove += 640.0f * Time.deltaTime;
			if (nowTabMove >= tabMovePos) {
				nowTabMove = tabMovePos;
				tabMoveFlg = false;
			}
			// The selected tab's parts are found by path, so tabList[n-1] must contain
			// "Tab{n}/Sprite" and "Tab{n}/Icon".
			GameObject sprite = tabList[selectWindowNo - 1].transform.FindChild("Tab" + selectWindowNo + "/Sprite").gameObject;
			sprite.GetComponent<UISprite>().SetRect(-121, sprite.transform.localPosition.y, tabSize + nowTabMove, tabSize);
			Transform icon = tabList[selectWindowNo - 1].transform.FindChild("Tab" + selectWindowNo + "/Icon");
			icon.SetLocalPositionX(iconPosx + nowTabMove);
		}

		if (rowCount > 3) {

			if (scrollViewTran.localPosition.y <= scrollTopY) {
				upScrollArrow.SetActive(false);
			} else {
				upScrollArrow.SetActive(true);
			}

			if (scrollViewTran.localPosition.y >= scrollBottomY) {
				downScrollArrow.SetActive(false);
			} else {
				downScrollArrow.SetActive(true);
			}
		}

		if (Input.GetMouseButtonDown (0)) {
			prevPos = Input.mousePosition;
		}

		// Decided once per drag: mostly horizontal movement leaves only the second drag components
		// on the item and its icon, otherwise only the first.
		if (Input.GetMouseButton (0) && toolTipObj != null && !isMoveCheck && dragScrollView.Length > 1 && prevPos != Input.mousePosition) {
			Vector3 vec = Input.mousePosition - prevPos;
			if (Mathf.Abs (vec.x) > Mathf.Abs (vec.y)) {
				dragScrollView[0].enabled = false;
				iconDragScrollView[0].enabled = false;
				dragScrollView[1].enabled = true;
				iconDragScrollView[1].enabled = true;
			} else {
				dragScrollView[0].enabled = true;
				iconDragScrollView[0].enabled = true;
				dragScrollView[1].enabled = false;
				iconDragScrollView[1].enabled = false;
			}
				prevPos = Input.mousePosition;
				isMoveCheck = true;
		}

		// Release restores both drag components and clears the registered item, so the next drag
		// needs a new SetToolTipObj call.
		if (Input.GetMouseButtonUp (0) && toolTipObj != null && dragScrollView.Length > 1) {
			toolTipObj = null;
			dragScrollView[0].enabled = true;
			iconDragScrollView[0].enabled = true;
			dragScrollView[1].enabled = true;
			iconDragScrollView[1].enabled = true;
			isMoveCheck = false;
		}
	}

	public void UpdateWindow() {
		// Current children of scrollview are destroyed, then ShowItem rebuilds the grid for the
		// selected tab.
		foreach (Transform item in	scrollview.transform)
			Destroy(item.gameObject);
		ShowItem(selectWindowNo);
	}

	/// <summary>
	/// Counts placed items in rowNum, which sets rowCount and scrollBottomY for the arrow logic in
	/// Update.
	/// </summary>
	public void ShowItem(int selectWindowNo){
		upScrollArrow.SetActive(false);
		downScrollArrow.SetActive(false);
		PlayerItemData playerItem = PlayerDataCenter.PlayerItemData;
		var playerItemList = playerItem.GetItemList;
		var masterItem = MasterDataCenter.getMasterItem;
		Transform scrollView = transform.FindChild("Scroll View");
		int rowNum = 0;
		bool isMarketWindow = false;
		if (CommonFunc.GetUIRoot().transform.FindChild("MarketWindow") != null) isMarketWindow = true;

		// 数の降順でソート
		List<KeyValuePair<string, int>> sortedList = new List<KeyValuePair<string,int>>();
		foreach (string key in playerItemList.Keys) {
			sortedList.Add (new KeyValuePair<string, int>(key, playerItemList[key]));
		}
		// Count descending, ties ordered by key: counts 3, 7, 7 give 7, 7, 3.
		Comparison<KeyValuePair<string, int>> comparison = delegate(KeyValuePair<string, int> a, KeyValuePair<string, int> b) {
			if (a.Value == b.Value )
			{
				return a.Key.CompareTo(b.Key);
			}
			else
			{
				return b.Value - a.Value;
			}
		};
		sortedList.Sort(comparison);
			
		for (int i = 0; i < sortedList.Count; i++) {
			bool sortFlg = false;
			// Tab 1 keeps items whose master kind parses to 1 through 6, tab 2 those of kind 7 and
			// above.
			if (selectWindowNo == 1) {
				if (0 < int.Parse(MasterDataCenter.getMasterItem[sortedList[i].Key].Kind) && int.Parse(MasterDataCenter.getMasterItem[sortedList[i].Key].Kind) < 7) {
					sortFlg = true;
				}
			} else if (selectWindowNo == 2) {
				if (int.Parse(MasterDataCenter.getMasterItem[sortedList[i].Key].Kind) >= 7) {
					sortFlg = true;
				}
			}

			if (sortFlg){
				GameObject obj = Instantiate(ResourceManager.Load("Prefabs/Common/Window/ItemTip")) as GameObject;
				obj.transform.parent = scrollView;
				obj.transform.localScale = Vector3.one;
				// Same row-major grid as the silo list but 50 further left: zero-based item 3 goes
				// to (-580, -256).
				obj.transform.localPosition = new Vector3(480 * (rowNum % 3) - 580, -256 * Mathf.Floor(rowNum / 3), -1);
				// When nested three levels inside an outer "Scroll View", each new item and its
				// icon get a drag component aimed at that outer view; this runs on every rebuild
				// because the items are recreated on each tab change.
				if (gameObject.transform.parent.parent.parent != null && gameObject.transform.parent.parent.parent.gameObject.name == "Scroll View") {
					UIDragScrollView dragScrollViewObj = obj.gameObject.AddComponent<UIDragScrollView>();
					dragScrollViewObj.scrollView = gameObject.transform.parent.parent.parent.GetComponent<UIScrollView>();
					UIDragScrollView dragScrollViewIconObj = obj.transform.FindChild ("Icon").gameObject.AddComponent<UIDragScrollView>();
					dragScrollViewIconObj.scrollView = gameObject.transform.parent.parent.parent.GetComponent<UIScrollView>();
				}

				if (isMarketWindow) {
					obj.name = "MarketStreetSelectItem";
					if (masterItem[sortedList[i].Key].IsSell == "0") {
						obj.transform.FindChild("Icon").GetComponent<UISprite>().color = new Vector4(0.6f, 0.6f, 0.6f, 1.0f);
					}
				} else {
					obj.name = "ItemTip";
				}

				obj.transform.FindChild("Count").GetComponent<UILabel>().text = playerItemList[sortedList[i].Key].ToString();
				CommonFunc.SetItemTexture(obj.transform.FindChild("Icon").GetComponent<UISprite>(), masterItem[sortedList[i].Key].ItemId);
				obj.GetComponent<ItemTip>().ItemId = sortedList[i].Key;
				rowNum ++;
			}
		}
		scrollView.GetComponent<UIScrollView>().ResetPosition();

		rowCount = Mathf.CeilToInt((float)rowNum / 3.0f);
		// With scrollTopY 185 this is 256 * (rowCount - 3) + 155; for 12 items, rowCount 4 gives
		// 411.
		scrollBottomY = (256.0f * (rowCount - 3)) + scrollTopY - 30.0f ;
		if (rowCount > 3) {
			downScrollArrow.SetActive(true);
			// Scrolling is re-enabled here because a previous tab with fewer rows may have
			// switched it off.
			scrollView.GetComponentInChildren<UIScrollView>().enabled = true;
		} else {
			// For three rows or fewer the panel is put back at a fixed y and clip offset and
			// dragging is disabled.
			scrollView.transform.SetLocalPositionY(177);
			scrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, -221);
			scrollView.GetComponentInChildren<UIScrollView>().enabled = false;
		}
	}

	public void OnTab1Click() {
		// While this tutorial step is active no tab can be changed.
		if (CommonFunc.TutorialNo == "3015100161") {
			return;
		}

		// Tab 1 only switches when the system check for its id passes; tab 2 checks its own id.
		if (!CommonFunc.SystemOpenCheckSystem("6070200111")) {
			return;
		}

		SoundManager.Instance.PlaySe(SoundManager.SeName.TabChangeArrowPush,1,1);
		selectWindowNo = 1;
		// Only the selected entry of tabList stays active, the animation restarts from 0, and the
		// grid is rebuilt.
		for (int i = 0; i < tabList.Length; i++) {
			if (i == selectWindowNo - 1) {
				tabList[i].SetActive(true);
			} else {
				tabList[i].SetActive(false);
			}
		}
		nowTabMove = 0.0f;
		tabMoveFlg = true;
		UpdateWindow();
	}
	
	public void OnTab2Click() {
		if (CommonFunc.TutorialNo == "3015100161") {
			return;
		}

		if (!CommonFunc.SystemOpenCheckSystem("6070200112")) {
			return;
		}
		SoundManager.Instance.PlaySe(SoundManager.SeName.TabChangeArrowPush,1,1);
		selectWindowNo = 2;
		for (int i = 0; i < tabList.Length; i++) {
			if (i == selectWindowNo - 1) {
				tabList[i].SetActive(true);
			} else {
				tabList[i].SetActive(false);
			}
		}
		nowTabMove = 0.0f;
		tabMoveFlg = true;
		UpdateWindow();
	}
	
	public void OnTab3Click() {
		if (CommonFunc.TutorialNo == "3015100161") {
			return;
		}

		SoundManager.Instance.PlaySe(SoundManager.SeName.TabChangeArrowPush,1,1);
		selectWindowNo = 3;
		for (int i = 0; i < tabList.Length; i++) {
			if (i == selectWindowNo - 1) {
				tabList[i].SetActive(true);
			} else {
				tabList[i].SetActive(false);
			}
		}
		nowTabMove = 0.0f;
		tabMoveFlg = true;
		UpdateWindow();
	}
	
	public void OnTab4Click() {
		if (CommonFunc.TutorialNo == "3015100161") {
			return;
		}

		SoundManager.Instance.PlaySe(SoundManager.SeName.TabChangeArrowPush,1,1);
		selectWindowNo = 4;
		for (int i = 0; i < tabList.Length; i++) {
			if (i == selectWindowNo - 1) {
				tabList[i].SetActive(true);
			} else {
				tabList[i].SetActive(false);
			}
		}
		nowTabMove = 0.0f;
		tabMoveFlg = true;
		UpdateWindow();
	}
}
