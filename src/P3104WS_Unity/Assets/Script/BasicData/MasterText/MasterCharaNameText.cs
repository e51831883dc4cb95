/*
 * Typed accessors for one character name row, stored under fixed keys in the inherited data table.
 */
using UnityEngine;

public class MasterCharaNameText : MasterData {

	public MasterCharaNameText()
	{
	}

	public string Id
	{
		get { return this.data["id"]; }
		set { this.data["id"] = value; }
	}

	public string Name
	{
		get { return this.data["name"]; }
		set { this.data["name"] = value; }
	}
}
