/*
 * Wraps one area object master row. Every property is a string read from or written to the
 * inherited data map under its column key.
 */
using UnityEngine;

public class MasterAreaObject : MasterData{
	public MasterAreaObject(){
	}
	public string Id{
		get{
			return data["id"];
		}
		set{
			data["id"] = value;
		}
	}

	public string Area{
		get{
			return data["area"];
		}
		set{
			data["area"] = value;
		}
	}

	public string Partition{
		get{
			return data["partition"];
		}
		set{
			data["partition"] = value;
		}
	}

	/// <summary>
	/// Uses the same point_id column name as MasterAreaObjectDrop.PointId.
	/// </summary>
	public string PointId{
		get{
			return data["point_id"];
		}
		set{
			data["point_id"] = value;
		}
	}

	public string PrefabName{
		get{
			return data["prefab_name"];
		}
		set{
			data["prefab_name"] = value;
		}
	}

	public string Name{
		get{
			return data["name"];
		}
		set{
			data["name"] = value;
		}
	}

	/// <summary>
	/// X, Y, Time and TimeOrbFactor are stored as text and not converted here, so callers do the
	/// parsing.
	/// </summary>
	public string X{
		get{
			return data["x"];
		}
		set{
			data["x"] = value;
		}
	}

	public string Y{
		get{
			return data["y"];
		}
		set{
			data["y"] = value;
		}
	}

	public string Time{
		get{
			return data["time"];
		}
		set{
			data["time"] = value;
		}
	}

	public string TimeOrbFactor{
		get{
			return data["time_orb_factor"];
		}
		set{
			data["time_orb_factor"] = value;
		}
	}
}
