using System;
using System.Globalization;
using StandInPlayer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The account and the app around the game. Receive a hand-off code in the terms window of a new install (KiyakuWindow),
	// issue one (HandOffWindow), clear the cache or reset from the title (TitleController, CacheClearWindow), quit (Escape, ExitConfirmWindow),
	// and the network error window for an error code from the server (NetworkMessageWindow: retry, back to the title); then their refusals.
	[Collection("Player")]
	public class AccountTests : GameTest
	{
		public AccountTests() : base(null) { }	// each test starts its host

		static GameObject Find(string path) => GameObject.Find(path);

		// An object of a window by its path under the window (found when inactive too).
		static GameObject At(GameObject window, string path) => window.transform.Find(path).gameObject;

		/// <summary>
		/// A click that does not land fails the test, with the path as the message so the failure
		/// names the object.
		/// </summary>
		static void Click(GameObject window, string path) => Assert.True(NGUIHost.Click(At(window, path)), path);

		static string Text(GameObject window, string path) => At(window, path).GetComponent<UILabel>().text;

		// A player's hand-off code, issued on the server for the data last saved.
		static string IssueCode()
		{
			// The save goes first so the code hands off what the test has just set, such as the
			// gold.
			Assert.True(GameServerHost.Wait<bool>(cb => NetworkManager.RequestUserSave(0, (ok, message) => cb(ok))));
			return GameServerHost.Wait<string>(cb => NetworkManager.RequestTakeoverCode((ok, code, limit) => cb(code)));
		}

		// A new install boots to the terms window of FirstPlay; its takeover button and the notes lead to the code input.
		static GameObject OpenCodeInput(GameServerHost host, out GameMain main)
		{
			// The device becomes a new install while the player stays on the server.
			host.NewInstall();
			main = GameWorld.StartApp();
			Assert.True(Program.RunUntilRest(main, 30f));
			Assert.True(Player.RunUntil(() => Find("UI Root FirstPlay/KiyakuWindow") != null, 2f));
			GameObject window = Find("UI Root FirstPlay/KiyakuWindow");
			Click(window, "Window/Kiyaku/Takeover");
			Assert.True(Player.RunUntil(() => At(window, "Window/Notes").activeSelf, 1f));
			Click(window, "Window/Notes/Next");
			Assert.True(Player.RunUntil(() => At(window, "Window/Code").activeSelf, 1f));
			return window;
		}

		static void EnterCode(GameObject window, string code)
		{
			At(window, "Window/Code/Input").GetComponent<UIInput>().value = code;
			Click(window, "Window/Code/Execute");
		}

		[Fact]
		public void ANewInstallReceivesAHandOffCodeAndBootsIntoThePlayersIsland()
		{
			host = GameWorld.NewPlayer("引き継ぎ島");
			PlayerDataCenter.PlayerData.Gold = 777;
			string code = IssueCode();
			// Taken before the hand-off: afterwards the install must have a new client id but the
			// same player, which the friend code shows.
			string oldClientId = NetworkManager.ClientId, friendCode = NetworkManager.GetFriendCode();

			GameObject window = OpenCodeInput(host, out GameMain main);
			EnterCode(window, code);
			Assert.True(Player.RunUntil(() => Text(window, "Window/Waiting/Message1") == LocalizeManager.LoadText("DATAMIGRATIONTEXT_30_MigrationSuccessText"), 3f));
			Assert.True(NetworkManager.HasClientIdRegisted());
			Assert.NotEqual(oldClientId, NetworkManager.ClientId);
			Assert.Equal(friendCode, NetworkManager.GetFriendCode());

			Click(window, "Window/Waiting/OK");
			// OK goes back to the Title scene, and the boot runs again with the handed-off
			// account.
			Assert.True(Player.RunUntil(() => Application.loadedLevelName == "Title", 1f));
			Assert.True(Program.RunUntilRest(main, 30f));
			Assert.True(Player.RunUntil(() => main.getStep() == GameMain.GameStep.Game && !CommonFunc.isLoad, 5f));
			Assert.Equal("AreaHome", Application.loadedLevelName);
			Assert.Equal("引き継ぎ島", PlayerDataCenter.PlayerData.Name);
			Assert.Equal(777, PlayerDataCenter.PlayerData.Gold);
		}

		[Fact]
		public void AWrongOrExpiredHandOffCodeIsRefusedAndLeadsBackToTheCodeInput()
		{
			host = GameWorld.NewPlayer();
			string code = IssueCode();
			GameObject window = OpenCodeInput(host, out GameMain main);

			UIInput input = At(window, "Window/Code/Input").GetComponent<UIInput>();
			foreach (char key in "ZZZZ-ZZZZZZ") input.value += key;	// typed key by key, with a dash: the input takes it out
			// Ten characters, the dash removed.
			Assert.Equal("ZZZZZZZZZZ", input.value);
			Click(window, "Window/Code/Execute");
			Assert.True(Player.RunUntil(() => At(window, "Window/Error").activeSelf, 3f));
			Assert.Equal(LocalizeManager.LoadText("DATAMIGRATIONTEXT_37_CodeMismatchText"), Text(window, "Window/Error/Title"));
			Click(window, "Window/Error/Button");

			// The real code with its tenth character changed: if it ends in 'A' it gets 'B',
			// otherwise 'A', so it always differs. It is still refused as a mismatch, not as
			// expired.
			EnterCode(window, code.Substring(0, 9) + (code[9] == 'A' ? 'B' : 'A'));
			Assert.True(Player.RunUntil(() => At(window, "Window/Error").activeSelf, 3f));
			Assert.Equal(LocalizeManager.LoadText("DATAMIGRATIONTEXT_37_CodeMismatchText"), Text(window, "Window/Error/Title"));
			Click(window, "Window/Error/Button");
			Assert.True(At(window, "Window/Code").activeSelf);

			// Eight days on, past the seven-day limit, the right code is refused as expired rather
			// than as a mismatch.
			host.Server.Shift = TimeSpan.FromDays(8);
			EnterCode(window, code);
			Assert.True(Player.RunUntil(() => At(window, "Window/Error").activeSelf, 3f));
			Assert.Equal(LocalizeManager.LoadText("DATAMIGRATIONTEXT_41_CodeExpiredText"), Text(window, "Window/Error/Title"));
			Click(window, "Window/Error/Button");
			Assert.True(At(window, "Window/Code").activeSelf);
			// No refused attempt left a client id on the install.
			Assert.False(NetworkManager.HasClientIdRegisted());
		}

		// The menu's option button opens the settings window; its hand-off button opens the hand-off window.
		static HandOffWindowManager OpenHandOffWindow(bool fromMenu = true)
		{
			GameObject ui = Find("UI Root");
			if (fromMenu) Click(ui, "Anchor_BottomRight/Menu/Grid/BtnOption");
			// Each click is given a step so that the window it opens is there for the next click.
			Player.Step();
			Click(ui, "SettingWindow/Window/HandOff");
			Player.Step();
			return At(ui, "HandOFfWindow").GetComponent<HandOffWindowManager>();
		}

		[Fact]
		public void APlayerIssuesAHandOffCodeThatTheWindowKeepsUntilItsLimit()
		{
			host = GameWorld.NewPlayer();
			PlayerDataCenter.PlayerData.MysteryProgress = 7;	// the story opens the hand-off at 7
			PlayerDataCenter.PlayerData.Gold = 555;
			HandOffWindowManager window = OpenHandOffWindow();
			Assert.True(window.firstWindow.activeSelf);
			Assert.False(window.SuccessObj.activeSelf);
			Click(window.gameObject, "Window/Close");	// closed without a code: back to the settings
			Assert.True(Player.RunUntil(() => window == null && Find("UI Root/SettingWindow") != null, 2f));

			window = OpenHandOffWindow(false);
			Click(window.gameObject, "Window/OK");
			// Auto-save is held off from OK until the code is shown, and is on again after.
			Assert.False(CommonFunc.IsAutoSave);
			Assert.True(Player.RunUntil(() => window.SuccessObj.activeSelf, 3f));
			string code = window.handOffCodeLabel.text;
			DateTime limit = DateTime.ParseExact(window.limitLabel.text, "yyyy年M月d日　H時m分s秒", CultureInfo.InvariantCulture);
			Assert.Equal(10, code.Length);
			// Seven days from the server's time, with a minute of slack for the request and the
			// label's whole seconds.
			Assert.InRange(limit - NetworkManager.GetNetworkDateTime(), TimeSpan.FromDays(7) - TimeSpan.FromMinutes(1), TimeSpan.FromDays(7));
			// The code and the limit label are kept together under takeover_code, comma-separated;
			// this is what the window shows on reopening.
			Assert.Equal(code + "," + window.limitLabel.text, PlayerPrefs.GetString("takeover_code"));
			Assert.True(CommonFunc.IsAutoSave);

			Click(window.gameObject, "Window/Success/Next");
			Assert.True(Player.RunUntil(() => window._lastWindow.activeSelf, 1f));
			Click(window.gameObject, "Window/Last/OK");
			Assert.True(Player.RunUntil(() => window == null, 2f));
			// The last OK closes the settings window as well.
			Assert.Null(Find("SettingWindow"));

			window = OpenHandOffWindow();	// the code kept is shown again
			Assert.True(window.SuccessObj.activeSelf);
			Assert.Equal(code, window.handOffCodeLabel.text);
			var saved = GameServerHost.Wait<PlayerDataCore>(cb => NetworkManager.RequestUserLoad((ok, data) => cb(data)));
			Assert.Equal(555, saved.playerData.Gold);	// the window saved before it asked for the code

			host.Server.Shift = TimeSpan.FromDays(8);	// past the limit (the app reads the server's clock again as it resumes)
			Assert.True(GameServerHost.Wait<bool>(NetworkManager.UpdateNetworkSystem));
			Click(window.gameObject, "Window/Close");
			Assert.True(Player.RunUntil(() => window == null && Find("UI Root/SettingWindow") != null, 2f));
			window = OpenHandOffWindow(false);
			// Past the limit the kept code is no longer shown, and the window asks again.
			Assert.True(window.firstWindow.activeSelf);
			Assert.False(window.SuccessObj.activeSelf);
		}

		// The title screen as a player finds it while the boot loads: the logo tapped away, the master tables loading.
		static GameMain TitleWhileLoading()
		{
			GameMain main = GameWorld.StartApp();
			Assert.True(Player.RunUntil(() => main.getStep() == GameMain.GameStep.LogoWait, 1f));
			// A click anywhere taps the logo away.
			Input.QueueMouseClick(Vector3.zero);
			Assert.True(Player.RunUntil(() => main.getStep() == GameMain.GameStep.LoadMasterFileWait, 5f));
			return main;
		}

		[Fact]
		public void TheTitlesCacheClearHoldsTheBootClearsTheCacheAndGoesBackToTheStart()
		{
			host = new GameServerHost();
			GameMain main = TitleWhileLoading();
			GameObject title = Find("UI Root Title");
			Click(title, "Title/CacheClear");
			Player.Run(1f);
			// While the window is open the boot is held in Waiting; Cancel gives back the loading
			// step at once, before the window has gone.
			Assert.Equal(GameMain.GameStep.Waiting, main.getStep());
			Click(title, "CacheClearWindow/Window/Selection/Cancel");
			Assert.Equal(GameMain.GameStep.LoadMasterFileWait, main.getStep());
			Assert.True(Player.RunUntil(() => Find("CacheClearWindow") == null, 2f));

			Click(title, "Title/CacheClear");
			GameObject window = At(title, "CacheClearWindow");
			Player.Step();
			Click(window, "Window/Selection/Clear");
			Assert.True(Player.RunUntil(() => At(window, "Window/Message").activeSelf, 1f));
			Assert.False(At(window, "Window/Selection").activeSelf);
			// After the clear the asset bundles count as not loaded until the boot checks them
			// again.
			Assert.False(ResourceManager.Instance.IsLoadAssetBundleEnd(out float rate));
			Click(window, "Window/Message/ToTitle");
			Assert.True(Player.RunUntil(() => Application.loadedLevelName == "Title" && main.getStep() == GameMain.GameStep.LogoWait, 2f));

			Assert.True(Program.RunUntilRest(main, 30f));	// the boot runs again from its start, the asset bundles checked anew
			Assert.Equal("FirstPlay", Application.loadedLevelName);
			Assert.True(ResourceManager.Instance.IsLoadAssetBundleEnd(out rate));
		}

		[Fact]
		public void TheTitlesResetButtonForgetsThisInstallsAccountAndQuits()
		{
			host = GameWorld.NewPlayer();
			// The install that NewPlayer made, started again from the title.
			Player.Reset();
			TitleWhileLoading();
			Click(Find("UI Root Title"), "ClearUser");
			// The client id is forgotten at once, before the app quits.
			Assert.False(NetworkManager.HasClientIdRegisted());
			Assert.True(Player.RunUntil(() => Application.HasQuit, 1f));

			Player.Reset();	// started again, the install is a new player's
			GameMain main = GameWorld.StartApp();
			Assert.True(Program.RunUntilRest(main, 30f));
			Assert.Equal("FirstPlay", Application.loadedLevelName);
		}

		/// <summary>
		/// Null when no error window is open.
		/// </summary>
		static GameObject ErrorWindow() => ((NetworkMessageWindow)UnityEngine.Object.FindObjectOfType(typeof(NetworkMessageWindow)))?.gameObject;

		static void Escape()
		{
			Input.QueueKeyDown(KeyCode.Escape);
			// A tenth of a second of game time lets the game read the queued key.
			Player.Run(0.1f);
		}

		[Fact]
		public void EscapeAsksBeforeQuittingAndNoKeepsTheGameGoing()
		{
			host = GameWorld.NewPlayer();
			Escape();
			Assert.NotNull(Find("UI Root/ExitConfirmWindow"));
			Click(Find("ExitConfirmWindow"), "Window/Cancel");
			Assert.True(Player.RunUntil(() => Find("ExitConfirmWindow") == null, 2f));
			Assert.False(Application.HasQuit);

			Escape();
			Click(Find("ExitConfirmWindow"), "Window/Exit");
			// Exit quits at once, with no further step.
			Assert.True(Application.HasQuit);
		}

		[Fact]
		public void EscapeClosesAnOpenWindowOrTheQuestionInsteadOfAsking()
		{
			host = GameWorld.NewPlayer();
			CommonFunc.CreateCommonWarningWindow("お知らせ", "テスト", "OK");
			Assert.NotNull(Find("UI Root/WarningWindow"));
			// With a window open, Escape closes it and does not ask about quitting.
			Escape();
			Assert.Null(Find("ExitConfirmWindow"));
			Assert.True(Player.RunUntil(() => Find("WarningWindow") == null, 2f));

			Escape();
			Assert.NotNull(Find("ExitConfirmWindow"));
			// A second Escape closes the question, as No does.
			Escape();
			Assert.True(Player.RunUntil(() => Find("ExitConfirmWindow") == null, 2f));
			Assert.False(Application.HasQuit);
		}

		[Fact]
		public void AnErrorCodeFromTheServerIsShownRetrySendsTheRequestAgainAndBackToTitleGoesToTheStart()
		{
			host = new GameServerHost();
			PlayerPrefs.SetString(CommonConst.PREFS_KEY_CLIENT_ID, "0123456789abcdef");	// an install whose user the server does not hold
			PlayerPrefs.SetString(CommonConst.PREFS_KEY_SERVER_ID, "fedcba9876543210");
			GameMain main = GameWorld.StartApp();
			// The error window holds the boot, so it never comes to rest.
			Assert.False(Program.RunUntilRest(main, 10f));
			GameObject window = ErrorWindow();
			Assert.Equal(GameMain.GameStep.Waiting, main.getStep());
			Assert.Equal(LocalizeManager.LoadText("ERRORTEXT_4_ErrorTitle"), Text(window, "Window/Normal/Title"));
			// The window shows the code the server sent.
			Assert.Equal("-3", Text(window, "Window/Normal/Number"));

			Click(window, "Window/Buttons/RetryButton");
			// Retry drops the old window; the same refusal opens a new one.
			Assert.True(Player.RunUntil(() => window == null && ErrorWindow() != null, 2f));	// asked again, refused again
			window = ErrorWindow();
			Assert.Equal("-3", Text(window, "Window/Normal/Number"));

			Click(window, "Window/Buttons/TitleButton");
			Assert.True(Player.RunUntil(() => Application.loadedLevelName == "Title" && main.getStep() == GameMain.GameStep.LogoWait, 2f));
			Assert.Null(ErrorWindow());
			Assert.NotNull(TitleController.GetTitleController());
		}
	}
}
