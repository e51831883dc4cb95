/*
 * Runs one planted tree on the home island or on a friend's island. Awake finds the child models,
 * the fruit slots and the flowers. Each Update then compares the time since plantTime with
 * thresholds built from the master grow time, and shows the sapling, grown or dead model with
 * matching flowers and fruit. Visible fruit follows the area's TreeCrop flags, which HarvestCrop
 * clears one at a time. Clearing the last flag restarts the clock and raises harvestCount, and the
 * third full harvest kills the tree. A dead tree can be cut by the player, cut by a friend, or
 * flagged for help through network requests. areaData is set only by AreaNo or SetPosition, so one
 * of them has to run before Update reaches ShowFruit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TreeManager : MonoBehaviour
{
	GameObject smallTree;
	GameObject largeTree;
	GameObject deadTree;
	/// <summary>
	/// Slot i matches areaData.TreeCrop[i] and is the number in the child's name minus one.
	/// </summary>
	GameObject[] fruit;	// 実がついているかを見る場所
	/// <summary>
	/// Children of the grown model whose names contain "flower"; Update shows them only in the
	/// second half of a growth cycle.
	/// </summary>
	List<GameObject> flower;
	/// <summary>
	/// Thresholds in the units of CommonFunc.GetNowTime: [0] is 0, [1] is half the grow time, [2]
	/// is the full grow time, e.g. growTime 300 gives 0, 150, 300.
	/// </summary>
	int[] cropGrowTime;
	string itemId;		// 栽培しているアイテム
	string harvestItemId;
	int growTime;
	/// <summary>
	/// Update rewrites this every frame while GROW, so a value set from outside lasts only until
	/// the next GROW frame.
	/// </summary>
	int nowGrowTime;
	int plantTime;		//　栽培を開始した時間
	/// <summary>
	/// Applied to every child mesh material in Awake and again after a move finishes.
	/// </summary>
	int RENDER_QUEUE_DEFAULT = 3150;

	CommonConst.CropGrowStatus cropGrowStatus;	// 栽培状態
	/// <summary>
	/// Runs from 0 to 3, and 3 means the tree is dead; GetHarvestCropCount gives 0 fruit for any
	/// value outside 0 to 2.
	/// </summary>
	int harvestCount;		// 収穫回数

	MasterTree masterTree;
	AreaData areaData;		// 木の属するAreaData
	string areaNo;
	bool longTapFlg;
	AnimationControlPlant animationControlPlant;

	void Awake()
	{
		growTime = 0;
		plantTime = 0;

		// An instance named Pear(Clone) becomes "pear", so the lookups below search for
		// "pear/step01" and the other steps.
		string _name = gameObject.name.ToLower();
		_name = _name.Replace("(clone)",string.Empty);

		// Each of these paths has to exist in the prefab, because a missing child makes FindChild
		// return null and the .gameObject access throw.
		smallTree = transform.FindChild(_name+"/step01").gameObject;
		largeTree = transform.FindChild(_name+"/step02").gameObject;
		deadTree = transform.FindChild(_name+"/step03").gameObject;

		fruit = new GameObject[4];
		fruit[0] = transform.FindChild(_name+"/step02/step02_fruit_1").gameObject;
		fruit[1] = transform.FindChild(_name+"/step02/step02_fruit_2").gameObject;
		fruit[2] = transform.FindChild(_name+"/step02/step02_fruit_3").gameObject;
		fruit[3] = transform.FindChild(_name+"/step02/step02_fruit_4").gameObject;

		// Zeros until ItemId or SetStep fills it in; with zeros, a GROW tree turns COMPLETE on the
		// first Update in which nowGrowTime is not negative.
		cropGrowTime = new int[3];

		flower = new List<GameObject>();
		// Flowers are collected only from the direct children of the step02 model.
		Transform smallTran = transform.FindChild(_name+"/step02/");
		foreach(Transform child in smallTran)
		{
			if(child.gameObject.name.IndexOf("flower") != -1)
			{
				flower.Add(child.gameObject);
			}
		}

		SetRenderQueueMeshRenderer(RENDER_QUEUE_DEFAULT);

		// If several children contain "tree", the last one found supplies the animation component
		// that harvesting and cutting later call.
		foreach(Transform child in transform)
		{
			if(child.gameObject.name.IndexOf("tree") != -1)
			{
				animationControlPlant = child.gameObject.GetComponent<AnimationControlPlant>();
			}
		}
	}

	void Start()
	{
		MoveObject moveObject = gameObject.GetComponent<MoveObject>();
		if(moveObject != null)
		{//オブジェクト配置終了の処理
			// Once placement ends, OnFinishMove shows every model again and restores the render
			// queue.
			moveObject.onFinishMovement = OnFinishMove;
		}

		// All three models start hidden, and the first Update turns on the one that matches
		// cropGrowStatus.
		smallTree.SetActive(false);
		largeTree.SetActive(false);
		deadTree.SetActive(false);
	}

	void SetRenderQueueMeshRenderer(int q)
	{
		MeshRenderer[] renderers = gameObject.transform.GetComponentsInChildren<MeshRenderer>();
		foreach (MeshRenderer r in renderers)
		{
			// In Unity, reading .material gives each renderer its own material instance, so the
			// queue change does not touch shared materials.
			r.GetComponent<Renderer>().material.renderQueue = q;
		}
	}

	public bool IsHelp
	{
		get
		{
			return areaData.IsHelp;
		}
	}

	public string AreaNo
	{
		get{
			return areaNo;
		}
		set{
			areaNo = value;
			// Setting the area number also rebinds areaData to the home stage's record for that
			// area.
			areaData = PlayerDataCenter.StageData("AreaHome").GetAreaData(areaNo);
		}
	}

	public CommonConst.CropGrowStatus CropGrowStatus
	{
		get{
			return cropGrowStatus;
		}
		set{
			cropGrowStatus = value;
		}
	}

	public string ItemId
	{
		get{
			return itemId;
		}
		set{
			itemId = value;
			masterTree = MasterDataCenter.getMasterTree[itemId];
			harvestItemId = masterTree.HarvestItemId;
			// int.Parse throws when the master GrowTime is not numeric; integer division rounds
			// down, so 301 gives thresholds 0, 150, 301.
			growTime = int.Parse(masterTree.GrowTime);

			cropGrowTime = new int[3];
			cropGrowTime[0] = 0;
			cropGrowTime[1] = growTime / 2;
			cropGrowTime[2] = growTime;
		}
	}

	public string HarvestItemId
	{
		get{
			return harvestItemId;
		}
	}

	public int GrowTime
	{
		get{
			return growTime;
		}
	}

	public int NowGrowTime
	{
		get{
			return nowGrowTime;
		}
		set{
			nowGrowTime = value;
		}
	}

	public int PlantTime
	{
		get{
			return plantTime;
		}
		set{
			plantTime = value;
		}
	}

	public int HarvestCount
	{
		get{
			return harvestCount;
		}
	}

	// 木の位置などを記憶
	public void SetPosition(string areaNo, int startTime, int harvestCount, string itemId = "")
	{
		// An empty itemId keeps the current item. Unlike the ItemId setter, this path does not
		// rebuild cropGrowTime.
		if(itemId != string.Empty)
		{
			this.itemId = itemId;
			masterTree = MasterDataCenter.getMasterTree[itemId];
			harvestItemId = masterTree.HarvestItemId;
		}
		this.areaNo = areaNo;
		plantTime = startTime;
		this.harvestCount = harvestCount;

		// Only the exhausted case is decided here; for any other count cropGrowStatus keeps
		// whatever value it had.
		if(this.harvestCount == 3)
		{
			cropGrowStatus = CommonConst.CropGrowStatus.DEATH;
		}
		areaData = PlayerDataCenter.StageData("AreaHome").GetAreaData(areaNo);
	}

	void OnLongTapEvent()
	{
		// Long taps are ignored while an item is being dragged or when the player is not on the
		// home island.
		if (CommonFunc.dragItem != null)
		{
			return;
		}
		if(CommonFunc.islandKind != CommonConst.IslandKind.HOME)
		{
			return;
		}

		// longTapFlg blocks a second move from starting until MoveEnd clears it; OnClickEvent also
		// ignores clicks while it is set.
		if(!longTapFlg)
		{
			SoundManager.Instance.PlaySe(SoundManager.SeName.MoveBuilding, 1f, 1);

			longTapFlg = true;
			TouchEventManager.MouseUpCheckSkipFlg = true;
			TouchEventManager.DragFlg = true;

			MoveObject moveObj = CommonFunc.SetMoveObjectUI(gameObject, OnFinishMove);
			moveObj.GetComponent<MoveObject>().SetData(
				false,
				CommonConst.ShopKind.CROP,
				CommonConst.MoveType.BUILDING,
				gameObject.name,
				int.Parse(masterTree.Size)
				);
			moveObj.GetComponent<MoveObject>().SetBuildData(true,areaNo,0);

			// The rename happens after SetData has already received the original name, so that
			// name travels with the move data.
			gameObject.name = "MoveBuilding";

			StartCoroutine(CommonFunc.GetSceneRootTran().GetComponent<TouchEventManager>().MoveBuilding());
		}
	}

	void MoveEnd()
	{
		longTapFlg = false;
	}

	void ShowFlower(bool flg)
	{
		for(int i = 0 ; i < flower.Count ; i++)
		{
			flower[i].SetActive(flg);
		}
	}

	void ShowFruit()
	{
		if(cropGrowStatus == CommonConst.CropGrowStatus.DEATH)
		{
			return;
		}

		// 木の収穫状況 0で２つ、1で３つ、2で４つ
		int num = GetHarvestCropCount();

		// When the area has no fruit flags left, it is asked to set up flags for num fruits, e.g.
		// 3 after one harvest.
		if(areaData.CheckTreeCropEmpty())
		{
			areaData.SetTreeCrop(num);
		}

		if(areaData.TreeCrop != null)
		{
			bool[] _bool = areaData.TreeCrop;
			if(_bool == null)
			{
				return;
			}
			
			// A slot is shown only when its index is below num, the tree is COMPLETE and its flag
			// is set. With harvestCount 0, slots 2 and 3 stay hidden, and during GROW every slot
			// is hidden.
			for(int i = 0 ; i < fruit.Length ; i++)
			{
				if(i < num && cropGrowStatus == CommonConst.CropGrowStatus.COMPLETE)
				{
					if(_bool[i])
					{
						fruit[i].SetActive(true);
					}
					else
					{
						fruit[i].SetActive(false);
					}
				}
				else
				{
					fruit[i].SetActive(false);
				}
			}
		}
	}

	void ShowFruitAll(bool set)
	{
		for(int i = 0 ; i < fruit.Length ; i++)
		{
			if(fruit[i] != null)
			{
				fruit[i].SetActive(set);
			}
		}
	}

	int GetHarvestCropCount()
	{
		if(harvestCount == 0)
		{
			return 2;
		}
		else if(harvestCount == 1)
		{
			return 3;
		}
		else if(harvestCount == 2)
		{
			return 4;
		}
		else
		{
			// For 3 or any other count, 0 means no slot passes the i < num test in ShowFruit.
			return 0;
		}
	}

	void Update()
	{
		switch(cropGrowStatus)
		{
		case CommonConst.CropGrowStatus.GROW:

			// Example: plantTime 1000, now 1200, growTime 300 gives 200, which is at least 150, so
			// the grown model shows with flowers.
			nowGrowTime = CommonFunc.GetNowTime() - plantTime; // 現在までのなし木の生育時間

			if(nowGrowTime >= cropGrowTime[2])
			{
				// This frame only switches the status; the COMPLETE branch draws the tree on the
				// next frame.
				cropGrowStatus = CommonConst.CropGrowStatus.COMPLETE;
			}
			else if(nowGrowTime >= cropGrowTime[1])
			{
				ShowFlower(true);
				ShowFruit();
				smallTree.SetActive(false);
				largeTree.SetActive(true);
				deadTree.SetActive(false);
			}
			else if(harvestCount == 0)
			{
				ShowFruit();
				ShowFlower(false);
				smallTree.SetActive(true);
				largeTree.SetActive(false);
				deadTree.SetActive(false);
			}
			else
			{
				ShowFruit();
				ShowFlower(false);
				smallTree.SetActive(false);
				largeTree.SetActive(true);
				deadTree.SetActive(false);
			}
			break;

		case CommonConst.CropGrowStatus.WAIT:
			// Fruit and flowers are not touched in WAIT; only the sapling model is shown.
			smallTree.SetActive(true);
			largeTree.SetActive(false);
			deadTree.SetActive(false);
			break;

		case CommonConst.CropGrowStatus.DEATH:
			// ツール使用等で、枯れ木
			ShowFruit();
			ShowFlower(false);
			smallTree.SetActive(false);
			largeTree.SetActive(false);
			deadTree.SetActive(true);
			break;

		case CommonConst.CropGrowStatus.COMPLETE:
			ShowFruit();
			ShowFlower(false);
			smallTree.SetActive(false);
			largeTree.SetActive(true);
			deadTree.SetActive(false);
			break;
		}
	}

	void OnClickEvent()
	{
		// On the home island a click continues only when CommonFunc.TouchEventCheck accepts it; on
		// other islands no check is made.
		if((CommonFunc.islandKind == CommonConst.IslandKind.HOME) &&  !CommonFunc.TouchEventCheck("6010200019", false, true))
		{
			return;
		}

		SoundManager.Instance.PlaySe(SoundManager.SeName.SwingTree, 1f, 1);

		// The swing sound has already played, but clicks do nothing during a long-tap move or in
		// WAIT.
		if(!longTapFlg && cropGrowStatus != CommonConst.CropGrowStatus.WAIT)
		{
			if(cropGrowStatus == CommonConst.CropGrowStatus.COMPLETE)
			{
				return;
			}
			else if(cropGrowStatus == CommonConst.CropGrowStatus.DEATH)
			{
				List<TreeStatus> list = PlayerDataCenter.GetTreeStatusList("AreaHome");
				TreeStatus treeStatus = null;
				if(list != null)
				{
					treeStatus = list.Find(x => x.AreaId == areaData.AreaNo);
				}

				if(CommonFunc.islandKind == CommonConst.IslandKind.HOME)
				{
					// A helper has already cut this tree, so the owner collects the drops without
					// using up an item. On a successful reply the thank-you message appears and
					// the first status entry for this area is removed.
					if(treeStatus != null && !string.IsNullOrEmpty(treeStatus.HelperId))
					{
						treeStatus = PlayerDataCenter.GetTreeStatusList("AreaHome").Find(x => x.AreaId == areaData.AreaNo);
						DropLoggingItem(false);
						NetworkIslandDataCenter.RequestCutDownShown(
							PlayerDataCenter.GetTreeStatusList("AreaHome").Find(x => x.AreaId == areaData.AreaNo)
							,delegate(bool f)
							{
								if(f)
								{
									if (transform.FindChild("FriendHelp/FriendHelp/Message") != null)
									{
										transform.FindChild("FriendHelp/FriendHelp/Message").gameObject.SetActive(true);
									}
									Debug.LogWarning("感謝の手紙をおくったよ");
									for(int i = 0 ; i < PlayerDataCenter.GetTreeStatusList("AreaHome").Count ; i++)
									{
										if(PlayerDataCenter.GetTreeStatusList("AreaHome")[i].AreaId == areaData.AreaNo)
										{
											PlayerDataCenter.GetTreeStatusList("AreaHome").RemoveAt(i);
											break;
										}
									}
								}
								else
								{
									Debug.LogError("RequestCutDownShown Error");
								}
							});
					}
					else
					{
						// With no helper recorded, a tool-selection balloon is offered above the
						// tree.
						GameObject spiBalloon = Instantiate(ResourceManager.Load("Prefabs/Common/UI/SelectItemBalloon")) as GameObject;
						spiBalloon.GetComponent<SelectItemBalloon>().SetData(gameObject, 4, new Vector3(-30, 70, -30));
						spiBalloon.name = "SelectTool";
					}
				}
				else
				{
					// 木を伐採できていれば
					if(!CommonFunc.SystemOpenCheckSystem("6010300004"))
					{
						return;
					}

					// On a friend's island the balloon appears only if the friend asked for help
					// and nobody has helped yet.
					if(FriendDataCenter.getStageData("AreaHome").GetAreaData(areaNo).IsHelp)
					{
						List<TreeStatus> list2 = FriendDataCenter.GetTreeStatusList("AreaHome");
						if(list2 != null)
						{
							TreeStatus status = list2.Find(x => x.AreaId == areaData.AreaNo);
							
							if(string.IsNullOrEmpty(status.HelperId))
							{
								GameObject spiBalloon = Instantiate(ResourceManager.Load("Prefabs/Common/UI/SelectItemBalloon")) as GameObject;
								spiBalloon.GetComponent<SelectItemBalloon>().SetData(gameObject, 4, new Vector3(-30, 70, -30));
								spiBalloon.name = "SelectTool";
							}
						}
					}
				}
			}
			else if(cropGrowStatus != CommonConst.CropGrowStatus.DESTROY)
			{
				if(CommonFunc.islandKind != CommonConst.IslandKind.HOME)
				{
					return;
				}

				// For GROW and other states that are not DESTROY, the home owner gets a wait gauge
				// bound to this tree.
				WaitTimeGauge wg = CommonFunc.CreateWaitTimeGauge(transform,new Vector3(-300,400,-30));
				wg.SetTreeData(this);
				wg.UpdateTreeOrbLabel();
			}
		}
	}

	public void HarvestCrop(GameObject harvestFruit)
	{
		// A harvest needs the dragged item to be named "2000000012", the tree to be COMPLETE and
		// the touched fruit to still be visible. It is skipped while either menu is open.
		if(CommonFunc.dragItem.name == "2000000012" &&
		   cropGrowStatus == CommonConst.CropGrowStatus.COMPLETE && harvestFruit.activeSelf)
		{
			if(CommonFunc.getUIController().menuOpenFlg || CommonFunc.getUIController().shopMenuOpenFlg)
			{
				return;
			}
			// AddItem returning false is treated as full storage, and the full-storage window
			// opens only when no other window is showing.
			if(CommonFunc.AddItem(harvestItemId, int.Parse(MasterDataCenter.getMasterItem[harvestItemId].Num)))
			{
				animationControlPlant.Select();
				SoundManager.Instance.PlaySe(SoundManager.SeName.HarvestTree, 1f, 1);
				harvestFruit.SetActive(false);
				string rareItemId = CommonFunc.RareDropCheck(harvestItemId);
				if(rareItemId != null)
				{
					CommonFunc.AddItem(rareItemId,1,false);
					CommonFunc.CreateEffectItem(gameObject,rareItemId,1,true,false);
				}
				CommonFunc.CreateExpStar(gameObject, int.Parse(MasterDataCenter.getMasterItem[harvestItemId].Exp), true);
				CommonFunc.CreateEffectItem(gameObject, harvestItemId, int.Parse(MasterDataCenter.getMasterItem[harvestItemId].Num), false);

				// Example: "step02_fruit_3" becomes index 2, the same slot ShowFruit checks.
				int treeIndex = int.Parse(harvestFruit.name.Replace("step02_fruit_",string.Empty)) - 1;
				areaData.TreeCrop[treeIndex] = false;
				// Taking the last fruit restarts the clock and saves the count, e.g. harvestCount
				// going from 2 to 3 marks the tree DEATH.
				if(areaData.CheckTreeCropEmpty())
				{
					plantTime = CommonFunc.GetNowTime();
					areaData.GrowStartTime = plantTime;
					harvestCount ++;
					areaData.HarvestCount = harvestCount;
					if(harvestCount == 3)
					{
						cropGrowStatus = CommonConst.CropGrowStatus.DEATH;
					}
					else
					{
						cropGrowStatus = CommonConst.CropGrowStatus.GROW;
					}
				}
				// Tells the touch manager to skip its mouse-up check for this input.
				TouchEventManager.MouseUpCheckSkipFlg = true;
			}
			else
			{
				if(CommonFunc.UIWindow == null)
				{
					CommonFunc.CreateStorageFullWindow();
				}
			}
		}
	}

	public void DropItemObj(string itemId, int pos)
	{
		GameObject gObj = Instantiate(ResourceManager.Load("Prefabs/Crop/GroundDropItem")) as GameObject;
		gObj.name = "DropItem";

		gObj.transform.position = gameObject.transform.position;
		// The drop is a sibling of the tree, so it outlives the tree's delayed Destroy.
		gObj.transform.parent = gameObject.transform.parent;

		gObj.transform.SetLocalPositionY(-20);
		gObj.transform.SetLocalPositionZ(-630);

		gObj.transform.localScale = new Vector3(0.84f, 0.84f, 0.84f);

		// The panel draws at 3220, above the tree's default 3150, and its particles use a queue 10
		// lower than the panel.
		gObj.GetComponent<UIPanel>().startingRenderQueue = 3220;

		gObj.transform.FindChild("GrowPoint").SetLocalPositionY(100);
		foreach(Transform child in gObj.transform.FindChild("GrowPoint"))
		{
			if(child.GetComponent<FrontParticle>() != null)
			{
				child.GetComponent<FrontParticle>().ChangeRenderQueue(3220 - 10);
			}
		}

		gObj.GetComponent<DropItem>().SetData(itemId, areaData);
	}

	public void CallBackNotify(string itemId)
	{
		// The itemId argument is ignored; this always runs the player's own cut.
		TreeLoggingSelf();
	}

	void TreeLoggingSelf()
	{
		// If help was requested, the flag is cleared locally before the server call, and the drops
		// happen at once without waiting for the reply.
		if(areaData.IsHelp)
		{
			TreeStatus treeStatus = PlayerDataCenter.GetTreeStatusList("AreaHome").Find(x => x.AreaId == areaData.AreaNo);
			areaData.IsHelp = false;
			if(treeStatus != null)
			{
				DropLoggingItem(true);
				NetworkIslandDataCenter.RequestCutDownSelf(treeStatus,
				                                           delegate(bool f) {
					if(f)
					{
						for(int i = 0 ; i < PlayerDataCenter.GetTreeStatusList("AreaHome").Count ; i++)
						{
							if(PlayerDataCenter.GetTreeStatusList("AreaHome")[i].AreaId == areaData.AreaNo)
							{
								PlayerDataCenter.GetTreeStatusList("AreaHome").RemoveAt(i);
								break;
							}
						}
					}
					else
					{
						Debug.LogError("RequestCutDownSelf Error");
					}
				});
			}
			else
			{
				DropLoggingItem(true);
			}
		}
		else
		{
			DropLoggingItem(true);
		}
	}

	void DropLoggingItem(bool useItem = true)
	{
		SoundManager.Instance.PlaySe(SoundManager.SeName.Felling, 1f, 1);

		CommonFunc.AddAchieve(CommonConst.AchieveAction.LOGGING, 1);

		if(useItem)
		{
			// A self cut uses up one of this item, and the drag is cleared once none remain.
			CommonFunc.RemoveItem("2024002901",1);
			if(PlayerDataCenter.PlayerItemData.GetItemList["2024002901"] <= 0)
			{
				CommonFunc.SetDragItem(null);
			}
		}

		CommonFunc.CreateExpStar(gameObject,int.Parse(MasterDataCenter.getMasterItem[harvestItemId].Exp),true);

		// 複数アイテム　DROP
		List<MasterToolDropCount> toolDropCount = MasterDataCenter.getMasterToolDropCount["2024002901"];
		// Example: rates 50, 30 and 20 give a total of 100; randRate 65 passes the running totals
		// 50 and then 80, so the second entry's Count is used.
		int totalDropItemRate = 0;
		int rateCount = 0;
		int dropItemCount = 0;

		// 確率テストに使えるように、マスタの順番かえないように・・・
		for(int i = 0; i < toolDropCount.Count; i++)
		{
			totalDropItemRate += int.Parse(toolDropCount[i].Rate);
		}
		// Random.Range with ints excludes the maximum. If the total is 0 it returns 0, no entry
		// matches, and dropItemCount stays 0.
		int randRate = UnityEngine.Random.Range(0, totalDropItemRate);
		for(int i = 0 ; i < toolDropCount.Count ; i++)
		{
			rateCount += int.Parse(toolDropCount[i].Rate);
			if(randRate < rateCount)
			{
				dropItemCount = int.Parse(toolDropCount[i].Count);
				break;
			}
		}


		// ドロップアイテム処理
		List<MasterAreaObjectDrop> itemDrops = MasterDataCenter.getMasterAreaObjectDrop[itemId];
		Dictionary<string,int> dictionaryItemRate = new Dictionary<string, int>();
		// Only items that pass SystemOpenCheckItem join the pool, and a duplicate ItemId would
		// make Dictionary.Add throw.
		for(int i = 0 ; i < itemDrops.Count ; i++)
		{
			if(CommonFunc.SystemOpenCheckItem(itemDrops[i].ItemId))
			{
				dictionaryItemRate.Add(itemDrops[i].ItemId , int.Parse(itemDrops[i].Rate));
			}
		}

		List<string> resultDropItem = CommonFunc.SelectDropItem(dictionaryItemRate, dropItemCount); // 抽選結果　


		// The drop visuals appear later through the coroutine, while the drops are recorded on
		// areaData right away.
		StartCoroutine(DropLoggingItem( resultDropItem));

		for(int i = 0 ; i < resultDropItem.Count ; i++)
		{
			areaData.AddDropItem(resultDropItem[i]);
		}

		areaData.RemoveBuilding();
		
		int size = int.Parse(MasterDataCenter.getMasterTree[itemId].Size);
		string tmpArea = string.Empty;
		// A tree of size 2 or 3 also frees one or two areas to its right, e.g. size 3 at area A
		// frees A, the area right of A, and the area right of that.
		if(size >= 2)
		{
			
			tmpArea = CommonFunc.GetRightAreaName(areaNo);
			PlayerDataCenter.StageData("AreaHome").GetAreaData(tmpArea).RemoveBuilding();
		}
		if(size >= 3)
		{
			
			tmpArea = CommonFunc.GetRightAreaName(tmpArea);
			PlayerDataCenter.StageData("AreaHome").GetAreaData(tmpArea).RemoveBuilding();
		}
		// DESTROY makes later clicks do nothing. The 3-second Destroy leaves time for the
		// coroutine's 0.75 + 1.55 = 2.3 seconds before drops spawn.
		cropGrowStatus = CommonConst.CropGrowStatus.DESTROY;
		Destroy(GetComponent<ButtonScale>());

		animationControlPlant.Cut();

		Destroy(this.gameObject,3);
	}

	/// <summary>
	/// Overload chosen by parameter type: it waits for the fall sound, then spawns one ground drop
	/// per item in the result.
	/// </summary>
	IEnumerator DropLoggingItem(List<string> resultDropItem)
	{
		yield return new WaitForSeconds(0.75f);
		SoundManager.Instance.PlaySe(SoundManager.SeName.FallTree, 1f, 1);

		yield return new WaitForSeconds(1.55f);

		for(int i = 0 ; i < resultDropItem.Count ; i++)
		{
			DropItemObj(resultDropItem[i], i);
		}
	}

	void DragItemHover(GameObject hoverItem)
	{
		// Only a hover object named "TreeTool" over a dead tree is handled.
		if(hoverItem.name == "TreeTool" && cropGrowStatus == CommonConst.CropGrowStatus.DEATH)
		{
			if(CommonFunc.islandKind == CommonConst.IslandKind.HOME)
			{
				if(!CommonFunc.TouchEventCheck("6010200019", false, true))
				{
					return;
				}
			}

			string itemId = hoverItem.GetComponent<SelectItem>().ItemId;
			if(itemId == "2024002901")
			{
				if(CommonFunc.islandKind == CommonConst.IslandKind.HOME)
				{
					// With the item in stock the player cuts at once; otherwise, if no window is
					// open, a notice offers that item and hands this tree to the window as the
					// callback target.
					int owner = PlayerDataCenter.PlayerItemData.GetItemCount("2024002901");
					if(owner > 0)
					{
						TreeLoggingSelf();
					}
					else if(CommonFunc.UIWindow == null)
					{
						string title = LocalizeManager.LoadText("FELLINGTEXT_0_FellingErrorTitle");
						string text = LocalizeManager.LoadText("FELLINGTEXT_1_FellingErrorText");
						string button = LocalizeManager.LoadText("FELLINGTEXT_2_FellingUseOrbButton");
						List<string> addItemIdList = new List<string>(){"2024002901"};
						List<int> addItemCountList = new List<int>(){1};
						GameObject windowObj = CommonFunc.CreateNotifyWindow(title, text, button, addItemIdList, addItemCountList);
						windowObj.GetComponent<CommonNotifyWindowManager>().SetGroundActionCallBack(gameObject, "2024002901");
					}
				}
				else
				{
					// Visitors mark the tree DESTROY before the request. The request is sent only
					// if no helper is recorded, and its reply goes to FriendTreeCutDownResult.
					cropGrowStatus = CommonConst.CropGrowStatus.DESTROY;
					TreeStatus status = FriendDataCenter.GetTreeStatusList("AreaHome").Find(x => x.AreaId == areaData.AreaNo);
					if(string.IsNullOrEmpty(status.HelperId))
					{
						NetworkIslandDataCenter.RequestCutDownExecute(CommonFunc.visitFriendData, status, FriendTreeCutDownResult);
					}
				}
			}
			else if(itemId == "2000000014")		//助けを呼ぶアイテム
			{
				if(!areaData.IsHelp)
				{
					// The area is flagged and a status with empty ids is added locally before the
					// request; HelpSaveEnd clears the flag if the request fails.
					areaData.PleaseHelp();
					TreeStatus status = new TreeStatus();
					status.SetData("AreaHome", areaNo, string.Empty, string.Empty);
					PlayerDataCenter.GetTreeStatusList("AreaHome").Add(status);
					NetworkIslandDataCenter.RequestCutDownRequest(status, HelpSaveEnd);
				}
			}
			else if(itemId == "2000000013")		//お手紙キャンセルアイテム
			{
				SoundManager.Instance.PlaySe(SoundManager.SeName.Whistle, 1f, 1);
				CommonFunc.SetDragItem(null);
			}
		}
	}

	public void HelpSaveEnd(bool flg)
	{
		if(flg)
		{
			// The FriendHelp child created here is where OnClickEvent and FriendTreeCutDownResult
			// later look for their markers.
			GameObject fh = Instantiate(ResourceManager.Load("Prefabs/Building/FriendHelp")) as GameObject;
			fh.transform.parent = transform;
			fh.transform.localScale = Vector3.one;
			fh.transform.localPosition = Vector3.zero;
			fh.name = "FriendHelp";
			fh.transform.FindChild("FriendHelp/Help").gameObject.SetActive(true);
		}
		else
		{
			areaData.IsHelp = false;
		}
	}

	public void FriendTreeCutDownResult(bool flg)
	{
		// On success the Help marker is swapped for the Friend marker, and the player's own icon
		// texture is loaded into it asynchronously when one is set.
		if(flg && transform.FindChild("FriendHelp") != null)
		{
			transform.FindChild("FriendHelp/FriendHelp/Help").gameObject.SetActive(false);
			transform.FindChild("FriendHelp/FriendHelp/Friend").gameObject.SetActive(true);
			if(!string.IsNullOrEmpty(PlayerDataCenter.FacebookIcon))
			{
				Debug.LogWarning(PlayerDataCenter.FacebookIcon);
				FriendDataCenter.GetFacebookIcon(PlayerDataCenter.FacebookIcon, 
				                                         delegate(bool f, Texture2D tex) {
					if(f)
					{
						transform.FindChild("FriendHelp/FriendHelp/Friend").GetComponent<UITexture>().mainTexture = tex;
					}
				});
			}

		}
	}

	public void OnFinishMove()
	{
		// Everything is shown while moving; afterwards Update re-sets the three models each frame
		// for the GROW, WAIT, DEATH and COMPLETE states.
		smallTree.SetActive(true);
		ShowFruitAll(true);
		ShowFlower(true);
		largeTree.SetActive(true);
		deadTree.SetActive(true);

		SetRenderQueueMeshRenderer(RENDER_QUEUE_DEFAULT);
	}

	public void SetStep(int step)
	{
		// Fixed thresholds of 60 and 120 replace the ones taken from the item.
		cropGrowTime[0] = 0;
		cropGrowTime[1] = 60;
		cropGrowTime[2] = 120;

		// Steps 0 to 2 set GROW near the start or middle of a cycle. Steps 3 to 5 put plantTime a
		// full cycle back, so Update makes them COMPLETE with harvestCount 0 to 2. Step 4, for
		// example, shows 3 fruit, and step 6 is dead.
		switch(step)
		{
		case 0:
			cropGrowStatus = CommonConst.CropGrowStatus.GROW;
			harvestCount = 0;
			plantTime = CommonFunc.GetNowTime() - cropGrowTime[0];
			break;
		case 1:
			cropGrowStatus = CommonConst.CropGrowStatus.GROW;
			harvestCount = 1;
			plantTime = CommonFunc.GetNowTime() - cropGrowTime[0];
			break;
		case 2:
			cropGrowStatus = CommonConst.CropGrowStatus.GROW;
			harvestCount = 0;
			plantTime = CommonFunc.GetNowTime() - cropGrowTime[1];
			break;
		case 3:
			cropGrowStatus = CommonConst.CropGrowStatus.GROW;
			harvestCount = 0;
			plantTime = CommonFunc.GetNowTime() - cropGrowTime[2];
			break;
		case 4:
			cropGrowStatus = CommonConst.CropGrowStatus.GROW;
			harvestCount = 1;
			plantTime = CommonFunc.GetNowTime() - cropGrowTime[2];
			break;
		case 5:
			cropGrowStatus = CommonConst.CropGrowStatus.GROW;
			harvestCount = 2;
			plantTime = CommonFunc.GetNowTime() - cropGrowTime[2];
			break;
		case 6:
			cropGrowStatus = CommonConst.CropGrowStatus.DEATH;
			break;
		}
	}

	public void SetAnimation(string set)
	{
		// Strings other than the three listed are ignored.
		switch(set)
		{
		case "cut":
			animationControlPlant.Cut();
			break;
		case "idle":
			animationControlPlant.Idle();
			break;
		case "select":
			animationControlPlant.Select();
			break;
		}
	}

	public void ResetForDebugScene()
	{
		animationControlPlant.Reset();
	}

}
