/*
 * Stores the saved state of one NPC: its ID, affection value, current area and position, house
 * assignment, quest states and several counters. Only the private fields marked JsonMember are
 * written. The parameterless constructor resets the working fields through WorkInitialize. The
 * four-argument constructor sets only identity, affection, area and position and leaves everything
 * else at its default. WorkInitialize can also be called later to reset the working state without
 * touching ID, affection, location, people-quest ID or key-quest state.
 */
using UnityEngine;
using Pathfinding.Serialization.JsonFx;

[JsonOptIn]
public class NpcData
{
	/// <summary>
	/// BEFORE_START shares the value of NONE, so the two compare equal and a stored state of either
	/// reads back as NONE.
	/// </summary>
	public enum QuestStatus
	{
		/// <summary> なし </summary>
		NONE,
		/// <summary> 受注待ち </summary>
		WAIT_ORDER,
		/// <summary> 開始イベント </summary>
		BEFORE_EVENT,
		/// <summary> 納品待ち </summary>
		WAIT_DELIVERY,
		/// <summary> 終了イベント </summary>
		END_EVENT,
		/// <summary> 未開始 </summary>
		BEFORE_START = NONE
	}

	#region フィールド
	[JsonMember] private string npcId;
	[JsonMember] private int heart;

	[JsonMember] private string nowArea;
	[JsonMember] private Vector3 pos;
	[JsonMember] private bool isHouse;
	[JsonMember] private string houseId;

	[JsonMember] private string peopleQuestId;
	[JsonMember] private int peopleQuestProgress;
	[JsonMember] private QuestStatus peopleQuestState;
	[JsonMember] private QuestStatus keyQuestState;
	[JsonMember] private int marketLikeItemFriendPointCount;
	[JsonMember] private int marketLikeItemPieceCount;
	[JsonMember] private int lookSpecialCount;
	#endregion

	/// <summary>
	/// Starts true through this initializer, so even the four-argument constructor, which skips
	/// WorkInitialize, leaves it true.
	/// </summary>
	[JsonMember] private bool _isFirstLook = true;


	public NpcData() // コンストラクタ
	{
		//各データ初期化
		WorkInitialize();
	}

	// データ初期化
	public NpcData(string npcId, string areaName, Vector3 pos, int hart = 0)
	{
		this.npcId = npcId;
		this.heart = hart;
		this.nowArea = areaName;
		this.pos = pos;
	}

	public void WorkInitialize()
	{
		isHouse = false;
		houseId = null;
		peopleQuestProgress = 0;
		peopleQuestState = QuestStatus.NONE;
		marketLikeItemFriendPointCount = 0;
		marketLikeItemPieceCount = 0;
		_isFirstLook = true;
		lookSpecialCount = 0;
	}

	public int MarketLikeItemFriendPointCount
	{
		get {
			return marketLikeItemFriendPointCount;
		}
		set {
			marketLikeItemFriendPointCount = value;
		}
	}

	public int MarketLikeItemPieceCount
	{
		get {
			return marketLikeItemPieceCount;
		}
		set {
			marketLikeItemPieceCount = value;
		}
	}

	/// <summary>
	/// Raises both market counters by one in a single call.
	/// </summary>
	public void AddMarketLikeItemCount()
	{
		marketLikeItemFriendPointCount++;
		marketLikeItemPieceCount++;
	}

	public string NpcId
	{
		get {
			return npcId;
		}
		set {
			npcId = value;
		}
	}

	public string PeopleQuestId
	{
		get {
			return peopleQuestId;
		}
		set {
			peopleQuestId = value;
		}
	}

	public NpcData.QuestStatus KeyQuestState
	{
		get {
			return keyQuestState;
		}
		set {
			keyQuestState = value;
		}
	}

	public NpcData.QuestStatus PeopleQuestState
	{
		get {
			return peopleQuestState;
		}
		set {
			peopleQuestState = value;
		}
	}

	public void MoveArea(string areaName, Vector3 pos)
	{
		nowArea = areaName;
		this.pos = pos;
	}

	/// <summary>
	/// Adds without any bound; a negative amount lowers the value.
	/// </summary>
	public void AddHart(int amount)
	{
		heart += amount;
	}

	public int PeopleQuestProgress
	{
		get {
			return peopleQuestProgress;
		}
		set {
			peopleQuestProgress = value;
		}
	}

	public int Hart
	{
		get {
			return heart;
		}
		set {
			heart = value;
		}
	}

	public string NowArea
	{
		get {
			return nowArea;
		}
		set {
			nowArea = value;
		}
	}

	public bool IsHouse
	{
		get {
			return isHouse;
		}
		set {
			isHouse = value;
		}
	}

	public string HouseId
	{
		get {
			return houseId;
		}
		set {
			houseId = value;
		}
	}

	public Vector3 Pos
	{
		get {
			return pos;
		}
		set {
			pos = value;
		}
	}

	public bool isFirstLook
	{
		get {
			return _isFirstLook;
		}
		set {
			_isFirstLook = value;
		}
	}

	public int LookSpecialCount
	{
		get {
			return lookSpecialCount;
		}
		set {
			this.lookSpecialCount = value;
		}
	}
}
