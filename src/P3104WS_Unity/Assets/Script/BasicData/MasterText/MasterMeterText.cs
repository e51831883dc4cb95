/*
 * Typed accessors for one meter text row with ID, title and memory text, each under a fixed data
 * table key.
 */
using UnityEngine;

public class MasterMeterText : MasterData {

	public MasterMeterText()
	{
	}

	public string Id
	{
		get { return this.data["id"]; }
		set { this.data["id"] = value; }
	}

	public string Title
	{
		get { return this.data["title"]; }
		set { this.data["title"] = value; }
	}

	public string Memory
	{
		get { return this.data["memory"]; }
		set { this.data["memory"] = value; }
	}
}
