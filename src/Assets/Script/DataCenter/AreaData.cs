/*
 * Serializable state of one area in a stage: whether it is open, three ground partitions, two
 * decoration slots, at most one building or tree with its build, growth, harvest and help state,
 * and dropped items. JsonFx writes only the short opt-in fields, which private properties wrap and
 * public members expose. SetBuilding, SetTree and SetNewTree each write the placement type and ID
 * along with the state for that kind, and RemoveBuilding clears the ID and flags. BuildStart and
 * BuildingNextStep reach the player and master data centers to schedule a build-end push and to
 * rename matching building IDs across a stage's areas.
 */
using UnityEngine;
using Pathfinding.Serialization.JsonFx;
using System.Collections.Generic;

[JsonOptIn]
public class AreaData
{
	/// <summary>
	/// Leaves every array and list null; only the area-number constructor allocates grounds,
	/// decoration slots and the drop list.
	/// </summary>
	public AreaData() {
	}

	public AreaData(string areaNo) {
		groundList = new Ground[3];
		this.areaNo = areaNo;
		// Two decoration slots with matching flag entries, so every decoration method needs a slot
		// index of 0 or 1.
		decoration = new string[2];
		decorationLeftStartFlg = new bool[2];
		decorationLeftStartFlg[0] = false;
		decorationLeftStartFlg[1] = false;
		// Each partition is created with this area's number and its own index, 0 to 2.
		for(int i = 0; i < groundList.Length; i++)
		{
			groundList[i] = new Ground(areaNo, i);
		}
		// No building or tree yet, so IsBuilding reports false until a Set method runs.
		buildingId = null;
		// growStartTime starts at -1, while buildStartTime, harvestCount and buildingLv keep their
		// default of 0.
		growStartTime = -1;
		dropItem = new List<string>();
	}

	/// <summary> エリア番号</summary>
	[JsonMember] string _a;
	
	/// <summary> エリアの開始可否</summary>
	[JsonMember] bool _o;
	
	/// <summary> 地面情報</summary>
	[JsonMember] Ground[] _g;
	
	/// <summary> デコレーション情報</summary>
	[JsonMember] string[] _d;
	
	/// <summary> 建物ID</summary>
	[JsonMember] string _b;
	
	/// <summary> 建物LV</summary>
	[JsonMember] int _l;
	
	/// <summary> 土地上の建物の種類</summary>
	[JsonMember] CommonConst.BuildType _y;
	
	/// <summary> 建築ステータス</summary>
	[JsonMember] CommonConst.BuildingStatus _s;
	
	/// <summary> 建造開始時刻</summary>
	[JsonMember] int _t;
	
	/// <summary> 収穫した回数</summary>
	[JsonMember] int _v;
	
	/// <summary> 実った果実情報</summary>
	[JsonMember] bool[] _c;
	
	/// <summary> ドロップアイテム</summary>
	[JsonMember] List<string> _i;
	
	/// <summary> 助けを求める状態かどうか</summary>
	[JsonMember] bool _h;
	
	/// <summary> 成長開始時刻</summary>
	[JsonMember] int _r;

	/// <summary> PresentからStartTimeを書き換えるフラグ</summary>
	[JsonMember] bool _f;
	
	/// <summary> PresentからStartTimeを書き換えるフラグ(デコレーション用)</summary>
	[JsonMember] bool[] _e;

	private string areaNo { get { return _a; } set { _a = value; } }

	private bool isOpen { get { return _o; } set { _o = value; } }

	private Ground[] groundList { get { return _g; } set { _g = value; } }

	private string[] decoration { get { return _d; } set { _d = value; } }

	private string buildingId { get { return _b; } set { _b = value; } }

	private int buildingLv { get { return _l; } set { _l = value; } }

	private CommonConst.BuildType buildType { get { return _y; } set { _y = value; } }

	private CommonConst.BuildingStatus buildingStatus { get { return _s; } set { _s = value; } }

	private int buildStartTime { get { return _t; } set { _t = value; } }

	private int harvestCount { get { return _v; } set { _v = value; } }

	private bool[] treeCrop { get { return _c; } set { _c = value; } }

	private List<string> dropItem { get { return _i; } set { _i = value; } }

	private bool isHelp { get { return _h; } set { _h = value; } }

	private int growStartTime { get { return _r; } set { _r = value; } }

	private bool buildingLeftStartFlg { get { return _f; } set { _f = value; } }

	private bool[] decorationLeftStartFlg { get { return _e; } set { _e = value; } }
	
	public string AreaNo {
		get { return areaNo; }
	}

	public void PleaseHelp()
	{
		isHelp = true;
	}

	public bool IsHelp
	{
		get { return isHelp; }
		set { isHelp = value; }
	}

