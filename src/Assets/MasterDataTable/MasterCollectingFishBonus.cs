/*
 * Maps one row of the fish collecting bonus table: a stamp, three size rates and an orb count. All
 * are returned as the raw strings stored by MasterData.setData, with no parsing or defaults.
 */
using UnityEngine;

public class MasterCollectingFishBonus : MasterData
{
	public MasterCollectingFishBonus() : base()
	{
	}

	public string Stamp
	{
		get { return data["stamp"]; }
		set { data["stamp"] = value; }
	}

	public string SizeRate1
	{
		get { return data["size_rate1"]; }
		set { data["size_rate1"] = value; }
	}

	public string SizeRate2
	{
		get { return data["size_rate2"]; }
		set { data["size_rate2"] = value; }
	}
	
	public string SizeRate3
	{
		get { return data["size_rate3"]; }
		set { data["size_rate3"] = value; }
	}

	public string OrbCount
	{
		get { return data["orb_count"]; }
		set { data["orb_count"] = value; }
	}
}
