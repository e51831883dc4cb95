using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The post's presents and the news, the shrine's lottery (its prize comes as a present); each from the object on the
	// island or the menu that starts it, then the refusals their code checks.
	[Collection("Player")]
	public class PresentTests : GameTest
	{

		public PresentTests() : base(GameWorld.NewPlayer("Aki"))
		{
			PlayerDataCenter.PlayerData.MysteryProgress = 7;
		}

		/// <summary>
		/// Asks the server for the present list and steps frames until it answers; the ok flag is
		/// dropped and only the list is returned.
		/// </summary>
		static List<PresentData> UpdatePresents() => GameServerHost.Wait<List<PresentData>>(cb => NetworkManager.UpdatePresentList((ok, list) => cb(list)));

		// An event of the server's whose prize (count of item) is sent to the player as a present when they clear it.
		void EventPrize(string eventId, string item, int count)
		{
			// The event is open from an hour before the server's now to a day after, so clearing
			// it right away falls inside its window.
			host.Server.Events.Add(new GameServer.Server.Event { EventId = eventId, Comment = "島のお祭り", PrizeItemId = item, PrizeNum = count,
				Start = host.Server.Now.AddHours(-1), End = host.Server.Now.AddDays(1) });
			// Clearing the event is what makes the server send its prize to the player as a
			// present.
			Assert.True(GameServerHost.Wait<bool>(cb => NetworkManager.RequestEventClear(eventId, "1", (ok, prizes) => cb(ok))));
		}

		static void Close(string window)
		{
			// Takes the last UIButton under the window to be its close button, then waits until
			// the window is gone from the UI root.
			Assert.True(NGUIHost.Click(UI(window).GetComponentsInChildren<UIButton>().Last().gameObject));
			Assert.True(Player.RunUntil(() => UI(window) == null, 2f));
		}

		/// <summary>
		/// Counts only active rows, so a row hidden after its present is taken no longer counts.
		/// </summary>
		static int Rows(Transform grid) => grid.Cast<Transform>().Count(t => t.gameObject.activeSelf);

		[Fact]
		public void ThePostListsThePresentsAndTakingOneAddsItToThePlayer()
		{
			// orbs (the tutorial's reward), gold from Ren who thanks for a felled tree (a friend's present), crops (an event's prize)
			Assert.True(GameServerHost.Wait<bool>(NetworkManager.RequestPresentTutorial));
			// Ren asks for tree L12 of AreaHome to be felled, the player fells it, then Ren's
			// device sees that it was done. After that order, Ren's thanks arrives as a gold
			// present.
			var tree = new TreeStatus();
			tree.SetData("AreaHome", "L12");
			FriendData ren = GameServerHost.Wait<FriendData>(cb => NetworkManager.RequestFriendSearch(
				FriendTests.AddIsland(host, "Ren", () => Assert.True(GameServerHost.Wait<bool>(c => NetworkManager.RequestCutDownRequest(tree, c)))), cb));
			Assert.True(GameServerHost.Wait<bool>(cb => NetworkManager.RequestCutDownExecute(ren, tree, cb)));
			host.OnOtherDevice("Ren", () => Assert.True(GameServerHost.Wait<bool>(cb => NetworkManager.RequestCutDownShown(tree, cb))));
			EventPrize("9000000001", "2010011002", 3);
			UpdatePresents();
			PlayerData player = PlayerDataCenter.PlayerData;
			// Holdings are read after the list is updated and before any present is taken, so the
			// checks below measure exactly what the three presents add.
			int orb = player.FreeOrb, gold = player.Gold, crops = PlayerDataCenter.PlayerItemData.GetItemCount("2010011002");

			GameObject post = GameObject.Find("Building/Post/Post");
			// The post's Present mark shows while presents wait.
			Assert.True(Player.RunUntil(() => post.transform.Find("Present").gameObject.activeSelf, 1f));
			post.SendMessage("OnClickEvent");
			Player.Step();
			Transform grid = UI("PresentWindow/Window/Grid").transform;
			Assert.Equal(new[] { "チュートリアル報酬 × 10", "お礼の手紙 × 100", "クエスト報酬 × 3" }, grid.Cast<Transform>().Select(t => t.Find("Title").GetComponent<UILabel>().text));
			// The limit is 30 days from the server's now; either text can appear depending on how
			// the remaining time rounds.
			Assert.Matches("^(29日23時間|30日0時間)", grid.GetChild(0).Find("Day").GetComponent<UILabel>().text);	// 30 days from the server's now, by the game's clock

			// Always takes the top row. With three rows the first take leaves 2, then 1, then 0,
			// and the rows come in the order tutorial orbs, gold, crops.
			foreach (string taken in new[] { "オーブ ×10", "ゴールド ×100", MasterDataCenter.getMasterItemText["2010011002"].Name + " ×3" })
			{
				Assert.True(NGUIHost.Click(grid.GetChild(0).Find("Btn").gameObject));
				Assert.True(Player.RunUntil(() => UI("PostConfirmWindow") != null, 3f));
				Assert.Equal(taken, UI("PostConfirmWindow/Window/Win1/Title").GetComponent<UILabel>().text);
				int left = Rows(grid) - 1;
				Close("PostConfirmWindow");
				Assert.Equal(left, Rows(grid));
			}
			Assert.Equal(orb + 10, player.FreeOrb);
			Assert.Equal(gold + 100, player.Gold);
			Assert.Equal(crops + 3, PlayerDataCenter.PlayerItemData.GetItemCount("2010011002"));
			Assert.Equal(1, PlayerDataCenter.GetAchieveData(((int)CommonConst.AchieveAction.FRIEND_RESCUE).ToString()).Count);
			// The server holds no present once all three are taken, and a frame later the post's
			// mark is hidden.
			Assert.Empty(UpdatePresents());
			Player.Step();
			Assert.False(post.transform.Find("Present").gameObject.activeSelf);
		}

		[Fact]
		public void APresentPastItsLimitIsNoLongerOfferedAndOneTheSiloCannotHoldStaysInThePost()
		{
			EventPrize("9000000002", "2000000002", 500);
			UpdatePresents();
			// the gold's limit passes while the post is open: the server refuses the tap on it, and the player keeps no gold
			GameObject.Find("Building/Post/Post").SendMessage("OnClickEvent");
			Player.Step();
			GameObject gold = Assert.Single(UI("PresentWindow/Window/Grid").transform.Cast<Transform>()).Find("Btn").gameObject;
			// Moves the server's clock past the presents' 30-day limit after the window already
			// lists the gold.
			host.Server.Shift = TimeSpan.FromDays(31);
			int before = Data.Gold;
			Assert.True(NGUIHost.Click(gold));
			// The button's collider comes back once the server's refusal has been handled.
			Assert.True(Player.RunUntil(() => gold.GetComponent<BoxCollider>().enabled, 3f));
			Assert.Equal(before, Data.Gold);
			// The refusal logs this error, which would otherwise fail the test at Dispose.
			ExpectLogged("プレゼント個別受取エラー");
			Close("PresentWindow");

			// 999 crops are more than the silo can hold, so taking them shows the popup text
			// instead.
			EventPrize("9000000003", "2010011002", 999);
			PresentData crops = Assert.Single(UpdatePresents());

			GameObject.Find("Building/Post/Post").SendMessage("OnClickEvent");
			Player.Step();
			Transform row = Assert.Single(UI("PresentWindow/Window/Grid").transform.Cast<Transform>());
			Assert.True(NGUIHost.Click(row.Find("Btn").gameObject));
			Assert.True(Player.RunUntil(() => UI("PostConfirmWindow") != null, 3f));
			Assert.Equal(LocalizeManager.LoadText("PRESENTTEXT_12_PresentPopupText"), UI("PostConfirmWindow/Window/Win2/Detail").GetComponent<UILabel>().text);
			Assert.Equal(0, PlayerDataCenter.PlayerItemData.GetItemCount("2010011002"));
			Assert.True(row.Find("Btn").GetComponent<BoxCollider>().enabled);
			// The same present, by id, stays on the server.
			Assert.Equal(crops.id, Assert.Single(UpdatePresents()).id);
		}

		[Fact]
		public void ThePostListsTheNewsAndATappedOneIsMarkedRead()
		{
			host.Server.News.Add(new GameServer.Server.NewsItem { Title = "島のお知らせ", Url = "http://127.0.0.1/news/1", Date = host.Server.Now.AddHours(-1), Important = true });
			// The news is only read during the boot's network check, so it is run again after the
			// item is added.
			Assert.True(GameServerHost.Wait<bool>(NetworkManager.NetworkCheckBoot));	// the news are read with the boot's network check
			GameObject.Find("Building/Post/Post").SendMessage("OnClickEvent");
			Player.Step();
			PostNewsItem news = UI("PresentWindow/Window/Grid").GetComponentInChildren<PostNewsItem>();
			Assert.Equal("島のお知らせ", news.titleLabel.text);
			Assert.True(news.importantLabel.activeSelf);
			Assert.True(NGUIHost.Click(news.btn));
			Assert.True(PlayerDataCenter.GetNewsList()[0].IsRead);
			Assert.Equal("mk_check", news.iconSprite.spriteName);
		}

		[Fact]
		public void TheMenusNewsButtonShowsTheInformationPageInTheWebView()
		{
			Assert.True(NGUIHost.Click(UI("Anchor_BottomRight/Menu/Grid/BtnPost")));
			Player.Step();
			WebViewObject web = UI("NewsWindow/Window/WebViewObject").GetComponent<WebViewObject>();
			Assert.True(web.Visible);
			// The expected URL is built after the click, so its epoch second is expected to match
			// the one the window used.
			Assert.Equal(NetworkManager.URLInformation + "?cid=" + NetworkManager.ClientId + "&sid=" + NetworkManager.GetServerId() + "&epoch="
				+ NetworkManager.GetNetworkTimeSpecfiedSecond() + "&friend_code=" + NetworkManager.GetFriendCode(), web.Url);
		}

		// Taps through the talk of the event until the window opens.
		static Transform TalkUntil(string window)
		{
			// Each frame clicks any close or page arrow the talk window shows on either side,
			// until the asked-for window appears or 30 seconds pass.
			Assert.True(Player.RunUntil(() => {
				Transform talk = UI("TalkWindow")?.transform;
				if (talk != null)
					foreach (string button in new[] { "Left/AnchorBottom/Balloon/Close", "Right/AnchorBottom/Balloon/Close", "Left/AnchorBottom/Chara/ArrowCollider", "Right/AnchorBottom/Chara/ArrowCollider" })
						NGUIHost.Click(talk.Find(button)?.gameObject);
				return UI(window) != null;
			}, 30f), "no " + window);
			return UI(window).transform;
		}

		[Fact]
		public void TheShrineTakesWishPiecesAndSendsItsPrizeAsAPresent()
		{
			// 40 wish pieces cover the 30-piece wish once and leave 10.
			CommonFunc.AddItem(CommonConst.ITEM_PIECE, 40, false);
			GameObject.Find("Building/Hokora").SendMessage("OnClickEvent");
			Transform window = TalkUntil("HokoraWindow");
			Assert.True(Player.RunUntil(() => window.Find("Window/Grid").gameObject.activeSelf, 2f));
			Assert.Equal(new[] { "10", "30", "50" }, window.Find("Window/Grid").Cast<Transform>().Select(t => t.Find("Count").GetComponent<UILabel>().text));
			Assert.Equal("40", window.Find("Window/PieceCount").GetComponent<UILabel>().text);

			// Negai1 is the 30-piece wish: 40 − 30 leaves the 10 checked below.
			Assert.True(NGUIHost.Click(window.Find("Window/Grid/Negai1").gameObject));
			Assert.True(Player.RunUntil(() => GameObject.Find("EffectHokora") != null, 3f));
			Assert.Equal(10, PlayerDataCenter.PlayerItemData.GetItemCount(CommonConst.ITEM_PIECE));
			// The lottery's prize arrives at once as the one present in the local list.
			PresentData prize = Assert.Single(PlayerDataCenter.GetPresentList());
			Assert.Equal("ほこらの授かりもの", prize.Title);
			Player.Run(4f);
			Input.QueueMouseClick(Vector3.zero);
			// After the effect has played, a tap anywhere closes it and the shrine's window comes
			// back.
			Assert.True(Player.RunUntil(() => GameObject.Find("EffectHokora") == null && UI("HokoraWindow") != null, 5f));

			// 10 pieces left: 30 opens the offer to make up the rest with orbs, 50 is refused outright; no wish reaches the shrine
			window = UI("HokoraWindow").transform;
			Assert.True(Player.RunUntil(() => window.Find("Window/Grid").gameObject.activeSelf, 2f));
			// Negai2, the 50-piece wish, is refused with no orb offer.
			Assert.True(NGUIHost.Click(window.Find("Window/Grid/Negai2").gameObject));
			Assert.Null(UI("MarketGoldNotifyWindow"));
			Assert.True(NGUIHost.Click(window.Find("Window/Grid/Negai1").gameObject));
			Transform offer = UI("MarketGoldNotifyWindow").transform;
			// The offer shows the 10 pieces held, colored, against the 30 needed.
			Assert.Equal("[FF4600]10[4C2408]/30", offer.Find("Window/Count").GetComponent<UILabel>().text);
			Player.Run(1f);
			// The offer is left open, so no pieces are spent and the server still holds only the
			// first prize.
			Assert.Equal(10, PlayerDataCenter.PlayerItemData.GetItemCount(CommonConst.ITEM_PIECE));
			Assert.Single(UpdatePresents());
		}
	}
}
