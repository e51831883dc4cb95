using UnityEngine;

/// <summary>
/// ミステリーイベント用当たり判定
/// </summary>
public class MasterMMapcld : MasterData {
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public MasterMMapcld()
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
	/// 配置位置X座標
	/// </summary>
	public string PosX {
		get {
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
	
	/// <summary>
	/// オブジェクトタイプ
	/// </summary>
	public string Type {
		get {
			// Type is returned raw; any mapping to an enum or a behaviour happens outside this
			// class.
			return data["type"];
		}
		set {
			data["type"] = value ;
		}
	}
	
	/// <summary>
	/// キークエストID
	/// </summary>
	public string KeyquestId {
		get {
			// Matching this against MasterKeyQuest.QuestId needs identical text; no normalisation
			// happens here.
			return data["keyquest_id"];
		}
		set {
			data["keyquest_id"] = value ;
		}
	}
}
