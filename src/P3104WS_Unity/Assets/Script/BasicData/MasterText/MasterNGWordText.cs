using UnityEngine;

/// <summary>
/// Typed accessors for one NG word row; its properties keep the lowercase names id and text.
/// </summary>
public class MasterNGWordText : MasterData {

	public MasterNGWordText()
	{
	}

	public string id
	{
		get { return this.data["id"]; }
		set { this.data["id"] = value; }
	}

	public string text
	{
		get { return this.data["text"]; }
		set { this.data["text"] = value; }
	}
}
