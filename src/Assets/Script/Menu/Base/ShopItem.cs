/*
 * Shows one entry of the shop or stock list and, when tapped, places its item on the stage.
 * SetData (shop goods) or SetStockData (decorations from stock) must run first: they fill the
 * labels and store the item id, kinds, pay type, price, factor and the isActive flag that later
 * calls read. OnClickEvent passes only active entries to Move, which maps the UI origin to a base
 * area name, gathers free spots that fit the item's size, picks the nearest, instantiates the
 * prefab there and hands it to a MoveObject via SetMoveObjectUI. DragShopItem instead builds the
 * prefab under this entry on the UI layer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 商品スクリプト.
public class ShopItem : MonoBehaviour {
	// 商品名ラベル.
	public UILabel itemNameLabel;
	// 商品説明ラベル.
	public UILabel itemDetailLabel;
	// 売却値ラベル.
	public UILabel sellMoneyLabel;
	// 商品残数ラベル.
	public UILabel countLabel;
	// 商品の画像.
	public UISprite itemSprite;
	// コインの画像.
	public UISprite coinSprite;
	// お店アイコンのオブジェクト
	public GameObject shopIcon;
	// NEWアイコンのオブジェクト
	public GameObject newObj;
	// 売り切れオブジェクト
	public GameObject soldOutObj;
	// 矢印オブジェクト
	public GameObject arrowObj;

	// お店の種類.
	private CommonConst.ShopKind shopKind;
	// 移動の種類.
	private CommonConst.MoveType moveType;
	// 支払いの種類.
	private CommonConst.PayType payType;
	// 商品のID.
	private string itemId;
	// 売却値.
	private int sellGold;
	// オーブを金に変換する割合.
	private float factor;
	// 在庫数から配置してるかどうか
	private bool isStock;
	// 有効か.
	private bool isActive;
	// ============================================================
	// プロパティ
	// ============================================================
	// 商品IDの取得.
	public string ItemId
	{
		get { return itemId; }
	}
	// お店の種類を取得.
	public CommonConst.ShopKind ShopKind
	{
		get { return shopKind; }
	}
	// 移動の方法の取得.
	public CommonConst.MoveType MoveType
	{
		get { return moveType; }
	}
    // ============================================================
    //  関数
    // ============================================================
    // セットデータ.
    public void SetStockData(MasterDecoration master, int count, bool isArea, string detail = "") {
		// Marks the entry as placed from stock; SetMoveObjectUI forwards this flag to
		// MoveObject.SetBuyItemData. No price is shown, so the sell label is cleared and the coin
		// icon hidden.
		isStock = true;

		MasterItemText masterText = MasterDataCenter.getMasterItemText[master.ItemId];
		itemNameLabel.text = masterText.Name;
		itemDetailLabel.text = masterText.Detail;
		sellMoneyLabel.text = string.Empty;
		coinSprite.gameObject.SetActive(false);
		itemSprite.spriteName = master.IconName;

		// 画像をピクセルに合わせる
		itemSprite.MakePixelPerfect();
		// MakePixelPerfect sizes the sprite to its source pixels, then the scale multiplies it by
		// 224/128 = 1.75, so a 128-pixel icon shows 224 units wide.
		itemSprite.transform.localScale = Vector3.one * 224f/128f;

		countLabel.text = count.ToString();
		itemId = master.ItemId;

		// Both are fixed to DECORARION, so Move and DragShopItem take their decoration branch for
		// every stock entry.
		shopKind = CommonConst.ShopKind.DECORARION;
		moveType = CommonConst.MoveType.DECORARION;


		// When isArea is false the entry is greyed out, its count cleared, its detail replaced by
		// the detail argument and isActive cleared, so OnClickEvent only beeps.
		if (isArea) {
			itemSprite.color = Color.white;
			transform.FindChild ("Bg").GetComponent<UISprite> ().color = Color.white;
			arrowObj.SetActive (true);
			isActive = true;
		} else {
			sellMoneyLabel.text = string.Empty;
			countLabel.text = string.Empty;
			transform.FindChild ("Bg").GetComponent<UISprite> ().color = new Vector4(0.8f,0.8f,0.8f,1f);
			itemDetailLabel.text = detail;
			itemSprite.color = new Vector4(0.3f,0.3f,0.3f,1f);
			arrowObj.SetActive (false);
			isActive = false;
		}
	}

	// セットデータ.
	public void SetData(MasterShop shopItemData, string itemId, int count, int maxCount = 0, bool isBuy = true, string detail = "") {
		isStock = false;
		this.itemId = itemId;
		// Kind, move type and pay type arrive as numeric strings in the shop master and are cast
		// to the enums; int.Parse throws FormatException on a non-numeric string.
		shopKind = (CommonConst.ShopKind)int.Parse(shopItemData.Kind);
		moveType = (CommonConst.MoveType)int.Parse(shopItemData.MoveType);
		payType = (CommonConst.PayType)int.Parse(shopItemData.PayType);

		MasterItemText masterText = MasterDataCenter.getMasterItemText [itemId];
		itemNameLabel.text = masterText.Name;
		// The text master holds line breaks as the two characters backslash and n; this turns them
		// into real newlines for the label.
		itemDetailLabel.text = masterText.Detail.Replace ("\\n", "\n");

		// 作物でフィールドの場合
		if (shopKind == CommonConst.ShopKind.CROP && moveType == CommonConst.MoveType.GROUND) {
			// データベースから情報を取得する.
			MasterFieldRidge fieldData = MasterDataCenter.getMasterFieldRidge [itemId];
			// Each branch reads price, icon and orb-to-gold factor from the master table matching
			// kind and move type; sellGold keeps the parsed price that SetMoveObjectUI passes on.
			// If no branch matches, these fields keep what they held before.
			sellMoneyLabel.text = fieldData.BuyGold;
			itemSprite.spriteName = fieldData.IconName;
			sellGold = int.Parse (fieldData.BuyGold);
			factor = float.Parse (fieldData.ChangeOrbToGoldFactor);
		}
		// 作物で木の場合
		else if (shopKind == CommonConst.ShopKind.CROP && moveType == CommonConst.MoveType.BUILDING) {
			// データベースから情報を取得する.
			MasterTree treeData = MasterDataCenter.getMasterTree [itemId];
			sellMoneyLabel.text = treeData.BuyGold;
			itemSprite.spriteName = treeData.IconName;
			sellGold = int.Parse (treeData.BuyGold);
			factor = float.Parse (treeData.ChangeOrbToGoldFactor);
		}
		// 建物の場合
		else if (shopKind == CommonConst.ShopKind.BUILDING) {
			// データベースから情報を取得する.
			MasterBuilding bldgData = MasterDataCenter.getMasterBuilding [itemId];
			sellMoneyLabel.text = bldgData.BuyPrice;
			itemSprite.spriteName = bldgData.IconName;
			sellGold = int.Parse (bldgData.BuyPrice);
			factor = float.Parse (bldgData.ChangeOrbToGoldFactor);
		}
		// 装飾品の場合
		else if (shopKind == CommonConst.ShopKind.DECORARION) {
			// データベースから情報を取得する.
			MasterDecoration decData = MasterDataCenter.getMasterDecoration [itemId];
			sellMoneyLabel.text = decData.BuyGold;
			itemSprite.spriteName = decData.IconName;
			sellGold = int.Parse (decData.BuyGold);
			factor = float.Parse (decData.ChangeOrbToGoldFactor);
		}

		// 画像をピクセルに合わせる
		itemSprite.MakePixelPerfect();
		itemSprite.transform.localScale = Vector3.one * 224f/128f;

		// 残り在庫数Label
		if (maxCount == 0) {
			// A maxCount of 0 means no purchase limit, so only the unlimited text is shown.
			countLabel.text = LocalizeManager.LoadText ("SHOPTEXT_25_ShopSellLimitOff");
		} else {
			// Remaining stock is maxCount minus the count already bought: with maxCount 5 and
			// count 2 the label is the limit text followed by 3.
			countLabel.text = LocalizeManager.LoadText ("SHOPTEXT_24_ShopSellLimitOn") + (maxCount - count);
		}

		// 通貨の種類によってスプライトを変える
		if (payType == CommonConst.PayType.GOLD) {
			// Only GOLD gets the gold icon; every other pay type shows the orb icon.
			coinSprite.spriteName = "ic_gold";
		} else {
			coinSprite.spriteName = "ic_orb";
		}
		// Re-enabled here because SetStockData hides the coin icon.
		coinSprite.gameObject.SetActive(true);

		// 売っている商品
		if (isBuy) {
			transform.FindChild ("Bg").GetComponent<UISprite> ().color = Color.white;
			itemSprite.color = Color.white;
			arrowObj.SetActive (true);
			isActive = true;
		}
		// 売っていない商品
		else {
			// Goods not on sale lose the count text, turn grey, show the detail argument instead
			// and are not clickable.
			countLabel.text = string.Empty;
			transform.FindChild ("Bg").GetComponent<UISprite> ().color = new Vector4 (0.8f, 0.8f, 0.8f, 1f);
			itemDetailLabel.text = detail;
			itemSprite.color = new Vector4 (0.3f, 0.3f, 0.3f, 1f);
			arrowObj.SetActive (false);
			isActive = false;
		}

		// 売り切れ
		if (maxCount != 0 && count == maxCount) {
			// Sold out is checked last so it overrides isBuy: with a limit set and count equal to
			// maxCount (5 of 5) the mark shows and the entry is disabled; otherwise the mark is
			// hidden, clearing it from an earlier call.
			soldOutObj.SetActive (true);
			arrowObj.SetActive (false);
			isActive = false;
		} else {
			soldOutObj.SetActive (false);
		}
	}

	// NEWアイコンフラグ.
	public void SetNewIcon(bool flg)
	{
		newObj.SetActive(flg);
	}

	// OnClick.
	public void OnClickEvent()
	{
		// Inactive entries (greyed, not on sale or sold out) only play the beep and never reach
		// Move.
		if (!isActive) {
			SoundManager.Instance.PlaySe (SoundManager.SeName.BEEP, 1f, 1f);
			return;
		}
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);

		// 徴収チュートリアルの手を削除
		if (CommonFunc.GetUIRoot().transform.FindChild("Anchor_BottomLeft/BtnShop/Hand") != null) {
			// Each tutorial hand is looked up by its path under the UI root and destroyed only if
			// it exists, so the click works with or without the tutorial.
			Destroy (CommonFunc.GetUIRoot().transform.FindChild("Anchor_BottomLeft/BtnShop/Hand").gameObject);
		}
		// 建物回収チュートリアルの手を削除
		if (CommonFunc.GetUIRoot().transform.FindChild("Anchor_BottomLeft/Hand") != null) {
			Destroy (CommonFunc.GetUIRoot().transform.FindChild("Anchor_BottomLeft/Hand").gameObject);
		}

		Move ();
	}

    // ドラック.
    public void DragShopItem()
    {
        // The branches below pick the prefab folder by move type and, for BUILDING, by kind: trees
        // come from Prefabs/Crop, other buildings from Prefabs/Building.
        GameObject obj = null;

        // フィールドの場合.
        if (moveType == CommonConst.MoveType.GROUND)
        {
            // FieldRidgeデータを取得する.
            MasterFieldRidge fieldData = MasterDataCenter.getMasterFieldRidge[itemId];

            // 畝のプレハブを生成する.
            obj = Instantiate(ResourceManager.Load("Prefabs/Crop/" + fieldData.PrefabName)) as GameObject;
		}
		// 建物の場合.
		else if(moveType == CommonConst.MoveType.BUILDING) {
			// 作物だった場合は作物のプレハブを参照.
			if (shopKind == CommonConst.ShopKind.CROP) {
				// Treeデータを取得する.
				MasterTree treeData = MasterDataCenter.getMasterTree[itemId];
				// 木のプレハブを生成する.
				obj = Instantiate(ResourceManager.Load("Prefabs/Crop/" + treeData.PrefabName)) as GameObject;
			} else {
				// Buildingデータを取得する.
				MasterBuilding buildingData = MasterDataCenter.getMasterBuilding[itemId];
				// 建物のプレハブを生成する.
				obj = Instantiate (ResourceManager.Load ("Prefabs/Building/" + buildingData.PrefabName)) as GameObject;
			}

			// 作物だったらデータを格納する.
			if(shopKind == CommonConst.ShopKind.CROP){
				// Trees get their item id and the WAIT growth status right after creation, as Move
				// does for placed trees.
				TreeManager treeMgr = obj.GetComponent<TreeManager>();
				treeMgr.ItemId = itemId;
				treeMgr.CropGrowStatus = CommonConst.CropGrowStatus.WAIT;
			}
		}
		// 装飾品の場合
		else if(moveType == CommonConst.MoveType.DECORARION) {
			// Itemデータを取得する.
			MasterDecoration itemData = MasterDataCenter.getMasterDecoration[itemId];

			// 装飾品のプレハブを生成する.
			obj = Instantiate(ResourceManager.Load("Prefabs/Decoration/" + itemData.PrefabName)) as GameObject;
		}

        // itemを購入リストの子にする.
        obj.transform.parent = this.transform;

        // 購入リストの情報をpositionとscaleに反映させる.
        obj.transform.localScale = Vector3.one;
        // The new object becomes a child of this entry at unit scale and sits on the icon's world
        // position, so it appears where the icon was.
        obj.transform.position = itemSprite.transform.position;
        obj.name = "ShopItem";

        // 全て第5層目にする
        Transform[] allTran = obj.transform.GetComponentsInChildren<Transform> ();
        // Layer 5 is Unity's built-in UI layer; every transform in the hierarchy, the root
        // included, is moved onto it.
        foreach (Transform obj2 in allTran) {
            obj2.gameObject.layer = 5;
        }
        MeshRenderer[] allMesh = obj.transform.GetComponentsInChildren<MeshRenderer> ();
        foreach (MeshRenderer obj2 in allMesh) {
            // Render queue 4000 is Unity's Overlay queue, drawn after the geometry and transparent
            // queues.
            obj2.GetComponent<Renderer> ().material.renderQueue = 4000;
        }
        // NGUIのDepthを変更
        UISprite[] allUI = obj.transform.GetComponentsInChildren<UISprite> ();
        foreach (UISprite obj2 in allUI) {
            obj2.depth = 100;
        }
        CommonFunc.SetDragItem (obj);
    }

	// 動かすオブジェクトの縮める率等を設定.
	public void SetMoveObjectUI(GameObject obj, int objSize, float uiYPos, string shopItemId, string prefabName)
	{
		// 移動UIを作成する.
		CommonFunc.gameState = CommonFunc.GameState.MOVE_ITEM;
		// gameState switches to MOVE_ITEM before the move UI is built. The MoveObject then gets
		// kind, move type, prefab name and size, plus pay type, price, factor and isStock stored
		// by SetData or SetStockData, so one of those must have run first.
		MoveObject moveObj = CommonFunc.SetMoveObjectUI (obj, null);
		moveObj.SetData (true, shopKind, moveType, prefabName, objSize);
		moveObj.PayType = payType;
		moveObj.SetBuyItemData (shopItemId, sellGold, factor, isStock);
	}

	// 配置可能な空き地（畝用）のリストを取得
	private List<string> GetEmptyGroundPos() {
		// Each free spot is the area name plus a partition digit 0 to 2, so area R01 partition 2
		// becomes R012; only open, editable areas and partitions with GroundType DEFAULT count.
		// Move later splits this id after three characters.
		List<string> retList = new List<string> ();


		Dictionary<string, AreaData> areaDataList = PlayerDataCenter.StageData (Application.loadedLevelName).GetAreaDataList();
		StageData sData = PlayerDataCenter.StageData (Application.loadedLevelName);
		foreach (string areaName in areaDataList.Keys) {
			// 開拓済みの場所のみ
			if (areaDataList[areaName].IsOpen && !sData.noEditAreaList.Contains(areaName)) {
				for (int i = 0; i < 3; i++) {
					if (areaDataList[areaName].GetGround(i).GroundType == CommonConst.GroundType.DEFAULT) {
						retList.Add (areaName + i);
					}
				}
			}
		}
		return retList;
	}

	// 配置可能な空き地（建物、作物用）のリストを取得
	private List<string> GetEmptyBuildingPos(int size) {
		// Entries are plain area names, each the leftmost area of a free span: size 2 also needs
		// the area GetRightAreaName returns, size 3 the next one after that. Each area in the span
		// must be open, outside noEditAreaList and have BuildType DEFAULT; any other size yields
		// an empty list.
		List<string> retList = new List<string> ();
	

		Dictionary<string, AreaData> areaDataList = PlayerDataCenter.StageData (Application.loadedLevelName).GetAreaDataList();
		StageData sData = PlayerDataCenter.StageData (Application.loadedLevelName);
		foreach (string areaName in areaDataList.Keys) {
			// 開拓済みの場所のみ
			if (areaDataList[areaName].IsOpen && !sData.noEditAreaList.Contains(areaName) && areaDataList[areaName].BuildType == CommonConst.BuildType.DEFAULT) {
				// 1サイズの場合
				if (size == 1) {
					retList.Add (areaName);
				}
				// 2サイズの場合
				else if (size == 2) {
					// A null right-hand name ends the span, so this area cannot host a size-2
					// item.
					string rArea = CommonFunc.GetRightAreaName (areaName);
					if (rArea != null &&
						areaDataList [rArea].IsOpen && !sData.noEditAreaList.Contains(rArea) && 
						areaDataList [rArea].BuildType == CommonConst.BuildType.DEFAULT) {
						retList.Add (areaName);
					}
				}
				// 3サイズの場合
				else if (size == 3) {
					string rArea = CommonFunc.GetRightAreaName (areaName);
					if (rArea != null &&
						areaDataList [rArea].IsOpen && !sData.noEditAreaList.Contains(rArea) && 
						areaDataList [rArea].BuildType == CommonConst.BuildType.DEFAULT) {
						string rArea2 = CommonFunc.GetRightAreaName (rArea);
						if (rArea2 != null && 
							areaDataList [rArea2].IsOpen && !sData.noEditAreaList.Contains(rArea2) && 
							areaDataList [rArea2].BuildType == CommonConst.BuildType.DEFAULT) {
							retList.Add (areaName);
						}
					}
				}
			}
		}
		return retList;
	}
		
	// 配置可能な空き地（装飾品用）のリストを取得
	private List<string> GetEmptyDecorationPos(int size) {
		// Each open area offers two decoration slots, 0 and 1, and an entry is the area name plus
		// the slot digit, such as L020.
		List<string> retList = new List<string> ();

		Dictionary<string, AreaData> areaDataList = PlayerDataCenter.StageData (Application.loadedLevelName).GetAreaDataList();
		foreach (string areaName in areaDataList.Keys) {
			// 開拓済みの場所のみ
			if (areaDataList[areaName].IsOpen) {
				for (int i = 0; i < 2; i++) {
					if (areaDataList[areaName].IsDecoration(i) == false) {
						// 1サイズの場合
						if (size == 1) {
							retList.Add (areaName + i);
						}
						// 2サイズの場合
						else if (size == 2) {
							// A size-2 item starting in slot 0 also needs slot 1 of the same area;
							// starting in slot 1 it needs slot 0 of the area to the right.
							int num = i;
							string area = areaName;
							if (i == 1) {
								area = CommonFunc.GetRightAreaName (areaName);
								num = 0;
							}
							else {
								num = 1;
							}
							if (area != null && areaDataList[area].IsOpen && 
								areaDataList[area].IsDecoration(num) == false) {
								retList.Add (areaName + i);
							}
						}
						// 3サイズの場合
						else if (size == 3) {
							// Size 3 from slot 0 needs slot 1 here and slot 0 to the right; from
							// slot 1 it needs both slots of the right-hand area.
							int num1 = i;
							string area1 = areaName;
							int num2 = i;
							string area2 = areaName;
							if (i == 1) {
								area1 = CommonFunc.GetRightAreaName (areaName);
								num1 = 0;
								area2 = area1;
								num2 = 1;
							}
							else {
								num1 = 1;
								area2 = CommonFunc.GetRightAreaName (areaName);
								num2 = 0;
							}
							if (area1 != null && area2 != null && areaDataList[area2].IsOpen && 
								areaDataList[area1].IsDecoration(num1) == false  && 
								areaDataList[area2].IsDecoration(num2) == false) {
								retList.Add (areaName + i);
							}
						}
					}
				}
			}
		}
		return retList;
	}

	// 設置場所を決める.
	public string GetSetAreaNo(List<string> emptyAreaList, string baseAreaNo)
	{
		// An empty list returns the empty string. Otherwise the scan keeps the entry with the
		// smallest distance below 999; ties keep the earlier entry because the comparison is
		// strict.
		string emptyNum = string.Empty;
		int minCount = 999;

		if (emptyAreaList.Count != 0) {
			// 一番近い距離を求める.
			for (int i = 0; i < emptyAreaList.Count; i++) {
				int d = GetAreaDistance (baseAreaNo, emptyAreaList [i]);

				if (d < minCount) {
					minCount = d;
					emptyNum = emptyAreaList [i];
				}
			}
		}
		return emptyNum;
	}

	// L01から何列右のR01か
	public int GetAreaDistance(string areaName1, string areaName2) {
		// Names map onto one number line: Lnn becomes 1 minus nn (L01 is 0, L02 is -1) and any
		// other prefix becomes nn (R01 is 1). Only characters 1 and 2 are read, so slot ids like
		// R012 work too. L02 and R01 give -1 and 1, distance 2.
		int areaNumber1 = 0;
		int areaNumber2 = 0;

		if (areaName1.IndexOf("L") == 0) {
			areaName1 = areaName1.Substring (1, 2);
			areaNumber1 = (int.Parse (areaName1) - 1) * -1;
		} else {
			areaName1 = areaName1.Substring (1, 2);
			areaNumber1 = int.Parse (areaName1);
		}
		if (areaName2.IndexOf("L") == 0) {
			areaName2 = areaName2.Substring (1, 2);
			areaNumber2 = (int.Parse (areaName2) - 1) * -1;
		} else {
			areaName2 = areaName2.Substring (1, 2);
			areaNumber2 = int.Parse (areaName2);
		}
		
		int distance = Mathf.Abs(areaNumber1 - areaNumber2);
		return distance;
	}
		
	// 警告ウィンドウ表示
	void CreateWarningWindow() {
		// Builds the common warning window with the localized shop NG title, text and button
		// label; Move shows it when no free spot exists.
		GameObject prefab = CommonFunc.CreateWindow ("Prefabs/Common/Window/CommonWarningWindow", 
			"WarningWindow", SoundManager.SeName.None, false);
		CommonWarningWindow warningWindow = prefab.GetComponent<CommonWarningWindow> ();
		warningWindow.SetData (LocalizeManager.LoadText("SHOPTEXT_18_ShopNgPopupTitle"),
			LocalizeManager.LoadText("SHOPTEXT_19_ShopNgPopupText"),
			LocalizeManager.LoadText("SHOPTEXT_20_ShopNgPopupButton"));
		warningWindow.ShowOkBtn (true);
	}
		
	/// <summary>
	/// With no free spot it shows the warning, closes the UI menu and returns before the shop-close
	/// message at the end.
	/// </summary>
	public void Move() {
        // カメラの位置を取得.
        Vector3 cameraPos = CommonFunc.GetMainCamera().transform.position;

        // 購入リストからUIの座標を見てXだけカメラの座標から決める.
        Vector3 movePos = CommonFunc.GetUIToMainPos(Vector3.zero);
		movePos.y = 0f;

		// A temporary object under GroundObject converts the world position into GroundObject's
		// local space; it is destroyed once the local x has been read.
		GameObject dummyObj = new GameObject ("DummyObj");
		dummyObj.transform.parent = CommonFunc.GetSceneRootTran ().FindChild ("GroundObject");
		dummyObj.transform.position = movePos;

		string baseAreaNo;
		Vector3 pos = dummyObj.transform.localPosition;
		// Areas are 294 units wide: areaNum = round((x + 294) / 294). Local x 0 gives 1 and L01,
		// 294 gives 2 and R01, 588 gives R02, and -294 gives 0 and L02.
		int areaNum = Mathf.RoundToInt ((pos.x + 294f)/294f);
		if (areaNum > 1) {
			baseAreaNo = "R" + string.Format ("{0:d2}", areaNum -1);
		} else {
			baseAreaNo = "L" + string.Format ("{0:d2}", Mathf.Abs(areaNum - 2));
		}
		Destroy (dummyObj);

		// 配置可能な場所がないかを調べる
		if(moveType == CommonConst.MoveType.GROUND) {
			// データベースから情報を取得する.
			MasterFieldRidge fieldData = MasterDataCenter.getMasterFieldRidge [itemId];

			// 空き地の存在を調べるためのリスト
			List<string> emptyAreaList = GetEmptyGroundPos ();
			// 空き地が存在しなかったら戻る
			if (emptyAreaList.Count == 0) {
				// 警告ウィンドウ表示
				CreateWarningWindow ();
				// ウィンドウを消す
				CommonFunc.CloseUIMenu ();
				return;
			}

			// 1.設置場所を決める.
			string emptyNum = GetSetAreaNo (emptyAreaList, baseAreaNo);

			// 2.畝を展開
			GameObject obj = Instantiate(ResourceManager.Load("Prefabs/Crop/" + fieldData.PrefabName)) as GameObject;
			obj.transform.parent = CommonFunc.GetSceneRootTran().FindChild("GroundObject");
			obj.transform.localScale = Vector3.one;

            // エリア名と場所の取得
            string areaName1 = emptyNum.Substring(0, 3);
			// The chosen id such as R012 splits into area R01 and partition 2.
			int partitionNumber = int.Parse(emptyNum.Substring(3, 1));
			obj.transform.localPosition = CommonFunc.GetGroundObjectPosition(areaName1, partitionNumber);

			// 層を下げる
			obj.transform.SetLocalPositionZ (-4500f);
			obj.name = "MoveCrop";

			// 動かす挙動の追加
			SetMoveObjectUI (obj, 1, 200f, itemId, fieldData.PrefabName);

			// エリアの設定
			MoveObject moveObj = obj.GetComponent<MoveObject> ();
			moveObj.areaNo = areaName1;
			moveObj.partitionNo = partitionNumber;

			// カメラ補正
			CommonFunc.MoveObjectFixCameraXY (obj.transform.position, 0.2f - cameraPos.y);
		}
		// 建物の場合.
		else if(moveType == CommonConst.MoveType.BUILDING) {

			// Declared before the branches so the shared z, name and tree steps below can use
			// whichever object was created.
			GameObject obj;
			// 作物の場合
			if (shopKind == CommonConst.ShopKind.CROP) {
				// データベースから情報を取得する.
				MasterTree treeData = MasterDataCenter.getMasterTree[itemId];

				// 配置スペースリストの作成
				List<string> emptyAreaList = GetEmptyBuildingPos(int.Parse(treeData.Size));
				// 空き地が存在しなかったら戻る
				if(emptyAreaList.Count == 0) {
					CreateWarningWindow();
					CommonFunc.CloseUIMenu();
					return;
				}

				// 1.設置場所を決める.
				string emptyNum = GetSetAreaNo(emptyAreaList, baseAreaNo);

				// 木のプレハブを展開
				obj = Instantiate (ResourceManager.Load ("Prefabs/Crop/" + treeData.PrefabName)) as GameObject;
				SetMoveObjectUI (obj, int.Parse (treeData.Size), 400f, itemId, treeData.PrefabName);
				obj.transform.parent = CommonFunc.GetSceneRootTran().FindChild("Building");
				obj.transform.localScale = Vector3.one;
                if (obj.GetComponent<BoxCollider2D>() != null)
                {
                    // The 2D collider is widened to the item's span minus a margin, size * 294 -
                    // 40, so size 2 gives 548; its height is unchanged.
                    obj.GetComponent<BoxCollider2D>().size = new Vector2(int.Parse(treeData.Size) * 294 - 40, obj.GetComponent<BoxCollider2D>().size.y);
                }
				obj.transform.localPosition = CommonFunc.GetBuildingPosition (emptyNum, int.Parse (treeData.Size));

				// エリアの設定
				MoveObject moveObj = obj.GetComponent<MoveObject> ();
				moveObj.areaNo = emptyNum;

				// カメラ補正
				CommonFunc.MoveObjectFixCameraXY (obj.transform.position, 0.2f - cameraPos.y);
			}
			// 作物以外の場合
			else {
				// データベースから情報を取得する.
				MasterBuilding buildingData = MasterDataCenter.getMasterBuilding [itemId];

				// 配置スペースリストの作成
				List<string> emptyAreaList = GetEmptyBuildingPos(int.Parse(buildingData.Size));
				// 空き地が存在しなかったら戻る
				if(emptyAreaList.Count == 0) {
					CreateWarningWindow();
					CommonFunc.CloseUIMenu();
					return;
				}

				// 1.設置場所を決める.
				string emptyNum = GetSetAreaNo(emptyAreaList, baseAreaNo);
					
				// 建物のプレハブを展開
				obj = Instantiate (ResourceManager.Load ("Prefabs/Building/" + buildingData.PrefabName)) as GameObject;
				SetMoveObjectUI (obj, int.Parse (buildingData.Size), 600f, itemId, buildingData.PrefabName);
				if (obj.GetComponent<WorkShopBase> () != null) {
					obj.GetComponent<WorkShopBase> ().WorkShopId = itemId;
				}
				// Prefabs whose name contains gate get a UIPanel through AddPanel after a short
				// delay.
				if (buildingData.PrefabName.IndexOf ("gate") != -1) {
					StartCoroutine (AddPanel (obj));
				}
				obj.transform.parent = CommonFunc.GetSceneRootTran().FindChild("Building");
				obj.transform.localScale = Vector3.one;
                if (obj.GetComponent<BoxCollider2D>() != null)
                {
                    obj.GetComponent<BoxCollider2D>().size = new Vector2(int.Parse(buildingData.Size) * 294 - 40, obj.GetComponent<BoxCollider2D>().size.y);
                }
				obj.transform.localPosition = CommonFunc.GetBuildingPosition (emptyNum, int.Parse (buildingData.Size));

				// エリアの設定
				MoveObject moveObj = obj.GetComponent<MoveObject> ();
				moveObj.areaNo = emptyNum;

				// カメラ補正
				CommonFunc.MoveObjectFixCameraXY (obj.transform.position, 0.2f - cameraPos.y);
			}


			// ショップアイテムに仮置きの建物のみに発生する層設定などを施す
			obj.transform.SetLocalPositionZ (-500f);
			obj.name = "MoveBuilding";

			// 作物だった場合、店IDがItemIdになるため、ここで建物のプレハブを作成し終わった後にItemIdを設定する
			if(shopKind == CommonConst.ShopKind.CROP){
				// The TreeManager gets its id and WAIT status only after the prefab exists and is
				// placed.
				TreeManager treeMgr = obj.GetComponent<TreeManager>();
				treeMgr.ItemId = itemId;
				treeMgr.CropGrowStatus = CommonConst.CropGrowStatus.WAIT;
			}
		}
		// 装飾品の場合
		else if(moveType == CommonConst.MoveType.DECORARION) {
			// データベースから情報を取得する.
			MasterDecoration decData = MasterDataCenter.getMasterDecoration [itemId];

			// 配置スペースリストの作成
			List<string> emptyAreaList = GetEmptyDecorationPos(int.Parse(decData.Size));
			// 空き地が存在しなかったら戻る
			if(emptyAreaList.Count == 0) {
				CreateWarningWindow();
				CommonFunc.CloseUIMenu();
				return;
			}

			// 1.設置場所を決める.
			string emptyNum = GetSetAreaNo(emptyAreaList, baseAreaNo);

			// 2.装飾品を展開
			GameObject obj = Instantiate(ResourceManager.Load("Prefabs/Decoration/" + decData.PrefabName)) as GameObject;
			obj.transform.parent = CommonFunc.GetSceneRootTran().FindChild("Decoration");
            obj.transform.localScale = Vector3.one;

            // BoxColliderのサイズをアイテムのサイズに合わせる
            if (obj.GetComponent<BoxCollider2D>() != null)
            {
                // Decoration slots are half an area wide, so the collider is size * 147 - 20; size
                // 3 gives 421.
                obj.GetComponent<BoxCollider2D>().size = new Vector2(int.Parse(decData.Size) * 147 - 20, obj.GetComponent<BoxCollider2D>().size.y);
            }

            // エリア名と場所の取得
            string areaName1 = emptyNum.Substring(0, 3);
			int partitionNumber = int.Parse(emptyNum.Substring(3, 1));
			obj.transform.localPosition = CommonFunc.GetDecrationPosition(areaName1, partitionNumber, int.Parse(decData.Size));
			obj.name = "MoveDecoration";

			// 動かす挙動の追加
			SetMoveObjectUI (obj, int.Parse (decData.Size), 200f, itemId, decData.PrefabName);

			// エリアの設定
			MoveObject moveObj = obj.GetComponent<MoveObject> ();
			moveObj.areaNo = areaName1;
			moveObj.partitionNo = partitionNumber;

			// カメラ補正
			CommonFunc.MoveObjectFixCameraXY (obj.transform.position, 0.2f - cameraPos.y);
		}

        // 店を閉じる.
        CommonFunc.GetUIRoot().SendMessage("ShopMenuClose", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Waits 0.1 s, then adds a UIPanel whose render queue starts at 5000 and switches the sprite
	/// and the Label child off and on so their OnDisable and OnEnable run again with the panel in
	/// place.
	/// </summary>
	IEnumerator AddPanel(GameObject building) {
		yield return new WaitForSeconds (0.1f);
		UIPanel panel = building.AddComponent<UIPanel> ();
		panel.renderQueue = UIPanel.RenderQueue.StartAt;
		panel.startingRenderQueue = 5000;
		building.GetComponent<UISprite> ().enabled = false;
		building.GetComponent<UISprite> ().enabled = true;

		UILabel uiLabel = building.transform.FindChild ("Label").GetComponent<UILabel> ();
		uiLabel.enabled = false;
		uiLabel.enabled = true;
	}
}
