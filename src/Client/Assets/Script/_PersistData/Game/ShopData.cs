/*
 * Keeps per-shop purchase counts, stock counts, a new-item count per tab and a seen flag per item.
 * The constructor seeds tabs "1" to "4" with zero and marks one item as already seen. When a tab's
 * new count is set to zero, every item in that tab's shop master that the player can currently
 * unlock is marked seen. ShopNewCount sums the counts over all tabs.
 */
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;

[JsonOptIn]
public class ShopData {
	#region フィールド

	[JsonMember] 
	private Dictionary<string, int> shopStockList;
	[JsonMember]
	private Dictionary<string, int> shopBuyCountList;
	[JsonMember]
	private Dictionary<string, int> shopTabNewList;
	[JsonMember]
	private Dictionary<string, bool> shopShowNewEndFlgList;
	#endregion

	public ShopData() {
		shopStockList = new Dictionary<string, int>();
		shopBuyCountList = new Dictionary<string, int>();
		shopTabNewList = new Dictionary<string, int>();
		shopShowNewEndFlgList = new Dictionary<string, bool>();
		
		//試練の旅で最初の状態で非表示になっているもの
		shopShowNewEndFlgList.Add("2030001001",true);

		shopTabNewList.Add("1", 0);
		shopTabNewList.Add("2", 0);
		shopTabNewList.Add("3", 0);
		shopTabNewList.Add("4", 0);
		
	}
	
	/// <summary>
	/// 購入している個数
	/// </summary>
	/// <param name="itemId">商品ID</param>
	/// <returns>個数</returns>
	public int GetBuyItemCount(string itemId) {
		if (shopBuyCountList.ContainsKey(itemId)) {
			return shopBuyCountList[itemId];
		}
		return 0;
	}
	
	/// <summary>
	/// ショップ商品で一度ストックできるか見たフラグをたてる。
	/// </summary>
	/// <param name="key">ショップのキー</param>
	public void SetShopShowNewEndFlg(string key,bool flg) {
		shopShowNewEndFlgList [key] = flg;
	}

	/// <summary>
	/// ショップで一度ストックできるか見たフラグを取得する。
	/// </summary>
	/// <param name="key">ショップのキー</param>
	/// <returns>ショップ商品で一度ストックできるか見たフラグ</returns>
	public bool GetShopShowEndFlg(string key) {
		if (shopShowNewEndFlgList == null) {
			shopShowNewEndFlgList = new Dictionary<string, bool>();
		}

		// Reading has a side effect: a missing key is stored as false before being returned.
		if (!shopShowNewEndFlgList.ContainsKey (key)) {
			shopShowNewEndFlgList [key] = false;
		}

		return shopShowNewEndFlgList [key];
	}

	public Dictionary<string, bool> ShopShowNewEndFlgList {
		get
		{
			return shopShowNewEndFlgList;
		}
	}	

	/// <summary>
	/// 購入している個数を追加
	/// </summary>
	/// <param name="itemId">商品ID</param>
	public void AddBuyItemCount(string itemId , int count = 1) {
		// Adds to an existing count or inserts the first one; AddStok follows the same pattern for
		// stock.
		if (shopBuyCountList.ContainsKey(itemId)) {
			shopBuyCountList[itemId] += count;
		}else{
			shopBuyCountList.Add(itemId,count);
		}
	}

	public Dictionary<string, int> ShopStockList {
		get {
			return shopStockList;
		}
	}
	
	/// <summary>
	/// ストックする。
	/// </summary>
	/// <param name="itemId">商品ID</param>
	/// <param name="amount">ストック数</param>
	public void AddStok(string itemId, int amount = 1) {
		if (shopStockList.ContainsKey(itemId)) {
			shopStockList[itemId] += amount;
		} else {
			shopStockList.Add(itemId,amount);
		}
	}

	public int ShopNewCount
	{
		get {
			int count = 0;
			foreach(string key in shopTabNewList.Keys){
				count += shopTabNewList[key];
			}
			
			return count;
		}
	}

	public int GetShopTabNewCount(int tabNo)
	{
		// The tab must already be a key, either seeded by the constructor or set through
		// SetShopTabNewCount.
		return shopTabNewList [tabNo.ToString ()];
	}

	public void SetShopTabNewCount(int tabNo, int count)
	{
		if (count == 0) {

			List<MasterShop> tempDataList;
			
			int mysteryProgress = PlayerDataCenter.PlayerData.MysteryProgress;
			int playerLv = PlayerDataCenter.PlayerData.Lv;

			tempDataList = MasterDataCenter.getMasterShop[tabNo.ToString()];
			
			//商品リストのNEWフラグを認識した認定を出す。
			for(int j = 0; j < tempDataList.Count; j++){
				
				// An item is marked seen only when its MysteryProgress and Lv requirements are
				// met. For example, a player at Lv 10 with progress 2 flags an item needing Lv 5
				// and progress 1 but leaves one needing Lv 12 unflagged. The GetShopShowEndFlg
				// call may also insert false entries for unseen items.
				if (!GetShopShowEndFlg (tempDataList[j].ItemId) && mysteryProgress >= int.Parse (tempDataList [j].MysteryProgress)
					&& playerLv >= int.Parse (tempDataList [j].Lv)) {
					shopShowNewEndFlgList[ tempDataList[j].ItemId ] = true;
				}
			}
		}

		shopTabNewList[tabNo.ToString ()] = count;
	}


}
