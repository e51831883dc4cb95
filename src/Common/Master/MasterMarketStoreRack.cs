using UnityEngine;

/// <summary>
/// 魔族商店商品数マスタ
/// </summary>
public class MasterMarketStoreRack : MasterData {
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public MasterMarketStoreRack()
	{
	}
	
	/// <summary>
	/// rack数
	/// </summary>
	public string RackCount {
		get {
			return data["rack_count"];
		}
		set {
			data["rack_count"] = value ;
		}
	}
	
	/// <summary>
	/// 必要レベル
	/// </summary>
	public string NeedLv {
		get {
			// NeedLv is text; a comparison against a player level must parse it first.
			return data["need_lv"];
		}
		set {
			data["need_lv"] = value ;
		}
	}
	
	/// <summary>
	/// 1日あたりのrack数
	/// </summary>
	public string DailyRackCount {
		get {
			// DailyRackCount is a separate column from RackCount; both are strings for the caller
			// to parse.
			return data["daily_rack_count"];
		}
		set {
			data["daily_rack_count"] = value ;
		}
	}
}
