// The shared test world: a new player booted against the stand-in server, and the area scenes built as the engine would load them.
//
//   using GameServerHost host = GameWorld.NewPlayer();   // in AreaHome, GameMain at GameStep.Game, CommonFunc.gameState NORMAL
//   PlayerDataCenter.PlayerData.MysteryProgress = 2;      // a new player is at the story's start (0): raise it for functions it unlocks
//   SceneBase forest = GameWorld.OpenArea("AreaForest");  // another area (Application.LoadLevel): its objects, Awake and Start done
//
// - NewPlayer: Player.Reset, a fresh Application.persistentDataPath and the stand-in server in-process (GameServerHost), the Title scene
//   as the start opens it ("GameMain" with GameMain, EventManager, SoundBgm; stubs/Player/Program.cs), then GameMain's own steps one by one:
//   the master tables (LoadMasterData), SetPlayerDefaultData, the user added on the server (RequestUserAdd, so saves work), and the end of a
//   new player's prologue (FirstPlayScenEnd): NetworkCheckBoot, GotoGame, CommonFunc.SceneChange("AreaHome").
// - Area scenes: from then on every Application.LoadLevel of an area (CommonFunc.SceneChange included) builds it from two scene descriptions
//   under Scenes/ (prefab description format, stubs/UnityEngine/Resources.cs). "<area>": the scene root (its SceneBase controller,
//   TouchEventManager, GroundManager; children GroundObject/Extend, Building, Charactor, EventCharactor, Decoration, Effect, CloseLeft/Right).
//   "Area", what every area holds: "MainCamera" (Camera, MainCameraManager, child EasyTouch) and "UI Root" (UIRoot, UIController with its
//   HUD and buttons, "UICamera", "loadingLogo", "ItemMovePoint"). Each description's root is an inactive holder whose children become the
//   scene's roots: every object is there before the first Awake, as when a scene loads. The scene root's Start (SceneBase) has GroundManager
//   build the closed ground and extend marks and place what StageData holds: fields, buildings, trees, decorations, and the area's gathering,
//   mining, fishing and felling points (MasterAreaObject), from their prefab descriptions under src/Assets/Resources/Prefabs/{Crop,Building,
//   Decoration,GroundObject} (one without a description is a blank object named after it).
//   The fader is not a scene object (CommonFunc.FadeOut makes it). "FirstPlay" (a new player's prologue) is Scenes/FirstPlay alone;
//   BuildScenes hooks all this onto a boot that the test starts itself (Program.OpenTitle). A debug scene ("Debug…") is Scenes/<name> alone
//   (BuildScene also builds one with no boot). "MysteryMap" and "MysteryQuest" (the story map, the riddles) are Scenes/<name> alone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using StandInPlayer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public static class GameWorld
	{
		/// <summary>A new player named name, booted into AreaHome. Dispose the host at the end of the test (it stops the server).</summary>
		public static GameServerHost NewPlayer(string name = "テスト島")
		{
			var host = new GameServerHost();
			GameMain main = StartApp();
			LoadMasterData(main);
			SingletonMonoBehaviour<NetworkEventManager>.Instance.Init();
			Assert.True(GameServerHost.Wait<bool>(NetworkManager.UpdateNetworkSystem));
			main.SetPlayerDefaultData();
			GameServerHost.AddUser(name);
			main.FirstPlayScenEnd();
			Assert.True(Player.RunUntil(() => main.getStep() == GameMain.GameStep.Game && !CommonFunc.isLoad, 10f), "the boot did not reach the game");
			return host;
		}

		/// <summary>The app starts on this install as a new process would: the Title scene opened as the Player opens it (stubs/Player), the
		/// state a last run left cleared, and the scenes GameMain loads from then on built (BuildScenes). Program.RunUntilRest runs its boot.</summary>
		public static GameMain StartApp()
		{
			TouchEventManager.MouseUpCheckSkipFlg = TouchEventManager.DragFlg = false;	// touch statics left by an earlier test
			MovieController.MovieOnApplicationPause(false);	// a movie an earlier test played waits for the resume that ends it
			CommonFunc.IsAutoSave = true;
			CommonFunc.mysteryMeterMoveFlg = false;	// the map's move an earlier test's key quest left
			EventManager.IsEvent = false;	// an event an earlier test left running
			GameMain main = Program.OpenTitle();
			GameMain.ResetAndGotoGameStart("StartApp");	// the game's own reset of its static state (what a new process starts with)
			BuildScenes();
			return main;
		}

		/// <summary>GameMain's master data step: every table of GameMain.MasterDataFileName through ResourceManager, one a frame. GameMain's other steps are held.</summary>
		public static void LoadMasterData(GameMain main)
		{
			main.WaitStep(true);
			typeof(GameMain).GetMethod("InitialLoadMaster", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);
			main.StartLoadMasterData();
			// the last table of the list is the bottle letter lottery
			Assert.True(Player.RunUntil(() => MasterDataCenter.getMasterBottleLetterLottery.Count > 0, 30f));
		}

		/// <summary>The screen point of a place in the area: localPosition under parent, as the main camera sees it.</summary>
		public static Vector3 ScreenPoint(Transform parent, Vector3 localPosition)
		{
			Transform mark = new GameObject("Mark").transform;
			mark.parent = parent;
			mark.localPosition = localPosition;
			Vector3 point = CommonFunc.GetMainCamera().GetComponent<Camera>().WorldToScreenPoint(mark.position);
			UnityEngine.Object.DestroyImmediate(mark.gameObject);
			return point;
		}

		/// <summary>A finger on obj in the area (at its localPosition offset by at), held for hold seconds; then half a second on.</summary>
		public static void Tap(GameObject obj, Vector3 at, float hold = 0f)
		{
			Input.QueueMouseClick(ScreenPoint(obj.transform.parent, obj.transform.localPosition + at), hold);
			Player.Run(hold + 0.5f);
		}

		/// <summary>Loads the area (Application.LoadLevel, as CommandChangeArea does) and returns its controller once its Start has run.</summary>
		public static SceneBase OpenArea(string sceneName)
		{
			Application.LoadLevel(sceneName);
			Player.Step();	// the level loads at the end of the frame
			SceneBase scene = CommonFunc.GetSceneRootTran().GetComponent<SceneBase>();
			Assert.True(Player.RunUntil(() => scene.isAreaChange, 1f));
			return scene;
		}

		/// <summary>From now on every Application.LoadLevel of an area, of "FirstPlay", "MysteryMap", "MysteryQuest" or of a debug scene builds that scene (after what the host's hook builds, e.g. the Title).</summary>
		public static void BuildScenes()
		{
			Action<string> before = Player.OnLevelLoaded;
			Player.OnLevelLoaded = level =>
			{
				before?.Invoke(level);
				if (CommonConst.SCENE_LIST.Contains(level)) BuildScene(level, "Area");
				else if (level == "FirstPlay" || level.StartsWith("Debug") || level.StartsWith("Mystery")) BuildScene(level);
			};
		}

		/// <summary>Builds the scenes' objects from their descriptions under Scenes/, as when a scene loads.</summary>
		public static void BuildScene(params string[] scenes)
		{
			var roots = new List<(GameObject, bool)>();
			string resources = Resources.Root;
			Resources.Root = Path.Combine(AppContext.BaseDirectory, "Scenes");
			try
			{
				foreach (string scene in scenes)
				{
					GameObject holder = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>(scene));
					foreach (Transform t in holder.transform.Cast<Transform>().ToArray())
					{
						roots.Add((t.gameObject, t.gameObject.activeSelf));
						t.gameObject.SetActive(false);
						t.parent = null;
					}
					UnityEngine.Object.DestroyImmediate(holder);
				}
			}
			finally { Resources.Root = resources; }
			foreach (var (go, active) in roots) go.SetActive(active);
		}
	}

	/// <summary>The base of the tests on a host (GameWorld.NewPlayer or a bare GameServerHost): at a test's end no exception thrown and no error
	/// logged since the host was up, then the host disposed. A class whose test logs an error on purpose keeps its own Dispose.</summary>
	public abstract class GameTest : IDisposable
	{
		protected GameServerHost host;
		readonly List<string> errors = new List<string>();

		protected GameTest(GameServerHost host)
		{
			this.host = host;
			Application.logMessageReceived += Logged;
		}

		public virtual void Dispose()
		{
			Application.logMessageReceived -= Logged;
			Assert.Empty(Player.Exceptions);
			Assert.Empty(errors);
			host.Dispose();
		}

		void Logged(string condition, string stackTrace, LogType type)
		{
			if (type == LogType.Error || type == LogType.Exception) errors.Add(condition);
		}

		/// <summary>An error that the test's input rightly makes the game log: taken off the errors that fail the test.</summary>
		protected void ExpectLogged(string error) => Assert.True(errors.Remove(error), error);

		protected static PlayerData Data => PlayerDataCenter.PlayerData;
		protected static GameObject UI(string path) => CommonFunc.GetUIRoot()?.transform.Find(path)?.gameObject;
		/// <summary>The player's data as last saved on the server.</summary>
		protected static PlayerData Saved() => GameServerHost.Wait<PlayerDataCore>(cb => NetworkManager.RequestUserLoad((ok, core) => cb(core))).playerData;
	}

	/// <summary>The stand-in server on a free port, NetworkManager pointed at it, and a fresh install (empty PlayerPrefs) per test.</summary>
	public sealed class GameServerHost : IDisposable
	{
		public readonly GameServer.Server Server = new GameServer.Server();
		string dataPath;

		public GameServerHost()
		{
			Server.Start(0);
			NetworkManager.ServerRoot = Server.Root;
			NewInstall();
		}

		/// <summary>Another device: its own PlayerPrefs, no objects, a new player.</summary>
		public void NewInstall()
		{
			dataPath = Path.Combine(Path.GetTempPath(), "GameTests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dataPath);
			Application.persistentDataPath = dataPath;
			Player.Reset();
			PlayerDataCenter.Init();
		}

		/// <summary>Runs calls as the device named device (its own PlayerPrefs, so its own user on the server) while the game goes on, then
		/// comes back to this install. The game's data in memory (PlayerDataCenter) is what those calls send.</summary>
		public void OnOtherDevice(string device, Action calls)
		{
			string mine = Application.persistentDataPath;
			Application.persistentDataPath = dataPath + "-" + device;
			try { calls(); }
			finally { Application.persistentDataPath = mine; }
		}

		/// <summary>The clock moves on by time: the server's, as the app sees it back from the background (OnApplicationPause).</summary>
		public void Later(TimeSpan time)
		{
			Server.Shift += time;
			Player.Pause(true);
			Player.Pause(false);
			Player.Run(0.5f);
		}

		/// <summary>An event on the server (type as NetworkEventManager.NetworkEventType, comment its id), open from an hour ago for length:
		/// the game has it after its next look at the server's events (ten minutes on) and its look a second later at what is open.</summary>
		public void AddEvent(int type, string eventId, TimeSpan length)
		{
			Server.Events.Add(new GameServer.Server.Event { Type = type, EventId = eventId, Comment = eventId, Start = Server.Now.AddHours(-1), End = Server.Now.Add(length) });
			Later(TimeSpan.FromMinutes(11));
			Assert.True(Player.RunUntil(() => NetworkEventManager.Instance.GetNetworkQuestComment(eventId) == eventId, 3f));
			Player.Run(1.1f);
		}

		/// <summary>Starts a call and steps frames until its callback has run; returns what the callback got.</summary>
		public static T Wait<T>(Action<Action<T>> call)
		{
			T result = default(T);
			bool done = false;
			call(r => { result = r; done = true; });
			Assert.True(Player.RunUntil(() => done, 10f), "no answer");
			return result;
		}

		/// <summary>Registers this install as a new user named name.</summary>
		public static void AddUser(string name)
		{
			PlayerDataCenter.PlayerData.Name = name;
			Assert.True(Wait<bool>(cb => NetworkManager.RequestUserAdd(name, (ok, message) => cb(ok))));
		}

		public void Dispose()
		{
			Server.Stop();
			Player.Reset();
		}
	}
}
