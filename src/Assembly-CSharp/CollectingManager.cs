/*
 * Drives a gathering point on the ground. A grow-point effect appears once the spawn interval
 * since the ground's grow start time has passed. The player then taps the point or drags a tool
 * item onto it to roll and drop collected items. SetData restores timing from the ground's stored
 * grow start time, and Update polls the elapsed time while no effect exists. DropCollectingItem
 * resets the timer, uses up one tool, rolls a drop count and the items, and records each drop on
 * the ground. OnClickEvent and DragItemHover gate these actions by tutorial step and point id, and
 * CallBackNotify enters the same drop path from a notify window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CollectingManager : GroundActionBase
{
	private string pointId;

	public string PointId
	{
		get { return this.pointId; }
	}

	public CollectingManager()
	{
	}

	/// <summary>
	/// Copies the point id from the master area object. When active, it resumes timing from the
	/// ground's stored grow start time. If more than spawnRate has already passed, the grow-point
	/// effect is created at once at height 75, so a ripe point shows without waiting for Update.
	/// DropResume on the base class runs after that.
	/// </summary>
	public override void SetData(bool isActive, MasterAreaObject masterAreaObject)
	{
		base.SetData(isActive, masterAreaObject);
		this.pointId = masterAreaObject.PointId;
		if (isActive)
		{
			base.spawnStartTime = this.ground.GrowStartTime;
			this.nowGrowTime = CommonFunc.GetNowTime() - base.spawnStartTime;
			if (this.nowGrowTime > base.spawnRate)
			{
				this.growPoint = UnityEngine.Object.Instantiate(ResourceManager.Load("Prefabs/Effect/GrowPoint")) as GameObject;
				this.growPoint.transform.parent = base.gameObject.transform;
				this.growPoint.transform.localScale = Vector3.one;
				this.growPoint.transform.localPosition = new Vector3(0f, 75f, 0f);
			}
			base.DropResume();
		}
	}

	/// <summary>
	/// Shows or removes a second marker held in eventGrowPoint. It is separate from growPoint, so
	/// it does not change whether OnClickEvent or DragItemHover treat the point as ripe.
	/// </summary>
	public void ShowActionEffect(bool flg)
	{
		if (flg)
		{
			this.eventGrowPoint = UnityEngine.Object.Instantiate(ResourceManager.Load("Prefabs/Effect/GrowPoint")) as GameObject;
			this.eventGrowPoint.transform.parent = base.gameObject.transform;
			this.eventGrowPoint.transform.localScale = Vector3.one;
			this.eventGrowPoint.transform.localPosition = new Vector3(0f, 75f, 0f);
		}
		else
		{
			if (this.eventGrowPoint != null)
			{
				UnityEngine.Object.Destroy(this.eventGrowPoint);
			}
		}
	}

	public void Start()
	{
	}

	/// <summary>
	/// Handles a tap. During the four tutorial steps checked below, a tap on any point other than
	/// the one that step expects only plays a beep. Otherwise the tap is resolved in this order:
	/// pending drop items are collected first, a ripe point (growPoint set) opens the
	/// tool-selection balloon, and an unripe point shows the wait-time gauge.
	/// </summary>
	public void OnClickEvent()
	{
		if (!CommonFunc.TouchEventCheck("6010200021", true, true, true))
		{
			return;
		}
		if (CommonFunc.TutorialNo == "3015100040" && this.pointId != "s-f2")
		{
			SoundManager.Instance.PlaySe(SoundManager.SeName.BEEP, 1f, 1f);
			return;
		}
		if (CommonFunc.TutorialNo == "3015100041" && this.pointId != "s-f2")
		{
			SoundManager.Instance.PlaySe(SoundManager.SeName.BEEP, 1f, 1f);
			return;
		}
		if (CommonFunc.TutorialNo == "3015100042" && this.pointId != "s-f1")
		{
			SoundManager.Instance.PlaySe(SoundManager.SeName.BEEP, 1f, 1f);
			return;
		}
		if (CommonFunc.TutorialNo == "3015100043" && this.pointId != "s-f1")
		{
			SoundManager.Instance.PlaySe(SoundManager.SeName.BEEP, 1f, 1f);
			return;
		}
		if (!this.isActive)
		{
			return;
		}
		// Pending drops take priority over ripeness. In two of the tutorial steps, the hand
		// pointer is also removed when the tutorial action counter accepts the advance.
		if (this.dropItemList.Count != 0)
		{
			this.GetDropItem(true);
			if (CommonFunc.TutorialNo == "3015100041" || CommonFunc.TutorialNo == "3015100043")
			{
				bool flag = CommonFunc.AddTutorialAction(1);
				if (flag && this.transform.FindChild("Hand") != null)
				{
					UnityEngine.Object.Destroy(this.transform.FindChild("Hand").gameObject);
				}
			}
		}
		else if (this.growPoint != null)
		{
			if (this.transform.FindChild("Hand") != null)
			{
				UnityEngine.Object.Destroy(this.transform.FindChild("Hand").gameObject);
			}
			// Recording this object as the action target lets DragItemHover accept an item dragged
			// here later, because it only proceeds when the target is null or this object.
			CommonFunc.actionObject = base.gameObject;
			SoundManager.Instance.PlaySe(SoundManager.SeName.ActionMenuOpen, 1f, 1f);
			GameObject gameObject = UnityEngine.Object.Instantiate(ResourceManager.Load("Prefabs/Common/UI/SelectItemBalloon")) as GameObject;
			gameObject.GetComponent<SelectItemBalloon>().SetData(base.gameObject, 5, new Vector3(0f, 150f, -30f));
			gameObject.name = "SelectItem";
		}
		else if (this.growPoint == null)
		{
			if (this.transform.FindChild("Hand") != null)
			{
				UnityEngine.Object.Destroy(this.transform.FindChild("Hand").gameObject);
			}
			base.ShowWaitTimeGauge(new Vector3(-300f, 200f, -30f));
		}
	}

	public void CallBackNotify(string itemId)
	{
		this.DropCollectingItem(itemId);
	}

	/// <summary>
	/// Called when an item is dragged over the point. It proceeds only if no other object holds the
	/// action target, and it clears the target in that case. Only items whose master item kind
	/// parses to 5 count. On a ripe point with at least one owned, the drop runs and two tutorial
	/// steps end. On a ripe point with none owned, a notify window offers one of that item, and its
	/// callback comes back through CallBackNotify.
	/// </summary>
	public void DragItemHover(GameObject hoverItem)
	{
		if (CommonFunc.actionObject == null || CommonFunc.actionObject == base.gameObject)
		{
			CommonFunc.actionObject = null;
			if (hoverItem.GetComponent<SelectItem>() != null)
			{
				string itemId = hoverItem.GetComponent<SelectItem>().ItemId;
				if (int.Parse(MasterDataCenter.getMasterItem[itemId].ItemKind) == 5)
				{
					int itemCount = PlayerDataCenter.PlayerItemData.GetItemCount(itemId);
					if (this.growPoint != null && itemCount > 0)
					{
						this.DropCollectingItem(itemId);
						if (CommonFunc.TutorialNo != null)
						{
							if (CommonFunc.TutorialNo == "3015100040" || CommonFunc.TutorialNo == "3015100042")
							{
								if (this.transform.FindChild("Hand") != null)
								{
									UnityEngine.Object.Destroy(this.transform.FindChild("Hand").gameObject);
								}
								if (this.transform.FindChild("EffectRipple") != null)
								{
									UnityEngine.Object.Destroy(this.transform.FindChild("EffectRipple").gameObject);
								}
								CommonFunc.EndTutorial();
							}
						}
					}
					else if (this.growPoint != null && itemCount == 0)
					{
						// The window is created only when no other UI window is open, so repeated
						// hovers do not stack windows.
						if (CommonFunc.UIWindow == null)
						{
							string title = LocalizeManager.LoadText("GATHERINGTEXT_1_GatheringErrorTitle");
							string message = LocalizeManager.LoadText("GATHERINGTEXT_2_GatheringErrorText");
							string buttonText = LocalizeManager.LoadText("GATHERINGTEXT_3_GatheringUseOrbButton");
							List<string> itemList = new List<string>
							{
								itemId
							};
							List<int> itemCountList = new List<int>
							{
								1
							};
							GameObject gameObject = CommonFunc.CreateNotifyWindow(title, message, buttonText, itemList, itemCountList, CommonConst.BuyKind.ITEM, 0f, CommonConst.NotifyKind.MATERIAL);
							gameObject.GetComponent<CommonNotifyWindowManager>().SetGroundActionCallBack(base.gameObject, itemId);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Performs one gathering. It restarts the grow timer on both the ground and this component and
	/// removes one of the used item. It then picks how many items drop from the tool's weighted
	/// count table, and which items from the point's rate table filtered by weather.
	/// </summary>
	public void DropCollectingItem(string useItemId)
	{
		CommonFunc.SetDragItem(null);
		CommonFunc.AddAchieve(CommonConst.AchieveAction.COLLECTING, 1);
		SoundManager.Instance.PlaySe(SoundManager.SeName.AppearItemPoint, 1f, 1f);
		int nowTime = CommonFunc.GetNowTime();
		this.ground.GrowStartTime = nowTime;
		base.spawnStartTime = nowTime;
		CommonFunc.RemoveItem(useItemId, 1);
		// Drop rows are looked up by the point id with "s-" removed.
		List<MasterAreaObjectDrop> list = MasterDataCenter.getMasterAreaObjectDrop[this.pointId.Replace("s-", string.Empty)];
		Dictionary<string, int> dictionary = new Dictionary<string, int>();
		for (int i = 0; i < list.Count; i++)
		{
			// Weather values of 2 and above are treated as 1, so those weathers share the
			// weather-1 rows. Rows whose item fails the system-open check are skipped.
			// Dictionary.Add throws if the same item id qualifies twice.
			int num = (int)PlayerDataCenter.Weather;
			if (num >= 2)
			{
				num = 1;
			}
			if (int.Parse(list[i].Weather) == num && CommonFunc.SystemOpenCheckItem(list[i].ItemId))
			{
				dictionary.Add(list[i].ItemId, int.Parse(list[i].Rate));
			}
		}
		List<MasterToolDropCount> list2 = MasterDataCenter.getMasterToolDropCount[useItemId];
		int num2 = 0;
		int num3 = 0;
		int num4 = 0;
		// Weighted pick of the drop count: sum all Rates, draw r in [0, total), then take the
		// first row whose running sum exceeds r. For rates 50, 30 and 20 (total 100), r = 65
		// passes 50 and stops at 80, so the second row's Count is used. If the total is 0, Range
		// returns 0, no row qualifies and the count stays 0.
		for (int j = 0; j < list2.Count; j++)
		{
			num3 += int.Parse(list2[j].Rate);
		}
		int num5 = UnityEngine.Random.Range(0, num3);
		for (int k = 0; k < list2.Count; k++)
		{
			num2 += int.Parse(list2[k].Rate);
			if (num5 < num2)
			{
				num4 = int.Parse(list2[k].Count);
				break;
			}
		}
		List<string> list3 = CommonFunc.SelectDropItem(dictionary, num4);
		// Two tutorial steps replace the random result with fixed lists of three and five items.
		if (CommonFunc.TutorialNo != null && CommonFunc.TutorialNo == "3015100040")
		{
			list3 = new List<string>();
			list3.Add("2021020004");
			list3.Add("2021020001");
			list3.Add("2021020004");
		}
		else if (CommonFunc.TutorialNo != null && CommonFunc.TutorialNo == "3015100042")
		{
			list3 = new List<string>();
			list3.Add("2021020004");
			list3.Add("2021020010");
			list3.Add("2021020004");
			list3.Add("2021020004");
			list3.Add("2021020010");
		}
		// Each item is spawned with its list index and also added to the ground's drop list.
		for (int l = 0; l < list3.Count; l++)
		{
			this.DropItemObj(list3[l], l, false);
			this.ground.AddDropItem(list3[l]);
		}
		// The weather label sent with the analytics event stays empty for any weather not listed
		// in the switch.
		string str = string.Empty;
		switch (PlayerDataCenter.Weather)
		{
		case CommonConst.Weather.SUNNY:
			str = "晴れ";
			break;
		case CommonConst.Weather.RAINY:
			str = "雨";
			break;
		case CommonConst.Weather.LIGHTNING_STORM:
			str = "雷雨";
			break;
		}
		SingletonMonoBehaviour<AnalysisManager>.Instance.SendEvent(AnalysisManager.EventType.COLLECTION, new object[]
		{
			CommonFunc.GetSceneName(Application.loadedLevelName),
			this.pointId,
			str
		});
		// Clearing growPoint makes Update start polling again, so the effect comes back once
		// spawnRate passes from the new start time.
		UnityEngine.Object.Destroy(this.growPoint);
		this.growPoint = null;
	}

	/// <summary>
	/// While the point is active and no effect exists, this recomputes the elapsed time each frame
	/// and creates the effect once it exceeds spawnRate. This effect sits at height 55, not the 75
	/// used in SetData.
	/// </summary>
	public void Update()
	{
		if (this.growPoint == null && this.isActive)
		{
			this.nowGrowTime = CommonFunc.GetNowTime() - base.spawnStartTime;
			if (this.nowGrowTime > base.spawnRate)
			{
				this.growPoint = UnityEngine.Object.Instantiate(ResourceManager.Load("Prefabs/Effect/GrowPoint")) as GameObject;
				this.growPoint.transform.parent = base.gameObject.transform;
				this.growPoint.transform.localScale = Vector3.one;
				this.growPoint.transform.localPosition = new Vector3(0f, 55f, 0f);
			}
		}
	}
}
