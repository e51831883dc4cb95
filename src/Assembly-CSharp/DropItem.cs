/*
 * An item dropped in the world, tied to either a Ground or an AreaData through its SetData
 * overload. Tapping it adds the master item's Num of that item to the inventory. It also rolls a
 * rare bonus item, spawns experience and item effects, removes the entry from its owner's drop
 * list and destroys itself. If the add fails, a storage-full window opens instead.
 */
using System;
using UnityEngine;

public class DropItem : MonoBehaviour
{
	private string itemId;

	private Ground ground;

	private AreaData areaData;

	public bool isDelayMove;

	public DropItem()
	{
	}

	/// <summary>
	/// Sets the icon on this object's own sprite, or otherwise on the child named DropItem.
	/// </summary>
	public void SetData(string itemId, AreaData areaData)
	{
		this.itemId = itemId;
		this.areaData = areaData;
		if (base.GetComponent<UISprite>() != null)
		{
			CommonFunc.SetItemTexture(base.GetComponent<UISprite>(), itemId);
		}
		else if (base.transform.FindChild("DropItem").GetComponent<UISprite>() != null)
		{
			CommonFunc.SetItemTexture(base.transform.FindChild("DropItem").GetComponent<UISprite>(), itemId);
		}
	}

	public void SetData(string itemId, Ground ground)
	{
		this.itemId = itemId;
		this.ground = ground;
		if (base.GetComponent<UISprite>() != null)
		{
			CommonFunc.SetItemTexture(base.GetComponent<UISprite>(), itemId);
		}
		else if (base.transform.FindChild("DropItem").GetComponent<UISprite>() != null)
		{
			CommonFunc.SetItemTexture(base.transform.FindChild("DropItem").GetComponent<UISprite>(), itemId);
		}
		// In this tutorial step, a pointer hand appears at once and a ripple appears 0.5 seconds
		// later through Invoke.
		if (CommonFunc.TutorialNo == "3015100050")
		{
			CommonFunc.CreateHand(base.transform, new Vector3(200f, 140f, 0f), false);
			base.Invoke("CreateRipple", 0.5f);
		}
	}

	public void CreateRipple()
	{
		CommonFunc.CreateRipple(base.transform, new Vector3(0f, 90f, 0f), false);
	}

	/// <summary>
	/// Returns true when the tap is consumed without collecting (friend island or item-moving
	/// state) or when the item is collected. It returns false only when AddItem fails.
	/// </summary>
	public bool OnClickEvent()
	{
		if (CommonFunc.islandKind == CommonConst.IslandKind.FRIEND_ISLAND)
		{
			return true;
		}
		if (CommonFunc.gameState == CommonFunc.GameState.MOVE_ITEM)
		{
			return true;
		}
		if (CommonFunc.AddItem(this.itemId, int.Parse(MasterDataCenter.getMasterItem[this.itemId].Num), true))
		{
			SoundManager.Instance.PlaySe(SoundManager.SeName.GetItem, 1f, 1f);
			string text = CommonFunc.RareDropCheck(this.itemId);
			if (text != null)
			{
				CommonFunc.AddItem(text, 1, false);
				CommonFunc.CreateEffectItem(base.gameObject, text, 1, true, false);
			}
			CommonFunc.CreateExpStar(base.gameObject, int.Parse(MasterDataCenter.getMasterItem[this.itemId].Exp), true);
			CommonFunc.CreateEffectItem(base.gameObject, this.itemId, int.Parse(MasterDataCenter.getMasterItem[this.itemId].Num), false, this.isDelayMove);
			// Ground takes precedence over areaData; with neither set, no drop list is updated.
			if (this.ground != null)
			{
				this.ground.RemoveDropItem(this.itemId);
			}
			else if (this.areaData != null)
			{
				this.areaData.RemoveDropItem(this.itemId);
			}
			if (CommonFunc.TutorialNo == "3015100050")
			{
				CommonFunc.EndTutorial();
			}
			UnityEngine.Object.Destroy(base.gameObject);
			return true;
		}
		if (CommonFunc.UIWindow == null)
		{
			CommonFunc.CreateStorageFullWindow(true);
		}
		return false;
	}
}
