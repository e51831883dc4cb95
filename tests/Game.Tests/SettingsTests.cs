using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The setting window that the menu's option button opens (sound switches, the help, terms and law pages in the web view,
	// the opening movie, the friend code), its push window and the local notifications scheduled on pause, the island name change
	// and the serial code; then their refusals.
	[Collection("Player")]
	public class SettingsTests : GameTest
	{
		readonly List<string> log = new List<string>();

		public SettingsTests() : base(GameWorld.NewPlayer())
		{
			PlayerDataCenter.PlayerData.MysteryProgress = 7;	// the story opens the settings' functions at 7
			Application.logMessageReceived += Logged;
		}

		public override void Dispose()
		{
			Application.logMessageReceived -= Logged;
			PlayerDataCenter.CropGrowEndPush = 1;	// a static the next install would read as it is
			base.Dispose();
		}

		void Logged(string condition, string stackTrace, LogType type) => log.Add(condition);

		static GameObject Find(string path) => GameObject.Find("UI Root/" + path);

		static void Click(string path) => Assert.True(NGUIHost.Click(Find(path)), path);

		static void OpenSettings()
		{
			Click("Anchor_BottomRight/Menu/Grid/BtnOption");
			Player.Step();
			Assert.NotNull(Find("SettingWindow"));
		}

		// A button of the setting window that closes it and opens another window.
		static GameObject OpenFromSettings(string button, string window)
		{
			OpenSettings();
			Click("SettingWindow/Window/" + button);
			Player.Step();
			Assert.Null(Find("SettingWindow"));
			return Find(window);
		}

		static void CloseAndWait(string window, string close = "Window/Close")
		{
			Click(window + "/" + close);
			Assert.True(Player.RunUntil(() => Find(window) == null, 2f), window + " stays open");
		}

		static bool SePlaying(SoundManager.SeName se) => SoundManager.Instance.checkSeClipPlaying(SoundManager.Instance.getSeAudioClip(se));

		[Fact]
		public void SettingWindowSwitchesTheSeAndTheBgm()
		{
			SoundBgm bgm = GameObject.Find("GameMain").GetComponent<SoundBgm>();
			AudioSource home = bgm.CurrentAudioSource;
			Assert.True(home.isPlaying);	// the home's music
			OpenSettings();
			UISprite se = Find("SettingWindow/Window/Se").GetComponent<UISprite>(), music = Find("SettingWindow/Window/Bgm").GetComponent<UISprite>();
			Assert.Equal("btt_bgm_1", se.spriteName);
			SoundManager.Instance.StopSeAll();

			Click("SettingWindow/Window/Se");
			Assert.Equal(0, PlayerPrefs.GetInt("Se"));
			Assert.Equal("btt_bgm_0", se.spriteName);
			Assert.False(SePlaying(SoundManager.SeName.Ok));
			Click("SettingWindow/Window/Se");
			Assert.Equal(1, PlayerPrefs.GetInt("Se"));
			Assert.True(SePlaying(SoundManager.SeName.Ok));

			Click("SettingWindow/Window/Bgm");
			Assert.Equal(0, PlayerPrefs.GetInt("Bgm"));
			Assert.Equal("btt_se_0", music.spriteName);
			Assert.False(home.isPlaying);
			Click("SettingWindow/Window/Bgm");
			Assert.Equal(1, PlayerPrefs.GetInt("Bgm"));
			Assert.True(bgm.CurrentAudioSource.isPlaying);
			Assert.Equal("AreaHome", bgm.CurrentAudioSource.clip.name);

			Click("SettingWindow/Window/Record");	// the records ask the platform's sign-in, which no service answers here
			Player.Run(1f);
			Assert.Contains("PlatformSocialGameService Login : False", log);
		}

		[Fact]
		public void SettingWindowOpensTheWebPagesTheFriendCodeAndTheOpeningMovie()
		{
			GameObject help = OpenFromSettings("Help", "WebViewWindow");
			WebViewObject view = help.GetComponentInChildren<WebViewObject>();
			Assert.StartsWith(NetworkManager.URLHelp + "?cid=" + WWW.EscapeURL(NetworkManager.ClientId) + "&sid=", view.Url);
			PlayerData player = PlayerDataCenter.PlayerData;
			Assert.EndsWith("&f_orb=" + player.FreeOrb + "&p_orb=" + player.PayOrb + "&friend_code=" + WWW.EscapeURL(NetworkManager.GetFriendCode()), view.Url);
			Assert.True(view.Visible);
			Assert.Equal("ヘルプ", help.transform.Find("Window/Title").GetComponent<UILabel>().text);
			Click("WebViewWindow/Window/BtnClose");	// the help goes back to the settings
			Player.Step();
			Assert.NotNull(Find("SettingWindow"));
			Assert.Null(Find("WebViewWindow"));
			Click("SettingWindow/Window/Close");
			Assert.True(Player.RunUntil(() => Find("SettingWindow") == null, 2f));

			foreach (var (button, url) in new[] { ("Kiyaku", NetworkManager.URLTerms), ("Shikin", NetworkManager.URLSettlement), ("Tokutei", NetworkManager.URLLaw) })
			{
				Assert.Equal(url, OpenFromSettings(button, "WebViewWindow").GetComponentInChildren<WebViewObject>().Url);
				CloseAndWait("WebViewWindow", "Window/BtnClose");
				Assert.Null(Find("SettingWindow"));
			}

			GameObject friendCode = OpenFromSettings("FriendCode", "FriendCodeWindow");
			Assert.Equal(NetworkManager.GetFriendCode(), friendCode.GetComponent<FriendCodeWindowManager>().friendCodeLabel.text);
			CloseAndWait("FriendCodeWindow", "Window/BtnClose");
			Assert.NotNull(Find("SettingWindow"));

			Click("SettingWindow/Window/Movie");
			Assert.NotNull(Find("Obstruction"));	// no touch while the movie is about to start
			Assert.Equal(CommonFunc.GameState.EVENT, CommonFunc.gameState);
			Player.Run(1f);
			Assert.Equal("Movie/opening_movie.mp4", Handheld.LastMovie);
			Assert.False(MovieController._isPlaying);
			Assert.Null(Find("Obstruction"));
			Assert.Equal(CommonFunc.GameState.NORMAL, CommonFunc.gameState);
		}

		[Fact]
		public void SoundSwitchesWaitForTheStoryAndTheMovieWaitsForTheOneThatIsPlaying()
		{
			PlayerDataCenter.PlayerData.MysteryProgress = 6;
			OpenSettings();
			SoundManager.Instance.StopSeAll();
			Click("SettingWindow/Window/Se");
			Click("SettingWindow/Window/Bgm");
			Assert.Equal(1, PlayerDataCenter.Se);
			Assert.Equal(1, PlayerDataCenter.Bgm);
			Assert.True(SePlaying(SoundManager.SeName.BEEP));

			PlayerDataCenter.PlayerData.MysteryProgress = 7;
			CommonFunc.gameState = CommonFunc.GameState.EVENT;
			Click("SettingWindow/Window/Se");
			Assert.Equal(1, PlayerDataCenter.Se);
			CommonFunc.gameState = CommonFunc.GameState.NORMAL;

			MovieController._isPlaying = true;	// the prologue's movie
			try
			{
				Click("SettingWindow/Window/Movie");
				Player.Run(1f);
				Assert.Null(Handheld.LastMovie);
				Assert.Null(Find("Obstruction"));
			}
			finally { MovieController._isPlaying = false; }
		}

		// The push window's switches, then the notifications that a pause schedules from the times the island holds.
		[Fact]
		public void PushWindowSwitchesANotificationOffAndThePauseSchedulesTheOthersFromTheirTimes()
		{
			GameObject push = OpenFromSettings("Push", "PushWindow");
			UISprite crop = push.transform.Find("Window/ScrollView/Grid/Crop").GetComponent<UISprite>();
			Assert.Equal("btt_push_1", crop.spriteName);
			Click("PushWindow/Window/ScrollView/Grid/Crop");
			Assert.Equal("btt_push_0", crop.spriteName);
			Assert.Equal(0, PlayerPrefs.GetInt("CropGrowEndPush"));
			Click("PushWindow/Window/ScrollView/Grid/Market");
			Click("PushWindow/Window/ScrollView/Grid/Market");
			Assert.Equal(1, PlayerDataCenter.MarketPush);
			CloseAndWait("PushWindow");
			Assert.NotNull(Find("SettingWindow"));	// closing goes back to the settings

			int now = CommonFunc.GetNowTime();
			PlayerDataCenter.CropUpdatePushTime(now + 600);
			PlayerDataCenter.CraftUpdatePushTime(now + 1200);
			PlayerDataCenter.QuestUpdatePushTime(now + 1800);
			PlayerDataCenter.StageData("AreaHome").GetAreaData("R06").BuildStart("2031001001");	// a house: 60 s to build
			PlayerDataCenter.MarketStreetUpdatePushTime(2, "Char02", "2010011005", now + 3000);
			Player.Pause(true);

			string[] entries = log.Where(l => l.StartsWith("LocalNotificationManager::Entry()")).ToArray();
			Assert.Equal(new[] { "CRAFT", "QUEST", "BUILDING", "MARKET_STREET" }, entries.Select(e => e.Split(' ')[3]));
			Assert.Matches(" / second : (60|59) / ", entries[2]);
			Assert.Contains(log, l => l.StartsWith("title(android only)") && l.Contains("たまねぎ") && Regex.IsMatch(l, " / seconds : (3000|299\\d) / "));	// the wares sold
			Assert.Equal(1, PlayerPrefs.GetInt("LocalNotificationIdCraft"));
			Assert.Equal(1, PlayerPrefs.GetInt("LocalNotificationIdMarketStreet2"));
			Assert.False(PlayerPrefs.HasKey("LocalNotificationIdPlant"));
			Assert.True(PlayerPrefs.HasKey("PlayerPrefis_LocalSave"));
		}

		[Fact]
		public void APassedTimeIsNotScheduledAndNothingIsDuringAnEvent()
		{
			int now = CommonFunc.GetNowTime();
			PlayerDataCenter.CropUpdatePushTime(now + 600);	// a crop sown, ripe in ten minutes
			CommonFunc.gameState = CommonFunc.GameState.EVENT;
			Player.Pause(true);
			Assert.DoesNotContain(log, l => l.StartsWith("LocalNotificationManager::Entry()"));
			Assert.False(PlayerPrefs.HasKey("PlayerPrefis_LocalSave"));
			Player.Pause(false);
			CommonFunc.gameState = CommonFunc.GameState.NORMAL;

			PlayerDataCenter.QuestUpdatePushTime(now - 5);
			Player.Pause(true);
			Assert.Matches("^LocalNotificationManager::Entry\\(\\) type : PLANT / second : (600|59\\d) / ", Assert.Single(log, l => l.StartsWith("LocalNotificationManager::Entry()")));
			Assert.False(PlayerPrefs.HasKey("LocalNotificationIdQuest"));
		}

		// The island name window checks the name and changes it on the server.
		[Fact]
		public void IslandNameWindowChangesTheNameOnTheServer()
		{
			GameObject window = OpenFromSettings("ChangeIslandName", "ChangeIslandNameWindow");
			UIInput input = window.GetComponentInChildren<UIInput>();
			Assert.Equal("テスト島", input.value);

			input.value = "星の 島★";	// typing keeps letters and digits only
			Assert.Equal("星の島", input.value);
			Click("ChangeIslandNameWindow/Window/OK");
			Assert.True(Player.RunUntil(() => Find("ChangeIslandNameWindow") == null, 5f));

			Assert.Equal("星の島", PlayerDataCenter.PlayerData.Name);
			Assert.Equal("星の島", PlayerPrefs.GetString(CommonConst.PREFS_KEY_PLAYER_NAME));
			Assert.Equal("星の島", GameServerHost.Wait<ResponseObjectUserCommon>(cb => NetworkManager.RequestUserLogin((ok, res) => cb(res))).data.name);
			Assert.Null(Find("SettingWindow"));	// a change closes the settings
		}

		[Fact]
		public void IslandNameWindowRefusesAnEmptyNameAndAnNgWordAndCutsALongOne()
		{
			GameObject window = OpenFromSettings("ChangeIslandName", "ChangeIslandNameWindow");
			UIInput input = window.GetComponentInChildren<UIInput>();
			input.value = "";
			Player.Step();
			Assert.False(NGUIHost.Click(Find("ChangeIslandNameWindow/Window/OK")));

			input.value = "あいうえおかきくけこさしす";
			Assert.Equal("あいうえおかきくけこ", input.value);

			input.value = "ばかの島";
			Player.Step();
			Click("ChangeIslandNameWindow/Window/OK");
			Player.Run(0.5f);
			Assert.True(window.transform.Find("Window/Failure").gameObject.activeSelf);
			Assert.Equal(LocalizeManager.LoadText("LOGINTEXT_10_LoginNameErrorNGword"), window.transform.Find("Window/Failure/Error").GetComponent<UILabel>().text);
			Assert.Equal("テスト島", PlayerDataCenter.PlayerData.Name);
			Assert.Equal("テスト島", GameServerHost.Wait<ResponseObjectUserCommon>(cb => NetworkManager.RequestUserLogin((ok, res) => cb(res))).data.name);

			Click("ChangeIslandNameWindow/Window/Failure/Back");
			Assert.True(Find("ChangeIslandNameWindow/Window/Input").activeSelf);
			CloseAndWait("ChangeIslandNameWindow");
			Assert.NotNull(Find("SettingWindow"));	// no change: back to the settings
		}

		// The serial code window sends nothing: each code it takes succeeds or fails at random.
		[Fact]
		public void SerialCodeWindowAnswersSuccessOrFailureAtRandomWithoutTheServer()
		{
			bool failed = false, done = false;
			for (int tries = 0; tries < 40 && !done; tries++)	// until a success after a failure
			{
				GameObject window = Find("InputCodeWindow") ?? OpenFromSettings("InputCode", "InputCodeWindow");
				UIInput input = window.GetComponentInChildren<UIInput>();
				Assert.False(window.transform.Find("Window/Input/OK").gameObject.activeSelf);
				input.value = "   ";
				Assert.False(window.transform.Find("Window/Input/OK").gameObject.activeSelf);
				input.value = "ABCD1234";
				Assert.Equal("これでいいですか？", window.transform.Find("Window/Input/Detail").GetComponent<UILabel>().text);
				Click("InputCodeWindow/Window/Input/OK");

				if (window.transform.Find("Window/Failure").gameObject.activeSelf)
				{
					failed = true;
					Assert.Equal("ABCD1234", window.transform.Find("Window/Failure/Code").GetComponent<UILabel>().text);
					Assert.Equal(LocalizeManager.LoadText("OPTIONSERIALTEXT_4_HTML"), window.transform.Find("Window/Failure/Error").GetComponent<UILabel>().text);
					Click("InputCodeWindow/Window/Failure/Back");
					input.value = "";
					continue;
				}
				done = failed;
				Assert.True(window.transform.Find("Window/Success").gameObject.activeSelf);
				Assert.Equal("○○通信5月号のプレゼントを受け取りました。", window.transform.Find("Window/Success/Present").GetComponent<UILabel>().text);
				CloseAndWait("InputCodeWindow", "Window/Success/OK");
				Assert.Null(Find("SettingWindow"));
			}
			Assert.True(done);

			OpenFromSettings("InputCode", "InputCodeWindow");
			CloseAndWait("InputCodeWindow");
			Assert.NotNull(Find("SettingWindow"));	// closed without a code: back to the settings
		}
	}
}
