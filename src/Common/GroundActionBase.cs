/*
 * Base behaviour for a ground action point that holds dropped items. SetData binds the point to a
 * master area object and to the saved Ground for the current scene's area and partition. It must
 * run before the other methods, because they read masterAreaObject, ground, dropItemList and
 * spawnRate. Drop items are kept in dropItemList, and each item's list index is its display slot:
 * DropItemObj appends and places a new item, DropResume rebuilds items from the ground's saved
 * ids, and GetDropItem takes the first item and closes the gap through ResetDropPos. UseOrb and
 * ShowWaitTimeGauge both work on the spawnStartTime and spawnRate pair.
 */
using UnityEngine;
using System.Collections.Generic;

public class GroundActionBase : MonoBehaviour {
	protected int nowGrowTime;
	/// <summary>
	/// Spawn timing in the units of CommonFunc.GetNowTime: spawnStartTime is when the current cycle
	/// began, and spawnRate, parsed from the master Time string, is the cycle's length.
	/// </summary>
	protected int spawnStartTime;
	protected int spawnRate;

	protected bool isActive = false;
	/// <summary>
	/// Set by SetData by joining prefab name, area and partition, so the same prefab in another
	/// partition gets a different name.
	/// </summary>
	protected string saveObjName = string.Empty;
	protected MasterAreaObject masterAreaObject;
	protected Ground ground;
	protected GameObject growPoint;
	protected GameObject eventGrowPoint;

	// ドロップ系
	protected List<DropItem> dropItemList;
	#region Propety
	public bool IsActive {
		get{ return isActive; }
		set{ isActive = value; }
	}

	public string AreaName {
		get{ return masterAreaObject.Area; }
	}

	public string SaveObjName {
		get{ return saveObjName; }
	}

	#endregion

	public virtual void SetData(bool isActive,MasterAreaObject masterAreaObject) {
		this.dropItemList = new List<DropItem>();

		this.masterAreaObject = masterAreaObject;
		this.isActive = isActive;
		// int.Parse throws if Time is not an integer string, and the fields after this line are
		// then left unset.
		this.spawnRate = int.Parse(masterAreaObject.Time);
		saveObjName = masterAreaObject.PrefabName + masterAreaObject.Area+masterAreaObject.Partition;

		// The ground is looked up in the player's own stage data for the loaded scene, with
		// Partition parsed as the ground index inside the area.
		ground = PlayerDataCenter.StageData(Application.loadedLevelName).GetAreaData(masterAreaObject.Area).GetGround(int.Parse(masterAreaObject.Partition));
	}

	// データ復帰時の配置処理
	protected virtual void DropResume()
	{
		// Rebuilt items take slots in the order of the saved ids; a null or empty list creates
		// nothing.
		List<string> dropItemIdList = this.ground.GetDropItem();
		if (dropItemIdList != null && dropItemIdList.Count > 0) {
			for (int i = 0; i < dropItemIdList.Count; i++){
				DropItemObj(dropItemIdList[i], i);
			}
		}
	}



	//ドロップアイテムの取得
	protected void GetDropItem(bool isDelayMove = false)
	{
		// Only the first item in the list is ever taken, so the list must be non-empty when this
		// is called.
		this.dropItemList [0].isDelayMove = isDelayMove;			//遅延移動用フラグ
		bool isLoad = dropItemList [0].OnClickEvent ();

		// When OnClickEvent returns false, the item stays in the list and no slot changes.
		if (!isLoad) {
			return;
		}
		// Removing index 0 moves every remaining item down one slot, so ResetDropPos moves them to
		// match; for example, the item that was in slot 1 goes to x 0 and the frontmost render
		// queue.
		dropItemList.RemoveAt (0);

		//ぶら下がっているアイテムを並べ直す
		ResetDropPos();
	}

	//ドロップアイテム配置替えローカル座標
	protected void ResetDropPos()
	{
		for (int i = 0; i < dropItemList.Count; i++) {
			SetDropPos (dropItemList [i].transform, i);
		}
	}

