/*
 * Pairs an operation event id with its name in one row, both kept as raw strings in the row
 * dictionary.
 */
using UnityEngine;

public class MasterEventQuestText : MasterData {
	
	public MasterEventQuestText () : base(){
	}
	
	public string OperationEventID {
		get { return data["operation_event_id"]; }		
		set { data["operation_event_id"] = value; }
	}
	
	public string Name{
		get { return data["name"]; }
		set { data["name"] = value; }
	}
	
}
