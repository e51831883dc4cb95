/*
 * Describes one treasure entry: a treasure number, an entry number, an item kind, an item id, a
 * count and a rate, all kept as raw strings.
 */
using UnityEngine;

public class MasterTreasure : MasterData
{

	public string TreasureNo
	{
		set { data["treasure_no"] = value; }
		get { return data["treasure_no"]; }
	}

	public string No
	{
		set { data["no"] = value; }
		get { return data["no"]; }
	}

	/// <summary>
	/// These two keys are camelCase (itemKind, itemId), unlike the snake_case keys elsewhere, and
	/// must match exactly.
	/// </summary>
	public string ItemKind
	{
		set { data["itemKind"] = value; }
		get { return data["itemKind"]; }
	}

	public string ItemId
	{
		set { data["itemId"] = value; }
		get { return data["itemId"]; }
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