	public int BuildingLv
	{
		get { return buildingLv; }
		set { buildingLv = value; }
	}

	public CommonConst.BuildingStatus BuildingStatus
	{
		get { return buildingStatus; }
		set { buildingStatus = value; }
	}

	public void BuildStart(string buildingId)
	{
		// Stamps the current time, marks the area as BUILD and schedules a push for start plus the
		// master BuildTime of the given building. For example, a start of 1000 with BuildTime
		// "600" schedules the push for 1600. BuildTime must parse as an int, or int.Parse throws.
		// The given ID is used only for the lookup and the push; this area's own buildingId is not
		// changed here.
		buildStartTime = CommonFunc.GetNowTime();
		buildingStatus = CommonConst.BuildingStatus.BUILD;
		int nextTime = buildStartTime + (int.Parse(MasterDataCenter.getMasterBuilding[buildingId].BuildTime));
		PlayerDataCenter.SetBuildEndPush(buildingId, nextTime);
	}

	public int BuildStartTime
	{
		get { return buildStartTime; }
		set { buildStartTime = value; }
	}

	public CommonConst.BuildType BuildType {
		get { return buildType; }
		set { buildType = value; }
	}

	public int GrowStartTime {
		get { return growStartTime; }
		set { growStartTime = value; }
	}

	public int HarvestCount {
		get { return harvestCount; }
		set { harvestCount = value; }
	}

	public void SetTreeCrop(int count)
	{
		// Replaces any earlier crop array with count slots, all ripe. A count of 0 gives an empty
		// array that CheckTreeCropEmpty treats as empty, and a negative count throws.
		treeCrop = new bool[count];
		for (int i = 0; i < treeCrop.Length; i ++) {
			treeCrop[i] = true;
		}
	}

	public bool[] TreeCrop {
		get { return treeCrop; }
		set { treeCrop = value; }
	}

	public bool CheckTreeCropEmpty()
	{
		// Returns false at the first true slot; a null array, or one with no true slot, counts as
		// empty.
		if (treeCrop != null) {
			for (int i = 0; i < treeCrop.Length; i++) {
				if (treeCrop [i]) {
					return false;
				}
			}
			return true;
		}
		return true;
	}

	public bool IsOpen
	{
		get {return isOpen;}
		set {isOpen = value;}
	}
	
	public bool BuildingLeftStartFlg
	{
		get {return buildingLeftStartFlg;}
	}

	/// <summary>
	/// エリア上に配置された建物を削除する。
	/// </summary>
	public string RemoveBuilding()
	{
		// Clears the building or tree type, its ID, and the left-start and help flags, and returns
		// the old ID (null if there was none). Status, level, times, harvest count and crops are
		// left as they were.
		buildType = CommonConst.BuildType.NONE;
		string returnStr = buildingId;
		buildingId = null;
		buildingLeftStartFlg = false;
		isHelp = false;
		return returnStr;
	}

	public void BuildingNextStep(string stageId, string buildingId, bool isPresent = false)
	{
		//全マップBuildingId取得
		Dictionary<string, AreaData> areaDataList = PlayerDataCenter.StageData(stageId).GetAreaDataList();
		// Each area of the stage whose ID equals this area's ID at the moment it is checked is
		// switched to the new ID. When this area has no building, areas with a null ID match too.
		foreach(string key in areaDataList.Keys)
		{
			if (areaDataList[key].buildingId == this.buildingId) {
				areaDataList[key].buildingId = buildingId;
				//プレゼント等、他人から設置された場合
				if (areaDataList[key].BuildingLeftStartFlg && isPresent) {
					// Only areas placed with the left-start flag change status, and only when the
					// caller passes isPresent.
					areaDataList[key].BuildingStatus = CommonConst.BuildingStatus.OPEN_WAIT;
				}
			}
		}

		// Makes sure this area holds the new ID even when the stage's list does not contain it.
		this.buildingId = buildingId;
	}

	public bool IsBuilding
	{
		// Only a null ID counts as no placement; an empty string still reports true.
		get { if (buildingId == null) { return false; } else { return true; } }
	}

	public void SetBuilding(string buildingId, bool buildingLeftStartFlg = false)
	{
		// Places a building reset to NORMAL status, with start time and level 0; tree fields such
		// as crops and harvest count are left untouched.
		buildType = CommonConst.BuildType.BUILDING;
		this.buildingId = buildingId;
		buildingStatus = CommonConst.BuildingStatus.NORMAL;
		buildStartTime = 0;
		buildingLv = 0;
		this.buildingLeftStartFlg = buildingLeftStartFlg;
	}

