using UnityEngine;

/// <summary>
/// 魔族商店ランク確率マスタ
/// </summary>
public class MasterMarketStoreRate : MasterData {
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public MasterMarketStoreRate()
	{
	}
	
	/// <summary>
	/// ID
	/// </summary>
	public string Id {
		get {
			return data["id"];
		}
		set {
			data["id"] = value ;
		}
	}
	
	/// <summary>
	/// 売却数ランク呼称
	/// </summary>
	public string Name {
		get {
			return data["name"];
		}
		set {
			data["name"] = value ;
		}
	}
	
	/// <summary>
	/// 確率
	/// </summary>
	public string Rate {
		get {
			// Rate is text. Nothing here bounds it or checks that the rows add up to a total.
			return data["rate"];
		}
		set {
			data["rate"] = value ;
		}
	}
}
