/*
 * Typed accessors for one level-up text row, keyed by level, over the inherited data table.
 */
using UnityEngine;

public class MasterLevelUpText : MasterData {

	public MasterLevelUpText()
	{
	}

	public string Lv
	{
		get { return this.data["lv"]; }
		set { this.data["lv"] = value; }
	}

	public string Text
	{
		get { return this.data["text"]; }
		set { this.data["text"] = value; }
	}
}
