using UnityEngine;

/// <summary>
/// ランダムクエスト
/// </summary>
public class MasterRandomQuest : MasterData {
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public MasterRandomQuest()
	{
	}

	/// <summary>
	/// クエストID
	/// </summary>
	public string QuestId {
		get {
			return data["quest_id"];
		}
		set {
			data["quest_id"] = value ;
		}
	}

	/// <summary>
	/// バンドルID
	/// </summary>
	public string BundleId {
		get {
			return data["bundle_id"];
		}
		set {
			data["bundle_id"] = value ;
		}
	}
	
	/// <summary>
	/// 出現率
	/// </summary>
	public string Rate {
		get {
			// Rate is raw text; nothing here checks that it is numeric or within a range.
			return data["rate"];
		}
		set {
			data["rate"] = value ;
		}
	}
	
	/// <summary>
	/// 出現条件
	/// </summary>
	public string ConditionId {
		get {
			return data["condition_id"];
		}
		set {
			data["condition_id"] = value ;
		}
	}
	
	/// <summary>
	/// 発生イベントID(サブ1)
	/// </summary>
	public string SubId1 {
		get {
			// Per the summaries, SubIdN holds an event id and NumN a state type for the same slot
			// N, under the keys sub_id_N and num_N.
			return data["sub_id_1"];
		}
		set {
			data["sub_id_1"] = value ;
		}
	}
	
	/// <summary>
	/// 状態Type(サブ1)
	/// </summary>
	public string Num1 {
		get {
			return data["num_1"];
		}
		set {
			data["num_1"] = value ;
		}
	}
	
	/// <summary>
	/// 発生イベントID(サブ2)
	/// </summary>
	public string SubId2 {
		get {
			return data["sub_id_2"];
		}
		set {
			data["sub_id_2"] = value ;
		}
	}
	
	/// <summary>
	/// 状態Type(サブ2)
	/// </summary>
	public string Num2 {
		get {
			return data["num_2"];
		}
		set {
			data["num_2"] = value ;
		}
	}
	
	/// <summary>
	/// 発生イベントID(サブ3)
	/// </summary>
	public string SubId3 {
		get {
			return data["sub_id_3"];
		}
		set {
			data["sub_id_3"] = value ;
		}
	}
	
	/// <summary>
	/// 状態Type(サブ3)
	/// </summary>
	public string Num3 {
		get {
			return data["num_3"];
		}
		set {
			data["num_3"] = value ;
		}
	}
	
	/// <summary>
	/// 発生イベントID(サブ4)
	/// </summary>
	public string SubId4 {
		get {
			return data["sub_id_4"];
		}
		set {
			data["sub_id_4"] = value ;
		}
	}
	
	/// <summary>
	/// 状態Type(サブ4)
	/// </summary>
	public string Num4 {
		get {
			return data["num_4"];
		}
		set {
			data["num_4"] = value ;
		}
	}
	
	/// <summary>
	/// 発生イベントID(サブ5)
	/// </summary>
	public string SubId5 {
		get {
			return data["sub_id_5"];
		}
		set {
			data["sub_id_5"] = value ;
		}
	}
	
	/// <summary>
	/// 状態Type(サブ５)
	/// </summary>
	public string Num5 {
		get {
			return data["num_5"];
		}
		set {
			data["num_5"] = value ;
		}
	}
	
	/// <summary>
	/// 発生イベントID(サブ6)
	/// </summary>
	public string SubId6 {
		get {
			return data["sub_id_6"];
		}
		set {
			data["sub_id_6"] = value ;
		}
	}
	
	/// <summary>
	/// 状態Type(サブ６)
	/// </summary>
	public string Num6 {
		get {
			return data["num_6"];
		}
		set {
			data["num_6"] = value ;
		}
	}
	
	/// <summary>
	/// 獲得ゴールド
	/// </summary>
	public string Gold {
		get {
			return data["gold"];
		}
		set {
			data["gold"] = value ;
		}
	}

	/// <summary>
	/// 獲得ゴールド（ブースト適用後）
	/// </summary>
	public int BoostGold {
		get {
			// Parsed like MasterKeyQuest.BoostGold: float.Parse throws on a null, empty or
			// non-numeric gold value and uses the current culture.
			float boost_gold = float.Parse(data["gold"]);
			//ブースト適用(ここでは切り上げ)
			boost_gold *= CommonFunc.GetBoostScale (NetworkEventManager.NetworkBoostType.QuestGold);
			// Rounded up: gold 75 at scale 1.5 gives 112.5, returned as 113.
			return Mathf.CeilToInt (boost_gold);
		}
	}

	/// <summary>
	/// 獲得経験値
	/// </summary>
	public string Exp {
		get {
			return data["exp"];
		}
		set {
			data["exp"] = value ;
		}
	}

	/// <summary>
	/// 獲得経験値（ブースト適用後）
	/// </summary>
	public int BoostExp {
		get {
			// exp is parsed the same way, so a non-numeric value throws before the boost scale is
			// applied.
			float boost_exp = float.Parse(data["exp"]);
			//ブースト適用(ここでは切り上げ)
			boost_exp *= CommonFunc.GetBoostScale (NetworkEventManager.NetworkBoostType.QuestExp);
			// With rounding up, a positive product never returns zero: exp 1 at scale 0.5 gives
			// 0.5, returned as 1.
			return Mathf.CeilToInt (boost_exp);
		}
	}

	/// <summary>
	/// HART
	/// </summary>
	public string Hart {
		get {
			// BoostHart is recomputed from hart on every read, so writing Hart changes the next
			// BoostHart.
			return data["hart"];
		}
		set {
			data["hart"] = value ;
		}
	}

	/// <summary>
	/// HART（ブースト適用後）
	/// </summary>
	public int BoostHart {
		get {
			// This uses the QuestNPCHeart boost type rather than the gold or exp types; hart is
			// parsed under the same float.Parse rules.
			float boost_hart = float.Parse(data["hart"]);
			//ブースト適用(ここでは切り上げ)
			boost_hart *= CommonFunc.GetBoostScale (NetworkEventManager.NetworkBoostType.QuestNPCHeart);
			// Rounded up: hart 3 at scale 1.5 gives 4.5, returned as 5.
			return Mathf.CeilToInt (boost_hart);
		}
	}
}
