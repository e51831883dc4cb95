/*
 * Typed string accessors over the inherited data table for one fish text row, each property
 * reading and writing a single fixed key.
 */
using UnityEngine;

public class MasterFishText : MasterData {

	public MasterFishText()
	{
	}

	public string No
	{
		get { return this.data["no"]; }
		set { this.data["no"] = value; }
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

	public string Detail
	{
		get { return this.data["detail"]; }
		set { this.data["detail"] = value; }
	}
}
