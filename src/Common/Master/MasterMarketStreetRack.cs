using UnityEngine;

/// <summary>
/// 商店街商品数マスタ
/// </summary>
public class MasterMarketStreetRack : MasterData {
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public MasterMarketStreetRack()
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
			return data["need_lv"];
		}
		set {
			data["need_lv"] = value ;
		}
	}
}
