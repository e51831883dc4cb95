/*
 * Builds and runs an area scene: Awake, Start and Update do shared work around the subclass hooks
 * DoAwake, DoStart and DoUpdate. Start tints the background, swaps in the friend UI when visiting
 * a friend, builds the ground, collects child workshop ids and, on the player's own island, drops
 * pending workshop items and characters before DoStart runs. It then may drop a treasure, sets
 * isAreaChange and lets a waiting event command continue. Each frame Update drops the items whose
 * crafting time has passed.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// エリアのシーンを構築するコントローラの基底クラス（シーンのルートに付ける）。
/// 各シーンの処理はDoAwake/DoStart/DoUpdateに書く。
/// </summary>
public abstract class SceneBase : MonoBehaviour
{
	// 背景の色（天気順：晴れ、雨、雷雨、曇り）
	static readonly Color32[] DaytimeColor = { new Color32(255, 255, 255, 255), new Color32(208, 221, 229, 255), new Color32(178, 183, 185, 255), new Color32(208, 221, 229, 255) };
	/// <summary>
	/// Like DaytimeColor, this table is indexed by (int)PlayerDataCenter.Weather in
	/// SetBackGroundColor, so both tables need an entry for every weather value, in the same order.
	/// </summary>
	static readonly Color32[] NightColor = { new Color32(194, 218, 245, 255), new Color32(174, 201, 233, 255), new Color32(150, 180, 212, 255), new Color32(174, 201, 233, 255) };

	/// <summary>
	/// 時間帯と天気で色を変える背景オブジェクト
	/// </summary>
	[SerializeField]
	protected List<GameObject> _objects = new List<GameObject>();

	/// <summary>
	/// エリアの構築が終わったか
	/// </summary>
	public bool isAreaChange = false;

	// シーンにある工房（製作時間が過ぎたアイテムを出す）
	List<string> workShopList = new List<string>();

	protected abstract void DoAwake();
	protected abstract void DoStart();
	protected abstract void DoUpdate();

	/// <summary>
	/// 起動処理
	/// </summary>
	protected void Awake()
	{
		DoAwake();
	}

	/// <summary>
	/// スタート処理
	/// </summary>
	protected void Start()
	{
		SetBackGroundColor();
		if (CommonFunc.islandKind == CommonConst.IslandKind.FRIEND_ISLAND)
		{
			ChangeFriendUIRoot();
		}
		// 地面とStageDataの配置物を作る
		GroundManager groundManager = GetComponentInChildren<GroundManager>();
		if (groundManager != null)
		{
			groundManager.CreateGround();
			groundManager.CreateStageObjects();
		}
		// Only active children are found here, because GetComponentsInChildren is called without
		// includeInactive; a workshop whose id is null is not watched.
		foreach (WorkShopBase workShop in GetComponentsInChildren<WorkShopBase>())
		{
			if (workShop.WorkShopId != null)
			{
				AddWorkShopList(workShop.WorkShopId);
			}
		}
		// 自分の島では、工房でできて拾われていないアイテムを工房の前に、住人をエリアに出す
		if (groundManager != null && CommonFunc.islandKind == CommonConst.IslandKind.MY_ISLAND)
		{
			foreach (string workShopId in workShopList)
			{
				List<string> dropItemList = PlayerDataCenter.GetWorkShopData(workShopId).DropItemList;
				for (int i = 0; i < dropItemList.Count; i++)
				{
					// Each pending item is placed with its index in DropItemList, the same index
					// UpdateWorkShop passes for a newly added drop (Count - 1).
					CommonFunc.WorkItemDrop(dropItemList[i], workShopId, i);
				}
			}
			CommonFunc.SetAreaChara();
		}
		DoStart();
		if (CommonFunc.SystemOpenCheckSystem("6010200013"))
		{
			DropTreasure();
		}
		isAreaChange = true;
		// イベントのエリア移動（CommandChangeArea）は読み込みが終わったらイベントを先に進める
		GameObject gameMain = CommonFunc.GetGameMain();
		if (CommonFunc.gameState == CommonFunc.GameState.EVENT_SCENE_CHANGE_WAIT && gameMain != null && gameMain.GetComponent<CommandChangeArea>() != null)
		{
			CommonFunc.isLoad = false;
			gameMain.SendMessage("SceneChangeEnd");
		}
		// イベントのミニゲーム（CommandMysteryQuest）から戻ったらイベントを先に進める
		CommandMysteryQuest mysteryQuest = gameMain != null ? gameMain.GetComponent<CommandMysteryQuest>() : null;
		if (mysteryQuest != null)
		{
			mysteryQuest.CommandEnd();
		}
	}

	/// <summary>
	/// フレンドの島：シーンのUIをフレンドの島のUI（島の名前・いいね・お気に入り・帰る）に替える
	/// </summary>
	void ChangeFriendUIRoot()
	{
		GameObject myUIRoot = CommonFunc.GetUIRoot();
		GameObject friendUIRoot = Instantiate(ResourceManager.Load(CommonConst.PREFAB_FRIEND_ISLAND_UI_ROOT)) as GameObject;
		friendUIRoot.name = myUIRoot.name;
		// DestroyImmediate, not Destroy, removes the old root at once, so the only object left
		// with that name is the friend UI root.
		DestroyImmediate(myUIRoot);
		friendUIRoot.GetComponent<UIController>().SetFriendUIData();
	}

	/// <summary>
	/// 宝箱：サーバーのリセット時刻を過ぎていれば今日開けた数を戻し、置かれた宝箱がなく落とす時刻になっていれば場所を決めて置く
	/// </summary>
	void DropTreasure()
	{
		TreasureData treasure = PlayerDataCenter.TreasureData;
		// A null reset time counts as already passed, so today's count is reset.
		if (treasure.NextTreasureResetTime == null || NetworkManager.GetNetworkDateTime() >= NetworkCommon.ParseDate(treasure.NextTreasureResetTime))
		{
			treasure.ResetTodayCount();
		}
		bool isMyIsland = CommonFunc.islandKind == CommonConst.IslandKind.MY_ISLAND;
		// Own and friend islands keep separate treasure types; new drop data is made only when the
		// current island's type is NONE, and CommonFunc.DropTreasure is called either way.
		if ((isMyIsland ? treasure.MyIslandTreasureType : treasure.FriendIslandTreasureType) == TreasureData.TreasureType.NONE)
		{
			CommonFunc.CreateDropTreasureData(isMyIsland, false);
		}
		CommonFunc.DropTreasure(Application.loadedLevelName);
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	protected void Update()
	{
		UpdateWorkShop();
		DoUpdate();
	}

	/// <summary>
	/// 背景オブジェクトの色を今の時間帯と天気に合わせる
	/// </summary>
	public void SetBackGroundColor()
	{
		// Example: at NIGHT with weather value 2 the color is NightColor[2]; any other DayTime
		// uses the daytime table. Only active UISprites under each listed object are tinted.
		Color32 color = (PlayerDataCenter.DayTime == CommonConst.DayTime.NIGHT ? NightColor : DaytimeColor)[(int)PlayerDataCenter.Weather];
		foreach (GameObject obj in _objects)
		{
			foreach (UISprite sprite in obj.GetComponentsInChildren<UISprite>())
			{
				sprite.color = color;
			}
		}
	}

	/// <summary>
	/// 置いた工房を製作の監視に加える
	/// </summary>
	public void AddWorkShopList(string workShopId)
	{
		if (!workShopList.Contains(workShopId))
		{
			workShopList.Add(workShopId);
		}
	}

	/// <summary>
	/// 工房の確認ウィンドウ（素材の穴埋め、種の告知）でOKされたので、アイテムの製作を始める
	/// </summary>
	public void CallBackWorkShopNotify(string workShopId, string createItemId)
	{
		MasterItem masterItem = MasterDataCenter.getMasterItem[createItemId];
		// The four material slots: an orb id spends that many orbs, the id "0" marks an empty
		// slot, and any other id removes that many items. Example: MaterialId2 = ITEM_ORB with
		// MaterialNum2 = "3" calls UseOrb(3).
		string[] ids = { masterItem.MaterialId1, masterItem.MaterialId2, masterItem.MaterialId3, masterItem.MaterialId4 };
		string[] nums = { masterItem.MaterialNum1, masterItem.MaterialNum2, masterItem.MaterialNum3, masterItem.MaterialNum4 };
		for (int i = 0; i < ids.Length; i++)
		{
			if (ids[i] == CommonConst.ITEM_ORB || ids[i] == CommonConst.ITEM_FREE_ORB)
			{
				PlayerDataCenter.PlayerData.UseOrb(int.Parse(nums[i]));
			}
			else if (ids[i] != "0")
			{
				CommonFunc.RemoveItem(ids[i], int.Parse(nums[i]));
			}
		}
		PlayerDataCenter.GetWorkShopData(workShopId).CreateItem(createItemId);
		// An item whose Kind equals the PROCESSING value counts as a craft achievement; every
		// other kind counts as cooking.
		CommonFunc.AddAchieve(masterItem.Kind == ((int)CommonConst.ItemKind.PROCESSING).ToString() ? CommonConst.AchieveAction.CRAFT : CommonConst.AchieveAction.COOKING);

		AnimationControlBuilding animation = GetWorkShopAnimation(workShopId);
		if (animation != null)
		{
			animation.Making();
		}
		PlayerDataCenter.CraftUpdatePushTime(CommonFunc.CalcCraftEndTime());
		CommonFunc.UpdateUI();

		WorkWindowManager workWindow = (WorkWindowManager)FindObjectOfType(typeof(WorkWindowManager));
		if (workWindow != null)
		{
			workWindow.UpdateWindow();
		}
	}

	// 製作時間が過ぎたアイテムを工房の前に出す
	void UpdateWorkShop()
	{
		int nowTime = CommonFunc.GetNowTime();
		foreach (string workShopId in workShopList)
		{
			WorkShopData workShopData = PlayerDataCenter.GetWorkShopData(workShopId);
			if (workShopData.CreateItemList.Count == 0)
			{
				continue;
			}
			string itemId = workShopData.CreateItemList[0];
			// Only the first queued item is checked each frame. Example: CreateTime 1000 and a
			// master Time of "300" give endTime 1300, so the item drops once GetNowTime reaches
			// 1300.
			int endTime = workShopData.CreateTime + int.Parse(MasterDataCenter.getMasterItem[itemId].Time);
			if (nowTime < endTime)
			{
				continue;
			}
			// The item is added to DropItemList before it is dropped, so Count - 1 is its own
			// index; CreateEndItem is given endTime, not the current time.
			workShopData.AddDropItem(itemId);
			CommonFunc.WorkItemDrop(itemId, workShopId, workShopData.DropItemList.Count - 1);
			workShopData.CreateEndItem(endTime);

			// 作るものがなくなったら待機状態に戻す
			AnimationControlBuilding animation = GetWorkShopAnimation(workShopId);
			if (workShopData.CreateItemList.Count == 0 && animation != null)
			{
				animation.Idle();
				SoundManager.Instance.StopMachineMakingSe(animation.name);
			}
		}
	}

	AnimationControlBuilding GetWorkShopAnimation(string workShopId)
	{
		foreach (WorkShopBase workShop in GetComponentsInChildren<WorkShopBase>())
		{
			if (workShop.WorkShopId == workShopId)
			{
				return workShop.GetComponentInChildren<AnimationControlBuilding>();
			}
		}
		return null;
	}
}
