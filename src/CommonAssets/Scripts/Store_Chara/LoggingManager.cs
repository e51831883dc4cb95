/*
 * Runs a tree on a ground tile that is felled with one specific item, drops items and grows back
 * over time. The isReady flag is set once the time since the ground's grow start exceeds
 * spawnRate, and it is cleared by felling. The tree and kirikabu objects are swapped to show those
 * two states. SetData restores the state when the tile loads, and Update watches regrowth.
 * OnClickEvent collects waiting drops, opens the harvest balloon or shows the wait gauge. Dragging
 * the item (DragItemHover) or confirming the notify window (CallBackNotify) leads to
 * DropLoggingItem. When spawnRate is 0 the tree is felled once and then destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Master;

public class LoggingManager : GroundActionBase
{
	public GameObject tree;

	public GameObject kirikabu;

	/// <summary>
	/// Cached in Awake and reset in Update whenever the tree grows back.
	/// </summary>
	private ObstacleBase treeObstacleBase;

	private bool isReady;

	public LoggingManager()
	{
	}

	public bool IsReady
	{
		get
		{
			return this.isReady;
		}
	}

	private void Awake()
	{
		this.treeObstacleBase = base.gameObject.GetComponent<ObstacleBase>();
	}

	public override void SetData(bool isActive, MasterAreaObject masterAreaObject)
	{
		base.SetData(isActive, masterAreaObject);
		if (isActive)
		{
			// Growth is measured from the time stored on the ground, so the state survives
			// reloads. For example, start 1000, now 1600 and spawnRate 500 gives 600 > 500, so the
			// tree is ready.
			this.spawnStartTime = this.ground.GrowStartTime;
			this.nowGrowTime = CommonFunc.GetNowTime() - this.spawnStartTime;
			if (this.nowGrowTime > this.spawnRate)
			{
				if (this.tree != null)
				{
					this.tree.SetActive(true);
					this.kirikabu.SetActive(false);
				}
				this.isReady = true;
				// Sent with DontRequireReceiver, so no error occurs when nothing handles "Idle".
				base.gameObject.SendMessage("Idle", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				this.ShowKirikabu();
			}
			base.DropResume();
		}
	}

	public void Start()
	{
	}

	public void OnClickEvent()
	{
		if (CommonFunc.TouchEventCheck("6010200022", true, true, true) == false)
		{
			return;
		}
		// A "Hand" child is removed on the first valid tap.
		if (base.transform.FindChild("Hand") != null)
		{
			UnityEngine.Object.Destroy(base.transform.FindChild("Hand").gameObject);
		}
		if (this.isActive)
		{
			// Waiting drops are collected one per tap, oldest first. If a drop's own click handler
			// returns false, it stays in the list.
			if (this.dropItemList.Count != 0)
			{
				bool flag = this.dropItemList[0].OnClickEvent();
				if (!flag)
				{
					return;
				}
				this.dropItemList.RemoveAt(0);
				this.ResetDropPos();
			}
			else if (this.isReady)
			{
				SoundManager.Instance.PlaySe(SoundManager.SeName.SwingTree, 1f, 1f);
				CommonFunc.actionObject = base.gameObject;
				// Setting actionObject to this tree makes DragItemHover accept the item dragged
				// out of the balloon.
				base.ShowHarvestBallon("2024002901", new Vector3(-50f, 70f, -30f), true, false);
			}
			else if (!this.isReady && !this.tree.active && this.kirikabu.active)
			{
				// Tapping the stump while it grows plays its animation and shows how long is left.
				this.kirikabu.GetComponent<Animation>().Play();
				base.ShowWaitTimeGauge(new Vector3(-300f, 200f, -30f));
			}
		}
	}

	private IEnumerator DropLoggingItem(List<string> resultDropItem)
	{
		// Drops appear 2.3 s after felling, after the fall sound that is scheduled at 1.25 s.
		yield return new WaitForSeconds(2.3f);
		int i = 0;
		while (i < resultDropItem.Count)
		{
			bool isCollider = false;
			// Drops from a tree that is felled only once are created with colliders.
			if (this.spawnRate == 0)
			{
				isCollider = true;
			}
			base.DropItemObj(resultDropItem[i], i, isCollider);
			i++;
		}
		yield break;
	}

	public void CallBackNotify(string itemId)
	{
		this.DropLoggingItem();
	}

	public void DragItemHover(GameObject hoverItem)
	{
		// Accepted only when no other object holds actionObject or this tree does; the field is
		// cleared in both cases.
		if (CommonFunc.actionObject == null || CommonFunc.actionObject == base.gameObject)
		{
			CommonFunc.actionObject = null;
			int itemCount = PlayerDataCenter.PlayerItemData.GetItemCount("2024002901");
			if (hoverItem.name == "2024002901")
			{
				if (this.isReady)
				{
					if (itemCount > 0)
					{
						this.DropLoggingItem();
					}
					else if (CommonFunc.UIWindow == null)
					{
						string text = LocalizeManager.LoadText("FELLINGTEXT_0_FellingErrorTitle");
						string text2 = LocalizeManager.LoadText("FELLINGTEXT_1_FellingErrorText");
						string fontText = LocalizeManager.LoadText("FELLINGTEXT_2_FellingUseOrbButton");
						List<string> list = new List<string>();
						list.Add("2024002901");
						GameObject gameObject = CommonFunc.CreateNotifyWindow(text, text2, fontText, list, new List<int>
						{
							1
						}, CommonConst.BuyKind.ITEM, 0f, CommonConst.NotifyKind.MATERIAL);
						gameObject.GetComponent<CommonNotifyWindowManager>().SetGroundActionCallBack(base.gameObject, "2024002901");
					}
				}
			}
		}
	}

	public void DropLoggingItem()
	{
		if (CommonFunc.TutorialNo == "3015100050" && base.transform.FindChild("EffectRipple") != null)
		{
			UnityEngine.Object.Destroy(base.transform.FindChild("EffectRipple").gameObject);
		}
		CommonFunc.SetDragItem(null);
		CommonFunc.AddAchieve(CommonConst.AchieveAction.LOGGING, 1);
		SoundManager.Instance.PlaySe(SoundManager.SeName.Felling, 1f, 1f);
		int nowTime = CommonFunc.GetNowTime();
		// Resets the regrowth timer on both the ground and this object, so Update and saved state
		// agree.
		this.ground.GrowStartTime = nowTime;
		this.spawnStartTime = nowTime;
		CommonFunc.RemoveItem("2024002901", 1);
		List<MasterToolDropCount> list = MasterDataCenter.getMasterToolDropCount["2024002901"];
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		// Chooses the drop count by weight. It sums all Rates, rolls in [0, sum) and takes the
		// first entry whose running total passes the roll. For example, rates 50, 30, 20 with a
		// roll of 65 give running totals 50 and 80, so the second entry's Count is used. An empty
		// list gives 0.
		for (int i = 0; i < list.Count; i++)
		{
			num += int.Parse(list[i].Rate);
		}
		int num4 = UnityEngine.Random.Range(0, num);
		for (int j = 0; j < list.Count; j++)
		{
			num2 += int.Parse(list[j].Rate);
			if (num4 < num2)
			{
				num3 = int.Parse(list[j].Count);
				break;
			}
		}
		List<MasterAreaObjectDrop> list2 = null;
		list2 = MasterDataCenter.getMasterAreaObjectDrop["largeTree"];
		Dictionary<string, int> dictionary = new Dictionary<string, int>();
		// In that tutorial step the drop is fixed to one item. Otherwise it comes from the
		// largeTree table, filtered by the open check. A repeated ItemId would make Add throw.
		if (CommonFunc.TutorialNo != null && CommonFunc.TutorialNo == "3015100050")
		{
			dictionary.Add("2024030002", 1);
		}
		else
		{
			for (int k = 0; k < list2.Count; k++)
			{
				if (CommonFunc.SystemOpenCheckItem(list2[k].ItemId))
				{
					dictionary.Add(list2[k].ItemId, int.Parse(list2[k].Rate));
				}
			}
		}
		// Drops are recorded on the ground at once, while the coroutine only spawns their objects
		// after its delay.
		List<string> resultDropItem = CommonFunc.SelectDropItem(dictionary, num3);
		base.StartCoroutine(this.DropLoggingItem(resultDropItem));
		for (int l = 0; l < resultDropItem.Count; l++)
		{
			this.ground.AddDropItem(resultDropItem[l]);
		}
		this.isReady = false;
		base.gameObject.SendMessage("Cut", SendMessageOptions.DontRequireReceiver);
		// Removed while the tree is down; Update adds it back once the tree has regrown.
		UnityEngine.Object.Destroy(base.GetComponent<ButtonScale>());
		// With spawnRate 0 the tile is cleared and the object is destroyed after the drops are
		// released.
		if (this.spawnRate == 0)
		{
			base.GetComponent<BoxCollider2D>().enabled = false;
			this.ground.GroundType = CommonConst.GroundType.NONE;
			this.isActive = false;
			base.StartCoroutine(this.DestroyTree());
		}
		// Fall sound at 1.25 s, stump at 3 s, drop objects at 2.3 s.
		base.Invoke("PlaySeFallTree", 1.25f);
		base.Invoke("ShowKirikabu", 3f);
	}

	public void PlaySeFallTree()
	{
		SoundManager.Instance.PlaySe(SoundManager.SeName.FallTree, 1f, 1f);
	}

	private IEnumerator DestroyTree()
	{
		yield return new WaitForSeconds(3f);
		// Children are copied first because reparenting during Transform enumeration would change
		// the list being walked.
		Transform[] children = new Transform[base.transform.childCount];
		for (int c = 0; c < children.Length; c++)
		{
			children[c] = base.transform.GetChild(c);
		}
		IEnumerator e = children.GetEnumerator();
		try
		{
			while (e.MoveNext())
			{
				object obj = e.Current;
				Transform transform = (Transform)obj;
				if (transform.gameObject.name == "DropItem")
				{
					// DropItem children are moved up one level so they survive the Destroy below.
					transform.parent = transform.parent.parent;
				}
			}
		}
		finally
		{
			IDisposable disposable;
			if ((disposable = (e as IDisposable)) != null)
			{
				disposable.Dispose();
			}
		}
		UnityEngine.Object.Destroy(base.gameObject);
		yield break;
	}

	public void ShowKirikabu()
	{
		if (this.tree != null)
		{
			this.nowGrowTime = CommonFunc.GetNowTime() - this.spawnStartTime;
			// The stump is shown only if the tree is still growing when this runs, because a tree
			// that has already regrown stays visible.
			if (this.nowGrowTime < this.spawnRate)
			{
				this.tree.SetActive(false);
				this.kirikabu.SetActive(true);
			}
		}
	}

	public void Update()
	{
		if (!this.isReady && this.isActive)
		{
			this.nowGrowTime = CommonFunc.GetNowTime() - this.spawnStartTime;
			if (this.nowGrowTime > this.spawnRate)
			{
				// ButtonScale is added back only once per regrowth. Its target is the last child
				// whose name contains "01".
				if (base.GetComponent<ButtonScale>() == null)
				{
					ButtonScale component = base.gameObject.AddComponent<ButtonScale>();
					IEnumerator enumerator = base.transform.GetEnumerator();
					try
					{
						while (enumerator.MoveNext())
						{
							object current = enumerator.Current;
							Transform transform = (Transform)current;
							if (transform.gameObject.name.IndexOf("01") != -1)
							{
								component.targetObject = transform.gameObject;
							}
						}
					}
					finally
					{
						IDisposable disposable;
						if ((disposable = (enumerator as IDisposable)) != null)
						{
							disposable.Dispose();
						}
					}
				}
				if (this.tree != null)
				{
					this.tree.SetActive(true);
					this.treeObstacleBase.Reset();
					this.kirikabu.SetActive(false);
				}
				this.isReady = true;
				base.gameObject.SendMessage("Idle", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
