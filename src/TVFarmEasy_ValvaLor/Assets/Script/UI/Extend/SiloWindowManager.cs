/*
 * Builds a three-column grid of icons for the player's items whose master kind is "0", ordered by
 * count, and each frame shows up and down arrows from the scroll position when there are more than
 * three rows. When the window sits inside an outer scroll view, each item also gets a drag
 * component for that outer view, and Update picks which drag component stays active from the first
 * move of a drag, once SetToolTipObj has registered the pressed item. Inside the market window
 * items are renamed, unsellable ones are dimmed to 60% grey, and the extend button is hidden.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SiloWindowManager : MonoBehaviour {

	public GameObject upScrollArrow;
	public GameObject downScrollArrow;

	public UIScrollView scrollview;
	public GameObject extendBtn;

	private Transform scrollViewTran;

	private float scrollTopY = 222.0f;			// 一番上のポジション
	private float scrollBottomY;	// 一番下のポジション
	private int rowCount;

	private GameObject toolTipObj;
	private UIDragScrollView[] dragScrollView;
	private UIDragScrollView[] iconDragScrollView;
	private Vector3 prevPos;
	private bool isMoveCheck;

	public void Awake() {
		upScrollArrow.SetActive(false);
		downScrollArrow.SetActive(false);

		scrollViewTran = scrollview.transform;
		PlayerItemData playerItem = PlayerDataCenter.PlayerItemData;
		var playerItemList = playerItem.GetItemList;
		var masterItem = MasterDataCenter.getMasterItem;
		Transform scrollView = transform.FindChild("Scroll View");
		bool isMarketWindow = false;
		if (CommonFunc.GetUIRoot().transform.FindChild("MarketWindow") != null) isMarketWindow = true;

		int rowNum = 0;
		// 数の降順でソート
		List<KeyValuePair<string, int>> sortedList = new List<KeyValuePair<string,int>>();
		foreach (string key in playerItemList.Keys) {
			sortedList.Add (new KeyValuePair<string, int>(key, playerItemList[key]));
		}
		// Orders by count descending (b minus a) and equal counts by key, so counts 5, 9, 9 come
		// out 9, 9, 5 with the two nines in key order.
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
			if (MasterDataCenter.getMasterItem[sortedList[i].Key].Kind == "0") {
				GameObject obj = Instantiate(ResourceManager.Load("Prefabs/Common/Window/ItemTip")) as GameObject;
				obj.transform.parent = scrollView;
				// Row-major placement, 480 apart in x and 256 down in y: zero-based item 4 has
				// column 1 and row 1, so it goes to (-50, -256).
				obj.transform.localPosition = new Vector3(480 * (rowNum % 3) - 530, -256 * Mathf.Floor(rowNum / 3), -1);
				obj.transform.localScale = Vector3.one;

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
		transform.FindChild("Scroll View").GetComponentInChildren<UIScrollView>().ResetPosition();

		rowCount = Mathf.CeilToInt((float)rowNum / 3.0f);
		// Lowest scroll position at which the down arrow hides: with 10 items rowCount is 4 and
		// this is 256 + 222 - 30 = 448.
		scrollBottomY = (256.0f * (rowCount - 3)) + scrollTopY - 30.0f ;

		if (rowCount > 3) {
			downScrollArrow.SetActive(true);
		} else {
			// Three rows or fewer fit without scrolling, so dragging is turned off and the arrows
			// stay hidden, since Update only toggles them above three rows.
			transform.FindChild("Scroll View").GetComponentInChildren<UIScrollView>().enabled = false;
		}

		if (CommonFunc.TutorialNo == "3015100160") {
			CommonFunc.CreateHand(transform, new Vector3(430f,-486f, 0f), true);
		}
	}

	public void Start() {
		extendBtn.GetComponent<UIButtonMessage>().target = transform.parent.parent.gameObject;
		int silo = PlayerDataCenter.PlayerItemData.SiloLv;
        var silos = MasterDataCenter.getMasterExtendSilo;
		// The extend button is greyed out and made untappable when the master table has no entry
		// for the next silo level.
		if (!silos.ContainsKey((silo + 1).ToString())) {
			extendBtn.GetComponent<BoxCollider>().enabled = false;
			extendBtn.GetComponent<UISprite>().spriteName = "btt_L_base_bk";
		}
		// Nested in an outer scroll view three levels up, each item and its icon get an extra drag
		// component pointing at that outer view, giving them the two drag components Update
		// switches between.
		if (gameObject.transform.parent.parent.parent != null && gameObject.transform.parent.parent.parent.gameObject.name == "Scroll View") {
			Transform scrollView = transform.FindChild("Scroll View");
			foreach (Transform child in scrollView) {
				UIDragScrollView obj = child.gameObject.AddComponent<UIDragScrollView>();
				obj.scrollView = gameObject.transform.parent.parent.parent.GetComponent<UIScrollView>();
				UIDragScrollView objIcon = child.transform.FindChild ("Icon").gameObject.AddComponent<UIDragScrollView>();
				objIcon.scrollView = gameObject.transform.parent.parent.parent.GetComponent<UIScrollView>();
			}
		}

		if (CommonFunc.GetUIRoot().transform.FindChild("MarketWindow") != null) {
			extendBtn.SetActive (false);
		}
	}

	public void SetToolTipObj(GameObject obj) {
		toolTipObj = obj;
		dragScrollView = toolTipObj.GetComponents<UIDragScrollView>();
		iconDragScrollView = toolTipObj.transform.FindChild("Icon").GetComponents<UIDragScrollView>();
	}

	// 毎フレーム呼び出される
	public void Update() {
		if (rowCount > 3) {
		// アイテムが3列以上あったら前後の矢印の表示非表示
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

		// The press position is the reference for deciding the drag direction on the first frame
		// the pointer moves.
		if (Input.GetMouseButtonDown (0)) {
			prevPos = Input.mousePosition;
		}

		// Runs once per drag, guarded by isMoveCheck: a mostly horizontal move keeps only the
		// second drag components on, while a vertical or equal move keeps only the first.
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

		// On release both drag components are re-enabled and the registered item cleared, so
		// SetToolTipObj has to be called again for the next drag to be steered.
		if (Input.GetMouseButtonUp (0) && toolTipObj != null && dragScrollView.Length > 1) {
			toolTipObj = null;
			dragScrollView[0].enabled = true;
			iconDragScrollView[0].enabled = true;
			dragScrollView[1].enabled = true;
			iconDragScrollView[1].enabled = true;
			isMoveCheck = false;
		}
	}
}
