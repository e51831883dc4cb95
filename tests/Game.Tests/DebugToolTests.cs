using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Job 50: the debug menu (DebugManager) on its scene "Debug" (Scenes/Debug: the menu's page buttons, the pages and their buttons), reached
	// from an area with CommonFunc.SceneChange; one test per page group, each page showing what it changed.
	[Collection("Player")]
	public class DebugMenuTests : GameTest
	{
		readonly PlayerData player;
		readonly (CommonConst.Weather, CommonConst.DayTime) sky;

		public DebugMenuTests() : base(GameWorld.NewPlayer())
		{
			player = PlayerDataCenter.PlayerData;
			sky = (PlayerDataCenter.Weather, PlayerDataCenter.DayTime);
			CommonFunc.SceneChange("Debug");
			Assert.True(Player.RunUntil(() => Application.loadedLevelName == "Debug" && !CommonFunc.isLoad, 3f));
			Player.Step();	// the menu fills its lists once the game has loaded
		}

		public override void Dispose()
		{
			(PlayerDataCenter.Weather, PlayerDataCenter.DayTime) = sky;	// statics the next test would start with
			base.Dispose();
		}

		static void AssertLoaded(string level)
		{
			Assert.True(Player.RunUntil(() => Application.loadedLevelName == level && !CommonFunc.isLoad, 3f), "not in " + level);
			Player.Step();
		}

		static GameObject Find(string path) => GameObject.Find("UI Root/" + path);

		static void Click(string path) => Assert.True(NGUIHost.Click(Find(path)), path);

		static void Page(string name) => Click("Menu/" + name);

		static string Text(string path) => Find(path).GetComponent<UILabel>().text;

		[Fact]
		public void PlayerDataPagesChangeLevelGoldOrbsTimeWeatherAndFriendship()
		{
			Page("EditPlayerData");
			Assert.StartsWith("Lv : 1\n0 / 30\nGold : " + player.Gold, Text("Pages/EditPlayerData/Status"));
			int gold = player.Gold, orbs = player.FreeOrb;
			Click("Pages/EditPlayerData/AddGold");
			Click("Pages/EditPlayerData/AddFreeOrb");
			Click("Pages/EditPlayerData/AddLv");
			Assert.Equal((2, 30, gold + 1000, orbs + 1000), (player.Lv, player.NowExp, player.Gold, player.FreeOrb));
			Assert.StartsWith("Lv : 2\n30 / " + MasterDataCenter.getMasterLevelUp["3"].ExpLine + "\nGold : " + (gold + 1000), Text("Pages/EditPlayerData/Status"));
			Click("Pages/EditPlayerData/Gold");	// back to none
			Assert.Equal(0, player.Gold);

			Page("Status");
			Assert.StartsWith("Lv : 2\nGold : 0\n", Text("Pages/Status/Label"));
			(PlayerDataCenter.Weather, PlayerDataCenter.DayTime) = (CommonConst.Weather.SUNNY, CommonConst.DayTime.DAYTIME);	// a sunny day
			Page("Other");
			Assert.Equal("天気 :晴れ\n時刻 :昼", Text("Pages/Other/Label"));
			Click("Pages/Other/Time");
			Click("Pages/Other/Weather");
			Assert.Equal((CommonConst.DayTime.NIGHT, CommonConst.Weather.RAINY), (PlayerDataCenter.DayTime, PlayerDataCenter.Weather));
			Assert.Equal("天気 :雨\n時刻 :夜", Text("Pages/Other/Label"));

			Page("FriendPoint");
			Assert.Equal(14, Find("Pages/FriendPoint/NpcList").transform.childCount);
			Click("Pages/FriendPoint/NpcList/Char02");
			Assert.Equal("chara_p_02", Find("Pages/FriendPoint/Npc").GetComponent<UISprite>().spriteName);
			Click("Pages/FriendPoint/Buttons/Add10");
			Assert.Equal(10, PlayerDataCenter.NpcList["Char02"].Hart);
			Assert.Equal("10", Text("Pages/FriendPoint/NpcList/Char02/Point"));
		}

		[Fact]
		public void QuestPagesJumpToAKeyQuestAndGiveAResidentAQuest()
		{
			Page("KeyQuest");
			Transform list = Find("Pages/KeyQuest/ScrollView").transform;
			Assert.Equal(MasterDataCenter.getMasterKeyQuest.Count, list.childCount);
			Assert.False(NGUIHost.Click(Find("Pages/KeyQuest/Start")));	// no quest chosen yet
			Assert.True(NGUIHost.Click(list.Cast<Transform>().Single(t => t.Find("Label").GetComponent<UILabel>().text == "1010010003").gameObject));
			Assert.Equal("森への道", Text("Pages/KeyQuest/Title"));
			Click("Pages/KeyQuest/Start");
			Assert.Equal(("1010010003", 2, CommonFunc.EventState.WAIT_KEYQUEST_BEFORE_EVENT), (player.KeyQuest, player.MysteryProgress, player.EventStatus));
			Assert.Equal("3 : 1010010003 : 発生", Text("Pages/KeyQuest/Now"));
			Click("Pages/KeyQuest/WaitOrder");
			Assert.Equal("3 : 1010010003 : 受注中", Text("Pages/KeyQuest/Now"));

			PlayerDataCenter.NpcList["Char01"].IsHouse = true;	// Char01 lives in its house now
			Page("PeopleQuest");
			Assert.EndsWith("[FF4600]未", Text("Pages/PeopleQuest/NpcScrollView/Char02/Label"));	// not yet
			Click("Pages/PeopleQuest/NpcScrollView/Char01");
			Click("Pages/PeopleQuest/QuestScrollView/1020010002");
			Assert.Equal(("友好度:10", "[FF4600]友好度:0"), (Text("Pages/PeopleQuest/ConditionPoint"), Text("Pages/PeopleQuest/NowConditionPoint")));
			Click("Pages/PeopleQuest/Ok");
			NpcData npc = PlayerDataCenter.NpcList["Char01"];
			Assert.Equal((NpcData.QuestStatus.BEFORE_EVENT, "1020010002", 1), (npc.PeopleQuestState, npc.PeopleQuestId, npc.PeopleQuestProgress));
			Assert.Equal("1 :1020010002 : 発生", Text("Pages/PeopleQuest/Now"));
		}

		[Fact]
		public void ItemPagesGiveItemsAndPresentsTakeItemsAwayAndShowALevelsRewards()
		{
			const string seed = "2010011005";
			Page("AddItem");
			Player.Run(0.2f);	// the list is made a moment after the page opens
			Transform grid = Find("Pages/AddItem/ScrollView/Grid").transform;
			Assert.Equal(MasterDataCenter.getMasterItem.Values.Count(i => i.Kind != "9") + MasterDataCenter.getMasterDecoration.Count, grid.childCount);
			int seeds = PlayerDataCenter.PlayerItemData.GetItemCount(seed);
			Assert.True(NGUIHost.Click(grid.Find(seed).gameObject));
			Assert.Equal(seeds + 1, PlayerDataCenter.PlayerItemData.GetItemCount(seed));
			Assert.Equal((seeds + 1).ToString(), grid.Find(seed + "/Count").GetComponent<UILabel>().text);
			Click("Pages/AddItem/Piece");
			Assert.Equal(10, PlayerDataCenter.PlayerItemData.GetItemCount(CommonConst.ITEM_PIECE));
			Assert.StartsWith("穀物庫 : ", Text("Pages/AddItem/Count"));
			Click("Pages/AddItem/RemoveAll");
			Assert.Equal(0, PlayerDataCenter.PlayerItemData.GetItemCount(seed));
			Assert.Equal("0", grid.Find(seed + "/Count").GetComponent<UILabel>().text);

			Click("Pages/AddItem/Present/Item" + seed);
			Click("Pages/AddItem/Present/AddPresent1000");
			Assert.Equal("そんなにたくさん無理", Text("Pages/AddItem/Present/Result"));
			Click("Pages/AddItem/Present/Gold");
			Click("Pages/AddItem/Present/AddPresent1000");
			Assert.Equal("プレゼントしました。", Text("Pages/AddItem/Present/Result"));
			Assert.Contains(NetworkManager.GetPresentList(), p => p.PresentKind == CommonConst.PresentKind.GOLD && p.Amount == 1000);

			Page("LvUp");
			Click("Pages/LvUp/Grid/5");
			Player.Run(0.2f);
			Transform rewards = Find("Pages/LvUp/Items").transform;
			Assert.Equal("+" + MasterDataCenter.getMasterLevelUp["5"].Orb, rewards.GetChild(0).Find("CountLabel").GetComponent<UILabel>().text);
			string[] unlocked = MasterDataCenter.getMasterItem.Values.Where(i => i.Lv == "5").Select(i => i.ItemId).ToArray();
			Assert.NotEmpty(unlocked);
			Assert.Superset(unlocked.ToHashSet(), rewards.Cast<Transform>().Select(t => t.GetComponent<ItemTip>().ItemId).ToHashSet());
		}

		[Fact]
		public void MarketPageShowsAStreetBuyerSellsToItAndEmptiesTheStore()
		{
			MarketStreetData rack = PlayerDataCenter.GetMarketStreetData()[1];
			rack.SetData("2010011005", 2, 300);
			rack.SetBuyNpcData("Char02", CommonFunc.GetNowTime() + 600, true);	// put out on the street: Char02 will buy it in 10 minutes
			PlayerDataCenter.GetMarketStoreData()[0].SetData("2010011005", 5, 100);
			Page("Market");
			Assert.Matches("^Char02が\n0:(10:00|09:5\\d)後購入\n好物かTrue$", Text("Pages/Market/Street/MarketItem1/Label"));
			Click("Pages/Market/Street/MarketItem1");
			Assert.Equal(CommonConst.MarketItemStatus.BUY, rack.ItemStatus);
			Assert.Equal(string.Empty, Text("Pages/Market/Street/MarketItem1/Label"));

			Click("Pages/Market/ResetStore");
			Assert.Equal(CommonConst.MarketItemStatus.EMPTY, PlayerDataCenter.GetMarketStoreData()[0].ItemStatus);
			Assert.Null(PlayerDataCenter.GetMarketData().NextMarketResetTime);
		}

		[Fact]
		public void TreasurePagesShowTheDailyCountsResetThemAndOpenTestChests()
		{
			PlayerDataCenter.TreasureData.GetMyIslandTreasure();	// a chest opened today
			Page("Treasure");
			Assert.Contains("今日の自分の宝箱取得回数1 ", Text("Pages/Treasure/Label"));
			Click("Pages/Treasure/ResetCount");
			Assert.Contains("今日の自分の宝箱取得回数0 ", Text("Pages/Treasure/Label"));
			Click("Pages/Treasure/FriendDrop");
			Assert.Contains("友達の島の宝箱:あり", Text("Pages/Treasure/Label"));
			Click("Pages/Treasure/Drop");	// the debug scene has no chest places: one of the island's areas is drawn
			Assert.Matches("自分の島の宝箱:\nArea[A-Za-z]+:", Text("Pages/Treasure/Label"));

			Page("TreasureTest");
			Click("Pages/TreasureTest/Treasure1");
			Assert.Equal("自分の島の宝箱(普通) treasure_no = 1", Text("Pages/TreasureTest/Select"));
			Assert.Equal(MasterDataCenter.getMasterTreasure["1"].Count, Text("Pages/TreasureTest/Detail/In").Count(ch => ch == '\n'));
			for (int i = 0; i < 3; i++) Click("Pages/TreasureTest/Detail/Open");
			Assert.Equal("3回", Text("Pages/TreasureTest/Detail/Count"));
			Assert.EndsWith("があたりました", Text("Pages/TreasureTest/Detail/Result"));
		}

		// A draw needs a wish piece; with one it asks the server for a wish of 1, which is not among the shrine's costs (shrine/list), so the
		// server answers no and the piece stays.
		[Fact]
		public void ShrinePageCountsTheWishPiecesAndRefusesADrawWithoutOne()
		{
			Page("Hokora");
			Player.Run(0.5f);	// shown after a save
			Assert.Equal("0", Text("Pages/Hokora/Piece"));
			Click("Pages/Hokora/Play");
			Assert.Equal("かけらが足りないです", Text("Pages/Hokora/Result"));

			CommonFunc.AddItem(CommonConst.ITEM_PIECE, 1);
			Page("Hokora");
			Player.Run(0.5f);
			Assert.Equal("1", Text("Pages/Hokora/Piece"));
			Click("Pages/Hokora/Play");
			Player.Run(0.5f);
			Assert.Equal(1, PlayerDataCenter.PlayerItemData.GetItemCount(CommonConst.ITEM_PIECE));
		}

		[Fact]
		public void PurchaseSwitchesOnlyWriteTheirSettingsAndAPurchaseStillNeedsThePaidStore()
		{
			Page("Other");
			Assert.Equal(new[] { "課金Off", "レシート破損:OFF", "同一レシート:OFF", "消費なしテスト:OFF" }, Switches());
			foreach (string name in new[] { "Payment", "ReceiptBroken", "ReceiptSame", "AndroidConsumeSkip" }) Click("Pages/Other/" + name);
			Page("Other");
			Assert.Equal(new[] { "課金On", "レシート破損:ON", "同一レシート:ON", "消費なしテスト:ON" }, Switches());
			Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { "ConfigPurchase", "ReceiptBroken", "ReceiptSame", "AndroidConsumeSkip" }.Select(k => PlayerPrefs.GetInt(k)));

			PurchaseManager.SaveBillingAmountType(PurchaseManager.BillingAmountType.Type_NoLimit);
			Assert.False(GameServerHost.Wait<bool>(cb => PurchaseManager.Start("5000000101", (ok, message) => cb(ok))));
			Assert.True(PurchaseManager.IsCancel());
			Assert.Equal(0, player.PayOrb);
			Assert.Empty(GameServerHost.Wait<List<PresentData>>(cb => NetworkManager.UpdatePresentList((ok, list) => cb(list))));

			Click("Pages/Other/ResetPayment");
			Assert.True(PurchaseManager.IsDispBillingAmountWindow());	// the age question comes again
		}

		static string[] Switches() => new[] { "Payment", "ReceiptBroken", "ReceiptSame", "AndroidConsumeSkip" }.Select(n => Text("Pages/Other/" + n + "/Label")).ToArray();

		[Fact]
		public void SceneJumpsSaveAndLoadTheAreaAndBackReturnsWhereTheMenuWasOpened()
		{
			player.Gold = 4321;
			Click("Menu/GoTown");
			AssertLoaded("AreaTown");
			Assert.IsType<TownController>(CommonFunc.GetSceneRootTran().GetComponent<SceneBase>());
			Assert.Equal(4321, GameServerHost.Wait<PlayerDataCore>(cb => NetworkManager.RequestUserLoad((ok, core) => cb(core))).playerData.Gold);

			CommonFunc.SceneChange("Debug");
			AssertLoaded("Debug");
			Click("Menu/Back");
			AssertLoaded("AreaTown");
			Assert.Equal("Debug", CommonFunc.prevSceneName);

			CommonFunc.SceneChange("MysteryMap");
			AssertLoaded("MysteryMap");
			CommonFunc.SceneChange("Debug");
			AssertLoaded("Debug");
			Click("Menu/Back");	// opened from no area: home
			AssertLoaded("AreaHome");
		}

		[Fact]
		public void ResetDataForgetsThePlayerAndGoesToTheTitle()
		{
			player.Gold = 9999;
			Click("Menu/ResetData");
			AssertLoaded("Title");
			Assert.NotSame(player, PlayerDataCenter.PlayerData);
			Assert.Equal(0, PlayerDataCenter.PlayerData.Gold);
			Assert.NotNull(GameObject.Find("UI Root Title"));
		}
	}

	// Job 51: the on-screen debug overlay (DebugPrint, DebugText, DebugDisplay, _DebugUIRoot) as its scene holds it (Scenes/DebugOverlay), with the crash
	// reporter's dialog, and the network check window at the path CommonConst names. The Android plug-in's calls are plain stand-ins.
	[Collection("Player")]
	public class DebugOverlayTests : IDisposable
	{
		readonly GameServerHost host = new GameServerHost();

		public void Dispose()
		{
			Assert.Empty(Player.Exceptions);
			host.Dispose();
		}

		[Fact]
		public void OverlayShowsTheLogAndTheSystemAndTheReporterMailsWhatTheLastRunLeft()
		{
			GameServerHost.AddUser("Aki");
			PlayerPrefs.SetString("logcatdata", "E/AndroidRuntime: FATAL EXCEPTION\n");	// the plug-in's log of the run that broke
			GameWorld.BuildScene("DebugOverlay");
			Player.Step();
			GameObject canvas = GameObject.Find("DebugCanvas");
			DebugPrint print = canvas.GetComponent<DebugPrint>();
			GameObject dialog = canvas.transform.Find("Dialog").gameObject;
			Assert.True(dialog.activeSelf);	// the report is offered
			print.onDialogCallBack("true");
			Assert.Equal("mailto:report@bugreports.example?subject=BugReport&body=" + Uri.EscapeDataString("E/AndroidRuntime: FATAL EXCEPTION\n"), Application.LastOpenedURL);
			print.onDialogCallBack("false");	// and then it is done with
			Assert.False(dialog.activeSelf);
			Assert.False(PlayerPrefs.HasKey("logcatdata"));

			Debug.Log("a line of the log");
			Debug.LogError("a broken thing");
			Assert.StartsWith("a broken thing", PlayerPrefs.GetString("logdata"));	// kept for the next run's report
			var all = canvas.transform.Find("Panel/AllText").GetComponent<UnityEngine.UI.Text>();
			var system = canvas.transform.Find("Panel/SystemText").GetComponent<UnityEngine.UI.Text>();
			print.OnClick();	// the overlay's button: the log
			Player.Step();
			Assert.True(all.gameObject.activeSelf);
			Assert.Contains("a line of the log\n", all.text);
			Assert.Contains("<color=red>a broken thing", all.text);
			print.OnClick();	// the system
			Player.Run(1.1f);
			Assert.True(system.gameObject.activeSelf && !all.gameObject.activeSelf);
			Assert.Contains("ServerRoot [ " + NetworkManager.ServerRoot + " ]\nIdentifier [ " + AppInfo.identifier + " ]\nCID:" + NetworkManager.ClientId, system.text);
			print.OnClick();	// hidden
			Player.Step();
			Assert.Equal(0f, canvas.transform.Find("Panel").GetComponent<CanvasGroup>().alpha);

			GameObject info = GameObject.Find("DebugText/Info1");
			Input.QueueKeyDown(KeyCode.A);
			Player.Step();
			Assert.False(info.activeSelf);
			Player.Run(0.5f);
			Assert.StartsWith("Currently allocated", GameObject.Find("DebugDisplay/Fps").GetComponent<UILabel>().text);

			var check = (GameObject)UnityEngine.Object.Instantiate(ResourceManager.Load(CommonConst.PREFAB_DEBUG_NETWORK_CHECK_WINDOW));
			check.GetComponent<DebugNetworkCheckWindow>().SetDetailLabel("user/login 1.2 s");
			Assert.Equal("user/login 1.2 s", check.transform.Find("Detail").GetComponent<UILabel>().text);
			Application.LoadLevel("AreaHome");
			Player.Step();
			Assert.NotNull(GameObject.Find("DebugCanvas"));	// these stay across scenes
			Assert.NotNull(GameObject.Find("_DebugUIRoot"));
			Assert.Null(GameObject.Find("DebugText"));
			Assert.True(NGUIHost.Click(check.transform.Find("OK").gameObject));
			Player.Run(0.2f);
			Assert.True(check == null);
			UnityEngine.Object.DestroyImmediate(canvas);	// its log handler goes with it
		}
	}

	// Job 52: the debug log file. Nothing in the game calls Debugger.Init; started, it writes the log under persistentDataPath and keeps the newest files.
	[Collection("Player")]
	public class DebugLogFileTests : GameTest
	{
		public DebugLogFileTests() : base(new GameServerHost()) { }

		[Fact]
		public void DebuggerWritesTheLogToANewFileAndKeepsTheNineNewestBefore()
		{
			string dir = Application.persistentDataPath;
			for (int i = 0; i < 12; i++) File.WriteAllText(Path.Combine(dir, "Log_202001010000" + (10 + i) + ".txt"), "an old run");
			Debugger.Init();
			var write = (Application.LogCallback)Delegate.CreateDelegate(typeof(Application.LogCallback), Debugger.Instance, "WriteToLogFile");
			try
			{
				Debug.Log("written to the file");
				Debug.LogWarning("a warning");
			}
			finally { Application.logMessageReceived -= write; }

			string[] files = Directory.GetFiles(dir, "Log_*.txt").Select(Path.GetFileName).OrderBy(n => n).ToArray();
			Assert.Equal(10, files.Length);
			Assert.Equal("Log_20200101000013.txt", files[0]);	// the three oldest went
			string log = File.ReadAllText(Path.Combine(dir, files[9]));
			Assert.Equal("written to the file\na warning\nPrevious Logs StackTrace:\n", log.Replace("\r", ""));
		}
	}

	// Job 53: the asset viewer scenes, each built from its scene description; art they list from Resources comes as blank placeholders and
	// prefab descriptions. Every viewer's buttons switch the object, its step and its animation.
	[Collection("Player")]
	public class AssetViewerTests : GameTest
	{
		public AssetViewerTests() : base(new GameServerHost()) { }

		static void Open(string scene)
		{
			Application.LoadLevel(scene);
			Player.Step();
			GameWorld.BuildScene(scene);
			Player.Step();
		}

		static GameObject[] Buttons(string layer) => GameObject.Find(layer).GetComponentsInChildren<UILabel>().Select(l => l.gameObject).ToArray();

		static string[] Labels(string layer) => Buttons(layer).Select(b => b.name).OrderBy(n => n).ToArray();

		static void Press(string layer, string label) => Assert.True(NGUIHost.Click(Buttons(layer).Single(b => b.name == label)), label);

		static void AssertShown(GameObject obj, params GameObject[] others)
		{
			Assert.True(obj.activeSelf);
			Assert.Equal(Vector3.zero, obj.transform.localPosition);
			Assert.All(others, o => Assert.False(o.activeSelf));
		}

		static bool Playing(string path, string clip) => GameObject.Find(path).GetComponent<Animation>().IsPlaying(clip);

		[Fact]
		public void EveryViewerSwitchesItsObjectsStepsAndAnimations()
		{
			Open("DebugHouseTest");
			Assert.Equal(new[] { "house_01", "house_02" }, Labels("HouseButtons/Object"));
			Assert.Equal(new[] { "1", "2", "3" }, Labels("HouseButtons/Step"));
			GameObject first = GameObject.Find("Objects/house_01_01");
			Press("HouseButtons/Object", "house_02");
			Press("HouseButtons/Step", "3");
			AssertShown(GameObject.Find("Objects/house_02_03"), first);
			Assert.True(NGUIHost.Click(GameObject.Find("HouseButtons/select/Label")));
			Assert.True(Playing("Objects/house_02_03", "idle"));	// select, then idle

			Open("DebugMachineTest");
			Assert.Equal(new[] { "mach01", "mach02" }, Labels("MachineButtons/Object"));
			Assert.Equal(new[] { "idle", "making" }, Labels("MachineButtons/Animation"));
			Press("MachineButtons/Object", "mach02");
			AssertShown(GameObject.Find("MachineViewer/mach02"));
			Press("MachineButtons/Animation", "making");
			Assert.True(Playing("MachineViewer/mach02/mach02", "making"));

			Open("DebugBuildingTest");
			Assert.Equal(new[] { "market01", "market02" }, Labels("BuildingButtons/Object"));
			Press("BuildingButtons/Object", "market02");
			Press("BuildingButtons/Animation", "making");
			AssertShown(GameObject.Find("BuildingViewer/market02"));
			Assert.True(Playing("BuildingViewer/market02/model", "making"));

			Open("DebugCharactorTest");
			Assert.Equal(new[] { "Char01", "Char02" }, Buttons("CharactorButtons/Object").Select(b => b.name));	// in the order of their numbers
			Assert.Equal(new[] { "ask", "idle", "joy", "stand", "walk" }, Labels("CharactorButtons/Animation"));
			Press("CharactorButtons/Object", "Char02");
			Press("CharactorButtons/Animation", "joy");
			AssertShown(GameObject.Find("Charactors/Char02"));
			Assert.True(Playing("Charactors/Char02", "joy"));
			Assert.Equal(Color.red, Buttons("CharactorButtons/Animation").Single(b => b.name == "joy").GetComponent<UILabel>().gradientTop);

			Open("DebugCropTest");
			GameObject[] crops = GameObject.Find("CropObject").transform.Cast<Transform>().Select(t => t.GetChild(0).gameObject).ToArray();
			Assert.Equal(2, crops.Length);
			Assert.True(NGUIHost.Click(GameObject.Find("GrowButtons/button2")));
			Assert.All(crops, m => Assert.Equal(new[] { "step02" }, m.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name)));
			Assert.True(NGUIHost.Click(GameObject.Find("GrowButtons/button4")));
			Assert.All(crops, m => Assert.True(m.GetComponent<Animation>().IsPlaying("syuukaku")));

			Open("DebugDecorationTest");
			Assert.Equal(new[] { "decl_01", "decl_02" }, GameObject.Find("Grid").transform.Cast<Transform>().Select(t => t.name).OrderBy(n => n));
			Assert.True(NGUIHost.Click(GameObject.Find("Grid/decl_02")));
			Assert.True(NGUIHost.Click(GameObject.Find("Grid/decl_01")));
			Assert.Equal(Vector3.zero, GameObject.Find("Root/decl_01").transform.localPosition);
			Assert.Equal(-2000f, GameObject.Find("Root/decl_02").transform.localPosition.y);

			Open("DebugPlantsTest");
			Assert.Equal(new[] { "grass_01", "rock_01" }, Labels("PlantButtons/Object"));
			Assert.Equal(7, Labels("PlantButtons/Step").Length);
			Press("PlantButtons/Object", "grass_01");
			Press("PlantButtons/Step", "step 2");
			Press("PlantButtons/Animation", "cut");
			AssertShown(GameObject.Find("Plants/Grass"), GameObject.Find("Plants").transform.Find("Rock").gameObject);
			Assert.True(Playing("Plants/Grass/grass_01", "cut"));

			Open("DebugVgtbTest");
			Assert.Equal(12, Labels("VgtbButtons/Object").Length);
			Press("VgtbButtons/Object", "item005(Clone)");
			Assert.True(GameObject.Find("Objects/item005(Clone)").activeSelf);
		}
	}
}
