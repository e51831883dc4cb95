/*
 * Gives typed access to one resident quest row: every property reads or writes a named column in
 * the inherited data map, so the stored text is the only state. Six SubId/Num column pairs sit
 * beside start and end event ids and the gold, exp and hart reward columns. BoostGold and BoostExp
 * are read-only and derive integer rewards by parsing the raw gold or exp text and scaling it with
 * the current quest boost.
 */
using UnityEngine;

/// <summary>
/// 永続クエストのマスタクラス
/// </summary>
public class MasterResidentQuest : MasterData {
	public string QuestId {
		set { data["quest_id"] = value; }
		get { return data["quest_id"]; }
	}

	/// <summary>
	/// Columns sub_id_1 to sub_id_6 and num_1 to num_6 are separate entries, so setting one member
	/// of a pair leaves its partner unchanged.
	/// </summary>
	public string SubId1 {
		set { data["sub_id_1"] = value; }
		get { return data["sub_id_1"]; }
	}

	public string Num1 {
		set { data["num_1"] = value; }
		get { return data["num_1"]; }
	}

	public string SubId2 {
		set { data["sub_id_2"] = value; }
		get { return data["sub_id_2"]; }
	}

	public string Num2 {
		set { data["num_2"] = value; }
		get { return data["num_2"]; }
	}

	public string SubId3 {
		set { data["sub_id_3"] = value; }
		get { return data["sub_id_3"]; }
	}

	public string Num3 {
		set { data["num_3"] = value; }
		get { return data["num_3"]; }
	}

	public string SubId4 {
		set { data["sub_id_4"] = value; }
		get { return data["sub_id_4"]; }
	}

	public string Num4 {
		set { data["num_4"] = value; }
		get { return data["num_4"]; }
	}

	public string SubId5 {
		set { data["sub_id_5"] = value; }
		get { return data["sub_id_5"]; }
	}

	public string Num5 {
		set { data["num_5"] = value; }
		get { return data["num_5"]; }
	}

	public string SubId6 {
		set { data["sub_id_6"] = value; }
		get { return data["sub_id_6"]; }
	}

	public string Num6 {
		set { data["num_6"] = value; }
		get { return data["num_6"]; }
	}

	public string StartEventId {
		set { data["start_event_id"] = value; }
		get { return data["start_event_id"]; }
	}

	public string EndEventId {
		set { data["end_event_id"] = value; }
		get { return data["end_event_id"]; }
	}

	public string Gold {
		set { data["gold"] = value; }
		get { return data["gold"]; }
	}

	/// <summary>
	/// Parses gold as a float, multiplies it by the QuestGold boost scale and rounds up. For
	/// example, gold "101" with a scale of 1.5 gives 151.5 and returns 152. Non-numeric gold text
	/// makes float.Parse throw.
	/// </summary>
	public int BoostGold {
		get {
			float value;
			value = float.Parse( data["gold"] );
            value *= CommonFunc.GetBoostScale( NetworkEventManager.NetworkBoostType.QuestGold );
			return Mathf.CeilToInt( (float)value ) ;
		}
	}

	public string Exp {
		set { data["exp"] = value; }
		get { return data["exp"]; }
	}


    /// <summary>
    /// Follows the same steps as BoostGold, but on the exp column with the QuestExp scale; the Exp
    /// string itself stays unscaled.
    /// </summary>
    public int BoostExp
    {
        get
        {
            float value;
            value = float.Parse(data["exp"]);
            value *= CommonFunc.GetBoostScale(NetworkEventManager.NetworkBoostType.QuestExp);
            return Mathf.CeilToInt((float)value);
        }
    }

	/// <summary>
	/// The Piece property is backed by the "hart" key, not a key named after the property.
	/// </summary>
	public string Piece {
		set { data["hart"] = value; }
		get { return data["hart"]; }
	}
}
