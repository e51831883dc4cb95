/*
 * Wraps one row of the character friend-level table. It exposes the lv and max columns and the
 * amount1 through amount10 columns as raw strings, with no parsing. Every accessor indexes the
 * dictionary filled by MasterData.setData, so reading a column before setData has run, or one the
 * row lacks, throws.
 */
using UnityEngine;

public class MasterCharaFriendLv : MasterData
{
	public MasterCharaFriendLv() : base()
	{
	}

	public string Lv
	{
		get { return data["lv"]; }
		set { data["lv"] = value; }
	}

	public string Max
	{
		get { return data["max"]; }
		set { data["max"] = value; }
	}

	/// <summary>
	/// Amount1 to Amount10 map one-to-one to columns amount1 to amount10, and values come back
	/// exactly as stored, so any numeric use needs parsing.
	/// </summary>
	public string Amount1
	{
		get { return data["amount1"]; }
		set { data["amount1"] = value; }
	}

	public string Amount2
	{
		get { return data["amount2"]; }
		set { data["amount2"] = value; }
	}

	public string Amount3
	{
		get { return data["amount3"]; }
		set { data["amount3"] = value; }
	}

	public string Amount4
	{
		get { return data["amount4"]; }
		set { data["amount4"] = value; }
	}

	public string Amount5
	{
		get { return data["amount5"]; }
		set { data["amount5"] = value; }
	}

	public string Amount6
	{
		get { return data["amount6"]; }
		set { data["amount6"] = value; }
	}

	public string Amount7
	{
		get { return data["amount7"]; }
		set { data["amount7"] = value; }
	}

	public string Amount8
	{
		get { return data["amount8"]; }
		set { data["amount8"] = value; }
	}

	public string Amount9
	{
		get { return data["amount9"]; }
		set { data["amount9"] = value; }
	}

	public string Amount10
	{
		get { return data["amount10"]; }
		set { data["amount10"] = value; }
	}
}
