using UnityEngine;

/// <summary>
/// ミニゲーム
/// </summary>
public class MasterMiniGameBundle : MasterData {
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public MasterMiniGameBundle()
	{
	}
	
	/// <summary>
	/// バンドルID
	/// </summary>
	public string BundleId {
		get {
			// Both ids are raw strings, so a match against MasterMiniGame.MiniGameId requires
			// identical text.
			return data["bundle_id"];
		}
		set {
			data["bundle_id"] = value ;
		}
	}
	
	/// <summary>
	/// ミニゲーム
	/// </summary>
	public string MiniGameId {
		get {
			return data["mini_game_id"];
		}
		set {
			data["mini_game_id"] = value ;
		}
	}
}
