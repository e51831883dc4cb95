/*
 * Typed accessors for one achievement text row; each of its four properties reads and writes one
 * key of the inherited data table.
 */
using UnityEngine;

public class MasterAchievementText : MasterData {

	public MasterAchievementText()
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

	public string Detail
	{
		get { return this.data["detail"]; }
		set { this.data["detail"] = value; }
	}

	public string Mail
	{
		get { return this.data["mail"]; }
		set { this.data["mail"] = value; }
	}
}
