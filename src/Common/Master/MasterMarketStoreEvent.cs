using UnityEngine;

/// <summary>
/// 魔族商店イベントマスタ
/// </summary>
public class MasterMarketStoreEvent : MasterData {
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public MasterMarketStoreEvent()
	{
	}
	
	/// <summary>
	/// プライマリID
	/// </summary>
	public string EventId {
		get {
			// EventId is this table's primary key, held as text.
			return data["event_id"];
		}
		set {
			data["event_id"] = value ;
		}
	}
	
	/// <summary>
	/// 画像名
	/// </summary>
	public string ImgName {
		get {
			return data["img_name"];
		}
		set {
			data["img_name"] = value ;
		}
	}
	
	/// <summary>
	/// TextID
	/// </summary>
	public string TextId {
		get {
			return data["text_id"];
		}
		set {
			data["text_id"] = value ;
		}
	}
	
	/// <summary>
	///開始日時
	/// </summary>
	public string StartDate {
		get {
			// StartDate and EndDate are raw strings. The caller decides the format, the time zone
			// and whether the end is inclusive.
			return data["start_date"];
		}
		set {
			data["start_date"] = value ;
		}
	}
	
	/// <summary>
	///終了日時
	/// </summary>
	public string EndDate {
		get {
			return data["end_date"];
		}
		set {
			data["end_date"] = value ;
		}
	}
	
	/// <summary>
	/// ItemID1
	/// </summary>
	public string ItemId1 {
		get {
			// Each ItemIdN is tied to its ItemGoldN only through the shared suffix in the keys
			// item_idN and item_goldN.
			return data["item_id1"];
		}
		set {
			data["item_id1"] = value ;
		}
	}
	
	/// <summary>
	/// 上限値格納数1
	/// </summary>
	public string ItemGold1 {
		get {
			// Returned unparsed; an unused slot yields whatever data holds for the key, not a
			// default of zero.
			return data["item_gold1"];
		}
		set {
			data["item_gold1"] = value ;
		}
	}
	
	/// <summary>
	/// ItemID2
	/// </summary>
	public string ItemId2 {
		get {
			return data["item_id2"];
		}
		set {
			data["item_id2"] = value ;
		}
	}
	
	/// <summary>
	/// 上限値格納数2
	/// </summary>
	public string ItemGold2 {
		get {
			return data["item_gold2"];
		}
		set {
			data["item_gold2"] = value ;
		}
	}
	
	/// <summary>
	/// ItemID3
	/// </summary>
	public string ItemId3 {
		get {
			return data["item_id3"];
		}
		set {
			data["item_id3"] = value ;
		}
	}
	
	/// <summary>
	/// 上限値格納数3
	/// </summary>
	public string ItemGold3 {
		get {
			return data["item_gold3"];
		}
		set {
			data["item_gold3"] = value ;
		}
	}
	
	/// <summary>
	/// ItemID4
	/// </summary>
	public string ItemId4 {
		get {
			return data["item_id4"];
		}
		set {
			data["item_id4"] = value ;
		}
	}
	
	/// <summary>
	/// 上限値格納数4
	/// </summary>
	public string ItemGold4 {
		get {
			return data["item_gold4"];
		}
		set {
			data["item_gold4"] = value ;
		}
	}
	
	/// <summary>
	/// ItemID5
	/// </summary>
	public string ItemId5 {
		get {
			return data["item_id5"];
		}
		set {
			data["item_id5"] = value ;
		}
	}
	
	/// <summary>
	/// 上限値格納数5
	/// </summary>
	public string ItemGold5 {
		get {
			return data["item_gold5"];
		}
		set {
			data["item_gold5"] = value ;
		}
	}
}