	//ドロップアイテム配置替えローカル座標
	protected void SetDropPos(Transform tran,int no)
	{
		//座標設定
		int depthKey = 3700;
		float z = 0f;

		// depthKey is the base render queue for drop panels; it is 3700, raised to 6000 in
		// AreaBeach.
		if (Application.loadedLevelName == "AreaBeach")
			depthKey = 6000;

		// Horizontal offsets by slot: slot 0 sits at the centre, slots 1 to 4 alternate right and
		// left further out (70, -70, 100, -100), and slot 5 is at 120.
		float Ampostion0 = 0f;
		float Ampostion1 = 70f;
		float Ampostion2 = -70f;
		float Ampostion3 = 100f;
		float Ampostion4 = -100f;
		float Ampostion5 = 120f;
		// ドロップ位置（地上からの高さ）
		float PlantHeight =  -50f;
		
		// The parent's name selects the drop height. MiningPoint1 and MiningPoint3 instead shift
		// every slot left by 100 or 80, and MiningPoint3 also sets the height to 80.
		if (tran.parent.transform.name == "WildStrawberries") {
			PlantHeight = -170f;
		}else if (tran.parent.transform.name == "mikage") {
			PlantHeight = -150f;
		}else if (tran.parent.transform.name == "Humuluslupulus") {
			PlantHeight = -210f;
		}else if (tran.parent.transform.name == "RockSmall") {
			PlantHeight = -150f;
		}else if (tran.parent.transform.name == "Hibiscus") {
			PlantHeight = -170f;
		}else if (tran.parent.transform.name == "Driftwood1") {
			PlantHeight = -150f;
		}else if (tran.parent.transform.name == "Driftwood2") {
			PlantHeight = -120f;
		}else if (tran.parent.transform.name == "MiningPoint1") {
			Ampostion0 -= 100f;
			Ampostion1 -= 100f;
			Ampostion2 -= 100f;
			Ampostion3 -= 100f;
			Ampostion4 -= 100f;
			Ampostion5 -= 100f;
		}else if (tran.parent.transform.name == "MiningPoint3") {
			Ampostion0 -= 80f;
			Ampostion1 -= 80f;
			Ampostion2 -= 80f;
			Ampostion3 -= 80f;
			Ampostion4 -= 80f;
			Ampostion5 -= 80f;
			PlantHeight = 80f;
		}else if (tran.parent.transform.name == "Torinosu") {
			PlantHeight = -20f;
		}
		
		// The render queue falls with the slot number, from base+2 for slot 0 down to base-1 for
		// slot 5, so lower slots draw over higher ones; indexes outside 0 to 5 keep their current
		// position and queue.
		if (no == 0) {
			tran.GetComponent<UIPanel>().startingRenderQueue = depthKey + 2;
			tran.localPosition = new Vector3(Ampostion0, PlantHeight, z);
		} else if (no == 1) {
			tran.GetComponent<UIPanel>().startingRenderQueue = depthKey + 1;
			tran.localPosition = new Vector3(Ampostion1, PlantHeight, z);
		} else if (no == 2) {
			tran.GetComponent<UIPanel>().startingRenderQueue = depthKey + 1;
			tran.localPosition = new Vector3(Ampostion2, PlantHeight, z);
		} else if (no == 3) {
			tran.GetComponent<UIPanel>().startingRenderQueue = depthKey + 0;
			tran.localPosition = new Vector3(Ampostion3, PlantHeight, z);
		} else if (no == 4) {
			tran.GetComponent<UIPanel>().startingRenderQueue = depthKey + 0;
			tran.localPosition = new Vector3(Ampostion4, PlantHeight, z);
		} else if (no == 5) {
			tran.GetComponent<UIPanel>().startingRenderQueue = depthKey - 1;
			tran.localPosition = new Vector3(Ampostion5, PlantHeight, z);
		}
	}



	//ドロップアイテム生成処理
	protected virtual void DropItemObj(string itemId, int pos,bool isDropItemCollider = false)
	{

		GameObject resource = ResourceManager.Load("Prefabs/Crop/GroundDropItem") as GameObject;
		GameObject obj = UnityEngine.GameObject.Instantiate(resource) as GameObject;
		obj.name = "DropItem";
		// The parent is set before SetDropPos because that method reads the parent's name to
		// choose the height.
		obj.transform.parent = transform.gameObject.transform;
		SetDropPos(obj.transform, pos);

		// Points that carry a LoggingManager hang their drops 70 units below the slot position.
		if (this.GetComponent<LoggingManager>() != null) {
			obj.transform.AddLocalPositionY(-70f);
		}
		obj.transform.parent = obj.transform.parent;
		obj.transform.localScale = new UnityEngine.Vector3 (0.84f, 0.84f, 0.84f);

		// The DropItem receives this point's Ground so it can act on the same saved data.
		obj.GetComponent<DropItem>().SetData(itemId,this.ground);

		// The collider stays off unless requested, so such drops cannot be clicked themselves and
		// are taken through GetDropItem.
		if(!isDropItemCollider){
			obj.GetComponent<BoxCollider2D>().enabled = false;
		}

		// Appending makes the list index equal to the slot just used, as long as pos equals the
		// current count.
		dropItemList.Add(obj.GetComponent<DropItem>());
	}

	//アイテム収穫吹き出し表示
	virtual protected void ShowHarvestBallon(string itemId, Vector3 pos, bool leftFlg = false,bool isSe = true)
	{
		if (isSe) SoundManager.Instance.PlaySe(SoundManager.SeName.ActionMenuOpen, 1f, 1f);		//SE

		// The balloon shows the player's count of the item as read at the moment of this call.
		CommonFunc.ShowHarvestBalloon(
			this.gameObject,										//オブジェクト
			pos,													//配置座標
			true, 													//収穫フラグ
			itemId,													//アイテムID
			PlayerDataCenter.PlayerItemData.GetItemCount(itemId), 	//アイテム個数
			true, 													//コリジョン制御可能
			leftFlg);									//表示方向
	}

	//待ち時間表示
	virtual protected void ShowWaitTimeGauge(Vector3 pos)
	{
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1f, 1f);// SE
		WaitTimeGauge ctrl = CommonFunc.CreateWaitTimeGauge(transform, new Vector3(-300f, 200f, -30f));
		float timeOrbFactor;
		// A missing or non-numeric TimeOrbFactor falls back to 1.0 instead of failing.
		if (!float.TryParse(masterAreaObject.TimeOrbFactor, out timeOrbFactor)) {
			timeOrbFactor = 1.0f;
		}
		ctrl.SetGroundActionData(this.gameObject, masterAreaObject.Name,spawnStartTime,spawnRate,timeOrbFactor);
		ctrl.UpdateGroundActionOrbLabel ();
	}

	// 時間短縮
	virtual public void UseOrb ()
	{
		// Backdates the cycle start by one full spawnRate so the elapsed time already equals the
		// rate; for example, now 1000 and rate 300 give a start of 700. The Ground is updated as
		// well so the saved state agrees.
		int startTime = CommonFunc.GetNowTime () - spawnRate;
		this.ground.GrowStartTime = startTime;
		spawnStartTime = startTime;
	}

	void Start() {
	}

	void Update() {
	}

	#region Accessor
	public int SpawnStartTime { get { return this.spawnStartTime; } set { this.spawnStartTime = value; } }
	public int SpawnRate { get { return this.spawnRate; } set { this.spawnRate = value; } }
	public Ground GetGround() { return this.ground; }
	#endregion
}
