/*
 * Gives the named position of a tree within an area, with its coordinates split across three
 * numeric columns.
 */
using UnityEngine;

public class MasterTreePosition : MasterData
{
	public string area_id{
		set { data["area_id"] = value; }
		get { return data["area_id"]; }
	}

	public string name{
		set { data["name"] = value; }
		get { return data["name"]; }
	}
	/// <summary>
	/// The setter writes x, y and z separately with ToString, and the getter rebuilds the vector
	/// with float.Parse. Both use the current culture, so text written under one decimal separator
	/// may not parse under another.
	/// </summary>
	public Vector3 pos{
		set { data["pos_x"] = value.x.ToString();
			  data["pos_y"] = value.y.ToString();
			  data["pos_z"] = value.z.ToString();}
		get { return new Vector3(float.Parse(data["pos_x"]),
			                     float.Parse(data["pos_y"]),
		                         float.Parse(data["pos_z"]));}
	}
}
