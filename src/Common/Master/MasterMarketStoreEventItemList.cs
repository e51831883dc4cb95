using UnityEngine;

/// <summary>
/// 魔族商店イベントリストマスタ
/// </summary>
public class MasterMarketStoreEventItemList : MasterData {
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public MasterMarketStoreEventItemList()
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
			// Condition and Supplement are raw text; they are interpreted wherever the list gets
			// filtered.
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
			// Rare stays a string, so a flag test must compare the exact stored text.
			return data["rare"];
		}
		set {
			data["rare"] = value ;
		}
	}
	
	/// <summary>
	/// イベントID
	/// </summary>
	public string EventId {
		get {
			return data["event_id"];
		}
		set {
			data["event_id"] = value ;
		}
	}
	
	/// <summary>
	/// 売却数5の確率
	/// </summary>
	public string Count5Rate {
		get {
			// Count5Rate through Count2Rate are separate string columns; nothing here checks that
			// they add up to a total.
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
