using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// CommonFunc, the game's shared helper: the rules of it that the job tests go through without telling a fault (one window of a name,
	// functions and items without a release condition, touches held while an item moves, a removal past what is held, the silo-full
	// window's way to the extension, the key quest's refusal and its experience and achievement, orb prices), driven on the master
	// tables that GameMain loads and a new player built by SetPlayerDefaultData.
	[Collection("Player")]
	public class CommonFuncTests
	{
		readonly GameObject uiRoot;

		public CommonFuncTests()
		{
			Player.Reset();
			// A fresh folder per test, so PlayerPrefs start empty.
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
			// These are static and outlive a test: each test resets them to a normal game without
			// an open window, tutorial or load.
			EventManager.IsEvent = false;
			CommonFunc.gameState = CommonFunc.GameState.NORMAL;
			CommonFunc.UIWindow = null;
			CommonFunc.TutorialNo = null;
			CommonFunc.isLoad = false;

			// the host's start object, kept over level loads as the player keeps it
			GameObject gameMain = new GameObject("GameMain");
			UnityEngine.Object.DontDestroyOnLoad(gameMain);
			GameMain main = gameMain.AddComponent<GameMain>();
			gameMain.AddComponent<EventManager>();
			gameMain.AddComponent<SoundBgm>();
			main.WaitStep(true);
			// Private, so it is reached by reflection.
			typeof(GameMain).GetMethod("InitialLoadMaster", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);
			main.StartLoadMasterData();
			// The bottle-letter lottery table is taken as the sign that the master tables have
			// loaded.
			Assert.True(Player.RunUntil(() => MasterDataCenter.getMasterBottleLetterLottery.Count > 0, 30f));
			PlayerDataCenter.Init();
			main.SetPlayerDefaultData();
			NetworkEventManager.Instance.Init();	// the boot's SystemCheck step: no server events, boosts at 1

			// Named as CreateWindow expects: windows open under this object.
			uiRoot = new GameObject("UI Root");
			UnityEngine.Object.DontDestroyOnLoad(uiRoot);
		}

		[Fact]
		public void CreateWindowOpensUnderTheUIRootAndASecondCallReturnsTheOpenWindow()
		{
			GameObject window = CommonFunc.CreateWindow(CommonConst.PREFAB_COMMONC_WARNING_WINDOW, "WarningWindow", SoundManager.SeName.None);
			Assert.Same(uiRoot.transform, window.transform.parent);

			// A second call by the same name returns the open window; passing false as the last
			// argument opens another one.
			Assert.Same(window, CommonFunc.CreateWindow(CommonConst.PREFAB_COMMONC_WARNING_WINDOW, "WarningWindow"));
			Assert.Equal(1, uiRoot.transform.childCount);
			GameObject second = CommonFunc.CreateWindow(CommonConst.PREFAB_COMMONC_WARNING_WINDOW, "WarningWindow", SoundManager.SeName.None, false);
			Assert.NotSame(window, second);
			Assert.Equal(2, uiRoot.transform.childCount);
		}

		[Fact]
		public void AFunctionWithoutAReleaseConditionStaysShutAnItemWithoutOneIsOpenAndAMovedItemHoldsTheTouches()
		{
			Assert.False(CommonFunc.SystemOpenCheckSystem("9999999999"));	// no release condition: never open
			Assert.True(CommonFunc.SystemOpenCheckItem("9999999999"));		// no condition: open

			// the market (episode 7) is refused while an item is moved when the caller asks
			PlayerDataCenter.PlayerData.MysteryProgress = 7;
			CommonFunc.gameState = CommonFunc.GameState.MOVE_ITEM;
			Assert.False(CommonFunc.TouchEventCheck("6010200009", true, true, true));
			CommonFunc.gameState = CommonFunc.GameState.NORMAL;
			Assert.True(CommonFunc.TouchEventCheck("6010200009", true, true, true));
		}

		[Fact]
		public void RemovingMoreThanIsHeldIsRefusedAndTheSiloFullWindowLeadsToTheExtension()
		{
			PlayerItemData items = PlayerDataCenter.PlayerItemData;
			string crop = "2010011001";
			Assert.True(CommonFunc.AddItem(crop, 2));
			int held = items.GetItemCount(crop);
			// The refusal leaves the count unchanged.
			Assert.False(CommonFunc.RemoveItem(crop, held + 1));
			Assert.Equal(held, items.GetItemCount(crop));
			Assert.True(CommonFunc.RemoveItem(crop, held));

			// what the harvest does when AddItem refuses: the silo-full window, whose OK opens the silo extension
			CommonFunc.CreateStorageFullWindow(false);
			GameObject full = uiRoot.transform.FindChild("StorageFullWindow").gameObject;
			Assert.Equal(LocalizeManager.LoadText("GRANARYTEXT_0_GranaryTitle"), full.GetComponent<StorageFullWindow>().titleLabel.text);
			Assert.True(NGUIHost.Click(full.transform.FindChild("Window/BtnOk").gameObject));
			// One step for the click to replace the silo-full window with the extension window.
			Player.Step();
			Assert.NotNull(uiRoot.transform.FindChild("ExtendWindow"));
			Assert.Null(uiRoot.transform.FindChild("StorageFullWindow"));
			// The player caught no exception from the windows.
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void KeyQuestDeliveryRefusesMissingItemsAndPaysTheExperienceAndTheAchievement()
		{
			PlayerData player = PlayerDataCenter.PlayerData;
			MasterKeyQuest quest = MasterDataCenter.getMasterKeyQuest["1010010001"];
			string item = quest.SubId1;
			int need = int.Parse(quest.Num1);
			player.KeyQuest = quest.QuestId;
			player.EventStatus = CommonFunc.EventState.WAIT_ORDER_KEYQUSET;
			PlayerItemData items = PlayerDataCenter.PlayerItemData;
			items.RemoveItem(item, items.GetItemCount(item));
			// One fewer than the quest needs.
			items.AddItem(item, need - 1);
			int gold = player.Gold, exp = player.NowExp;

			// Refused: nothing is taken, no gold is paid, and the quest still waits.
			CommonFunc.KeyQuestDelivery(quest.QuestId);
			Assert.Equal(need - 1, items.GetItemCount(item));
			Assert.Equal(gold, player.Gold);
			Assert.Equal(CommonFunc.EventState.WAIT_ORDER_KEYQUSET, player.EventStatus);

			items.AddItem(item, 2);
			CommonFunc.KeyQuestDelivery(quest.QuestId);
			// need - 1 + 2 is need + 1, so one is left after delivery.
			Assert.Equal(1, items.GetItemCount(item));
			// The experience is BoostExp, with the boost at 1 after Init.
			Assert.Equal(exp + quest.BoostExp, player.NowExp);
			Assert.Equal(1, PlayerDataCenter.GetAchieveData(((int)CommonConst.AchieveAction.KEY_QUEST_CLEAR).ToString()).Count);
		}

		[Fact]
		public void TheOrbPriceOfAMissingItemFollowsTheMasterTables()
		{
			MasterItem item = MasterDataCenter.getMasterItem["2010011001"];
			Assert.Equal(int.Parse(item.MaterialOrb), CommonFunc.CalcOrbToBuyItem(item.ItemId, CommonConst.NotifyKind.MATERIAL));
			Assert.Equal(int.Parse(item.OrderOrb), CommonFunc.CalcOrbToBuyItem(item.ItemId, CommonConst.NotifyKind.QUEST));

			// gold at the first MasterBuyGold rate (1000 gold for 10 orbs), rounded up, times the item's factor
			Assert.Equal(3, CommonFunc.CalcOrbToFillGold(250));
			// 250 gold is 2.5 orbs, rounded up to 3; with a factor of 2 it is 5, so the factor is
			// applied before rounding.
			Assert.Equal(5, CommonFunc.CalcOrbToFillGold(250, 2f));
			Assert.Equal(0, CommonFunc.CalcOrbToFillGold(0));

			// time: the first MasterTableTimeOrb row at or above the time left, times the item's time factor, rounded up
			item.TimeOrbFactor = "1.5";
			// 1 orb × 1.5 = 1.5, rounded up to 2; one second more takes the next row, 2 × 1.5 = 3.
			Assert.Equal(2, CommonFunc.CalcOrbShortCutTimeForItem(60f, item.ItemId));		// 60 s row: 1 orb
			Assert.Equal(3, CommonFunc.CalcOrbShortCutTimeForItem(61f, item.ItemId));		// 300 s row: 2 orbs
			// No time left costs no orbs.
			Assert.Equal(0, CommonFunc.CalcOrbShortCutTimeForItem(0f, item.ItemId));
			// 1000 s falls in the 1800 s row, which gives 5 orbs at factor 1.
			Assert.Equal(5, CommonFunc.CalcOrbShortCutTimeForMysteryQuest(1000f, 1f));		// 1800 s row
		}
	}
}
