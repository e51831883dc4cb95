/*
 * Describes one tree type: its item id, release and trade flags, prefab and icon names, harvest
 * item, purchase gold, grow time, area, size and two orb factors. Every property passes straight
 * through to a string column in the inherited data map, so flags and numbers arrive as text that
 * callers must parse.
 */
using UnityEngine;

/// <summary>
/// 木のマスタデータ
/// </summary>
public class MasterTree : MasterData {
	public string ItemId{
		set { data["item_id"] = value; }
		get { return data["item_id"]; }
	}

	/// <summary>
	/// Flag columns are returned as raw text, and this class defines no true/false format for them.
	/// </summary>
	public string IsRelease{
		set { data["is_release"] = value; }
		get { return data["is_release"]; }
	}

	public string PrefabName{
		set { data["prefab_name"] = value; }
		get { return data["prefab_name"]; }
	}

	public string IconName{
		set { data["icon_name"] = value; }
		get { return data["icon_name"]; }
	}

	public string IsTrade{
		set { data["is_trade"] = value; }
		get { return data["is_trade"]; }
	}

	public string HarvestItemId{
		set { data["harvest_item_id"] = value; }
		get { return data["harvest_item_id"]; }
	}

	public string BuyGold{
		set { data["buy_gold"] = value; }
		get { return data["buy_gold"]; }
	}

	public string GrowTime{
		set { data["grow_time"] = value; }
		get { return data["grow_time"]; }
	}

	public string Area{
		set { data["area"] = value; }
		get { return data["area"]; }
	}

    public string Size{
        set { data["size"] = value; }
        get { return data["size"]; }
    }

    /// <summary>
    /// Both factor columns stay strings; no arithmetic is done on them here.
    /// </summary>
    public string ChangeOrbToGoldFactor{
        set { data["change_orb_to_gold_factor"] = value; }
        get { return data["change_orb_to_gold_factor"]; }
    }

    public string TimeOrbFactor{
        set { data["time_orb_factor"] = value; }
		get { return data["time_orb_factor"]; }
	}
}
