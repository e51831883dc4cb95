/*
 * Wraps one building master row. Every property maps to one column of the inherited data map and
 * stays a string, including flags, prices, times and factors, so callers parse what they need.
 */
using UnityEngine;

public class MasterBuilding : MasterData {
	public MasterBuilding(){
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
	/// Kept as the raw column text and not turned into a bool here; the same holds for IsTrade.
	/// </summary>
	public string IsRelease{
		get{
			return data["is_release"];
		}
		set{
			data["is_release"] = value;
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

	public string IconName{
		get{
			return data["icon_name"];
		}
		set{
			data["icon_name"] = value;
		}
	}

	public string IsTrade{
		get{
			return data["is_trade"];
		}
		set{
			data["is_trade"] = value;
		}
	}

	public string SystemId{
		get{
			return data["system_id"];
		}
		set{
			data["system_id"] = value;
		}
	}

	/// <summary>
	/// Holds the raw next_id text; nothing here resolves it to another row.
	/// </summary>
	public string NextId{
		get{
			return data["next_id"];
		}
		set{
			data["next_id"] = value;
		}
	}

	/// <summary>
	/// The price, the build time and the factor columns below are strings, so any numeric use needs
	/// parsing by the caller.
	/// </summary>
	public string BuyPrice{
		get{
			return data["buy_price"];
		}
		set{
			data["buy_price"] = value;
		}
	}

	public string BuildTime{
		get{
			return data["build_time"];
		}
		set{
			data["build_time"] = value;
		}
	}

	public string BuildPrefab{
		get{
			return data["build_prefab"];
		}
		set{
			data["build_prefab"] = value;
		}
	}

	public string BuildEndPrefab{
		get{
			return data["build_end_prefab"];
		}
		set{
			data["build_end_prefab"] = value;
		}
	}

	public string BuildEndEventId{
		get{
			return data["build_end_event_id"];
		}
		set{
			data["build_end_event_id"] = value;
		}
	}

	/// <summary>
	/// ExtensionCondition and ExtensionValue are read as separate raw strings with no link enforced
	/// between them.
	/// </summary>
	public string ExtensionCondition{
		get{
			return data["extension_condition"];
		}
		set{
			data["extension_condition"] = value;
		}
	}

	public string ExtensionValue{
		get{
			return data["extension_value"];
		}
		set{
			data["extension_value"] = value;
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

	/// <summary>
	/// Size is returned exactly as stored in the size column, with no parsing.
	/// </summary>
	public string Size{
		get{
			return data["size"];
		}
		set{
			data["size"] = value;
		}
	}

	public string ChangeOrbToGoldFactor{
		get{
			return data["change_orb_to_gold_factor"];
		}
		set{
			data["change_orb_to_gold_factor"] = value;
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
