using UnityEngine;

/// <summary>
/// レベルアップマスタ
/// </summary>
public class MasterLevelUp : MasterData {

	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public MasterLevelUp()
	{
	}

	/// <summary>
	///レベル
	/// </summary>
	public string Level {
		get {
			// Level and ExpLine are strings, so compare them as numbers only after parsing; in
			// string order "10" sorts before "9".
			return data["level"];
		}
		set {
			data["level"] = value ;
		}
	}
	
	/// <summary>
	///必要経験値
	/// </summary>
	public string ExpLine {
		get {
			return data["exp_line"];
		}
		set {
			data["exp_line"] = value ;
		}
	}

	/// <summary>
	///オーブ増加量
	/// </summary>
	public string Orb {
		get {
			return data["orb"];
		}
		set {
			data["orb"] = value ;
		}
	}
	
	/// <summary>
	///ピース増加量
	/// </summary>
	public string Piece {
		get {
			return data["piece"];
		}
		set {
			data["piece"] = value ;
		}
	}
	
	

}
