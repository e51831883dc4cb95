/*
 * Keeps the player's item counts by item ID together with the silo and storage upgrade levels.
 * Items whose master Kind is "0" count toward the silo and every other kind counts toward storage.
 * Capacities are read from the extension masters, keyed by the current level. Counts are capped at
 * 999 per item on add and cannot go below zero on remove.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using Pathfinding.Serialization.JsonFx;

[JsonOptIn]
public class PlayerItemData {

	#region フィールド

	[JsonMember] private Dictionary<string, int> itemList;

	[JsonMember] private int siloLv;
	[JsonMember] private int storageLv;

	#endregion


	public PlayerItemData() {
		itemList = new Dictionary<string, int>();
		siloLv = 1;
		storageLv = 1;
	}

	/// <summary>
	/// サイロレベルに伴う増設
	/// </summary>
	public void UpdateSiloLv() {
		siloLv++;
	}

	/// <summary>
	/// 倉庫レベルに伴う増設
	/// </summary>
	public void UpdateStorageLv() {
		storageLv++;
	}

	/// <summary>
	/// 現在倉庫にあるアイテム総数
	/// </summary>
	public int GetStorageItemCount() {
		int itemCount = 0;
		foreach (string key in itemList.Keys) {
			// Every held item ID must exist in the item master, since each key is looked up there.
			if (MasterDataCenter.getMasterItem[key].Kind != "0") {
				itemCount += itemList[key];
			}
		}

		return itemCount;
	}

	/// <summary>
	/// 現在サイロにあるアイテム総数
	/// </summary>
	public int GetSiloItemCount() {
		int itemCount = 0;
		foreach (string key in itemList.Keys) {
			if (MasterDataCenter.getMasterItem[key].Kind == "0") {
				itemCount += itemList[key];
			}
		}

		return itemCount;
	}

	/// <summary>
	/// 指定したアイテムの所持数
	/// </summary>
	/// <param name="itemId">アイテムID</param>
	/// <returns>個数</returns>
	public int GetItemCount(string itemId) {
		if (itemList.ContainsKey(itemId)) {
			return itemList[itemId];
		}

		return 0;
	}


	public Dictionary<string, int> GetItemList {
		get {
			return itemList;
		}
	}

	/// <summary>
	/// アイテム追加
	/// </summary>
	/// <param name="id">アイテムID</param>
	/// <param name="count">獲得数</param>
	public void AddItem(string id, int count) {
		if (itemList.ContainsKey(id)) {
			itemList[id] += count;
		} else {
			itemList[id] = count;
		}
		
		// Example: 995 held plus 10 added becomes 999 with a warning, and the extra 5 are dropped.
		if (itemList [id] > 999) {
			// 上限オーバーしてたら999にして諦める。本来はありえない通知を
			itemList [id] = 999;
			UnityEngine.Debug.LogWarning (id + "のアイテムが上限値を超えたのでいくつか捨てました。");
		}
	}

	/// <summary>
	/// アイテム削除
	/// </summary>
	/// <param name="id">アイテムID</param>
	/// <param name="count">消費数</param>
	/// <returns>個数が足りない場合はfalse</returns>
	public bool RemoveItem(string id, int count = 1) {
		// Returns false without any change when the ID is absent or too few are held. Reaching
		// zero keeps the key with count 0, so Count still includes it.
		if (itemList.ContainsKey(id)) {
			if (itemList[id] - count < 0) {
				//numOfItems が 負数になってはいけない
				return false;
			} else {
				itemList[id] -= count;

				return true;
			}
		}

		return false;
	}

	public int ItemCount {
		get {
			// Sums every item regardless of silo or storage kind.
			int returnValue = 0;
			foreach (string key in itemList.Keys) {
				returnValue += itemList[key];
			}

			return returnValue;
		}
	}

	public int Count {
		get {
			return itemList.Count;
		}
	}

	/// <summary>
	/// 貯蔵庫の空き
	/// </summary>
	public int SiloMax {
		get {
			// Returns the master Amount for the current silo level as a number; it is not reduced
			// by items already held.
			return int.Parse(MasterDataCenter.getMasterExtendSilo[siloLv.ToString()].Amount);
		}
	}

	/// <summary>
	/// 倉庫の空き
	/// </summary>
	public int StorageMax {
		get {
			return int.Parse(MasterDataCenter.getMasterExtendStorage[storageLv.ToString()].Amount);
		}
	}

	/// <summary>
	/// 貯蔵庫のレベル
	/// </summary>
	public int SiloLv {
		get {
			return siloLv;
		}
	}

	/// <summary>
	/// 倉庫のレベル
	/// </summary>
	public int StorageLv {
		get {
			return storageLv;
		}
	}
}
