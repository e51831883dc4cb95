/*
 * Wraps one drop row keyed by point id and weather, storing every column as a string in the
 * inherited data map.
 */
using UnityEngine;

public class MasterAreaObjectDrop : MasterData{
	public MasterAreaObjectDrop(){
	}
	public string PointId{
		get{
			return data["point_id"];
		}
		set{
			data["point_id"] = value;
		}
	}

	public string Weather{
		get{
			return data["weather"];
		}
		set{
			data["weather"] = value;
		}
	}

	public string ItemId{
		get{
			return data["item_id"];
		}
		set{
			data["item_id"] = value;
		}
	}

	/// <summary>
	/// Rate stays a string; converting it is left to callers.
	/// </summary>
	public string Rate{
		get{
			return data["rate"];
		}
		set{
			data["rate"] = value;
		}
	}
}
