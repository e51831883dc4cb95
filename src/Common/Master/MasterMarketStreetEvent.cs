using UnityEngine;

/// <summary>
/// 商店街イベントマスタ
/// </summary>
public class MasterMarketStreetEvent : MasterData {
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public MasterMarketStreetEvent()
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
			// StartDate and EndDate are unparsed strings; format and time zone are decided by the
			// caller.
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
	/// ハート確率
	/// </summary>
	public string HeartRate {
		get {
			// HeartRate and PieceRate are independent strings; nothing checks that together they
			// fit within a total.
			return data["heart_rate"];
		}
		set {
			data["heart_rate"] = value ;
		}
	}
	
	/// <summary>
	/// hart値
	/// </summary>
	public string HeartValue {
		get {
			return data["haeart_value"];
		}
		set {
			data["haeart_value"] = value ;
		}
	}
	
	/// <summary>
	/// ピース確率
	/// </summary>
	public string PieceRate {
		get {
			return data["piece_rate"];
		}
		set {
			data["piece_rate"] = value ;
		}
	}
	
	/// <summary>
	/// 購入演出効果を付与するか
	/// </summary>
	public string BuySpeedOffset {
		get {
			// Returned as raw text; whether it is read as a flag or as a number is up to the
			// caller.
			return data["buy_speed_offset"];
		}
		set {
			data["buy_speed_offset"] = value ;
		}
	}
	
	/// <summary>
	/// ItemID1
	/// </summary>
	public string ItemId1 {
		get {
			// Items are paired through matching suffixes. Here ItemGoldN is summarised as a
			// minimum, whereas the store event table summarises the same key as an upper limit.
			return data["item_id1"];
		}
		set {
			data["item_id1"] = value ;
		}
	}
	
	/// <summary>
	/// 最低値格納数1
	/// </summary>
	public string ItemGold1 {
		get {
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
	/// 最低値格納数2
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
	/// 最低値格納数3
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
	/// 最低値格納数4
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
	/// 最低値格納数5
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
