using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// CommonFunc, the game's shared helper: scene changes, windows, function release, storage, level up, key quests and orb prices,
	// driven on the master tables that GameMain loads and a new player built by SetPlayerDefaultData.
	[Collection("Player")]
	public class CommonFuncTests
	{
		readonly GameObject gameMain;
		readonly GameObject uiRoot;

		public CommonFuncTests()
		{
			Player.Reset();
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
			EventManager.IsEvent = false;
			CommonFunc.gameState = CommonFunc.GameState.NORMAL;
			CommonFunc.UIWindow = null;
			CommonFunc.TutorialNo = null;
			CommonFunc.isLoad = false;

			// the host's start object, kept over level loads as the player keeps it
			gameMain = new GameObject("GameMain");
			UnityEngine.Object.DontDestroyOnLoad(gameMain);
			GameMain main = gameMain.AddComponent<GameMain>();
			gameMain.AddComponent<EventManager>();
			gameMain.AddComponent<SoundBgm>();
			main.WaitStep(true);
			typeof(GameMain).GetMethod("InitialLoadMaster", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);
			main.StartLoadMasterData();
			Assert.True(Player.RunUntil(() => MasterDataCenter.getMasterBottleLetterLottery.Count > 0, 30f));
			PlayerDataCenter.Init();
			main.SetPlayerDefaultData();
			NetworkEventManager.Instance.Init();	// the boot's SystemCheck step: no server events, boosts at 1

			uiRoot = new GameObject("UI Root");
			UnityEngine.Object.DontDestroyOnLoad(uiRoot);
		}

		[Fact]
		public void SceneChangeFadesOutLoadsTheAreaAndPlaysItsBgm()
		{
			Application.LoadLevel("AreaHome");
			Player.Step();

			CommonFunc.SceneChange("AreaForest");
			Player.Step();
			Assert.True(CommonFunc.isLoad);
			Assert.NotNull(FaderController.GetFader());
			Assert.Equal("AreaHome", Application.loadedLevelName);

			Assert.True(Player.RunUntil(() => !CommonFunc.isLoad, 5f));
			Assert.Equal("AreaForest", Application.loadedLevelName);
			Assert.Equal("AreaHome", CommonFunc.prevSceneName);
			Assert.Null(FaderController.GetFader());
			Assert.Equal("AreaForest", gameMain.GetComponent<SoundBgm>().CurrentAudioSource.clip.name);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void CreateWindowOpensUnderTheUIRootAndASecondCallReturnsTheOpenWindow()
		{
			GameObject window = CommonFunc.CreateWindow(CommonConst.PREFAB_COMMONC_WARNING_WINDOW, "WarningWindow", SoundManager.SeName.None);
			Assert.Same(uiRoot.transform, window.transform.parent);
			Assert.Equal("WarningWindow", window.name);
			Assert.Same(window, CommonFunc.UIWindow);
			Assert.NotNull(window.GetComponent<CommonWarningWindow>().titleLabel);

			Assert.Same(window, CommonFunc.CreateWindow(CommonConst.PREFAB_COMMONC_WARNING_WINDOW, "WarningWindow"));
			Assert.Equal(1, uiRoot.transform.childCount);
			GameObject second = CommonFunc.CreateWindow(CommonConst.PREFAB_COMMONC_WARNING_WINDOW, "WarningWindow", SoundManager.SeName.None, false);
			Assert.NotSame(window, second);
			Assert.Equal(2, uiRoot.transform.childCount);

			// the close button runs WindowBase's close: the window lets go of UIWindow and goes away after its tween
			Assert.True(NGUIHost.Click(second.transform.FindChild("Window/BtnClose").gameObject));
			Assert.True(Player.RunUntil(() => second == null, 3f));
			Assert.Null(CommonFunc.UIWindow);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void AFunctionIsRefusedUntilTheStoryAndLevelOpenIt()
		{
			PlayerData player = PlayerDataCenter.PlayerData;
			player.MysteryProgress = 0;
			Assert.False(CommonFunc.SystemOpenCheckSystem("6010000022"));	// area moves: episode 2
			Assert.False(CommonFunc.TouchEventCheck("6010000022"));
			player.MysteryProgress = 2;
			Assert.True(CommonFunc.TouchEventCheck("6010000022"));

			player.MysteryProgress = 7;
			player.Lv = 4;
			Assert.False(CommonFunc.SystemOpenCheckSystem("6040100101"));	// home extension 1: episode 7 and level 5
			player.Lv = 5;
			Assert.True(CommonFunc.SystemOpenCheckSystem("6040100101"));
			Assert.False(CommonFunc.SystemOpenCheckSystem("9999999999"));	// no release condition: never open

			player.Lv = 2;
			Assert.False(CommonFunc.SystemOpenCheckItem("2010011003"));		// episode 7 and level 3
			player.Lv = 3;
			Assert.True(CommonFunc.SystemOpenCheckItem("2010011003"));
			Assert.True(CommonFunc.SystemOpenCheckItem("9999999999"));		// no condition: open

			// the market (episode 7) is refused during an event and while an item is moved when the caller asks
			CommonFunc.gameState = CommonFunc.GameState.EVENT;
			Assert.False(CommonFunc.TouchEventCheck("6010200009", true, true, true));
			Assert.True(SoundManager.Instance.checkSeClipPlaying(SoundManager.Instance.getSeAudioClip(SoundManager.SeName.BEEP)));
			Assert.True(CommonFunc.TouchEventCheck("6010200009"));
			CommonFunc.gameState = CommonFunc.GameState.MOVE_ITEM;
			Assert.False(CommonFunc.TouchEventCheck("6010200009", true, true, true));
			CommonFunc.gameState = CommonFunc.GameState.NORMAL;
			Assert.True(CommonFunc.TouchEventCheck("6010200009", true, true, true));
		}

		[Fact]
		public void AddItemPastTheSiloIsRefusedAndTheFullWindowLeadsToTheExtension()
		{
			PlayerItemData items = PlayerDataCenter.PlayerItemData;
			string crop = "2010011001";
			int room = items.SiloMax - items.GetSiloItemCount();
			Assert.True(CommonFunc.AddItem(crop, room));
			Assert.Equal(items.SiloMax, items.GetSiloItemCount());

			Assert.False(CommonFunc.AddItem(crop, 1));
			Assert.Equal(room, items.GetItemCount(crop));
			Assert.True(CommonFunc.AddItem(crop, 1, false));	// rewards go past the limit
			Assert.Equal(room + 1, items.GetItemCount(crop));
			Assert.True(CommonFunc.RemoveItem(crop, room + 1));
			Assert.False(CommonFunc.RemoveItem(crop, 1));

			// what the harvest does when AddItem refuses: the silo-full window, whose OK opens the silo extension
			CommonFunc.CreateStorageFullWindow(false);
			GameObject full = uiRoot.transform.FindChild("StorageFullWindow").gameObject;
			Assert.Equal(LocalizeManager.LoadText("GRANARYTEXT_0_GranaryTitle"), full.GetComponent<StorageFullWindow>().titleLabel.text);
			Assert.True(NGUIHost.Click(full.transform.FindChild("Window/BtnOk").gameObject));
			Player.Step();
			Assert.NotNull(uiRoot.transform.FindChild("ExtendWindow"));
			Assert.Null(uiRoot.transform.FindChild("StorageFullWindow"));
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void AddExpAcrossALevelLineRaisesTheLevelOnceWithTheLevelUpReward()
		{
			PlayerData player = PlayerDataCenter.PlayerData;
			int orb = player.FreeOrb;
			int line = int.Parse(MasterDataCenter.getMasterLevelUp["2"].ExpLine);

			CommonFunc.AddExp(line + 5);
			Assert.Equal(2, player.Lv);
			Assert.Equal(1, player.ShowLv);
			Assert.True(player.LvUpFlg);

			CommonFunc.LvUpCheck();
			CommonFunc.LvUpCheck();
			Assert.Equal(1, CountChildren("LvUpWindow"));
			Assert.Equal(orb + int.Parse(MasterDataCenter.getMasterLevelUp["2"].Orb), player.FreeOrb);
			Assert.Equal(2, player.Lv);
		}

		[Fact]
		public void KeyQuestDeliveryTakesTheItemsPaysAndStartsTheEndEvent()
		{
			PlayerData player = PlayerDataCenter.PlayerData;
			MasterKeyQuest quest = MasterDataCenter.getMasterKeyQuest["1010010001"];
			string item = quest.SubId1;
			int need = int.Parse(quest.Num1);
			player.KeyQuest = quest.QuestId;
			player.EventStatus = CommonFunc.EventState.WAIT_ORDER_KEYQUSET;
			PlayerItemData items = PlayerDataCenter.PlayerItemData;
			items.RemoveItem(item, items.GetItemCount(item));
			items.AddItem(item, need - 1);
			int gold = player.Gold, orb = player.FreeOrb, exp = player.NowExp;

			CommonFunc.KeyQuestDelivery(quest.QuestId);
			Assert.Equal(need - 1, items.GetItemCount(item));
			Assert.Equal(gold, player.Gold);
			Assert.Equal(CommonFunc.EventState.WAIT_ORDER_KEYQUSET, player.EventStatus);

			items.AddItem(item, 2);
			System.Action<string> delivery = CommonFunc.KeyQuestDelivery;	// as the notify window's use-orb callback holds it
			delivery(quest.QuestId);
			Assert.Equal(1, items.GetItemCount(item));
			Assert.Equal(gold + quest.BoostGold, player.Gold);
			Assert.Equal(orb + int.Parse(quest.Orb), player.FreeOrb);
			Assert.Equal(exp + quest.BoostExp, player.NowExp);
			Assert.Equal(1, PlayerDataCenter.GetAchieveData(((int)CommonConst.AchieveAction.KEY_QUEST_CLEAR).ToString()).Count);
			Assert.Equal(CommonFunc.EventState.WAIT_KEYQUEST_AFTER_EVENT, player.EventStatus);

			Player.Step();
			Assert.Equal(CommonFunc.EventState.KEYQUEST_AFTER_EVENT, player.EventStatus);
			Assert.Equal(quest.EndEventId, player.NowEventId);
			Assert.True(EventManager.IsEvent);
			Assert.Equal(CommonFunc.GameState.EVENT, CommonFunc.gameState);
		}

		[Fact]
		public void TheOrbPriceOfAMissingItemFollowsTheMasterTables()
		{
			MasterItem item = MasterDataCenter.getMasterItem["2010011001"];
			Assert.Equal(int.Parse(item.MaterialOrb), CommonFunc.CalcOrbToBuyItem(item.ItemId, CommonConst.NotifyKind.MATERIAL));
			Assert.Equal(int.Parse(item.OrderOrb), CommonFunc.CalcOrbToBuyItem(item.ItemId, CommonConst.NotifyKind.QUEST));

			// gold at the first MasterBuyGold rate (1000 gold for 10 orbs), rounded up, times the item's factor
			Assert.Equal(3, CommonFunc.CalcOrbToFillGold(250));
			Assert.Equal(5, CommonFunc.CalcOrbToFillGold(250, 2f));
			Assert.Equal(0, CommonFunc.CalcOrbToFillGold(0));

			// time: the first MasterTableTimeOrb row at or above the time left, times the item's time factor, rounded up
			item.TimeOrbFactor = "1.5";
			Assert.Equal(2, CommonFunc.CalcOrbShortCutTimeForItem(60f, item.ItemId));		// 60 s row: 1 orb
			Assert.Equal(3, CommonFunc.CalcOrbShortCutTimeForItem(61f, item.ItemId));		// 300 s row: 2 orbs
			Assert.Equal(0, CommonFunc.CalcOrbShortCutTimeForItem(0f, item.ItemId));
			Assert.Equal(5, CommonFunc.CalcOrbShortCutTimeForMysteryQuest(1000f, 1f));		// 1800 s row
		}

		int CountChildren(string name)
		{
			int count = 0;
			foreach (Transform child in uiRoot.transform)
			{
				if (child.name == name) count++;
			}
			return count;
		}
	}
}
