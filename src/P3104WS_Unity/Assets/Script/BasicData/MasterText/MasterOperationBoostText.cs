using UnityEngine;

/// <summary>
/// Typed accessors for one boost text row, keyed by boost_id, over the inherited data table.
/// </summary>
public class MasterOperationBoostText : MasterData {
	
	public MasterOperationBoostText()
	{
	}
	
	public string BoostId
	{
		get { return this.data["boost_id"]; }
		set { this.data["boost_id"] = value; }
	}
	
	public string Text
	{
		get { return this.data["text"]; }
		set { this.data["text"] = value; }
	}
}
