using UnityEngine;

/// <summary>
/// Typed accessors for one special picture book text row: its ID and text in the inherited data
/// table.
/// </summary>
public class MasterPictureBookSpecialText : MasterData
{

	public MasterPictureBookSpecialText()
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
