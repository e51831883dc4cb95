/*
 * One partition of an area's ground, serialized by JsonFx through one-letter opt-in fields that
 * private properties wrap. It stores its area and partition numbers, ground type, sowing time,
 * crop ID and dropped items. Move rewrites only its position, while AreaData copies type, time and
 * crop between grounds without touching position or drops.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;

[JsonOptIn]
public class Ground {

	/// <summary>
	/// Leaves every field at its default, so the drop list stays null until SetDropItem assigns
	/// one.
	/// </summary>
	public Ground() {
	}

	public Ground(string areaNo, int partitionNo) {
		this.areaNo = areaNo;
		this.partitionNo = partitionNo;
		groundType = CommonConst.GroundType.NONE;
		// Starts at -1, whereas AreaData.MoveGround clears a vacated ground to 0.
		growStartTime = -1;
		dropItem = new List<string>();
	}

	/// <summary> エリア番号</summary>
	[JsonMember] string a;
	
	/// <summary> 区画番号</summary>
	[JsonMember] int p;
	
	/// <summary> 地面の種類</summary>
	[JsonMember] CommonConst.GroundType g;
	
	/// <summary> 種蒔きをした時刻</summary>
	[JsonMember] int s;
	
	/// <summary> 作物ID</summary>
	[JsonMember] string c;

	/// <summary> ドロップアイテム</summary>
	[JsonMember] List<string> d;
	
	/// <summary> モデル名(コンテンツごと)</summary>
	[JsonMember] string o;

	private string areaNo { get { return a; } set { a = value; } }

	private int partitionNo { get { return p; } set { p = value; } }

	private CommonConst.GroundType groundType { get { return g; } set { g = value; } }

	private int growStartTime { get { return s; } set { s = value; } }

	private string cropId { get { return c; } set { c = value; } }

	private List<string> dropItem { get { return d; } set { d = value; } }

	private string objName{ get { return o; } set { o = value; } }

	public void Move(string areaNo, int partitionNo)
	{
		this.areaNo = areaNo;
		this.partitionNo = partitionNo;
	}
	
	public string AreaNo {
		get { return areaNo; }
	}
	
	public int PartitionNo {
		get { return partitionNo; }
	}
	
	public CommonConst.GroundType GroundType {
		get { return groundType; }
		set { groundType = value; }
	}
	
	public string CropId {
		get { return cropId; }
		set { cropId = value; }
	}
	
	public int GrowStartTime {
		get { return growStartTime; }
		set { growStartTime = value; }
	}

	public void SetDropItem(List<string> dropItem)
	{
		// Keeps the caller's list itself, so later changes made through either reference are
		// shared.
		this.dropItem = dropItem;
	}

	public List<string> GetDropItem()
	{
		return dropItem;
	}

	public void AddDropItem(string itemId)
	{
		// Duplicates are allowed; each call appends one more entry.
		dropItem.Add(itemId);

	}

	public void RemoveDropItem(string itemId)
	{
		// Removes only the first matching entry; an ID that is not in the list leaves it
		// unchanged.
		for(int i = 0; i < dropItem.Count; i++)
		{
			if(itemId == dropItem[i])
			{
				dropItem.RemoveAt(i);
				break;
			}
			
		}
	}
}
