/*
 * Grid of a workshop's finished items waiting to be collected. AddItem sets the column count from
 * the building size and adds an icon. CreateDropItem creates icons up to three rows' worth. A tap
 * collects the first icon when storage has room, then tops the grid up from the workshop's stored
 * drop list. Reposition recomputes cell width and render order so the icons fit the building.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DropItemSpace : MonoBehaviour
{
	private List<WorkShopDropItem> dropItemList;

	private List<string> dropItemIdList;

	private string workShopId;

	private UIGrid grid;

	private int workShopSize;

	private int maxDropItemColCount;

	public DropItemSpace()
	{
	}

	/// <summary>
	/// Defaults match a size-1 building: three columns.
	/// </summary>
	private void Awake()
	{
		this.grid = base.GetComponent<UIGrid>();
		TransformExtension.SetLocalPositionY(this.grid.transform, 20f);
		this.grid.maxPerLine = 3;
		this.workShopSize = 1;
		this.maxDropItemColCount = 3;
	}

	private void OnClickEvent()
	{
		if (CommonFunc.gameState == CommonFunc.GameState.MOVE_ITEM)
		{
			return;
		}
		if (CommonFunc.gameState == CommonFunc.GameState.EFFECT_OVERRAY)
		{
			return;
		}
		if (this.dropItemList != null && this.dropItemList.Count > 0)
		{
			// Collecting needs room for one more storage item. Otherwise a storage-full window
			// opens, unless another window is already open.
			if (PlayerDataCenter.PlayerItemData.GetStorageItemCount() + 1 <= PlayerDataCenter.PlayerItemData.StorageMax)
			{
				this.dropItemList[0].OnClickEvent();
				this.dropItemList.RemoveAt(0);
				this.dropItemIdList.RemoveAt(0);
				List<string> dropItemList = PlayerDataCenter.GetWorkShopData(this.workShopId).DropItemList;
				// The grid holds at most maxDropItemColCount*3 icons. When the stored list has at
				// least that many entries, the entry at the last visible index is added after the
				// first icon is removed. With 3 columns that is index 8.
				if (dropItemList.Count >= this.maxDropItemColCount * 3)
				{
					WorkShopDropItem workShopDropItem = this.CreateDropItem(dropItemList[this.maxDropItemColCount * 3 - 1]);
					if (workShopDropItem != null)
					{
						this.dropItemList.Add(workShopDropItem);
					}
				}
				base.Invoke("Reposition", 0.1f);
				if (CommonFunc.TutorialNo == "3015100111")
				{
					CommonFunc.gameState = CommonFunc.GameState.EVENT;
					CommonFunc.EndTutorial();
				}
			}
			else if (CommonFunc.UIWindow == null)
			{
				CommonFunc.CreateStorageFullWindow(true);
			}
		}
		else
		{
			// With nothing to collect, the collider is disabled; Reposition turns it back on when
			// children exist.
			this.GetComponent<BoxCollider2D>().enabled = false;
		}
	}

	/// <summary>
	/// Cell width spreads 294 units per size step, minus 100, over the column count, or over the
	/// child count when the row is not full. Size 1 with 2 children gives (294-100)/2 = 97. Earlier
	/// children get higher starting render queues: 3260, 3259, and so on.
	/// </summary>
	public void Reposition()
	{
		if (base.transform.childCount > 0)
		{
			this.GetComponent<BoxCollider2D>().enabled = true;
			if (base.transform.childCount > this.maxDropItemColCount)
			{
				this.grid.cellWidth = (294 * this.workShopSize - 100) / this.maxDropItemColCount;
			}
			else
			{
				this.grid.cellWidth = (294 * this.workShopSize - 100) / base.transform.childCount;
			}
			int num = 0;
			foreach (object obj in this.grid.transform)
			{
				Transform transform = (Transform)obj;
				transform.GetComponent<UIPanel>().startingRenderQueue = 3260 - num;
				num++;
			}
			this.grid.Reposition();
		}
	}

	public WorkShopDropItem CreateDropItem(string itemId)
	{
		// Returns null once the grid already holds capacity icons, and callers then skip adding
		// it.
		if (this.dropItemList.Count < this.maxDropItemColCount * 3)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(ResourceManager.Load("Prefabs/Common/UI/WorkShopDropItem")) as GameObject;
			gameObject.name = "WorkShopDropItem";
			gameObject.transform.parent = base.transform;
			gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			this.Reposition();
			WorkShopDropItem component = gameObject.GetComponent<WorkShopDropItem>();
			component.SetData(this.workShopId, itemId);
			if (CommonFunc.TutorialNo == "3015100111")
			{
				CommonFunc.CreateHand(gameObject.transform, new Vector3(230f, 80f, 0f), false);
			}
			return component;
		}
		return null;
	}

	/// <summary>
	/// Size 2 gives 4 columns and size 3 gives 6; any other size keeps the current count. The lists
	/// are created on first use, and the id is recorded even when no icon is created.
	/// </summary>
	public void AddItem(string workShopId, string itemId)
	{
		this.workShopId = workShopId;
		this.workShopSize = int.Parse(MasterDataCenter.getMasterBuilding[workShopId].Size);
		if (this.workShopSize == 2)
		{
			this.maxDropItemColCount = 4;
		}
		else if (this.workShopSize == 3)
		{
			this.maxDropItemColCount = 6;
		}
		this.grid.maxPerLine = this.maxDropItemColCount;
		if (this.dropItemList == null)
		{
			this.dropItemList = new List<WorkShopDropItem>();
			this.dropItemIdList = new List<string>();
		}
		this.dropItemIdList.Add(itemId);
		WorkShopDropItem item = this.CreateDropItem(itemId);
		if (item != null)
		{
			this.dropItemList.Add(item);
		}
	}
}
