/*
 * Builds a paged picker of items one workshop can craft, plus that workshop's production racks.
 * LoadWorkShopData collects up to eleven item ids from the workshop's master record, sorts and
 * trims them, creates one page dot per page of four items, and then calls UpdateWindow.
 * UpdateWindow fills the four item slots for currentPage, greys out items above the player's
 * level, builds each rack from the player's workshop data, and marks the current page dot.
 * OnWorkItemChange cycles the page, and Update redraws when a drag ends. LoadWorkShopData must run
 * first, because workItemIdList and workShopId are set only there.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WorkWindowManager : MonoBehaviour {
	/// <summary>
	/// Item slots filled by UpdateWindow, which indexes 0 to 3, so at least four are needed.
	/// </summary>
	public GameObject[] workItem;
	/// <summary>
	/// One object per rack index; the add-rack prices cover indexes 2 to 8.
	/// </summary>
	public GameObject[] workRackList;
	public UILabel workShopNameLabel;
	public GameObject changeBtn;
	public UIGrid pageGrid;
	
	/// <summary>
	/// Page number starting at 1; a page shows items (currentPage-1)*4 to (currentPage-1)*4+3.
	/// </summary>
	private int currentPage;
	private int maxPage;
	private List<string> showSeedList;
	private string workShopId;
	private List<KeyValuePair<string, int>> workItemIdList;
	private MasterWorkShop masterWorkShopData;
	
	/// <summary>
	/// Returned by the leftWidth and rightWidth getters; no code here changes either width.
	/// </summary>
	private float _leftWidth = 650f;
	private float _rightWidth = 1250f;
	
	/// <summary>
	/// Set from outside through DragFlg; while true, the next mouse-button release redraws the
	/// window, and UpdateWindow clears it again.
	/// </summary>
	private bool dragFlg;

	private void Awake()
	{
		changeBtn.SetActive(false);
		dragFlg = false;
	}
	
	public bool DragFlg {
		get {
			return dragFlg;	
		}
		
		set {
			dragFlg = value;	
		}
	}
	
	/// <summary>
	/// Item1 is always added, while Item2 to Item11 are skipped when empty. Each Lv is read with
	/// int.Parse, so a non-numeric level throws.
	/// </summary>
	public void LoadWorkShopData(string workShopId) {
		this.currentPage = 1;
		this.maxPage = 1;
		this.workShopId = workShopId;
		this.masterWorkShopData = MasterDataCenter.getMasterWorkShop[workShopId];
		
		workItemIdList = new List<KeyValuePair<string, int>>();
		
		workItemIdList.Add(new KeyValuePair<string, int>(masterWorkShopData.Item1, int.Parse(MasterDataCenter.getMasterItem[masterWorkShopData.Item1].Lv)));
		
		if (masterWorkShopData.Item2 != string.Empty) {
			workItemIdList.Add(new KeyValuePair<string, int>(masterWorkShopData.Item2, int.Parse(MasterDataCenter.getMasterItem[masterWorkShopData.Item2].Lv)));
		}
		
		if (masterWorkShopData.Item3 != string.Empty) {
			workItemIdList.Add(new KeyValuePair<string, int>(masterWorkShopData.Item3, int.Parse(MasterDataCenter.getMasterItem[masterWorkShopData.Item3].Lv)));
		}
		
		if (masterWorkShopData.Item4 != string.Empty) {
			workItemIdList.Add(new KeyValuePair<string, int>(masterWorkShopData.Item4, int.Parse(MasterDataCenter.getMasterItem[masterWorkShopData.Item4].Lv)));
		}
		
		if (masterWorkShopData.Item5 != string.Empty) {
			workItemIdList.Add(new KeyValuePair<string, int>(masterWorkShopData.Item5, int.Parse(MasterDataCenter.getMasterItem[masterWorkShopData.Item5].Lv)));
		}
		
		if (masterWorkShopData.Item6 != string.Empty) {
			workItemIdList.Add(new KeyValuePair<string, int>(masterWorkShopData.Item6, int.Parse(MasterDataCenter.getMasterItem[masterWorkShopData.Item6].Lv)));
		}
		
		if (masterWorkShopData.Item7 != string.Empty) {
			workItemIdList.Add(new KeyValuePair<string, int>(masterWorkShopData.Item7, int.Parse(MasterDataCenter.getMasterItem[masterWorkShopData.Item7].Lv)));
		}
		
		if (masterWorkShopData.Item8 != string.Empty) {
			workItemIdList.Add(new KeyValuePair<string, int>(masterWorkShopData.Item8, int.Parse(MasterDataCenter.getMasterItem[masterWorkShopData.Item8].Lv)));
		}
		
		if (masterWorkShopData.Item9 != string.Empty) {
			workItemIdList.Add(new KeyValuePair<string, int>(masterWorkShopData.Item9, int.Parse(MasterDataCenter.getMasterItem[masterWorkShopData.Item9].Lv)));
		}
		
		if (masterWorkShopData.Item10 != string.Empty) {
			workItemIdList.Add(new KeyValuePair<string, int>(masterWorkShopData.Item10, int.Parse(MasterDataCenter.getMasterItem[masterWorkShopData.Item10].Lv)));
		}
		
		if (masterWorkShopData.Item11 != string.Empty) {
			workItemIdList.Add(new KeyValuePair<string, int>(masterWorkShopData.Item11, int.Parse(MasterDataCenter.getMasterItem[masterWorkShopData.Item11].Lv)));
		}
		
		// Orders by level ascending, then by id; for example (A,3),(B,1),(C,1) becomes B, C, A.
		Comparison<KeyValuePair<string, int>> comparison = (a, b) => {
			if (a.Value == b.Value) {
				return a.Key.CompareTo(b.Key);
			}
			
			return a.Value - b.Value;
		};
		
		workItemIdList.Sort(comparison);
		
		// レベル制限解放条件にないアイテムを削除(通常は有り得ない)
		// レベル制限がプレイヤーより大きい物もリストから省く
		for (int i = 0; i < workItemIdList.Count; i++) {
			// Removing entry i moves the next entry into slot i, so i is decremented to check that
			// entry too.
			if (!MasterDataCenter.getMasterFunctionReleaseItemCondition.ContainsKey(workItemIdList[i].Key)) {
				UnityEngine.Debug.LogWarning("Item" + workItemIdList[i].Key + "の機能解放データがありません");
				workItemIdList.RemoveRange(i, 1);
				--i;
			} else if (workItemIdList[i].Value > PlayerDataCenter.PlayerData.Lv && workItemIdList.Count > i) {
				workItemIdList.RemoveRange(i + 1, workItemIdList.Count - (i + 1));
			}
		}
		
		// For example, 5 items give ceil(1.25) = 2 pages and 8 items give 2.
		maxPage = Mathf.CeilToInt(workItemIdList.Count / 4f);
		
		// The dot row is hidden only when there is exactly one page.
		if (maxPage == 1) {
			pageGrid.gameObject.SetActive(false);
		}
		
		// The page button appears only when a second page exists, that is, with more than four
		// items.
		if (workItemIdList.Count < 5) {
			changeBtn.SetActive(false);
		} else {
			changeBtn.SetActive(true);
		}
		
		// Dots are added as grid children in page order; UpdateWindow relies on that order to
		// highlight the current page.
		for (int i = 0;i < maxPage; i++) {
			GameObject g = Instantiate(ResourceManager.Load("Prefabs/Common/UI/DotIcon")) as GameObject;
			g.transform.parent = pageGrid.transform;
			g.transform.localScale = Vector3.one;
		}
		
		pageGrid.Reposition();
		workShopNameLabel.text = MasterDataCenter.getMasterItemText[workShopId].Name;
		UpdateWindow();
		
		if (CommonFunc.TutorialNo != null && CommonFunc.TutorialNo == "3015100110")
		{
			CommonFunc.CreateHand(transform, new Vector3(-180, 530, 0), true);
		}
		else if (CommonFunc.TutorialNo != null && CommonFunc.TutorialNo == "3015100111")
		{
			// The negative x scale mirrors the pointer horizontally.
			GameObject hand = CommonFunc.CreateHand(transform, new Vector3(-190, -320, 0), true);
			hand.transform.SetLocalScaleX(-1);
		}
	}

	public void Update () {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			Transform parentTransform = CommonFunc.GetUIRoot().transform;
			// Escape acts only when this window is the last child of the UI root, compared by
			// name; it then closes the window and opens the exit confirmation.
			if (gameObject.name == parentTransform.GetChild(parentTransform.childCount - 1).name) {
				CloseWindow();
				CommonFunc.CreateWindow("Prefabs/Common/Window/ExitConfirmWindow", "ExitConfirmWindow", SoundManager.SeName.WindowOpen);
			}
		} else if (dragFlg && Input.GetMouseButtonUp(0)) {
			UpdateWindow();
		} else if (dragFlg && CommonFunc.TutorialNo != null && CommonFunc.TutorialNo == "3015100110" && transform.FindChild("Hand") != null)
		{
			Destroy(transform.FindChild("Hand").gameObject);
		}
	}

	public void OnWorkItemChange() {
		SoundManager.Instance.PlaySe(SoundManager.SeName.TabChangeArrowPush);
		
		// Wraps around; with maxPage 3, page 3 goes back to page 1.
		currentPage++;
		
		if (currentPage > maxPage) {
			currentPage = 1;
		}
		
		UpdateWindow();
	}
	
	public void UpdateWindow() {
		int playerLv = PlayerDataCenter.PlayerData.Lv;
		int itemNum = 0;
		
		dragFlg = false;
		
		for (int i = 0; i < 4; ++i) {
			// For example, page 2, slot 1 shows list index 5.
			itemNum = (currentPage - 1) * 4 + i;

			if (itemNum < workItemIdList.Count) {
				workItem[i].SetActive(true);
				MasterItem masterItem = MasterDataCenter.getMasterItem[workItemIdList[itemNum].Key];
				workItem[i].GetComponent<SelectWorkItem>().SetData(workItemIdList[itemNum].Key);
				// A locked item gets its collider disabled so it cannot be clicked, gets a label
				// showing the required level, and gets its icon dimmed to 30%.
				if (playerLv < int.Parse(masterItem.Lv)) {
					workItem[i].GetComponent<BoxCollider>().enabled = false;
					workItem[i].transform.FindChild("NoCreat/Label").GetComponent<UILabel>().text = string.Format(LocalizeManager.LoadText("PROCESSINGTEXT_0_ProcessingUnlock"), masterItem.Lv);
					workItem[i].transform.FindChild("NoCreat").gameObject.SetActive(true);
					workItem[i].transform.FindChild("Icon").GetComponent<UISprite>().color = new Vector4(0.3f, 0.3f, 0.3f, 1.0f);
				} else {
					workItem[i].GetComponent<BoxCollider>().enabled = true;
					workItem[i].transform.FindChild("NoCreat").gameObject.SetActive(false);
					workItem[i].transform.FindChild("Icon").GetComponent<UISprite>().color = Color.white;
				}
				
				//クレクエストチュートリアル中
				if (CommonFunc.TutorialNo != null && masterItem.ItemId == "2022061002")
				{
					// While any tutorial is active, this one item cannot be clicked, whatever the
					// player's level.
					workItem[i].GetComponent<BoxCollider>().enabled = false;
				}
			} else {
				workItem[i].SetActive(false);
			}
		}
		
		// UpdateWorkRack 追加 131108
		int rackMax =  PlayerDataCenter.GetWorkShopData(workShopId).RackCount;
		// rackMax is the number of racks the player has unlocked.
		WorkShopData workShopData = PlayerDataCenter.GetWorkShopData(workShopId);
				
		for (int j=0; j<workRackList.Length; j++ )
		{
			// 現在の解放数よりIndexが小さい場合
			if( j < rackMax )
			{
				// ラックを作り直す必要が有る
				string useitem = null;
				// If fewer items are being made than there are racks, the extra racks get a null
				// item.
				if(j<workShopData.CreateItemList.Count)
					useitem = workShopData.CreateItemList[j];
				workRackList[j].GetComponent<WorkItemRack>().SetData(workShopId, j, useitem, workShopData.CreateTime);
				workRackList[j].SetActive(true);
				workRackList[j].GetComponent<WorkItemRack>().HideAddRack();	
			}
			// 丁度解放の Index(現在の解放数+1+Offset)ならラック開放ボタンのみ使用可能なラックを表示する
			else if ( j == rackMax && rackMax<9)
			{
				workRackList[j].SetActive(true);
				workRackList[j].GetComponent<WorkItemRack>().SetData(workShopId, j, null, 0);
				MasterExtendWorkShop extendData = MasterDataCenter.getMasterExtendWorkShop[workShopId];
				int addRackPrice = 0;
				// Index j reads field RackOrb(j+1); for example, with four racks unlocked, index 4
				// shows RackOrb5. Indexes 0 and 1 keep a price of 0.
				if( j == 2 )
					addRackPrice = int.Parse( extendData.RackOrb3);
				if( j == 3 )
					addRackPrice = int.Parse( extendData.RackOrb4);
				if( j == 4 )
					addRackPrice = int.Parse( extendData.RackOrb5);
				if( j == 5 )
					addRackPrice = int.Parse( extendData.RackOrb6);
				if( j == 6 )
					addRackPrice = int.Parse( extendData.RackOrb7);
				if( j == 7 )
					addRackPrice = int.Parse( extendData.RackOrb8);
				if( j == 8 )
					addRackPrice = int.Parse( extendData.RackOrb9);
				workRackList[j].GetComponent<WorkItemRack>().ShowAddRack(addRackPrice);
			}
			else
			{
				// ラック開放ボタンも表示しない
				workRackList[j].GetComponent<WorkItemRack>().SetData(workShopId, j, null, 0);
				workRackList[j].SetActive(false);
			}
		}
		
		int pageNo = 1;
		
		// The first child matches page 1; only the current page's dot gets the selected sprite.
		foreach (Transform t in pageGrid.transform) {
			if (pageNo == currentPage) {
				t.GetComponent<UISprite>().spriteName = "itm_fuki_pmk_1";
			} else {
				t.GetComponent<UISprite>().spriteName = "itm_fuki_pmk_0";
			}
			
			++pageNo;
		}
		
		if (CommonFunc.TutorialNo != null && CommonFunc.TutorialNo == "3015100110") {
			// The tutorial pointer is created again on every redraw.
			CommonFunc.CreateHand(transform, new Vector3(-180, 530, 0), true);
		}
	}
	
	public void CloseWindow() {
		SoundManager.Instance.PlaySe(SoundManager.SeName.WindowClose);
		// The shared window reference is cleared before this object is destroyed.
		CommonFunc.UIWindow = null;
		Destroy(gameObject);
	}
	
	public void ShineRack(int rackNo) {
		// rackNo indexes workRackList directly, so a value outside the array throws.
		workRackList[rackNo].GetComponent<WorkItemRack>().Shine();
	}
	
	public float leftWidth {
		get {
			return _leftWidth;
		}
	}
	
	public float rightWidth {
		get {
			return _rightWidth;
		}
	}
}
