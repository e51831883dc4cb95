using UnityEngine;

/// <summary>
/// キークエストマスタ
/// </summary>
public class MasterKeyQuest : MasterData {
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public MasterKeyQuest()
	{
	}
	
	/// <summary>
	/// クエストID
	/// </summary>
	public string QuestId {
		// Each accessor returns the raw string stored in data under its column key; nothing is
		// parsed or converted here.
		get {
			return data["quest_id"];
		}
		set {
			data["quest_id"] = value ;
		}
	}
	
	/// <summary>
	/// クエスト開始イベントID
	/// </summary>
	public string StartEventId {
		get {
			return data["start_event_id"];
		}
		set {
			data["start_event_id"] = value ;
		}
	}
	
	/// <summary>
	/// クエスト終了イベントID
	/// </summary>
	public string EndEventId {
		get {
			return data["end_event_id"];
		}
		set {
			data["end_event_id"] = value ;
		}
	}
	
	/// <summary>
	/// クリアID
	/// </summary>
	public string ClearId {
		get {
			return data["clear_id"];
		}
		set {
			data["clear_id"] = value ;
		}
	}
	
	/// <summary>
	///サブID1
	/// </summary>
	public string SubId1 {
		// The six slots use keys sub_id_N and num_N, with an underscore before the digit, and keep
		// the same suffix N for a SubIdN and its NumN.
		get {
			return data["sub_id_1"];
		}
		set {
			data["sub_id_1"] = value ;
		}
	}
	
	/// <summary>
	///数1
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
	///サブID２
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
	///数2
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
	/// サブID3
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
	///数３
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
	///サブID４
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
	///数４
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
	///サブID5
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
	///数５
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
	///サブID６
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
	///数６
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
	/// ミステリークエストID
	/// </summary>
	public string MysteryquestId {
		get {
			return data["mysteryquest_id"];
		}
		set {
			data["mysteryquest_id"] = value ;
		}
	}
	
	/// <summary>
	/// 開始条件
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
	/// 獲得ゴールド
	/// </summary>
	public string Gold {
		get {
			return data["gold"];
		}
		set {
			// BoostGold has no key of its own and is recomputed from gold on every read, so
			// writing Gold changes the next BoostGold.
			data["gold"] = value ;
		}
	}

	/// <summary>
	/// 獲得ゴールド(ブースト適用後)
	/// </summary>
	public int BoostGold {
		get {
			// float.Parse throws on a null, empty or non-numeric gold value, and reads the decimal
			// separator from the current culture.
			float boost_gold = float.Parse(data["gold"]);
			//ブースト適用(ここでは切り上げ)
			boost_gold *= CommonFunc.GetBoostScale (NetworkEventManager.NetworkBoostType.QuestGold);
			// Rounds up, so any fractional result gains a whole unit. For example, gold 75 at
			// scale 1.5 gives 112.5, returned as 113. Negative results round toward zero.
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
	/// 獲得経験値(ブースト適用後)
	/// </summary>
	public int BoostExp {
		get {
			// Same parse rules as BoostGold, applied to the exp value.
			float boost_exp = float.Parse(data["exp"]);
			//ブースト適用(ここでは切り上げ)
			boost_exp *= CommonFunc.GetBoostScale (NetworkEventManager.NetworkBoostType.QuestExp);
			// Rounded up like BoostGold: exp 10 at scale 1.25 gives 12.5, returned as 13.
			return Mathf.CeilToInt (boost_exp);
		}
	}

	public string Orb {
		get {
			// Orb has no derived boost counterpart; the value is returned unparsed.
			return data["orb"];
		}
		set {
			data["orb"] = value ;
		}
	}
}
