/*
 * One fish's collection record: its ID, the best stamp earned, the largest size caught and a new
 * flag, serialized by JsonFx. AddStamp only upgrades the stamp, and AddFish only raises the size.
 */
using UnityEngine;
using Pathfinding.Serialization.JsonFx;

[JsonOptIn]
public class CollectingFish {

	public CollectingFish() {
	}
	
	public CollectingFish(string fishId) {
		this.fishId = fishId;
		this.maxSize = 0;
		this.newFlg = false;
		stamp = CommonConst.CollectingStamp.NONE;
	}

	/// <summary> 魚種類</summary>
	[JsonMember] string fishId;
	
	/// <summary> スタンプ</summary>
	[JsonMember] CommonConst.CollectingStamp stamp;
	
	/// <summary> しんちょう</summary>
	[JsonMember] int maxSize;

	/// <summary> 新規魚フラグ</summary>
	[JsonMember] bool newFlg;
	
	public string FishId {
		get { return fishId; }
		set { fishId = value; }
	}

	public bool AddStamp(CommonConst.CollectingStamp stamp) {
		// Returns true only when the stamp improves: GOLD replaces anything but GOLD, SILVER
		// replaces anything but GOLD or SILVER, and BRONZE replaces only NONE. Any other value
		// returns false. For example, when holding SILVER, passing BRONZE returns false and keeps
		// SILVER.
		if (stamp == CommonConst.CollectingStamp.GOLD && this.stamp != CommonConst.CollectingStamp.GOLD) {
			this.stamp = stamp;
			return true;
		} else if (stamp == CommonConst.CollectingStamp.SILVER && this.stamp != CommonConst.CollectingStamp.GOLD && this.stamp != CommonConst.CollectingStamp.SILVER) {
			this.stamp = stamp;
			return true;
		} else if (stamp == CommonConst.CollectingStamp.BRONZE && this.stamp == CommonConst.CollectingStamp.NONE) {
			this.stamp = stamp;
			return true;
		}

		return false;
	}

	public CommonConst.CollectingStamp Stamp {
		get { return stamp; }
		set { stamp = value; }
	}
	
	public int MaxSize {
		get { return maxSize; }
		set { maxSize = value; }
	}
	
	public bool NewFlg {
		get { return newFlg; }
		set { newFlg = value; }
	}

	public bool AddFish(int fishSize) {
		// A size equal to the current maximum is not a new record; starting from 0, any positive
		// size is. Only a new record sets the new flag.
		if (fishSize > maxSize) {
			maxSize = fishSize;
			newFlg = true;
			return true;
		}
		return false;
	}
}
