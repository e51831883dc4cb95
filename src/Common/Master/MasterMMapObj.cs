using UnityEngine;

/// <summary>
/// ミステリーマップオブジェクトマスタ
/// </summary>
public class MasterMMapObj : MasterData {
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public MasterMMapObj()
	{
	}
	
	/// <summary>
	///オブジェクトID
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
	/// 配置位置X座標
	/// </summary>
	public string PosX {
		get {
			// Coordinates stay as strings here; parsing them and choosing units is left to the
			// code that places the object.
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
}
