using UnityEngine;

/// <summary>
/// ミステリーマップマスタ
/// </summary>
public class MasterMMap : MasterData {
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public MasterMMap()
	{
	}
	
	/// <summary>
	///プライマリID
	/// </summary>
	public string Id {
		get {
			// Id is matched as text, so "01" and "1" are different ids.
			return data["id"];
		}
		set {
			data["id"] = value ;
		}
	}
	
	/// <summary>
	/// 表示条件
	/// </summary>
	public string OpenId {
		get {
			return data["open_id"];
		}
		set {
			data["open_id"] = value ;
		}
	}
	
	/// <summary>
	/// 配置位置X座標
	/// </summary>
	public string PosX {
		get {
			// PosX and PosY are returned as text; the caller must parse them before any numeric
			// use.
			return data["pos_x"];
		}
		set {
			data["pos_x"] = value ;
		}
	}
	
	/// <summary>
	/// 配置位置Y座標
	/// </summary>
	public string PosY {
		get {
			return data["pos_y"];
		}
		set {
			data["pos_y"] = value ;
		}
	}
	
	public string Partition {
		get {
			// Partition is passed through unchanged, with no parsing.
			return data["partition"];
		}
		set {
			data["partition"] = value ;
		}
	}
	
	/// <summary>
	/// 発生EventID
	/// </summary>
	public string EventId {
		get {
			return data["event_id"];
		}
		set {
			data["event_id"] = value ;
		}
	}
}
