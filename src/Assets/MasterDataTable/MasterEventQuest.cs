/*
 * Represents one event quest row. It holds ids linking it to a bundle, an operation event and
 * start and end events, six sub ids with matching counts, and gold, exp and point rewards. Most
 * columns come back as stored strings. Gold and Exp are multiplied by the current boost scale on
 * every read, and SubIDs and Nums reach the numbered columns by index.
 */
using UnityEngine;

public class MasterEventQuest : MasterData {

	public MasterEventQuest():base(){
	}

	public string QuestID{
		get { return data["quest_id"]; }
		set { data["quest_id"] = value; }
	}
	
	public string BundleID{
		get { return data["bundle_id"]; }
		set { data["bundle_id"] = value; }
	}
	
	public string OperationEventID{
		get { return data["operation_event_id"]; }
		set { data["operation_event_id"] = value; }
	}
	
	public string StartEventID{
		get { return data["start_event_id"]; }
		set { data["start_event_id"] = value; }
	}
	
	public string EndEventID{
		get { return data["end_event_id"]; }
		set { data["end_event_id"] = value; }
	}
	
	public string isBulkDelivery{
		get { return data["is_bulk_delivery"]; }
		set { data["is_bulk_delivery"] = value; }
	}

	public string ClearID{
		get { return data["clear_id"]; }
		set { data["clear_id"] = value; }
	}
	
	/// <summary>
	/// SubID1 to SubID6 pair with Num1 to Num6 by suffix; the same columns are also reachable
	/// through SubIDs and Nums.
	/// </summary>
	public string SubID1{
		get { return data["sub_id_1"]; }
		set { data["sub_id_1"] = value; }
	}
	
	public string SubID2{
		get { return data["sub_id_2"]; }
		set { data["sub_id_2"] = value; }
	}
	
	public string SubID3{
		get { return data["sub_id_3"]; }
		set { data["sub_id_3"] = value; }
	}
	
	public string SubID4{
		get { return data["sub_id_4"]; }
		set { data["sub_id_4"] = value; }
	}
	
	public string SubID5{
		get { return data["sub_id_5"]; }
		set { data["sub_id_5"] = value; }
	}
	
	public string SubID6{
		get { return data["sub_id_6"]; }
		set { data["sub_id_6"] = value; }
	}

	public string Num1{
		get { return data["num_1"]; }
		set { data["num_1"] = value; }
	}
	
	public string Num2{
		get { return data["num_2"]; }
		set { data["num_2"] = value; }
	}
	
	public string Num3{
		get { return data["num_3"]; }
		set { data["num_3"] = value; }
	}
	
	public string Num4{
		get { return data["num_4"]; }
		set { data["num_4"] = value; }
	}
	
	public string Num5{
		get { return data["num_5"]; }
		set { data["num_5"] = value; }
	}
	
	public string Num6{
		get { return data["num_6"]; }
		set { data["num_6"] = value; }
	}

	/// <summary>
	/// Scales on each read and rounds up: a stored 101 with a scale of 1.5 gives CeilToInt(151.5) =
	/// 152. The setter stores the unscaled value, so a read after a set returns the boosted figure,
	/// and a non-numeric cell throws FormatException.
	/// </summary>
	public string Gold{
		get { return Mathf.CeilToInt(int.Parse(data["gold"]) * CommonFunc.GetBoostScale(NetworkEventManager.NetworkBoostType.QuestGold)).ToString(); }
		set { data["gold"] = value; }
	}
	
	/// <summary>
	/// Same parse, scale and round-up as Gold, but using the QuestExp boost scale.
	/// </summary>
	public string Exp{
		get { return Mathf.CeilToInt(int.Parse(data["exp"]) * CommonFunc.GetBoostScale(NetworkEventManager.NetworkBoostType.QuestExp)).ToString(); }
		set { data["exp"] = value; }
	}

	public string Point{
		get { return data["point"]; }
		set { data["point"] = value; }
	}

	/// <summary>
	/// Builds the column name from the index, so 3 reads sub_id_3; an index with no such column
	/// throws KeyNotFoundException.
	/// </summary>
	public string SubIDs(int index){
		return data["sub_id_" + index];
	}

	/// <summary>
	/// Parses the column num_ followed by the index; an empty cell throws FormatException.
	/// </summary>
	public int Nums(int index){
		return int.Parse(data["num_" + index]);
	}

}
