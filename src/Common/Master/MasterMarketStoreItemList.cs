using UnityEngine;

/// <summary>
/// 魔族商店リストマスタ
/// </summary>
public class MasterMarketStoreItemList : MasterData {
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public MasterMarketStoreItemList()
	{
	}
	
	/// <summary>
	/// ItemID
	/// </summary>
	public string ItemId {
		get {
			return data["item_id"];
		}
		set {
			data["item_id"] = value ;
		}
	}
	
	/// <summary>
	/// 出現条件
	/// </summary>
	public string Condition {
		get {
			return data["condition"];
		}
		set {
			data["condition"] = value ;
		}
	}
	
	/// <summary>
	/// 追加条件
	/// </summary>
	public string Supplement {
		get {
			return data["supplement"];
		}
		set {
			data["supplement"] = value ;
		}
	}
	
	/// <summary>
	/// レア判定
	/// </summary>
	public string Rare {
		get {
			// Rare is returned as stored text, with no conversion to a boolean.
			return data["rare"];
		}
		set {
			data["rare"] = value ;
		}
	}
	
	/// <summary>
	/// 月確率
	/// </summary>
	public string Mon {
		get {
			// There is one rate column per weekday, listed Monday to Sunday. .NET DayOfWeek starts
			// at Sunday as 0, so map each day to its property by name, not by index.
			return data["mon"];
		}
		set {
			data["mon"] = value ;
		}
	}
	
	/// <summary>
	/// 火確率
	/// </summary>
	public string Tue {
		get {
			return data["tue"];
		}
		set {
			data["tue"] = value ;
		}
	}
	
	/// <summary>
	/// 水確率
	/// </summary>
	public string Wed {
		get {
			return data["wed"];
		}
		set {
			data["wed"] = value ;
		}
	}
	
	/// <summary>
	/// 木確率
	/// </summary>
	public string Thu {
		get {
			return data["thu"];
		}
		set {
			data["thu"] = value ;
		}
	}
	
	/// <summary>
	/// 金確率
	/// </summary>
	public string Fri {
		get {
			return data["fri"];
		}
		set {
			data["fri"] = value ;
		}
	}
	
	/// <summary>
	/// 土確率
	/// </summary>
	public string Sat {
		get {
			return data["sat"];
		}
		set {
			data["sat"] = value ;
		}
	}
	
	/// <summary>
	/// 日確率
	/// </summary>
	public string Sun {
		get {
			return data["sun"];
		}
		set {
			data["sun"] = value ;
		}
	}
	
	/// <summary>
	/// 売却数5の確率
	/// </summary>
	public string Count5Rate {
		get {
			// These are the same sale-count rate columns as in the event item list, returned
			// unparsed and unchecked.
			return data["count5_rate"];
		}
		set {
			data["count5_rate"] = value ;
		}
	}
	
	/// <summary>
	/// 売却数4の確率
	/// </summary>
	public string Count4Rate {
		get {
			return data["count4_rate"];
		}
		set {
			data["count4_rate"] = value ;
		}
	}
	
	/// <summary>
	/// 売却数3の確率
	/// </summary>
	public string Count3Rate {
		get {
			return data["count3_rate"];
		}
		set {
			data["count3_rate"] = value ;
		}
	}
	
	/// <summary>
	/// 売却数2の確率
	/// </summary>
	public string Count2Rate {
		get {
			return data["count2_rate"];
		}
		set {
			data["count2_rate"] = value ;
		}
	}
}
