using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using StandInPlayer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The boot: GameMain's steps from the Title scene as the Player opens it (stubs/Player), against the stand-in server.
	[Collection("Player")]
	public class BootTests : IDisposable
	{
		readonly GameServerHost host = new GameServerHost();
		/// <summary>
		/// Filled only by Logged; the new-install test asserts that it stays empty.
		/// </summary>
		readonly List<string> errors = new List<string>();

		public BootTests()
		{
			Application.logMessageReceived += Logged;
		}

		public void Dispose()
		{
			Application.logMessageReceived -= Logged;
			host.Dispose();
		}

		void Logged(string condition, string stackTrace, LogType type)
		{
			if (type == LogType.Error || type == LogType.Exception) errors.Add(condition);
		}

		[Fact]
		public void ANewPlayerBootsIntoTheFirstPlaySceneWithEveryMasterTableLoaded()
		{
			GameMain main = Program.OpenTitle();

			Assert.True(Program.RunUntilRest(main, 30f));
			Assert.Equal("FirstPlay", Application.loadedLevelName);
			Assert.Equal(GameMain.GameStep.FirstPlay, main.getStep());
			Assert.Empty(errors);
			// Every public static property of MasterDataCenter is cast to ICollection and must
			// hold at least one entry; a property of another type would make the cast throw and
			// fail the test.
			Assert.All(typeof(MasterDataCenter).GetProperties(BindingFlags.Public | BindingFlags.Static), table => Assert.NotEmpty((ICollection)table.GetValue(null)));
		}

		[Fact]
		public void APlayerAddedOnTheServerBootsIntoAreaHomeWithTheDataTheServerHolds()
		{
			// The first boot is only a setup step, so its result is not asserted; gold is set to
			// 4321 so the second boot can show it came back from the server.
			Program.RunUntilRest(Program.OpenTitle(), 30f);
			PlayerDataCenter.PlayerData.Gold = 4321;
			GameServerHost.AddUser("テスト島");

			Player.Reset();	// the app starts again on the same device
			GameMain main = Program.OpenTitle();

			Assert.True(Program.RunUntilRest(main, 30f));
			Assert.True(Player.RunUntil(() => Application.loadedLevelName == "AreaHome", 5f));
			Assert.Equal(GameMain.GameStep.Game, main.getStep());
			Assert.Equal("テスト島", PlayerDataCenter.PlayerData.Name);
			Assert.Equal(4321, PlayerDataCenter.PlayerData.Gold);
		}

		[Fact]
		public void WithTheServerDownTheBootShowsTheNetworkErrorWindowUntilARetryGetsThrough()
		{
			host.Server.Stop();
			GameMain main = Program.OpenTitle();

			// With the server stopped, the boot stays at Waiting behind the error window, so the
			// run within 10 s returns false.
			Assert.False(Program.RunUntilRest(main, 10f));
			var window = (NetworkMessageWindow)UnityEngine.Object.FindObjectOfType(typeof(NetworkMessageWindow));
			Assert.NotNull(window);
			Assert.Equal("Title", Application.loadedLevelName);
			Assert.Equal(GameMain.GameStep.Waiting, main.getStep());
			Assert.Equal(LocalizeManager.LoadText("ERRORTEXT_0_ErrorTitle"), window.transform.Find("Window/Normal/Title").GetComponent<UILabel>().text);
			var check = (DebugNetworkCheckWindow)UnityEngine.Object.FindObjectOfType(typeof(DebugNetworkCheckWindow));	// a debug build shows the failed call
			Assert.StartsWith("system/time\n", check.transform.Find("Detail").GetComponent<UILabel>().text);

			// The server restarts, and NetworkManager is pointed at its Root again before Retry is
			// clicked.
			host.Server.Start(0);
			NetworkManager.ServerRoot = host.Server.Root;
			Assert.True(NGUIHost.Click(window.transform.Find("Window/Buttons/RetryButton").gameObject));
			Assert.True(Program.RunUntilRest(main, 30f));
			Assert.Equal("FirstPlay", Application.loadedLevelName);
			Player.Run(1f);
			Assert.Equal(GameMain.GameStep.FirstPlay, main.getStep());
		}
	}
}
