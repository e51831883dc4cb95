/*
 * Holds one event row: a number, a command string and its parameter, read and written as raw
 * strings in the row dictionary.
 */
using UnityEngine;

public class MasterEvent : MasterData {
	
	public MasterEvent () : base(){
	}
	
	public string No {
		get { return data["no"]; }		
		set { data["no"] = value; }
	}

	public string Command{
		get { return data["command"]; }
		set { data["command"] = value; }
	}
	
	public string Param{
		get { return data["param"]; }
		set { data["param"] = value; }
	}
}
