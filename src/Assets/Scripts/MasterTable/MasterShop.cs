/*
 * Represents one shop row whose properties read and write string columns in the inherited data map
 * by fixed key, with no parsing or validation. A row carries up to three item ids plus level,
 * mystery progress, kind, move type and pay type, so any numeric conversion is left to callers.
 */
using UnityEngine;

public class MasterShop : MasterData
{
    public string ItemId
    {
        set { data["item_id"] = value; }
        get { return data["item_id"]; }
    }

	/// <summary>
	/// The extra item keys put an underscore before the digit (item_id_2), so any new column has to
	/// match that exact spelling.
	/// </summary>
	public string ItemId2
	{
		set { data["item_id_2"] = value; }
		get { return data["item_id_2"]; }
	}

	public string ItemId3
	{
		set { data["item_id_3"] = value; }
		get { return data["item_id_3"]; }
	}

    public string Lv
    {
        set { data["lv"] = value; }
        get { return data["lv"]; }
    }

    public string MysteryProgress
    {
        set { data["mystery_progress"] = value; }
        get { return data["mystery_progress"]; }
    }

    public string Kind
    {
        set { data["kind"] = value; }
        get { return data["kind"]; }
    }

    public string MoveType
    {
        set { data["move_type"] = value; }
        get { return data["move_type"]; }
    }

    public string PayType
    {
        set { data["pay_type"] = value; }
        get { return data["pay_type"]; }
    }
}
