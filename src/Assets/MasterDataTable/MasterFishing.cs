/*
 * Links a fishing point and weather to a fish id, plus the columns item113, item114 and item115.
 * All of them are returned as raw strings with no defaults.
 */
using UnityEngine;

public class MasterFishing : MasterData {
	
	public MasterFishing () : base(){
	}
	
	public string PointId {
		get { return data["point_id"]; }		
		set { data["point_id"] = value; }
	}

	public string Weather{
		get { return data["weather"]; }
		set { data["weather"] = value; }
	}

	public string FishId{
		get { return data["fish_id"]; }
		set { data["fish_id"] = value; }
	}

	public string Item113{
		get { return data["item113"]; }
		set { data["item113"] = value; }
	}
	
	public string Item114{
		get { return data["item114"]; }
		set { data["item114"] = value; }
	}
	
	public string Item115{
		get { return data["item115"]; }
		set { data["item115"] = value; }
	}
}
