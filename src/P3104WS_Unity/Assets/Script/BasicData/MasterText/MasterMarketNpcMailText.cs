/*
 * Typed accessors for one market NPC mail row: its ID and text, held in the inherited data table.
 */
using UnityEngine;

public class MasterMarketNpcMailText : MasterData
{
	
	public MasterMarketNpcMailText()
	{
	}

	public string Id
	{
		get { return this.data["id"]; }
		set { this.data["id"] = value; }
	}

	public string Text
	{
		get { return this.data["text"]; }
		set { this.data["text"] = value; }
	}
}
