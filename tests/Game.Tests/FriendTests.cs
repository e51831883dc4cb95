/*
 * Drives the friend features through the UI of one booted player, Aki, against the in-process
 * server, with other players added as separate server users. AddIsland switches to another
 * device's storage, registers a user from the island data now in memory and runs optional calls as
 * that user. A test can therefore change Aki's data before the call and restore it after, which
 * gives the friend a different island. OpenFriendList, Search and AssertArrived wrap the clicks
 * and frame-stepping waits the tests repeat. GameServerHost.Wait checks server-side results by
 * stepping frames until a network callback answers.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The friend list and the search by friend code, a visit to a friend's island (like, favourite, home), sharing the
	// friend code, Facebook; each from the menu or the window that starts it, then the refusals their code checks. The friends are other
	// users on the stand-in server, registered from other devices.
	[Collection("Player")]
	public class FriendTests : GameTest
	{

		/// <summary>
		/// Each test gets a fresh player named Aki, and the base class disposes the host at the
		/// end. That Dispose fails the test on any exception or logged error.
		/// </summary>
		public FriendTests() : base(GameWorld.NewPlayer("Aki"))
		{
			PlayerDataCenter.PlayerData.MysteryProgress = 7;	// the story has opened the friends
		}

		/// <summary>Another player named name, registered from their own device with the island data now in memory, who then makes the calls
		/// asThem; back on this install with its name. Returns their friend code.</summary>
		internal static string AddIsland(GameServerHost host, string name, Action asThem = null)
		{
			// AddUser sets PlayerData.Name to the other player's name, so Aki's name is saved here
			// and put back once the other device's calls return.
			string mine = PlayerDataCenter.PlayerData.Name, code = null;
			// Everything inside runs under the other device's persistentDataPath, so AddUser
			// creates a separate server user and GetFriendCode reads that user's code, not Aki's.
			host.OnOtherDevice(name, () => {
				GameServerHost.AddUser(name);
				code = NetworkManager.GetFriendCode();
				// asThem runs while still on the other device, so its requests go out as that
				// user; when it is null nothing more is sent.
				asThem?.Invoke();
			});
			// Only the name is restored here; any other field the caller changed before the call
			// stays changed until the caller sets it back.
			PlayerDataCenter.PlayerData.Name = mine;
			return code;
		}

		static Transform OpenFriendList()
		{
			Assert.True(NGUIHost.Click(UI("Anchor_BottomRight/Menu/Grid/BtnFriend")));
			// The window is looked up straight after the click without stepping a frame, so it
			// must exist once the click is handled; if it is missing, the lookup throws.
			Transform window = UI("FriendListWindow").transform;
			Assert.True(Player.RunUntil(() => !FriendDataCenter.IsLoadingFriendData, 3f));	// the recommended islands
			return window;
		}

		/// <summary>
		/// Children without a FriendListIcon are skipped, and the names are sorted so the order the
		/// server returns does not matter: icons for Ren and Mio give {"Mio", "Ren"}.
		/// </summary>
		static string[] Islands(Transform list) =>
			list.Cast<Transform>().Where(t => t.GetComponent<FriendListIcon>() != null).Select(t => t.Find("Plate/IslandName").GetComponent<UILabel>().text).OrderBy(n => n).ToArray();

		static void Search(Transform window, string code)
		{
			window.Find("Window/Search/Input").GetComponent<UIInput>().value = code;
			Assert.True(NGUIHost.Click(window.Find("Window/Search/BtnOk").gameObject));
			// The search counts as answered once the window's close button is active again, with
			// at most 3 seconds stepped.
			Assert.True(Player.RunUntil(() => window.Find("Window/BtnClose").gameObject.activeSelf, 3f));
		}

		static void AssertArrived(CommonConst.IslandKind kind)
		{
			// Up to 5 seconds are stepped until the island has loaded, then the island kind is
			// checked and one more frame is stepped before callers look up its UI.
			Assert.True(Player.RunUntil(() => !CommonFunc.isLoad, 5f));
			Assert.Equal(kind, CommonFunc.islandKind);
			Player.Step();
		}

		[Fact]
		public void TheFriendListRecommendsIslandsShowsFollowersAndFindsOneByItsCodeToFavourite()
		{
			// Aki's code is read before AddIsland, because inside it GetFriendCode returns the
			// other device's code.
			string akiCode = NetworkManager.GetFriendCode();
			// Ren looks Aki up by code and adds him, which makes Ren one of Aki's followers; Mio
			// adds no one.
			string renCode = AddIsland(host, "Ren", () => {
				FriendData aki = GameServerHost.Wait<FriendData>(cb => NetworkManager.RequestFriendSearch(akiCode, cb));
				Assert.True(GameServerHost.Wait<bool>(cb => NetworkManager.RequestFriendAdd(aki, cb)));
			});
			AddIsland(host, "Mio");

			Transform window = OpenFriendList();
			Assert.Equal(new[] { "Mio", "Ren" }, Islands(window.Find("Window/Recommend")));
			// With islands to recommend, the result label stays empty.
			Assert.Equal(string.Empty, window.Find("Window/Result").GetComponent<UILabel>().text);
			Assert.True(NGUIHost.Click(window.Find("Window/Tabs/2Favorite/Tab").gameObject));
			// There are no favourites yet, so the label shows the localized no-favourites text.
			Assert.True(Player.RunUntil(() => window.Find("Window/Result").GetComponent<UILabel>().text == LocalizeManager.LoadText("FRIENDTEXT_6_FriendNullLike"), 3f));
			Assert.True(NGUIHost.Click(window.Find("Window/Tabs/3Follower/Tab").gameObject));
			// The follower page fills after the tab click, so the test waits for its length before
			// comparing names.
			Assert.True(Player.RunUntil(() => Islands(window.Find("Window/Follower")).Length == 1, 3f));
			Assert.Equal(new[] { "Ren" }, Islands(window.Find("Window/Follower")));

			Assert.True(NGUIHost.Click(window.Find("Window/Tabs/4Search/Tab").gameObject));
			// With the input still empty, the OK button starts hidden.
			Assert.False(window.Find("Window/Search/BtnOk").gameObject.activeSelf);
			Search(window, renCode);
			Transform result = UI("FriendSearchResultWindow").transform;
			Assert.Equal("Ren", result.Find("Window/IslandName").GetComponent<UILabel>().text);
			Assert.True(NGUIHost.Click(result.Find("Window/BtnFavorite").gameObject));
			// Favouriting from the search result reaches the server: the friend list fetched right
			// after holds Ren alone.
			FriendData[] favourites = GameServerHost.Wait<FriendData[]>(cb => NetworkManager.RequestFriendList((ok, list) => cb(list)));
			Assert.Equal("Ren", Assert.Single(favourites).IslandName);

			// a code no island has
			Assert.True(NGUIHost.Click(result.Find("Window/BtnClose").gameObject));
			Assert.True(Player.RunUntil(() => UI("FriendSearchResultWindow") == null, 2f));
			// No registered island has this code. The error appears in the search detail label
			// behind an NGUI colour tag, and no result window opens.
			Search(window, "000000000");
			Assert.Equal("[FF4600]" + LocalizeManager.LoadText("FRIENDTEXT_16_FriendCodeError"), window.Find("Window/Search/Detail").GetComponent<UILabel>().text);
			Assert.Null(UI("FriendSearchResultWindow"));

			// tabs tapped before their lists arrive: each list goes to its own page, and the page last tapped stays shown
			Assert.True(NGUIHost.Click(window.Find("Window/BtnClose").gameObject));
			Assert.True(Player.RunUntil(() => UI("FriendListWindow") == null, 2f));
			Assert.True(NGUIHost.Click(UI("Anchor_BottomRight/Menu/Grid/BtnFriend")));
			window = UI("FriendListWindow").transform;
			Assert.True(NGUIHost.Click(window.Find("Window/Tabs/3Follower/Tab").gameObject));	// refused while the recommended islands load
			Assert.True(NGUIHost.Click(window.Find("Window/Tabs/4Search/Tab").gameObject));
			// One second lets both pending lists arrive.
			Player.Run(1f);
			Assert.Equal(new[] { "Mio" }, Islands(window.Find("Window/Recommend")));	// Ren is a favourite now
			Assert.True(NGUIHost.Click(window.Find("Window/Tabs/3Follower/Tab").gameObject));
			Assert.True(NGUIHost.Click(window.Find("Window/Tabs/4Search/Tab").gameObject));
			// This time both taps are accepted; after a second the follower page holds Ren while
			// the search page, tapped last, stays shown.
			Player.Run(1f);
			Assert.Equal(new[] { "Ren" }, Islands(window.Find("Window/Follower")));
			Assert.True(window.Find("Window/Search").gameObject.activeSelf);
			Assert.False(window.Find("Window/Follower").gameObject.activeSelf);
		}

		[Fact]
		public void AFriendsIslandIsBuiltFromItsOwnDataAndIsLikedAndFavouritedBeforeGoingHome()
		{
			// Ren's island: level 12 and a field at L05 that Aki's island does not have
			PlayerData player = PlayerDataCenter.PlayerData;
			// Ground 0 of L05 in the home stage is made a field before AddIsland, so Ren's saved
			// island has it. Setting it back afterwards keeps it out of Aki's island.
			Ground ground = PlayerDataCenter.StageData("AreaHome").GetAreaData("L05").GetGround(0);
			int lv = player.Lv;
			// Level 12 is sent as Ren's level and later read from the visit header; Aki's own
			// level is restored right after registration.
			player.Lv = 12;
			ground.GroundType = CommonConst.GroundType.FIELD;
			string renCode = AddIsland(host, "Ren");
			player.Lv = lv;
			ground.GroundType = CommonConst.GroundType.NONE;

			Transform window = OpenFriendList();
			// Ren is the only recommendable island, so the page holds exactly one icon; Single
			// fails on zero or several.
			Transform icon = window.Find("Window/Recommend").Cast<Transform>().Single(t => t.GetComponent<FriendListIcon>() != null);
			Assert.True(NGUIHost.Click(icon.gameObject));
			AssertArrived(CommonConst.IslandKind.FRIEND_ISLAND);
			Transform friend = UI("Anchor_TopCenter/FriendData").transform;
			Assert.Equal("12", friend.Find("LevelBg/Level").GetComponent<UILabel>().text);
			Assert.Equal("Ren", friend.Find("IslandPlate/IslandName").GetComponent<UILabel>().text);
			Assert.Equal("0", friend.Find("LikeCount").GetComponent<UILabel>().text);
			// The ridge object for the L05 field exists only if the island was built from Ren's
			// data.
			Assert.NotNull(GameObject.Find("GroundObject/FieldRidgeL050"));
			Assert.Null(UI("Anchor_BottomLeft/BtnShop"));

			// one like per island; the favourite is kept on the way home
			Assert.True(NGUIHost.Click(friend.Find("LikeBtn").gameObject));
			Assert.True(Player.RunUntil(() => friend.Find("LikeCount").GetComponent<UILabel>().text == "1", 3f));
			// The second like is clicked without asserting the click. After half a second the
			// count is still 1 and the button shows the liked sprite.
			NGUIHost.Click(friend.Find("LikeBtn").gameObject);
			Player.Run(0.5f);
			Assert.Equal("1", friend.Find("LikeCount").GetComponent<UILabel>().text);
			Assert.Equal("btt_like_1", friend.Find("LikeBtn").GetComponent<UISprite>().spriteName);
			// The favourite is checked through the server's friend list only after returning home.
			Assert.True(NGUIHost.Click(friend.Find("FavoriteBtn").gameObject));
			Assert.True(NGUIHost.Click(UI("Anchor_BottomRight/BtnHome")));
			AssertArrived(CommonConst.IslandKind.MY_ISLAND);
			Assert.Null(GameObject.Find("GroundObject/FieldRidgeL050"));
			Assert.NotNull(UI("Anchor_BottomLeft/BtnShop"));
			FriendData ren = Assert.Single(GameServerHost.Wait<FriendData[]>(cb => NetworkManager.RequestFriendList((ok, list) => cb(list))));
			// The like was stored on the server as well.
			Assert.Equal(1, ren.LikeCount);

			// again through the search: liked and favourite already; taking the favourite back removes it on the way home
			window = OpenFriendList();
			NGUIHost.Click(window.Find("Window/Tabs/4Search/Tab").gameObject);
			Search(window, renCode);
			Assert.True(NGUIHost.Click(UI("FriendSearchResultWindow/Window/BtnGoIsland")));
			AssertArrived(CommonConst.IslandKind.FRIEND_ISLAND);
			friend = UI("Anchor_TopCenter/FriendData").transform;
			// The visit header fills after loading. Waiting on the like count covers that delay
			// before the sprites are compared.
			Assert.True(Player.RunUntil(() => friend.Find("LikeCount").GetComponent<UILabel>().text == "1", 3f));
			Assert.Equal("btt_like_1", friend.Find("LikeBtn").GetComponent<UISprite>().spriteName);
			Assert.Equal("btt_favorite_1", friend.Find("FavoriteBtn").GetComponent<UISprite>().spriteName);
			// Tapping favourite on an island already favourited clears it, so the server's list is
			// empty after going home.
			Assert.True(NGUIHost.Click(friend.Find("FavoriteBtn").gameObject));
			Assert.True(NGUIHost.Click(UI("Anchor_BottomRight/BtnHome")));
			AssertArrived(CommonConst.IslandKind.MY_ISLAND);
			Assert.Empty(GameServerHost.Wait<FriendData[]>(cb => NetworkManager.RequestFriendList((ok, list) => cb(list))));
		}

		static Transform OpenSettings()
		{
			Assert.True(NGUIHost.Click(UI("Anchor_BottomRight/Menu/Grid/BtnOption")));
			// One frame lets the settings window appear before it is looked up.
			Player.Step();
			return UI("SettingWindow").transform;
		}

		[Fact]
		public void TheFriendCodeWindowShowsTheCodeAndSharesItAsAnInvitation()
		{
			Assert.True(NGUIHost.Click(OpenSettings().Find("Window/FriendCode").gameObject));
			Player.Step();
			Transform window = UI("FriendCodeWindow").transform;
			string code = NetworkManager.GetFriendCode();
			Assert.Equal(code, window.Find("Window/FriendCode").GetComponent<UILabel>().text);
			// The invitation is the localized default text with the code inserted, then
			// URL-escaped; Contains checks that escaping left the code intact.
			string invitation = WWW.EscapeURL(string.Format(LocalizeManager.LoadText("INVITETEXT_3_InviteDefaultText"), code));
			Assert.Contains(code, invitation);

			NGUIHost.Click(window.Find("Window/BtnTwitter").gameObject);
			// Each share button opens a URL built from the same escaped text, and
			// Application.LastOpenedURL holds the last one opened.
			Assert.Equal("http://twitter.com/intent/tweet?text=" + invitation, Application.LastOpenedURL);
			NGUIHost.Click(window.Find("Window/BtnLine").gameObject);
			Assert.Equal("http://line.naver.jp/R/msg/text/?" + invitation, Application.LastOpenedURL);
			NGUIHost.Click(window.Find("Window/BtnMail").gameObject);
			Assert.Equal("mailto:Title?subject=subject&body=" + invitation, Application.LastOpenedURL);

			NGUIHost.Click(window.Find("Window/BtnClose").gameObject);
			Assert.True(Player.RunUntil(() => UI("FriendCodeWindow") == null, 2f));
			// Closing the code window leaves the settings window open.
			Assert.NotNull(UI("SettingWindow"));
		}

		[Fact]
		public void FacebookLoginIsCancelledSoNothingIsLinked()
		{
			Transform settings = OpenSettings();
			Assert.True(NGUIHost.Click(settings.Find("Window/Facebook").gameObject));
			// One second lets the login attempt end as cancelled.
			Player.Run(1f);
			// The button label stays on the localized OPTIONINDEXTEXT_3 text. No login state,
			// stored user id or Facebook id remains.
			Assert.Equal(LocalizeManager.LoadText("OPTIONINDEXTEXT_3_OptionButtonFBdisconnect"), settings.Find("Window/Facebook/Label").GetComponent<UILabel>().text);
			Assert.False(FacebookManager.Instance.IsLogin());
			Assert.False(PlayerPrefs.HasKey("FACEBOOK_USER_ID"));
			Assert.True(string.IsNullOrEmpty(PlayerDataCenter.FacebookId));
		}
	}
}