	public void SetBuilding(string buildingId, CommonConst.BuildingStatus buildingStatus, int buildStartTime, int buildingLv, bool buildingLeftStartFlg = false)
	{
		// Restores a building with the given status, start time and level.
		buildType = CommonConst.BuildType.BUILDING;
		this.buildingId = buildingId;
		this.buildingStatus = buildingStatus;
		this.buildStartTime = buildStartTime;
		this.buildingLv = buildingLv;
		this.buildingLeftStartFlg = buildingLeftStartFlg;
	}

	public void SetTree(string treeId, int harvestCount, bool[] treeCrop, int growStartTime, bool isHelp, bool buildingLeftStartFlg = false)
	{
		// Overwrites all tree state at once; the crop array is kept by reference, not copied.
		buildType = CommonConst.BuildType.TREE;
		buildingId = treeId;
		this.harvestCount = harvestCount;
		this.treeCrop = treeCrop;
		this.growStartTime = growStartTime;
		this.isHelp = isHelp;
		this.buildingLeftStartFlg = buildingLeftStartFlg;
	}

	public void SetTree(string treeId, bool buildingLeftStartFlg = false)
	{
		// Changes only the type, ID and flag, keeping any harvest, crop, growth and help values
		// the area already had.
		buildType = CommonConst.BuildType.TREE;
		buildingId = treeId;
		this.buildingLeftStartFlg = buildingLeftStartFlg;
	}

	public void SetNewTree(string treeId, bool buildingLeftStartFlg = false)
	{
		// A fresh tree: no harvests, two crop slots that are all false (so CheckTreeCropEmpty
		// reports true), growth timed from now, and help cleared.
		buildType = CommonConst.BuildType.TREE;
		buildingId = treeId;
		harvestCount = 0;
		treeCrop = treeCrop = new bool[2];
		growStartTime = CommonFunc.GetNowTime();
		isHelp = false;
		this.buildingLeftStartFlg = buildingLeftStartFlg;
	}
	
	public string BuildingId
	{
		get { return buildingId; }
	}
	
	public Ground MoveGround(int no)
	{
		// Copies the type, growth time and crop of partition no into a new Ground, then resets the
		// stored one to NONE, 0 and null, keeping its position and drop items. The returned copy
		// has no area, partition or drop list, and an index outside 0 to 2 throws.
		Ground temp = groundList[no];
		Ground temp2 = new Ground();
		temp2.GroundType = temp.GroundType;
		temp2.GrowStartTime = temp.GrowStartTime;
		temp2.CropId = temp.CropId;

		temp.GroundType = CommonConst.GroundType.NONE;
		temp.GrowStartTime = 0;
		temp.CropId = null;
		return temp2;
	}
	
	public Ground SetGround(int no, Ground groundData)
	{
		// Writes type, time and crop into the existing partition object rather than replacing it,
		// so its position and drops stay; it can take the Ground that MoveGround returns.
		Ground temp = groundList[no];
		temp.GroundType = groundData.GroundType;
		temp.GrowStartTime = groundData.GrowStartTime;
		temp.CropId = groundData.CropId;
		return groundList[no] = temp;
	}

	public Ground GetGround(int no)
	{
		return groundList[no];
	}
	
	/// <summary>
	/// 指定された場所にあるデコレーションを削除します。
	/// </summary>
	public string RemoveDecoration(int no)
	{
		// Returns the old ID, or null if the slot was empty, and also clears the slot's left-start
		// flag.
		string returnStr = decoration[no];
		decoration[no] = null;
		decorationLeftStartFlg[no] = false;
		return returnStr;
	}

	/// <summary>
	/// 指定された場所にあるデコレーションのLeavesStart状態を取得する。
	/// </summary>
	public bool GetDecorationLeftStartFlg(int no)
	{
		return decorationLeftStartFlg[no];
	}

	/// <summary>
	/// 指定された場所にデコレーションが配置されているかを確認
	/// </summary>
	public bool IsDecoration(int no)
	{
		// Both null and the empty string count as an empty slot.
		if (decoration[no] == null || decoration[no] == string.Empty) {
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// 指定された場所のデコレーションIDを取得します。
	/// </summary>
	public string GetDecorationId(int no) {
		return decoration[no];
	}

	/// <summary>
	/// 指定された場所にデコレーションをセットし、IDを保存。
	/// </summary>
	public void SetDecorationId(int no, string decorationId, bool leftStartFlg = false) {
		// Overwrites whatever ID the slot held; passing null or the empty string leaves the slot
		// empty as IsDecoration sees it.
		decoration[no] = decorationId;
		decorationLeftStartFlg[no] = leftStartFlg;
	}

	/// <summary>
	/// 地面のドロップアイテムリストを取得
	/// </summary>
	public List<string> GetDropItem()
	{
		// Returns the live list, so changes made by a caller show up in this area.
		return dropItem;
	}

	public void AddDropItem(string itemId)
	{
		// Duplicates are allowed; RemoveDropItem takes them out one at a time.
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
