/*
 * Runs the placement session for an object that is being bought or moved on the stage grid. It
 * raises the object's mesh render queues and attaches a placement UI, and on confirmation it
 * writes the new position into the stage's area data. SetData must run first, because it records
 * the original render queues and binds the MoveObjectUI child that the Show and click handlers
 * use. OkClick charges gold or orbs when buying, and UpdateObject then rewrites cell occupancy and
 * removes the UI and this component. CancelClick either destroys a bought object or puts a moved
 * one back, and StockClick sends a decoration to stock.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoveObject : MonoBehaviour 
{
	/// <summary>
	/// Becomes the GameObject name on commit or cancel; UpdateObject also compares it against
	/// "FieldRidge" and "hatake" to choose the ground branches.
	/// </summary>
	public string 					prefabName;
	/// <summary>
	/// Number of cells the object covers. Sizes 1, 2 and 3 are handled; for 2 and 3, the extra
	/// cells are reached with CommonFunc.GetRightAreaName.
	/// </summary>
	public int 						objSize;
	/// <summary>
	/// UpdateObject reads this as the destination area. SetBuildData starts it at the origin.
	/// </summary>
	public string 					areaNo;
	/// <summary>
	/// Destination partition inside the area. Ground and decoration code uses slots 0 and 1.
	/// </summary>
	public int 						partitionNo;
	public CommonConst.ShopKind 	shopKind;
	public CommonConst.MoveType		moveType;
	/// <summary>
	/// SetData resets this to GOLD, so the PayType setter must be called after SetData to charge in
	/// orbs.
	/// </summary>
	private CommonConst.PayType		payType;
	
	/// <summary>
	/// True when placing a new purchase. It decides whether OkClick charges, and whether
	/// CancelClick destroys the object or returns it.
	/// </summary>
	public bool						isBuy;
	public string					shopItemId;
	public int						sellGold;
	/// <summary>
	/// Passed to the notify window that opens when gold is short.
	/// </summary>
	public float					factor;
	public bool						isBaseLine;
	/// <summary>
	/// Set when placing from stock. It skips the purchase count and experience, and UpdateObject
	/// decrements the stock count instead.
	/// </summary>
	public bool						isStock;
		
	/// <summary>
	/// A non-null value makes UpdateObject treat the action as a move from this area. CancelClick
	/// also returns the object here.
	/// </summary>
	public string					defaultAreaNo;
	public int						defaultPartitionNo;
	
	private Transform 				btnTran;
	private Transform 				dirTran;
	
	private int 					RENDER_QUEUE_ON_TOUCH = 5000;
	
	/// <summary>
	/// Queues used while the object is held. Each sits above the resting queue of its kind (for
	/// example 3680 against 3600 for crops), so the held object draws over resting objects.
	/// </summary>
	private int		 				RENDER_QUEUE_ON_TOUCH_CROP = 3680;
	private int						RENDER_QUEUE_ON_TOUCH_DECORATION = 3280;
	private int						RENDER_QUEUE_ON_TOUCH_BUILDING = 3180;
	
	/// <summary>
	/// Fallback queues that ResumeRenderQueueMeshRenderer applies to meshes with no recorded
	/// original.
	/// </summary>
	private int		 				RENDER_QUEUE_CROP_DEFAULT = 3600;
	private int						RENDER_QUEUE_DECORATION_DEFAULT = 3200;
	private int						RENDER_QUEUE_DEFAULT = 3100;
	/// <summary>
	/// Original render queue per mesh GameObject, filled by SetRenderQueueMeshRenderer and read
	/// back on restore.
	/// </summary>
	private Dictionary<GameObject, int> pushedRenderQueueDictionary;
	
	/// <summary>
	/// Set on confirmation so a later CancelClick does nothing. It is cleared when orb payment
	/// fails or the gold notify window is cancelled.
	/// </summary>
	private bool					isOkClick = false;
	
	private MoveObjectUI 			moveObjectUI;
	
	/// <summary>
	/// Invoked at the end of every OkClick, including when payment fails.
	/// </summary>
	public System.Action onFinishMovement;
	
	// Use this for initialization
	void Awake () 
	{	

	}

	/// <summary>
	/// Write-only. Its value is overwritten by SetData, so set it afterwards.
	/// </summary>
	public CommonConst.PayType PayType
	{
		set { this.payType = value; }
	}
	
	/// <summary>
	/// Stores the kind and size and raises the render queues by moveType: 3180 for buildings, 3680
	/// for ground, 3280 for decorations. It then binds the "MoveObjUI" child. During a tutorial it
	/// adds the pointer hand once, checked by the child name "Hand", at panel queue 7000 so it
	/// draws above the placement UI.
	/// </summary>
	public void SetData(bool isBuy, CommonConst.ShopKind shopKind, CommonConst.MoveType moveType, string prefabName, int objSize)
	{

		this.isBuy = isBuy;
		
		this.shopKind = shopKind;
		this.moveType = moveType;
		this.payType = CommonConst.PayType.GOLD;
		
		this.prefabName = prefabName;
		this.objSize = objSize;
		
		if(moveType == CommonConst.MoveType.BUILDING)
		{
			SetRenderQueueMeshRenderer(RENDER_QUEUE_ON_TOUCH_BUILDING);
		}
		else if(moveType == CommonConst.MoveType.GROUND)
		{
			SetRenderQueueMeshRenderer(RENDER_QUEUE_ON_TOUCH_CROP);
		}
		else if(moveType == CommonConst.MoveType.DECORARION)
		{
			SetRenderQueueMeshRenderer(RENDER_QUEUE_ON_TOUCH_DECORATION);
		}
		

		moveObjectUI = transform.FindChild("MoveObjUI").GetComponent<MoveObjectUI>();
		moveObjectUI.SetData(shopKind, moveType, objSize, isBuy);
		
		if(CommonFunc.TutorialNo != null && moveObjectUI.transform.FindChild("Hand") == null)
		{
			GameObject hand = CommonFunc.CreateHand(moveObjectUI.transform, new Vector3(40, 470, 0), false);
			hand.GetComponent<UIPanel>().startingRenderQueue = 7000;
		}
	}
	
	/// <summary>
	/// sellGold is charged by OkClick as gold or as orbs, depending on payType.
	/// </summary>
	public void SetBuyItemData(string shopItemId, int sellGold, float factor, bool isStock = false)
	{
		this.shopItemId = shopItemId;
		this.sellGold = sellGold;
		this.factor = factor;
		this.isStock = isStock;
	}
	
	/// <summary>
	/// Records the origin cell. areaNo is set to the same value, so the destination starts at the
	/// origin. defaultPartitionNo is the slot that cancel restores and that UpdateObject clears.
	/// </summary>
	public void SetBuildData(bool isBaseLine, string areaNo, int partitionNo = 0)
	{
		this.isBaseLine = isBaseLine;
		this.defaultAreaNo = areaNo;
		this.areaNo = areaNo;
		this.defaultPartitionNo = partitionNo;
	}
	
	// Update is called once per frame
	public void Update () 
	{

	}
	
	/// <summary>
	/// Forwards to the UI bound in SetData.
	/// </summary>
	public void ShowStockBtn(bool flg)
	{
		
			moveObjectUI.ShowStockBtn(flg);
		
	}
	
	/// <summary>
	/// Switches the MoveObjUI panel to an explicit starting queue: 3021 for building shop items,
	/// 6000 otherwise. During a tutorial, showing creates the hand or re-enables an existing one,
	/// and hiding deactivates it.
	/// </summary>
	public void ShowOkBtn(bool flg)
	{
		Transform moveObjUITran = transform.FindChild("MoveObjUI");
		UIPanel panel = moveObjUITran.GetComponent<UIPanel>();
		panel.renderQueue = UIPanel.RenderQueue.StartAt;
		
		if(shopKind == CommonConst.ShopKind.BUILDING)
			panel.startingRenderQueue = 3021;
		else
			panel.startingRenderQueue = 6000;
		
		moveObjectUI.ShowOkBtn(flg);
		
		if(CommonFunc.TutorialNo != null)
		{
			if(flg && moveObjectUI.transform.FindChild("Hand") == null)
			{
				GameObject hand = CommonFunc.CreateHand(moveObjectUI.transform, new Vector3(-50, 600, 0), false);
				hand.GetComponent<UIPanel>().startingRenderQueue = 7000;	
			}
			else if(flg)
				moveObjectUI.transform.FindChild("Hand").gameObject.SetActive(true);
			else if(!flg && moveObjectUI.transform.FindChild("Hand") != null)
				moveObjectUI.transform.FindChild("Hand").gameObject.SetActive(false);
		}
 	}
	
	public void ShowCancelBtn(bool flg)
	{
		moveObjectUI.ShowCancelBtn(flg);
	}
	
	/// <summary>
	/// Commits the placement into stage data. It first clears the global drag references. A
	/// non-null defaultAreaNo selects the move branches; otherwise the object is a new placement.
	/// It finishes by ending the UI and destroying the MoveObjUI child and this component, which
	/// leaves the placed GameObject in the scene.
	/// </summary>
	public void UpdateObject()
	{
		CommonFunc.dragItem 	= null;
		CommonFunc.moveObjectUI = null;
		
		if(shopKind == CommonConst.ShopKind.CROP)
			gameObject.name = prefabName;
		else
			gameObject.name =  prefabName;

		// Stage data is keyed by the loaded scene name, and areaData is the destination cell.
		StageData	stageData = PlayerDataCenter.StageData(Application.loadedLevelName);
		AreaData	areaData  = stageData.GetAreaData(areaNo);
		
		if(defaultAreaNo != null)
		{
			AreaData	oldareaData = stageData.GetAreaData(defaultAreaNo);
			
			if(shopKind == CommonConst.ShopKind.CROP)
			{	
				// The Ground object is detached from the old partition and attached to the new
				// one. The ridge is then renamed "FieldRidge" + area + partition from its
				// manager's values.
				if(prefabName == "FieldRidge")
				{
					Ground ground = oldareaData.MoveGround(defaultPartitionNo);
					ground.Move(areaNo, partitionNo);
					areaData.SetGround(partitionNo, ground);
					
					gameObject.GetComponent<FieldRidgeManager>().SetPosition(areaNo, partitionNo);
					gameObject.name = "FieldRidge" + gameObject.GetComponent<FieldRidgeManager>().AreaNo + gameObject.GetComponent<FieldRidgeManager>().PartitionNo;
				}
				else
				{
					// These values are read before RemoveBuilding runs on the old cell, so they
					// can be carried over to the destination.
					int			harvestCount	= oldareaData.HarvestCount;
					bool[]		treeCrops		= oldareaData.TreeCrop;
					int			growStartTime	= oldareaData.GrowStartTime;
					bool		isHelp			= oldareaData.IsHelp;

					string		treeId 			= oldareaData.RemoveBuilding();
				
					// The primary cell gets the full tree state with flag true; extra cells to the
					// right get only the id with flag false. For size 3, the two cells right of
					// the origin are cleared, then the two right of the destination are filled.
					if(objSize == 1)
					{
						areaData.SetTree(treeId, harvestCount, treeCrops, growStartTime, isHelp, true);
					}
					else if(objSize == 2)
					{
						stageData.GetAreaData(CommonFunc.GetRightAreaName(defaultAreaNo)).RemoveBuilding();
						
						areaData.SetTree(treeId, harvestCount, treeCrops, growStartTime, isHelp, true);
						
						stageData.GetAreaData(CommonFunc.GetRightAreaName(areaNo)).SetTree(treeId, false);
					}
					else if(objSize == 3)
					{
						string new1 = CommonFunc.GetRightAreaName(defaultAreaNo);
						string new2 = CommonFunc.GetRightAreaName(new1);
						
						stageData.GetAreaData(new1).RemoveBuilding();
						stageData.GetAreaData(new2).RemoveBuilding();
						
						areaData.SetTree(treeId, harvestCount, treeCrops, growStartTime, isHelp, true);
						
						new1 = CommonFunc.GetRightAreaName(areaNo);
						new2 = CommonFunc.GetRightAreaName(new1);
						
						stageData.GetAreaData(new1).SetTree(treeId, false);
						stageData.GetAreaData(new2).SetTree(treeId, false);
					}
				
					TreeManager	tree		= gameObject.GetComponent<TreeManager>();
					tree.AreaNo				= areaNo;
				}
			}
			else if(shopKind == CommonConst.ShopKind.BUILDING)
			{
				// buildingId stays empty if objSize is not 1, 2 or 3, and is passed to
				// BuildingBase like that.
				string					buildingId			= string.Empty;
				CommonConst.BuildingStatus buildingStatus	= oldareaData.BuildingStatus;
				int						buildStartTime		= oldareaData.BuildStartTime;
				int						buildingLv			= oldareaData.BuildingLv;
				
				if(objSize == 1)
				{
					buildingId = oldareaData.RemoveBuilding();
					
					areaData.SetBuilding(buildingId, buildingStatus, buildStartTime, buildingLv, true);
				}
				else if(objSize == 2)
				{
					buildingId = oldareaData.RemoveBuilding();
					
					stageData.GetAreaData(CommonFunc.GetRightAreaName(defaultAreaNo)).RemoveBuilding();
					
					areaData.SetBuilding(buildingId, buildingStatus, buildStartTime, buildingLv, true);
					
					stageData.GetAreaData(CommonFunc.GetRightAreaName(areaNo)).SetBuilding(buildingId, false);
				}
				else if(objSize == 3)
				{
					buildingId = oldareaData.RemoveBuilding();
					
					string new1 = CommonFunc.GetRightAreaName(defaultAreaNo);
					string new2 = CommonFunc.GetRightAreaName(new1);
					
					stageData.GetAreaData(new1).RemoveBuilding();
					stageData.GetAreaData(new2).RemoveBuilding();
										
					areaData.SetBuilding(buildingId, buildingStatus, buildStartTime, buildingLv, true);
					
					new1 = CommonFunc.GetRightAreaName(areaNo);
					new2 = CommonFunc.GetRightAreaName(new1);
					
					stageData.GetAreaData(new1).SetBuilding(buildingId, false);
					stageData.GetAreaData(new2).SetBuilding(buildingId, false);
				}
				
				gameObject.GetComponent<BuildingBase>().setData(areaNo, objSize, buildingId);
			}
			else if(shopKind == CommonConst.ShopKind.DECORARION)
			{
				// The primary slot takes the id with flag true, and spill slots take prefabName
				// with flag false. A size-2 item starting at slot 1 spills into slot 0 of the area
				// to the right; one starting at slot 0 spills into slot 1 of its own area. Size 3
				// from slot 1 covers the right area's slots 0 and 1; from slot 0 it covers own
				// slot 1 and the right area's slot 0.
				gameObject.GetComponent<DecorationBase>().setData(areaNo, partitionNo, objSize);

				string buildingId = oldareaData.RemoveDecoration(defaultPartitionNo);
				areaData.SetDecorationId(partitionNo, buildingId, true);

				if(objSize == 2)
				{
					if(defaultPartitionNo == 1)
					{
						string new1 = CommonFunc.GetRightAreaName(defaultAreaNo);
						stageData.GetAreaData(new1).RemoveDecoration(0);
					}
					else
					{
						oldareaData.RemoveDecoration(1);
					}

					if(partitionNo == 1)
					{
						string new1 = CommonFunc.GetRightAreaName(areaNo);
						
						areaData.SetDecorationId(partitionNo, buildingId, true);
						stageData.GetAreaData(new1).SetDecorationId(0, prefabName, false);
					}
					else
					{
						areaData.SetDecorationId(partitionNo, buildingId, true);
						areaData.SetDecorationId(1, prefabName, false);
					}
				}
				
				if(objSize == 3)
				{
					if(defaultPartitionNo == 1)
					{
						string new1 = CommonFunc.GetRightAreaName(defaultAreaNo);
						stageData.GetAreaData(new1).RemoveDecoration(0);
						stageData.GetAreaData(new1).RemoveDecoration(1);
					}
					else
					{
						oldareaData.RemoveDecoration(1);
						string new1 = CommonFunc.GetRightAreaName(defaultAreaNo);
						stageData.GetAreaData(new1).RemoveDecoration(0);
					}
					
					if(partitionNo == 1)
					{
						string new1 = CommonFunc.GetRightAreaName(areaNo);
						
						areaData.SetDecorationId(partitionNo, buildingId, true);
						stageData.GetAreaData(new1).SetDecorationId(0, prefabName, false);
						stageData.GetAreaData(new1).SetDecorationId(1, prefabName, false);
					}
					else
					{
						areaData.SetDecorationId(1, prefabName, false);
						areaData.SetDecorationId(partitionNo, buildingId, true);
						
						string new1 = CommonFunc.GetRightAreaName(areaNo);
						stageData.GetAreaData(new1).SetDecorationId(0, prefabName, false);
					}
				}

			}
		}
		else
		{
			// New placement, with no origin cell to clear.
			if(shopKind == CommonConst.ShopKind.CROP)
			{
				if(prefabName == "hatake")
				{
					// A new field converts the existing Ground at the partition to FIELD rather
					// than creating one.
					Ground ground 				= areaData.GetGround(partitionNo);
					ground.GroundType 			= CommonConst.GroundType.FIELD;
	
					gameObject.GetComponent<FieldRidgeManager>().SetPosition(areaNo, partitionNo);
					gameObject.name = "FieldRidge" + gameObject.GetComponent<FieldRidgeManager>().AreaNo + gameObject.GetComponent<FieldRidgeManager>().PartitionNo;
				}
				else
				{
					// The primary cell is set from the TreeManager's ItemId and the extra cells
					// from shopItemId. The tree then starts growing from the current time.
					areaData.SetNewTree(gameObject.GetComponent<TreeManager>().ItemId, true);
		
					if(objSize == 2)
					{
						stageData.GetAreaData(CommonFunc.GetRightAreaName(areaNo)).SetTree(shopItemId, false);
					}
					else if(objSize == 3)
					{
						string new1 = CommonFunc.GetRightAreaName(areaNo);
						string new2 = CommonFunc.GetRightAreaName(new1);					
						stageData.GetAreaData(new1).SetTree(shopItemId, false);
						stageData.GetAreaData(new2).SetTree(shopItemId, false);
					}
					
					TreeManager	tree		= gameObject.GetComponent<TreeManager>();
					tree.SetPosition(areaNo, CommonFunc.GetNowTime(), 0, shopItemId);
					tree.CropGrowStatus 	= CommonConst.CropGrowStatus.GROW;
				}
			}
			else if(shopKind == CommonConst.ShopKind.BUILDING)
			{	
				// Occupies the primary cell, plays the start sound and starts the build timer on
				// that cell.
				areaData.SetBuilding(this.shopItemId, true);
				SoundManager.Instance.PlaySe(SoundManager.SeName.StartBuilding, 1.0f, 1.0f);

				areaData.BuildStart(this.shopItemId);
				
				if(objSize == 2)
				{
					stageData.GetAreaData(CommonFunc.GetRightAreaName(areaNo)).SetBuilding(this.shopItemId, false);
				}
				else if(objSize == 3)
				{
					string new1 = CommonFunc.GetRightAreaName(areaNo);
					string new2 = CommonFunc.GetRightAreaName(new1);					
					stageData.GetAreaData(new1).SetBuilding(this.shopItemId, false);
					stageData.GetAreaData(new2).SetBuilding(this.shopItemId, false);
					
				}
				
				if(gameObject.GetComponent<BuildingBase>() != null)
				{
					gameObject.GetComponent<BuildingBase>().setData(areaNo, objSize, this.shopItemId);
					gameObject.GetComponent<BuildingBase>().SetAreaData(areaData);
					
					// Workshops are registered in player data, and separately in the scene's
					// workshop list by WorkShopId.
					if(gameObject.GetComponent<WorkShopBase>() != null)
					{
						PlayerDataCenter.AddWorkShopData(this.shopItemId);
					}
				}
				
				if(gameObject.GetComponent<WorkShopBase>()  != null)
				{
					CommonFunc.GetSceneRootTran().GetComponent<SceneBase>().AddWorkShopList(gameObject.GetComponent<WorkShopBase>().WorkShopId);
				}
			}
			else if(shopKind == CommonConst.ShopKind.DECORARION)
			{
				// Uses the same slot spill rule as the move branch, with shopItemId in every slot.
				areaData.SetDecorationId(partitionNo, this.shopItemId, true);

				if(objSize == 2)
				{
					if(partitionNo == 1)
					{
						string new1 = CommonFunc.GetRightAreaName(areaNo);
						stageData.GetAreaData(new1).SetDecorationId(0, this.shopItemId, false);
					}
					else
					{
						areaData.SetDecorationId(1, this.shopItemId, false);
					}
				}
				
				if(objSize == 3)
				{
					if(partitionNo == 1)
					{
						string new1 = CommonFunc.GetRightAreaName(areaNo);
						stageData.GetAreaData(new1).SetDecorationId(0, this.shopItemId, false);
						stageData.GetAreaData(new1).SetDecorationId(1, this.shopItemId, false);
					}
					else
					{
						areaData.SetDecorationId(1, this.shopItemId, false);
						
						string new1 = CommonFunc.GetRightAreaName(areaNo);
						stageData.GetAreaData(new1).SetDecorationId(0, this.shopItemId, false);
					}
				}
				
				gameObject.GetComponent<DecorationBase>().setData(areaNo, partitionNo, objSize);

				if(isStock)
				{
					// ストック解除
					PlayerDataCenter.ShopData.ShopStockList[this.shopItemId]--;
				}
				else
				{
					//実績
					CommonFunc.AddAchieve(CommonConst.AchieveAction.BUY_DECORATION, 1);
				}
			}
		}
		
		// Teardown runs for every branch, including sizes that match no case.
		moveObjectUI.MoveEnd();
		
		Destroy(transform.FindChild("MoveObjUI").gameObject);
		
		Destroy(this);
	}
	
	/// <summary>
	/// Confirms the placement. It removes any UIPanel on this object, resets the game state and
	/// broadcasts MoveEnd to other components. A move commits at once. A purchase commits only if
	/// payment succeeds. If AddGold(-sellGold) returns false, a notify window opens whose callbacks
	/// lead to CallBackBuyItem or CallBackNotifyCancel. If UseOrb fails, the orb buy window opens
	/// and isOkClick is cleared so cancelling still works.
	/// </summary>
	public void OkClick()
	{
		if(this.GetComponent<UIPanel>() != null) Destroy(this.GetComponent<UIPanel>());

		CommonFunc.gameState = CommonFunc.GameState.NORMAL;

		isOkClick = true;
		
		TouchEventManager.DragFlg = false;
		
		gameObject.SendMessage("MoveEnd", SendMessageOptions.DontRequireReceiver);
		
		if(isBuy)
		{
			if(payType == CommonConst.PayType.GOLD)
			{
				if(PlayerDataCenter.PlayerData.AddGold(-sellGold))
				{
					SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1.0f, 1.0f);
					
					//画材の場合は経験値表示
					if(shopKind == CommonConst.ShopKind.DECORARION && !isStock)
					{
						// Experience is shown only for fresh decoration purchases, using the Exp
						// value from master data parsed as an int.
						CommonFunc.CreateExpStar(gameObject, int.Parse(MasterDataCenter.getMasterDecoration[shopItemId].Exp), false);
					}

					if(!isStock)
						PlayerDataCenter.ShopData.AddBuyItemCount(shopItemId, 1);

					CommonFunc.UpdateUI();
					UpdateObject();
					ShowMoveEndEffect();

					// Refreshes the shop window so it shows the updated buy counts.
					CommonFunc.GetUIRoot().transform.FindChild("Anchor_BottomLeft/ShopWindow").gameObject.GetComponent<ShopWindowManager>().UpdateWindow();
					
					if(CommonFunc.TutorialNo == "3015100010")
					{
						CommonFunc.TutorialNo = "3015100011";
						CommonFunc.TutorialActionCount = 5;
						CommonFunc.GetGameMain().GetComponent<CommandTutorial>().StartCheckFieldRidgeSeed();
					}
				}
				else
				{
					string title = LocalizeManager.LoadText("SHOPTEXT_21_ShopNoGoldTitle");
					string text1 = LocalizeManager.LoadText("SHOPTEXT_22_ShopNoGoldText");
					string text2 = LocalizeManager.LoadText("SHOPTEXT_23_ShopNoGoldButton");
					
					List<string> iconNameList = new List<string>() { "Gold"};
					List<int> valueList       = new List<int>() { sellGold};
					
					GameObject window = CommonFunc.CreateNotifyWindow(title, text1, text2, iconNameList, valueList,
						                                              CommonConst.BuyKind.GOLD, factor, CommonConst.NotifyKind.MATERIAL);
					// Keeps this object as the drag item while the window is open. UpdateObject
					// clears it if the purchase completes.
					CommonFunc.dragItem = this.gameObject;
					window.GetComponent<CommonNotifyWindowManager>().SetShopItemCallBack(this.gameObject, shopItemId);
				}
			}
			// A separate if from the gold check; since payType holds one value, only one of the
			// two runs.
			if(payType == CommonConst.PayType.ORB)
			{
				if(PlayerDataCenter.PlayerData.UseOrb(sellGold))
				{
					if(shopKind == CommonConst.ShopKind.DECORARION && !isStock)
					{
						CommonFunc.CreateExpStar(gameObject, int.Parse(MasterDataCenter.getMasterDecoration[shopItemId].Exp), false);
					}
					
					if(!isStock)
						PlayerDataCenter.ShopData.AddBuyItemCount(shopItemId, 1);

					CommonFunc.UpdateUI();
					UpdateObject();
				}
				else
				{
					isOkClick = false;
					
					CommonFunc.CreateBuyWindow(CommonConst.BuyKind.ORB);
				}
			}
		}
		else
		{
			SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1.0f, 1.0f);

			UpdateObject();
			ShowMoveEndEffect();
		}
		
		// レンダーキューを戻す
		ResumeRenderQueueMeshRenderer();
		
		// 完了イベントがあれば, 通知
		if(this.onFinishMovement != null)
		{
			this.onFinishMovement();
		}
	}
	
	
	/// <summary>
	/// Spawns the move-end effect as a child at local z -100 and plays the placement sound.
	/// </summary>
	private void ShowMoveEndEffect()
	{
		GameObject createObject = (GameObject)Instantiate(ResourceManager.Load("Prefabs/Effect/EffectMoveEnd"));            
		createObject.transform.parent = this.transform;
		createObject.transform.localScale    = Vector3.one;
		createObject.transform.localPosition = Vector3.zero + new Vector3(0, 0, -100);
		createObject.name = "MoveEndEffect";
		SoundManager.Instance.PlaySe(SoundManager.SeName.SetFieldRidge, 1.0f, 1.0f);
	}
	
	/// <summary>
	/// Called by the notify window once the purchase can proceed. It charges sellGold, counts the
	/// purchase, refreshes the shop window, then commits like the gold success path.
	/// </summary>
	public void CallBackBuyItem(string shopItemId)
	{
		PlayerDataCenter.PlayerData.AddGold(-sellGold);
		PlayerDataCenter.ShopData.AddBuyItemCount(shopItemId, 1);
		
		CommonFunc.GetUIRoot().transform.FindChild("Anchor_BottomLeft/ShopWindow").gameObject.GetComponent<ShopWindowManager>().UpdateWindow();
		
		//画材の場合は経験値表示
		if(shopKind == CommonConst.ShopKind.DECORARION && !isStock)
		{
			CommonFunc.CreateExpStar(gameObject, int.Parse(MasterDataCenter.getMasterDecoration[shopItemId].Exp), false);
		}
		
		CommonFunc.UpdateUI();
		UpdateObject();
		ShowMoveEndEffect();
	}
	
	/// <summary>
	/// Clears isOkClick first so that CancelClick performs the full cancel.
	/// </summary>
	public void CallBackNotifyCancel()
	{
		isOkClick = false;
		
		CancelClick();
	}

	/// <summary>
	/// Ignored during a tutorial. After a confirmation, only the close sound and panel removal
	/// happen. Otherwise a bought object is destroyed, and a moved one is snapped back to the
	/// position computed from its default cell for its moveType, renamed, and stripped of its UI
	/// and this component.
	/// </summary>
	public void CancelClick()
	{	
		if(CommonFunc.TutorialNo != null) 
			return;
		
		SoundManager.Instance.PlaySe(SoundManager.SeName.WindowClose, 1.0f, 1.0f);
		
		if(this.GetComponent<UIPanel>() != null) Destroy(this.GetComponent<UIPanel>());
		
		CommonFunc.gameState = CommonFunc.GameState.NORMAL;
		
		if(!isOkClick)
		{
			moveObjectUI.MoveEnd();

			gameObject.SendMessage("MoveEnd", SendMessageOptions.DontRequireReceiver);
			
			TouchEventManager.DragFlg 	= false;
			
			if(isBuy)
			{
				CommonFunc.dragItem 	= null;
				Destroy(gameObject);
			}
			else
			{
				if(moveType == CommonConst.MoveType.GROUND)
				{
					gameObject.transform.localPosition = CommonFunc.GetGroundObjectPosition(defaultAreaNo, defaultPartitionNo);
				}
				else if(moveType == CommonConst.MoveType.BUILDING)
				{
					gameObject.transform.localPosition = CommonFunc.GetBuildingPosition(defaultAreaNo, objSize);
				}
				else if(moveType == CommonConst.MoveType.DECORARION)
				{
					gameObject.transform.localPosition = CommonFunc.GetDecrationPosition(defaultAreaNo, defaultPartitionNo, objSize);
				}
			
				CommonFunc.moveObjectUI = null;
				
				CommonFunc.dragItem 	= null;
				gameObject.name 		= prefabName;
				
				// Field ridges are renamed from their manager's current area and partition, not
				// from prefabName.
				if(gameObject.GetComponent<FieldRidgeManager>() != null)
					gameObject.name = "FieldRidge" + gameObject.GetComponent<FieldRidgeManager>().AreaNo + gameObject.GetComponent<FieldRidgeManager>().PartitionNo;
				
				Destroy(transform.FindChild("MoveObjUI").gameObject);
				
				Destroy(this);
			}
			
			// Runs for both bought and moved objects before the render queues are restored.
			CommonFunc.moveObjectUI = null;
			
			// レンダーキューを戻す
			ResumeRenderQueueMeshRenderer();
		}
	}
	
	/// <summary>
	/// Removes a placed decoration from its origin slots, using the same spill rule as
	/// UpdateObject, and adds one to stock. It shows a flying icon and destroys the object. It
	/// always uses decoration calls and decoration master data, whatever shopKind is.
	/// </summary>
	public void StockClick()
	{
		moveObjectUI.MoveEnd();

		CommonFunc.gameState = CommonFunc.GameState.NORMAL;
		
		StageData	stageData 	= PlayerDataCenter.StageData(Application.loadedLevelName);
		AreaData	areaData	= stageData.GetAreaData(defaultAreaNo);

		string buildingId = areaData.RemoveDecoration(defaultPartitionNo);
		PlayerDataCenter.ShopData.AddStok(buildingId, 1);

		if(objSize == 2)
		{
			if(defaultPartitionNo == 1)
			{
				string new1 = CommonFunc.GetRightAreaName(defaultAreaNo);
				stageData.GetAreaData(new1).RemoveDecoration(0);
			}
			else
			{
				areaData.RemoveDecoration(1);
			}
		}
		
		if(objSize == 3)
		{
			if(defaultPartitionNo == 1)
			{
				string new1 = CommonFunc.GetRightAreaName(defaultAreaNo);
				stageData.GetAreaData(new1).RemoveDecoration(0);
				stageData.GetAreaData(new1).RemoveDecoration(1);
			}
			else
			{
				areaData.RemoveDecoration(1);
				string new1 = CommonFunc.GetRightAreaName(defaultAreaNo);
				stageData.GetAreaData(new1).RemoveDecoration(0);
			}
		}

		// ストック量UI表示
		Vector3 pos;
		// Converts the world position to UI space so the icon starts over the object under "UI
		// Root".
		pos 				= CommonFunc.GetMainToUIPos(transform.position);
		GameObject obj 		= (GameObject)(Instantiate(ResourceManager.Load("Prefabs/Common/UI/ExpStar"), pos, Quaternion.identity));
		obj.name 			= "ExpStar";
		obj.transform.parent= GameObject.Find("UI Root").transform;
		obj.transform.localScale = Vector3.one;
		
		ExpStarObject		exp    = obj.GetComponent<ExpStarObject>();
		CommonFunc.SetItemTexture(obj.transform.FindChild("Icon").GetComponent<UISprite>(), MasterDataCenter.getMasterDecoration[buildingId].IconName);
		obj.transform.FindChild("Value").gameObject.SetActive(false);
		// Uses the ExpStar prefab with its value hidden, in STOCK mode, to animate the icon.
		exp.SetData(0, CommonConst.MoveUIObjectKind.STOCK, false);
		exp.MoveUIObj();
		
		SoundManager.Instance.PlaySe(SoundManager.SeName.AddStock, 1.0f, 1.0f);
		
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Restores each mesh's recorded queue. Meshes with no record fall back to the default for the
	/// shopKind: crop 3600, decoration 3200, otherwise 3100.
	/// </summary>
	private void ResumeRenderQueueMeshRenderer()
	{
		MeshRenderer[] tmpMeshList = gameObject.transform.GetComponentsInChildren<MeshRenderer>();
		
		foreach(MeshRenderer mesh in tmpMeshList)
		{
			int q;
			if(pushedRenderQueueDictionary.TryGetValue(mesh.gameObject, out q))
			{
				mesh.GetComponent<Renderer>().material.renderQueue = q;
			}
			else if(shopKind == CommonConst.ShopKind.CROP)
			{
				mesh.GetComponent<Renderer>().material.renderQueue = RENDER_QUEUE_CROP_DEFAULT;
			}
			else if(shopKind == CommonConst.ShopKind.DECORARION)
			{
				mesh.GetComponent<Renderer>().material.renderQueue = RENDER_QUEUE_DECORATION_DEFAULT;
			}
			else
			{
				mesh.GetComponent<Renderer>().material.renderQueue = RENDER_QUEUE_DEFAULT;
			}
		}
	}
	
	private void SetRenderQueueMeshRenderer(int q)
	{
		MeshRenderer[] tmpMeshList = gameObject.transform.GetComponentsInChildren<MeshRenderer>();
		
		// A new dictionary is made on each call, so only the originals from the latest call are
		// kept.
		pushedRenderQueueDictionary = new Dictionary<GameObject, int>();
		
		foreach(MeshRenderer mesh in tmpMeshList)
		{
			// The original is recorded before it is overwritten. Accessing material gives this
			// renderer its own material instance, so objects that share the material are not
			// affected.
			pushedRenderQueueDictionary.Add(mesh.gameObject, mesh.GetComponent<Renderer>().material.renderQueue);
			mesh.GetComponent<Renderer>().material.renderQueue = q;
		}
	}
	private void OnDisable()
	{
	}
}
