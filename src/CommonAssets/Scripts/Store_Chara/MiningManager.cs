/*
 * Runs a mining point. While active it shows an idle effect, and a tap either collects waiting
 * drops or opens a tool selection balloon. Dragging a mining tool onto it, or confirming the
 * notify window, leads to DropMiningItem(string). That method uses up one tool and draws a drop
 * count from the tool's table and items from the pointId table. It records the drops on the ground
 * and spawns them after 1.5 s. The idle effect is destroyed on mining, and Update recreates it on
 * the next frame while the point is active.
 */
using Master;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MiningManager : GroundActionBase
{
	/// <summary>
	/// Key into the area object drop table; set by SetData and read when mining.
	/// </summary>
	private string pointId;

	public MiningManager()
	{
	}

	public override void SetData(bool isActive, MasterAreaObject masterAreaObject)
	{
		base.SetData(isActive, masterAreaObject);
		this.pointId = masterAreaObject.PointId;
		if (isActive)
		{
			this.growPoint = (UnityEngine.Object.Instantiate(ResourceManager.Load("Prefabs/Effect/EffectMineIdle")) as GameObject);
			this.growPoint.transform.parent = base.gameObject.transform;
			this.growPoint.transform.localPosition = new Vector3(0f, 160f, 0f);
			base.DropResume();
		}
	}

	/// <summary>
	/// A separate effect from growPoint; passing false destroys it if one exists.
	/// </summary>
	public void ShowActionEffect(bool flg)
	{
		if (flg)
		{
			this.eventGrowPoint = (UnityEngine.Object.Instantiate(ResourceManager.Load("Prefabs/Effect/EffectMineIdle")) as GameObject);
			this.eventGrowPoint.transform.parent = base.gameObject.transform;
			this.eventGrowPoint.transform.localPosition = new Vector3(0f, 160f, 0f);
		}
		else if (this.eventGrowPoint != null)
		{
			UnityEngine.Object.Destroy(this.eventGrowPoint);
		}
	}

	public void Start()
	{
	}

	public void OnClickEvent()
	{
		if (CommonFunc.TouchEventCheck("6010200023", true, true, true) == false)
		{
			return;
		}
		if (this.isActive)
		{
			// With drops waiting, a tap collects them instead of opening the tool menu.
			if (this.dropItemList.Count != 0)
			{
				this.GetDropItem(true);
			}
			else
			{
				CommonFunc.actionObject = base.gameObject;
				SoundManager.Instance.PlaySe(SoundManager.SeName.ActionMenuOpen, 1f, 1f);
				GameObject gameObject = UnityEngine.Object.Instantiate(ResourceManager.Load("Prefabs/Common/UI/SelectItemBalloon")) as GameObject;
				gameObject.GetComponent<SelectItemBalloon>().SetData(base.gameObject, 3, new Vector3(0f, 150f, -30f));
				gameObject.name = "SelectMining";
			}
		}
	}

	public void DragItemHover(GameObject hoverItem)
	{
		if (CommonFunc.actionObject == null || CommonFunc.actionObject == base.gameObject)
		{
			CommonFunc.actionObject = null;
			string itemId = hoverItem.GetComponent<SelectItem>().ItemId;
			int itemCount = PlayerDataCenter.PlayerItemData.GetItemCount(itemId);
			// The hovered object must be named MiningTool. Its SelectItem id selects both the tool
			// that is used up and the drop-count table.
			if (hoverItem.name == "MiningTool" && itemCount > 0)
			{
				this.DropMiningItem(itemId);
			}
			else if (hoverItem.name == "MiningTool" && itemCount == 0 && CommonFunc.UIWindow == null)
			{
				string text = LocalizeManager.LoadText("MININGTEXT_1_MiningErrorTitle");
				string text2 = LocalizeManager.LoadText("MININGTEXT_2_MiningErrorText");
				string fontText = LocalizeManager.LoadText("MININGTEXT_3_MiningUseOrbButton");
				List<string> list = new List<string>();
				list.Add(itemId);
				GameObject gameObject = CommonFunc.CreateNotifyWindow(text, text2, fontText, list, new List<int>
				{
					1
				}, CommonConst.BuyKind.ITEM, 0f, CommonConst.NotifyKind.MATERIAL);
				gameObject.GetComponent<CommonNotifyWindowManager>().SetGroundActionCallBack(base.gameObject, itemId);
			}
		}
	}

	public void CallBackNotify(string itemId)
	{
		this.DropMiningItem(itemId);
	}

	public void DropMiningItem(string useItemId)
	{
		CommonFunc.SetDragItem(null);
		CommonFunc.AddAchieve(CommonConst.AchieveAction.MINING, 1);
		SoundManager.Instance.PlaySe(SoundManager.SeName.Mining, 1f, 1f);
		int nowTime = CommonFunc.GetNowTime();
		this.ground.GrowStartTime = nowTime;
		this.spawnStartTime = nowTime;
		CommonFunc.RemoveItem(useItemId, 1);
		List<MasterToolDropCount> list = MasterDataCenter.getMasterToolDropCount[useItemId];
		// Draws 0 to 99 against running totals of Rate. For example, rates 60 and 40 with a draw
		// of 75 pick the second entry. If the totals never pass the draw, the count stays 0.
		int num = UnityEngine.Random.Range(0, 100);
		int num2 = 0;
		int num3 = 0;
		for (int i = 0; i < list.Count; i++)
		{
			num2 += int.Parse(list[i].Rate);
			if (num < num2)
			{
				num3 = int.Parse(list[i].Count);
				break;
			}
		}
		List<MasterAreaObjectDrop> list2 = MasterDataCenter.getMasterAreaObjectDrop[this.pointId];
		Dictionary<string, int> dictionary = new Dictionary<string, int>();
		for (int j = 0; j < list2.Count; j++)
		{
			if (CommonFunc.SystemOpenCheckItem(list2[j].ItemId))
			{
				dictionary.Add(list2[j].ItemId, int.Parse(list2[j].Rate));
			}
		}
		List<string> resultDropItem = CommonFunc.SelectDropItem(dictionary, num3);
		base.StartCoroutine(this.DropMiningItem(resultDropItem));
		for (int k = 0; k < resultDropItem.Count; k++)
		{
			this.ground.AddDropItem(resultDropItem[k]);
		}
		// Setting growPoint to null lets Update rebuild the idle effect on the next frame while
		// active.
		UnityEngine.Object.Destroy(this.growPoint);
		this.growPoint = null;
	}

	private IEnumerator DropMiningItem(List<string> resultDropItem)
	{
		// Drops appear 1.5 s after mining, without colliders.
		yield return new WaitForSeconds(1.5f);
		int i = 0;
		while (i < resultDropItem.Count)
		{
			base.DropItemObj(resultDropItem[i], i, false);
			i++;
		}
		yield break;
	}

	public void Update()
	{
		if (this.growPoint == null && this.isActive)
		{
			// Rebuilt at height 140, while SetData places it at 160.
			this.growPoint = (UnityEngine.Object.Instantiate(ResourceManager.Load("Prefabs/Effect/EffectMineIdle")) as GameObject);
			this.growPoint.transform.parent = base.gameObject.transform;
            this.growPoint.transform.localPosition = new Vector3(0f, 140f, 0f);
		}
	}
}
