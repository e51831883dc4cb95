/*
 * Typed accessors for one item text row in the inherited data table.
 */
using UnityEngine;

public class MasterItemText : MasterData {

	public MasterItemText()
	{
	}

	public string Id
	{
		get { return this.data["item_id"]; }
		set { this.data["item_id"] = value; }
	}

	public string Name
	{
		get { return this.data["name"]; }
		set { this.data["name"] = value; }
	}

	public string Detail
	{
		// Reading turns each literal backslash-n pair into a real line break; writing stores the
		// text raw.
		get { return this.data["detail"].Replace("\\n", "\n"); }
		set { this.data["detail"] = value; }
	}
}
