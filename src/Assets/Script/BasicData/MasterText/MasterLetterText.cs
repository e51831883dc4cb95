/*
 * Typed accessors for one letter text row in the inherited data table, with the key names held in
 * constants.
 */
using UnityEngine;

public class MasterLetterText : MasterData
{
	const string KEY_ID = "id";
	const string KEY_TITLE = "title";
	/// <summary>
	/// Backs the Text property.
	/// </summary>
	const string KEY_DETAIL = "text";

	public MasterLetterText()
	{
	}

	public string ID
	{
		get { return this.data[KEY_ID]; }
		set { this.data[KEY_ID] = value; }
	}

	public string Title
	{
		get { return this.data[KEY_TITLE]; }
		set { this.data[KEY_TITLE] = value; }
	}

	public string Text
	{
		get { return this.data[KEY_DETAIL]; }
		set { this.data[KEY_DETAIL] = value; }
	}
}
