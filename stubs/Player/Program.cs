// Stand-in for the Unity player: it opens the first scene ("Title") with the objects of it that the game's boot reads, steps frames on the
// stand-in engine's driver (the log goes to standard output), and stops when GameMain rests (a scene that is not written is loaded, or its
// step reaches GameStep.Game) or at a time limit. Engine scenes are not written: the Title scene's "UI Root Title" is the description
// Scenes/Title.prefab.json (the format is at the top of stubs/UnityEngine/Resources.cs). GameMain's own boot does the rest.
// Command line: [--server <url>]   NetworkManager.ServerRoot (default: the setting Resources/Settings/ServerRoot)
//               [--data <folder>]  Application.persistentDataPath, where PlayerPrefs are kept (a fresh folder boots a new player)
//               [--time <seconds>] the time limit in game time (default 120)
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace StandInPlayer
{
	public static class Program
	{
		static int Main(string[] args)
		{
			string server = Option(args, "--server"), data = Option(args, "--data"), time = Option(args, "--time");
			if (server != null) NetworkManager.ServerRoot = server;
			if (data != null) Application.persistentDataPath = Path.GetFullPath(data);
			int errors = 0;
			Application.logMessageReceived += (condition, stackTrace, type) => { if (type == LogType.Error || type == LogType.Exception) errors++; };
			GameMain main = OpenTitle();
			bool rested = RunUntilRest(main, time != null ? float.Parse(time, CultureInfo.InvariantCulture) : 120f);
			string level = Application.loadedLevelName;
			Console.WriteLine("Player stopped after {0:0.00} s of game time ({1} frames) in scene {2}, GameMain step {3}: {4}. {5} error(s) logged.",
				Time.realtimeSinceStartup, Time.frameCount, level, main.getStep(),
				level != "Title" ? "the scene " + level + " is not written" : rested ? "GameMain reached GameStep.Game" : "the time limit",
				errors);
			return rested ? 0 : 1;
		}

		static string Option(string[] args, string name)
		{
			int at = Array.IndexOf(args, name);
			return at >= 0 && at + 1 < args.Length ? args[at + 1] : null;
		}

		/// <summary>The first scene, "Title": "GameMain" (GameMain, EventManager, SoundBgm; kept across scene loads, as every scene finds it)
		/// and "UI Root Title". Loading "Title" again builds its "UI Root Title" again.</summary>
		public static GameMain OpenTitle()
		{
			var go = new GameObject("GameMain");
			UnityEngine.Object.DontDestroyOnLoad(go);
			GameMain main = go.AddComponent<GameMain>();
			go.AddComponent<EventManager>();
			go.AddComponent<SoundBgm>();
			TitleRoot();
			Player.OnLevelLoaded = level => { if (level == "Title") TitleRoot(); };
			return main;
		}

		static void TitleRoot()
		{
			string resources = Resources.Root;
			Resources.Root = Path.Combine(AppContext.BaseDirectory, "Scenes");
			try { UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Title")).name = "UI Root Title"; }
			finally { Resources.Root = resources; }
		}

		/// <summary>Steps frames until GameMain rests (a scene other than "Title" is loaded, or GameStep.Game) or maxSeconds of game time have
		/// passed; true when it rests. The logo waits for its animation's end event, which the stand-in engine does not raise: a tap skips it,
		/// as a player may.</summary>
		public static bool RunUntilRest(GameMain main, float maxSeconds)
		{
			int tapped = -10;
			return Player.RunUntil(() =>
			{
				if (main.getStep() == GameMain.GameStep.LogoWait && Time.frameCount > tapped + 2)
				{
					tapped = Time.frameCount;
					Input.QueueMouseClick(Vector3.zero);
				}
				return Application.loadedLevelName != "Title" || main.getStep() == GameMain.GameStep.Game;
			}, maxSeconds);
		}
	}
}
