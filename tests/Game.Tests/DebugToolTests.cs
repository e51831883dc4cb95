using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The debug menu (DebugManager) on its scene "Debug" (Scenes/Debug: the menu's page buttons, the pages and their buttons), reached
	// from an area with CommonFunc.SceneChange: a page's change, saved by Back on the way back to that area; then Back from outside the areas,
	// the key quest jump, the treasure drop away from the island, the shrine's refusals and purchase switches that buy nothing.
	[Collection("Player")]
	public class DebugMenuTests : GameTest
	{
		readonly PlayerData player;

		public DebugMenuTests() : base(GameWorld.NewPlayer())
		{
			player = PlayerDataCenter.PlayerData;
			CommonFunc.SceneChange("Debug");
			// Waits up to 3 seconds for the scene to be loaded and for the load flag to clear.
			Assert.True(Player.RunUntil(() => Application.loadedLevelName == "Debug" && !CommonFunc.isLoad, 3f));
			Player.Step();	// the menu fills its lists once the game has loaded
		}

		static void AssertLoaded(string level)
		{
			Assert.True(Player.RunUntil(() => Application.loadedLevelName == level && !CommonFunc.isLoad, 3f), "not in " + level);
			// One more frame, as in the constructor, so the scene's objects have started.
			Player.Step();
		}

		/// <summary>
		/// All paths are under "UI Root". GameObject.Find finds only active objects, so a click on
		/// a hidden page's button fails.
		/// </summary>
		static GameObject Find(string path) => GameObject.Find("UI Root/" + path);

		static void Click(string path) => Assert.True(NGUIHost.Click(Find(path)), path);

		static void Page(string name) => Click("Menu/" + name);

		static string Text(string path) => Find(path).GetComponent<UILabel>().text;

		// The job: opened from an area, a page changes the player, and Back saves it (SavePlayerData(99)) and goes back to that area.
		[Fact]
		public void EditedDataIsSavedWhenBackReturnsToTheAreaTheMenuWasOpenedFrom()
		{
			// The menu is entered from AreaTown so that Back has an area to return to.
			CommonFunc.SceneChange("AreaTown");
			AssertLoaded("AreaTown");
			CommonFunc.SceneChange("Debug");
			AssertLoaded("Debug");
			Page("EditPlayerData");
			int gold = player.Gold;
			Click("Pages/EditPlayerData/AddGold");
			// The new player's level and experience come before the gold, which now has 1000 more.
			Assert.StartsWith("Lv : 1\n0 / 30\nGold : " + (gold + 1000), Text("Pages/EditPlayerData/Status"));
			Click("Menu/Back");
			AssertLoaded("AreaTown");
			// The save has the new gold, so Back wrote it.
			Assert.Equal(gold + 1000, Saved().Gold);
		}

		[Fact]
		public void OpenedFromOutsideTheAreasBackGoesHome()
		{
			CommonFunc.SceneChange("MysteryMap");
			AssertLoaded("MysteryMap");
			CommonFunc.SceneChange("Debug");
			AssertLoaded("Debug");
			Click("Menu/Back");
			AssertLoaded("AreaHome");
		}

		// A jump to a key quest puts the story where the quest opens; Start does nothing before a quest is chosen.
		[Fact]
		public void AKeyQuestJumpSetsTheStoryToTheQuest()
		{
			Page("KeyQuest");
			// Click returns false because Start takes no action before a quest is picked.
			Assert.False(NGUIHost.Click(Find("Pages/KeyQuest/Start")));
			Transform list = Find("Pages/KeyQuest/ScrollView").transform;
			// Single fails if the quest is listed twice or not at all.
			Assert.True(NGUIHost.Click(list.Cast<Transform>().Single(t => t.Find("Label").GetComponent<UILabel>().text == "1010010003").gameObject));
			Click("Pages/KeyQuest/Start");
			Assert.Equal(("1010010003", 2, CommonFunc.EventState.WAIT_KEYQUEST_BEFORE_EVENT), (player.KeyQuest, player.MysteryProgress, player.EventStatus));
		}

		[Fact]
		public void TheTreasureDropDrawsAnIslandAreaForTheChest()
		{
			Page("Treasure");
			Click("Pages/Treasure/Drop");	// the debug scene has no chest places: one of the island's areas is drawn
			// Which area is drawn varies, so only its form is matched.
			Assert.Matches("自分の島の宝箱:\nArea[A-Za-z]+:", Text("Pages/Treasure/Label"));
		}

		// A draw needs a wish piece; with one it asks the server for a wish of 1, which is not among the shrine's costs (shrine/list), so the
		// server answers no and the piece stays.
		[Fact]
		public void ShrinePageRefusesADrawWithoutAPieceAndKeepsThePieceTheServerRefuses()
		{
			Page("Hokora");
			Player.Run(0.5f);	// shown after a save
			Click("Pages/Hokora/Play");
			Assert.Equal("かけらが足りないです", Text("Pages/Hokora/Result"));

			CommonFunc.AddItem(CommonConst.ITEM_PIECE, 1);
			// The page is opened again so it reads the new piece count.
			Page("Hokora");
			Player.Run(0.5f);
			Assert.Equal("1", Text("Pages/Hokora/Piece"));
			Click("Pages/Hokora/Play");
			Player.Run(0.5f);
			// The server refused, so the one piece is still there.
			Assert.Equal(1, PlayerDataCenter.PlayerItemData.GetItemCount(CommonConst.ITEM_PIECE));
		}

		[Fact]
		public void PurchaseSwitchesOnlyWriteTheirSettingsAndAPurchaseStillNeedsThePaidStore()
		{
			string[] switches = { "Payment", "ReceiptBroken", "ReceiptSame", "AndroidConsumeSkip" };
			Page("Other");
			foreach (string name in switches) Click("Pages/Other/" + name);
			// The first switch writes "ConfigPurchase", not its own name; the other three write
			// keys that match their names.
			Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { "ConfigPurchase", "ReceiptBroken", "ReceiptSame", "AndroidConsumeSkip" }.Select(k => PlayerPrefs.GetInt(k)));

			// With no limit, the age limit cannot stop the purchase before the store.
			PurchaseManager.SaveBillingAmountType(PurchaseManager.BillingAmountType.Type_NoLimit);
			// No store answer is set, so the purchase is cancelled: it fails, adds no paid orbs
			// and leaves no presents.
			Assert.False(GameServerHost.Wait<bool>(cb => PurchaseManager.Start("5000000101", (ok, message) => cb(ok))));
			Assert.True(PurchaseManager.IsCancel());
			Assert.Equal(0, player.PayOrb);
			Assert.Empty(GameServerHost.Wait<List<PresentData>>(cb => NetworkManager.UpdatePresentList((ok, list) => cb(list))));
		}
	}

	// The on-screen debug overlay (DebugPrint, with DebugText, DebugDisplay and _DebugUIRoot) as its scene holds it (Scenes/DebugOverlay):
	// the crash reporter's dialog mails what the last run left, and the overlay shows the log, keeping an error for the next run's report. The
	// Android plug-in's calls are plain stand-ins. (The network check window that NetworkManager shows on a failed call: BootTests.)
	[Collection("Player")]
	public class DebugOverlayTests : IDisposable
	{
		/// <summary>
		/// This test has its own server host and does not use the game's test base.
		/// </summary>
		readonly GameServerHost host = new GameServerHost();

		public void Dispose()
		{
			// Runs before the host goes, and fails the test if the game threw any exception during
			// it.
			Assert.Empty(Player.Exceptions);
			host.Dispose();
		}

		[Fact]
		public void TheReporterMailsWhatTheLastRunLeftAndTheOverlayShowsTheLog()
		{
			PlayerPrefs.SetString("logcatdata", "E/AndroidRuntime: FATAL EXCEPTION\n");	// the plug-in's log of the run that broke
			GameWorld.BuildScene("DebugOverlay");
			Player.Step();
			GameObject canvas = GameObject.Find("DebugCanvas");
			DebugPrint print = canvas.GetComponent<DebugPrint>();
			GameObject dialog = canvas.transform.Find("Dialog").gameObject;
			Assert.True(dialog.activeSelf);	// the report is offered
			// "true" is the dialog's yes, which opens a mail with the log escaped into its body.
			print.onDialogCallBack("true");
			Assert.Equal("mailto:report@bugreports.example?subject=BugReport&body=" + Uri.EscapeDataString("E/AndroidRuntime: FATAL EXCEPTION\n"), Application.LastOpenedURL);
			print.onDialogCallBack("false");	// and then it is done with
			Assert.False(dialog.activeSelf);
			// The stored log is removed so the next run does not offer the report again.
			Assert.False(PlayerPrefs.HasKey("logcatdata"));

			Debug.Log("a line of the log");
			Debug.LogError("a broken thing");
			Assert.StartsWith("a broken thing", PlayerPrefs.GetString("logdata"));	// kept for the next run's report
			var all = canvas.transform.Find("Panel/AllText").GetComponent<UnityEngine.UI.Text>();
			print.OnClick();	// the overlay's button: the log
			Player.Step();
			Assert.True(all.gameObject.activeSelf);
			Assert.Contains("a line of the log\n", all.text);
			Assert.Contains("<color=red>a broken thing", all.text);
			UnityEngine.Object.DestroyImmediate(canvas);	// its log handler goes with it
		}
	}

	// The debug log file. Nothing in the game calls Debugger.Init; started, it writes the log under persistentDataPath and keeps the newest files.
	[Collection("Player")]
	public class DebugLogFileTests : GameTest
	{
		public DebugLogFileTests() : base(new GameServerHost()) { }

		[Fact]
		public void DebuggerWritesTheLogToANewFileAndKeepsTheNineNewestBefore()
		{
			string dir = Application.persistentDataPath;
			// Twelve old files, numbered 10 to 21, whose names sort from oldest to newest.
			for (int i = 0; i < 12; i++) File.WriteAllText(Path.Combine(dir, "Log_202001010000" + (10 + i) + ".txt"), "an old run");
			Debugger.Init();
			// The handler is built over the same instance and method as the one Init added. Equal
			// delegates let -= remove it, so later tests do not keep writing to the file.
			var write = (Application.LogCallback)Delegate.CreateDelegate(typeof(Application.LogCallback), Debugger.Instance, "WriteToLogFile");
			try
			{
				Debug.Log("written to the file");
				Debug.LogWarning("a warning");
			}
			finally { Application.logMessageReceived -= write; }

			string[] files = Directory.GetFiles(dir, "Log_*.txt").Select(Path.GetFileName).OrderBy(n => n).ToArray();
			// 12 old files plus the new one is 13. Nine old files are kept, plus the new one: 10.
			Assert.Equal(10, files.Length);
			// Files 10, 11 and 12 were deleted, so 13 now sorts first.
			Assert.Equal("Log_20200101000013.txt", files[0]);	// the three oldest went
			// The new run's file sorts last.
			string log = File.ReadAllText(Path.Combine(dir, files[9]));
			// Carriage returns are removed so the check holds with either line ending.
			Assert.Equal("written to the file\na warning\nPrevious Logs StackTrace:\n", log.Replace("\r", ""));
		}
	}

	// The asset viewer scenes, each built from its scene description; art they list from Resources comes as blank placeholders and
	// prefab descriptions. Every viewer's buttons switch the object, its step and its animation.
	[Collection("Player")]
	public class AssetViewerTests : GameTest
	{
		public AssetViewerTests() : base(new GameServerHost()) { }

		static void Open(string scene)
		{
			Application.LoadLevel(scene);
			Player.Step();
			// The level is loaded first and its objects are built from the description afterwards.
			// Each step gives the new objects a frame.
			GameWorld.BuildScene(scene);
			Player.Step();
		}

		/// <summary>
		/// The name of each button's label object is the text it is pressed by.
		/// </summary>
		static GameObject[] Buttons(string layer) => GameObject.Find(layer).GetComponentsInChildren<UILabel>().Select(l => l.gameObject).ToArray();

		static void Press(string layer, string label) => Assert.True(NGUIHost.Click(Buttons(layer).Single(b => b.name == label)), label);

		static void AssertShown(GameObject obj, params GameObject[] others)
		{
			Assert.True(obj.activeSelf);
			// The object on show sits at the viewer's origin.
			Assert.Equal(Vector3.zero, obj.transform.localPosition);
			Assert.All(others, o => Assert.False(o.activeSelf));
		}

		static bool Playing(string path, string clip) => GameObject.Find(path).GetComponent<Animation>().IsPlaying(clip);

		[Fact]
		public void EveryViewerSwitchesItsObjectsStepsAndAnimations()
		{
			Open("DebugHouseTest");
			GameObject first = GameObject.Find("Objects/house_01_01");
			Press("HouseButtons/Object", "house_02");
			Press("HouseButtons/Step", "3");
			AssertShown(GameObject.Find("Objects/house_02_03"), first);

			Open("DebugMachineTest");
			Press("MachineButtons/Object", "mach02");
			AssertShown(GameObject.Find("MachineViewer/mach02"));
			Press("MachineButtons/Animation", "making");
			Assert.True(Playing("MachineViewer/mach02/mach02", "making"));

			Open("DebugBuildingTest");
			Press("BuildingButtons/Object", "market02");
			Press("BuildingButtons/Animation", "making");
			AssertShown(GameObject.Find("BuildingViewer/market02"));
			Assert.True(Playing("BuildingViewer/market02/model", "making"));

			Open("DebugCharactorTest");
			Assert.Equal(new[] { "Char01", "Char02" }, Buttons("CharactorButtons/Object").Select(b => b.name));	// in the order of their numbers
			Press("CharactorButtons/Object", "Char02");
			Press("CharactorButtons/Animation", "joy");
			AssertShown(GameObject.Find("Charactors/Char02"));
			Assert.True(Playing("Charactors/Char02", "joy"));

			Open("DebugCropTest");
			GameObject[] crops = GameObject.Find("CropObject").transform.Cast<Transform>().Select(t => t.GetChild(0).gameObject).ToArray();
			Assert.Equal(2, crops.Length);
			Assert.True(NGUIHost.Click(GameObject.Find("GrowButtons/button2")));
			// After button2, every crop has only its step02 child active.
			Assert.All(crops, m => Assert.Equal(new[] { "step02" }, m.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name)));

			Open("DebugDecorationTest");
			Assert.True(NGUIHost.Click(GameObject.Find("Grid/decl_02")));
			Assert.True(NGUIHost.Click(GameObject.Find("Grid/decl_01")));
			Assert.Equal(Vector3.zero, GameObject.Find("Root/decl_01").transform.localPosition);
			// The decoration not chosen is moved out of view rather than switched off.
			Assert.Equal(-2000f, GameObject.Find("Root/decl_02").transform.localPosition.y);

			Open("DebugPlantsTest");
			Press("PlantButtons/Object", "grass_01");
			Press("PlantButtons/Step", "step 2");
			Press("PlantButtons/Animation", "cut");
			AssertShown(GameObject.Find("Plants/Grass"), GameObject.Find("Plants").transform.Find("Rock").gameObject);
			Assert.True(Playing("Plants/Grass/grass_01", "cut"));

			Open("DebugVgtbTest");
			Assert.Equal(12, Buttons("VgtbButtons/Object").Length);
			Press("VgtbButtons/Object", "item005(Clone)");
			Assert.True(GameObject.Find("Objects/item005(Clone)").activeSelf);
		}
	}
}
