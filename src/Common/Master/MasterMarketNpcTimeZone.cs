using UnityEngine;

/// <summary>
/// NPC時間帯確率マスタ
/// </summary>
public class MasterMarketNpcTimeZone : MasterData {
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public MasterMarketNpcTimeZone()
	{
	}
	
	/// <summary>
	/// プライマリID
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
	/// 時間帯最小値
	/// </summary>
	public string MinTime {
		get {
			// MinTime, MaxTime and Rate are strings. Nothing here checks that MinTime is not above
			// MaxTime or that Rate is numeric.
			return data["min_time"];
		}
		set {
			data["min_time"] = value ;
		}
	}
	
	/// <summary>
	/// 時間帯最大値
	/// </summary>
	public string MaxTime {
		get {
			return data["max_time"];
		}
		set {
			data["max_time"] = value ;
		}
	}
	
	/// <summary>
	/// 取得確率
	/// </summary>
	public string Rate {
		get {
			return data["rate"];
		}
		set {
			data["rate"] = value ;
		}
	}
}
