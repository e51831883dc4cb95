/*
 * Drives a new GameMain against a new server host through its first-run screens: each frame
 * Player.RunUntil polls the scene graph, and the test clicks NGUI objects it finds by path. The
 * constructor builds the app once per fact, so every fact starts with OpenTerms to reach the
 * FirstPlay scene before it can find any window. The first fact records poem names and talk lines
 * as they appear and compares them with fixed lists. It then checks that the entered name reached
 * both the local player data and the server's login answer. The second fact declines the terms and
 * then boots the same GameMain through OpenTerms a second time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StandInPlayer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// A new player's first play, from GameMain's start (the Title scene as the Player opens it) to GameStep.Game in AreaHome: the terms
	// (KiyakuWindow), the four poems (PoemObject), the prologue event 3070100003 (EventManager, TalkManager, CommandPrologue) with its name
	// window (CreateUserWindow, RequestUserAdd), then GameMain's FirstPlayScenEnd. Then its refusals: terms declined, an empty name, an NG word.
	[Collection("Player")]
	public class OnboardingTests : GameTest
	{
		/// <summary>
		/// The app under test; its getStep tells the asserts which GameStep the flow has reached.
		/// </summary>
		readonly GameMain main;

		public OnboardingTests() : base(new GameServerHost())
		{
			// StartApp runs in the constructor, so each fact gets its own GameMain and no fact
			// shares a boot with another.
			main = GameWorld.StartApp();
		}

		// The boot of a new install ends in the FirstPlay scene, where the terms window opens.
		GameObject OpenTerms()
		{
			// A false result means the boot did not settle within 30 seconds of frames.
			Assert.True(Program.RunUntilRest(main, 30f));
			Assert.Equal("FirstPlay", Application.loadedLevelName);
			// The window can appear some frames after the scene has loaded, so the test waits for
			// it before the Find that returns it.
			Assert.True(Player.RunUntil(() => GameObject.Find("UI Root FirstPlay/KiyakuWindow") != null, 2f));
			return GameObject.Find("UI Root FirstPlay/KiyakuWindow");
		}

		// Taps through the prologue's talk until done(): each line shown (its arrow up) is kept in lines and tapped on.
		static bool Talk(List<string> lines, Func<bool> done, float maxSeconds = 60f)
		{
			return Player.RunUntil(() =>
			{
				// Find returns null while no talk window exists, and then the frame only checks
				// done().
				GameObject arrow = GameObject.Find("TalkWindow/Right/AnchorBottom/Chara/ArrowCollider");
				if (arrow != null && arrow.activeInHierarchy)
				{
					// The colour tag at the start of the text is removed so lines compare as plain
					// text.
					string line = GameObject.Find("TalkWindow/Right/AnchorBottom/Balloon/Text/Label").GetComponent<UILabel>().text.Replace("[4C2408]", "");
					// A line stays up for several frames, so it is added only when it differs from
					// the last one kept; two equal lines in a row would be recorded once.
					if (lines.LastOrDefault() != line) lines.Add(line);
					NGUIHost.Click(arrow);
				}
				// done() is tested after any click in the same frame.
				return done();
			}, maxSeconds);
		}

		static GameObject NameWindow() => GameObject.Find("UI Root FirstPlay/CreateUserWindow");

		static bool EnterName(GameObject window, string name)
		{
			// Setting value passes the text through the window's change handling before OK is
			// clicked; the result is that of the click on OK.
			window.transform.Find("Window/Input/Name").GetComponent<UIInput>().value = name;
			return NGUIHost.Click(window.transform.Find("Window/Input/OK").gameObject);
		}

		[Fact]
		public void ANewPlayerAgreesReadsThePoemsNamesTheIslandInThePrologueAndPlaysInAreaHome()
		{
			GameObject terms = OpenTerms();
			Assert.True(NGUIHost.Click(terms.transform.Find("Window/Kiyaku/Terms").gameObject));	// the terms page, in a web view
			// One frame lets the web view window be built before it is looked up.
			Player.Step();
			WebViewObject page = GameObject.Find("UI Root FirstPlay/WebViewWindow/Window/WebViewObject").GetComponent<WebViewObject>();
			Assert.Equal(NetworkManager.URLLawTop, page.Url);
			Assert.True(page.Visible);
			Assert.True(NGUIHost.Click(GameObject.Find("WebViewWindow/Window/BtnClose")));
			// The window is removed some frames after the close click, so the terms are tapped
			// only once it is gone.
			Assert.True(Player.RunUntil(() => GameObject.Find("WebViewWindow") == null, 2f));
			Assert.True(NGUIHost.Click(terms.transform.Find("Window/Kiyaku/OK").gameObject));

			var poems = new List<string>();
			Assert.True(Player.RunUntil(() =>
			{
				GameObject poem = GameObject.Find("UI Root FirstPlay/PoemObject(Clone)");
				// With no poem object, the empty array adds nothing.
				Transform[] shown = poem == null ? new Transform[0] : poem.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToArray();
				// Only a frame with exactly one active poem counts, and a name is added only when
				// it changes, so a poem shown for many frames is recorded once.
				if (shown.Length == 1 && poems.LastOrDefault() != shown[0].name) poems.Add(shown[0].name);
				return GameObject.Find("UI Root FirstPlay/TalkWindow") != null;
			}, 30f));
			Assert.Null(GameObject.Find("KiyakuWindow"));
			Assert.Equal(new[] { "Poem1", "Poem2", "Poem3", "Poem4" }, poems);

			var lines = new List<string>();
			Assert.True(Talk(lines, () => NameWindow() != null));
			Assert.Equal(new[] { "……ここはどこだろう。", "目が覚めたかい？\nここは小さな島だよ。", "地震だ！\nでも大丈夫、すぐおさまるよ。" }, lines);
			Assert.True(EnterName(NameWindow(), "ハヤテ島"));
			// After the name is entered, the talk goes on until GameMain reaches GameStep.Game
			// with no load running.
			Assert.True(Talk(lines, () => main.getStep() == GameMain.GameStep.Game && !CommonFunc.isLoad));

			Assert.Equal("ぼくはハヤテ。よろしくね！", lines.Last());
			Assert.Equal("AreaHome", Application.loadedLevelName);
			Assert.False(EventManager.IsEvent);
			Assert.Equal("ハヤテ島", PlayerDataCenter.PlayerData.Name);
			// A fresh login shows that the server stored the name under the client id saved in
			// PlayerPrefs.
			var login = GameServerHost.Wait<ResponseObjectUserCommon>(cb => NetworkManager.RequestUserLogin((ok, res) => cb(res)));
			Assert.Equal("ハヤテ島", login.data.name);
			Assert.Equal(PlayerPrefs.GetString(CommonConst.PREFS_KEY_CLIENT_ID), login.data.client_id);
		}

		[Fact]
		public void DecliningTheTermsGoesBackToTheStartAndTheNameWindowRefusesAnEmptyNameAndAnNgWord()
		{
			Assert.True(NGUIHost.Click(OpenTerms().transform.Find("Window/Kiyaku/Cancel").gameObject));
			// Cancel sends GameMain back to LogoWait in the Title scene, from which OpenTerms
			// boots to FirstPlay again.
			Assert.True(Player.RunUntil(() => Application.loadedLevelName == "Title" && main.getStep() == GameMain.GameStep.LogoWait, 3f));
			Assert.NotNull(TitleController.GetTitleController());

			Assert.True(NGUIHost.Click(OpenTerms().transform.Find("Window/Kiyaku/OK").gameObject));
			Assert.True(Talk(new List<string>(), () => NameWindow() != null));
			GameObject window = NameWindow();

			Assert.False(EnterName(window, " "));	// OK is shut while the name is empty
			// The click goes through, but the name is refused on the client: the failure panel
			// shows the word, no client id is registered and GameMain stays in FirstPlay.
			Assert.True(EnterName(window, "ばかの島"));
			Player.Run(1f);
			Assert.True(window.transform.Find("Window/Failure").gameObject.activeSelf);
			Assert.Equal("ばかの島", window.transform.Find("Window/Failure/Word").GetComponent<UILabel>().text);
			Assert.Equal(LocalizeManager.LoadText("LOGINTEXT_10_LoginNameErrorNGword"), window.transform.Find("Window/Detail").GetComponent<UILabel>().text);
			Assert.False(NetworkManager.HasClientIdRegisted());
			Assert.Equal(GameMain.GameStep.FirstPlay, main.getStep());

			// The failure panel's OK brings the input panel back, so a second name can be tried in
			// the same window.
			Assert.True(NGUIHost.Click(window.transform.Find("Window/Failure/OK").gameObject));
			Assert.True(window.transform.Find("Window/Input").gameObject.activeSelf);
			Assert.True(EnterName(window, "ハヤテ島"));
			Assert.True(Player.RunUntil(() => NameWindow() == null, 3f));
			Assert.True(NetworkManager.HasClientIdRegisted());
		}
	}
}
