/*
 * Holds one row that pairs an item id with a drop count and rate, all stored and returned as
 * unparsed strings.
 */
using UnityEngine;

public class MasterToolDropCount : MasterData
{

	public string ItemId
	{
		set { data["item_id"] = value; }
		get { return data["item_id"]; }
	}

	public string Count
	{
		set { data["count"] = value; }
		get { return data["count"]; }
	}

	public string Rate
	{
		set { data["rate"] = value; }
		get { return data["rate"]; }
	}
}
