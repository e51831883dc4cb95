/*
 * Typed accessors for one character profile row: its ID and detail text in the inherited data
 * table.
 */
using UnityEngine;

public class MasterCharaProfileText : MasterData {

	public MasterCharaProfileText()
	{
	}

	public string Id
	{
		get { return this.data["id"]; }
		set { this.data["id"] = value; }
	}

	public string Detail
	{
		get { return this.data["detail"]; }
		set { this.data["detail"] = value; }
	}
}
