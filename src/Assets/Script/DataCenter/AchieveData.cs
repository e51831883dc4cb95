/*
 * Holds one achievement's progress count, the number of rewards received and an unopened flag.
 * JsonFx serializes only the short opt-in fields, which the private and public properties wrap.
 */
using UnityEngine;
using Pathfinding.Serialization.JsonFx;

[System.Serializable]
[JsonOptIn]
public class AchieveData
{
	/// <summary>
	/// A new record starts with zero progress, zero rewards received and the flag cleared.
	/// </summary>
	public AchieveData() {
		this.count = 0;
		this.getCount = 0;
		this.newFlg = false;
	}
	
	/// <summary> 報酬</summary>
	[JsonMember] int _c;
	
	/// <summary> 報酬受け取り回数</summary>
	[JsonMember] int _g;
	
	/// <summary> 未開封フラグ</summary>
	[JsonMember] bool _n;

	private int count { get { return _c; } set { _c = value; } }

	private int getCount { get { return _g; } set { _g = value; } }

	private bool newFlg { get { return _n; } set { _n = value; } }
	
	public int Count {
		get { return count; }
		set { count = value; }
	}
	
	public int GetCount {
		get { return getCount; }
		set { getCount = value; }
	}

	public bool NewFlg {
		get { return newFlg; }
		set { newFlg = value; }
	}
	
	public void AddAchieveCount(int count)
	{
		// Adds without any cap, so a negative argument lowers the count.
		this.count += count;
	}

	public void AddGetAchieveCount()
	{
		getCount += 1;
	}
}
