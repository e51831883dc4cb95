using UnityEngine;

/// <summary>
/// Seマスタ
/// </summary>
public class MasterMachineSe : MasterData {
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public MasterMachineSe()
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
	/// 再生パス
	/// </summary>
	public string Select {
		get {
			// Select and Action are returned verbatim; an empty value is passed through, not
			// rejected.
			return data["select"];
		}
		set {
			data["select"] = value ;
		}
	}
	
	/// <summary>
	/// 再生コマンド
	/// </summary>
	public string Action {
		get {
			return data["action"];
		}
		set {
			data["action"] = value ;
		}
	}
}
