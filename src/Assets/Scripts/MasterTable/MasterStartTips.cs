/*
 * Holds one start tip: an integer ID stored as text under tips_id, and a message string.
 */
using UnityEngine;

public class MasterStartTips : MasterData
{
	public int ID{
		set
		{
			data["tips_id"] = value.ToString();
		}
		get
		{
			// int.Parse throws FormatException if the stored tips_id is not an integer.
			return int.Parse(data["tips_id"]);
		}
	}


	public string message
	{
		set {data["message"] = value;}
		get {return data["message"];}
	}
}
