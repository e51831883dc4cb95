using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Key quests, resident quests, random quests, the server's event quests and the team quest and airship, from the
	// quest board, the residents' balloons and the menu, through their windows, events and rewards; then their refusals.
	[Collection("Player")]
	public class QuestTests : GameTest
	{
		readonly PlayerData player;
		readonly PlayerItemData items;

		/// <summary>
		/// Each test starts from a new player; the constructor only sets what the quests need.
		/// </summary>
		public QuestTests() : base(GameWorld.NewPlayer())
		{
			player = PlayerDataCenter.PlayerData;
			items = PlayerDataCenter.PlayerItemData;
			player.MysteryProgress = 9;	// the resident balloons, resident and random quests are open from episode 7
			player.Lv = player.ShowLv = 20;	// far from the next level: the rewards raise no level-up window
			// Experience is set to level 20's own line, so it agrees with Lv.
			player.NowExp = int.Parse(MasterDataCenter.getMasterLevelUp["20"].ExpLine);
		}

		/// <summary>
		/// Transform.Find also reaches inactive children, so parts that are hidden can still be
		/// checked for activeSelf.
		/// </summary>
		static GameObject Board(string part) => GameObject.Find("Building/QuestBoard").transform.Find(part).gameObject;

		/// <summary>
		/// The window is taken as the first T under the UI root; with two such windows open it
		/// would be whichever comes first.
		/// </summary>
		static Transform QuestPage<T>() where T : Component
		{
			Player.Step();	// the window's Start
			return CommonFunc.GetUIRoot().GetComponentInChildren<T>().transform;
		}

		// A finger down and up on the object's place on the screen (TouchEventManager sends it OnClickEvent).
		static void Tap(GameObject obj)
		{
			Input.QueueMouseClick(CommonFunc.GetMainCamera().GetComponent<Camera>().WorldToScreenPoint(obj.transform.position));
			Player.Run(0.5f);
		}

		// Taps through the talks of the running event until it and its talk have ended (or until until()).
		internal static void RunEvent(Func<bool> until = null)
		{
			// All four buttons are clicked on every frame because the speaker may stand on either
			// side; the event must end within 30 seconds.
			Assert.True(Player.RunUntil(() =>
			{
				Transform talk = CommonFunc.GetUIRoot()?.transform.Find("TalkWindow");
				if (talk != null)
					foreach (string button in new[] { "Left/AnchorBottom/Balloon/Close", "Right/AnchorBottom/Balloon/Close", "Left/AnchorBottom/Chara/ArrowCollider", "Right/AnchorBottom/Chara/ArrowCollider" })
						NGUIHost.Click(talk.Find(button)?.gameObject);
				// The default end needs all three: no event, the NORMAL state, and the talk window
				// gone or hidden.
				return until != null ? until() : !EventManager.IsEvent && CommonFunc.gameState == CommonFunc.GameState.NORMAL && (talk == null || !talk.gameObject.activeSelf);
			}, 30f), "the event did not end");
		}

		// The quest clear effect waits two seconds, then a tap (on the sky) lets it go.
		internal static void TapAwayQuestClear()
		{
			Assert.True(Player.RunUntil(() => GameObject.Find("EffectWindow") != null, 5f));
			// 2.1 seconds is just past the effect's two seconds, so the tap is not ignored.
			Player.Run(2.1f);
			Input.QueueMouseClick(new Vector3(568f, 600f));
			Player.Run(0.5f);
		}

		void Give(params (string id, int count)[] list)
		{
			foreach (var (id, count) in list) items.AddItem(id, count);
		}

		[Fact]
		public void AKeyQuestStartsAtTheResidentsBalloonIsDeliveredAtTheBoardAndMovesTheStoryOn()
		{
			CommonFunc.AddKeyQuest("1010010010");
			CommonFunc.StartKeyQuestEventStart();	// what the end of the last quest leaves: the board and the resident wait with a "!"
			CommonFunc.ShowChara("Char01", new Vector3(900f, -100f, 0f), null, null);
			Assert.True(Board("KeyQuest/Excl").activeSelf);

			Tap(GameObject.Find("Charactor/Char01/charaBallon"));
			Assert.Equal(CommonFunc.EventState.KEYQUEST_BEFORE_EVENT, player.EventStatus);
			Assert.False(Board("KeyQuest/Excl").activeSelf);
			RunEvent();
			Assert.Equal(CommonFunc.EventState.WAIT_ORDER_KEYQUSET, player.EventStatus);
			Assert.True(GameObject.Find("Charactor/Char01/charaBallon").transform.Find("Note").gameObject.activeSelf);	// the order, not yet met

			Give(("2024020002", 3), ("2010011001", 5));
			CommonFunc.UpdateQuest();
			Assert.True(Board("KeyQuest/Check").activeSelf);
			Tap(Board("KeyQuest"));
			Transform window = QuestPage<KeyQuestWindowManager>();
			Assert.Equal("[4C2408]400", window.Find("Payment/TextCoin").GetComponent<UILabel>().text);
			Assert.Equal(2, window.Find("OrderItemGrid").childCount);
			// The reward is checked as a difference: 400 gold, as the window's label shows, and 3
			// orbs.
			int gold = player.Gold, orb = player.FreeOrb;
			Assert.True(NGUIHost.Click(window.Find("BtnDelivery").gameObject));
			Assert.Equal(0, items.GetItemCount("2024020002"));
			// Delivery takes only what the order asks: one of the five given is left.
			Assert.Equal(1, items.GetItemCount("2010011001"));
			Assert.Equal((gold + 400, orb + 3), (player.Gold, player.FreeOrb));
			TapAwayQuestClear();

			// the end event: the story moves on, the next key quest comes, and after its talk it waits and is saved
			Assert.Equal((10, CommonFunc.EventState.FINISH_KEYQUEST_END_EVENT), (player.MysteryProgress, player.EventStatus));
			RunEvent();
			// Unity's == is true for a destroyed window, and Assert.Null would not see that.
			Assert.True(UI("CommonScrollWindow") == null);
			Assert.Equal(("1010010011", 10, CommonFunc.EventState.WAIT_KEYQUEST_BEFORE_EVENT), (player.KeyQuest, player.MysteryProgress, player.EventStatus));
			Assert.True(CommonFunc.mysteryMeterMoveFlg);
			// Comparing against the saved data shows the end event wrote its state and did not
			// only change memory.
			PlayerData saved = Saved();
			Assert.Equal(("1010010011", 10, CommonFunc.EventState.WAIT_KEYQUEST_BEFORE_EVENT), (saved.KeyQuest, saved.MysteryProgress, saved.EventStatus));
		}

		[Fact]
		public void AResidentQuestStartsOnTheBoardIsDeliveredAtTheResidentAndPaysWithWishPieces()
		{
			NpcData npc = PlayerDataCenter.NpcList["Char01"];
			npc.IsHouse = true;
			CommonFunc.UpdateQuest();	// the resident asks for the first quest
			Assert.Equal(("1020010001", NpcData.QuestStatus.BEFORE_EVENT), (npc.PeopleQuestId, npc.PeopleQuestState));
			Assert.True(Board("PeopleQuest/Grid/Char01/Exclamation").activeSelf);

			Tap(Board("PeopleQuest"));
			Assert.True(NGUIHost.Click(UI("CommonScrollWindow/Scroll View/PeopleQuestWindow/Window/Board/Grid/Char01")));	// its Start moved the board onto the page
			Assert.Equal(NpcData.QuestStatus.WAIT_ORDER, npc.PeopleQuestState);
			RunEvent();

			CommonFunc.ShowChara("Char01", new Vector3(900f, -100f, 0f), null, null);
			Give(("2010011011", 2), ("2010011003", 3));
			CommonFunc.UpdateQuest();
			Transform balloon = GameObject.Find("Charactor/Char01/charaBallon").transform;
			Assert.True(balloon.Find("Check").gameObject.activeSelf);
			Tap(balloon.gameObject);
			Transform window = QuestPage<PeopleQuestWindowManager>();
			// The expected pieces come from the master data, so the check follows the data rather
			// than a fixed number.
			Assert.Equal("[4C2408]" + MasterDataCenter.getMasterResidentQuest["1020010001"].Piece, window.Find("Payment/TextPiece").GetComponent<UILabel>().text);
			int gold = player.Gold, pieces = items.GetItemCount(CommonConst.ITEM_PIECE);
			Assert.True(NGUIHost.Click(window.Find("BtnDelivery").gameObject));
			Assert.Equal((0, 0), (items.GetItemCount("2010011011"), items.GetItemCount("2010011003")));
			Assert.Equal(gold + 120, player.Gold);
			Assert.Equal(pieces + int.Parse(MasterDataCenter.getMasterResidentQuest["1020010001"].Piece), items.GetItemCount(CommonConst.ITEM_PIECE));
			TapAwayQuestClear();
			RunEvent();	// its end event (CommandPeopleEventEnd) looks for the next quest (it waits for more friendship) and saves

			Assert.Equal((1, NpcData.QuestStatus.END_EVENT), (npc.PeopleQuestProgress, npc.PeopleQuestState));
			Assert.False(CommonFunc.isWaitPeopleQuestAfterEvent);
			Assert.Equal(1, PlayerDataCenter.GetAchieveData(((int)CommonConst.AchieveAction.PEOPLE_QUEST_CLEAR).ToString()).Count);
			Assert.Equal(gold + 120, Saved().Gold);
		}

		[Fact]
		public void RandomQuestsFillTheSlotsAreDeliveredAtTheBoardAndTheSlotIsRefilledAfterItsCoolTime()
		{
			// two bundles of random quests that the story has released, for residents with houses (what its release writes)
			List<MasterRandomQuest> released = MasterDataCenter.getMasterRandomQuest.Values.Where(q => q.BundleId == "1035000005" || q.BundleId == "1035000006").ToList();
			// Each quest's resident is the one named by characters 4 and 5 of its id; it needs a
			// house for its quests to take a slot.
			foreach (MasterRandomQuest q in released) PlayerDataCenter.NpcList["Char" + q.QuestId.Substring(4, 2)].IsHouse = true;
			// Every released quest starts as not done.
			PlayerDataCenter.RandomQuestData = released.ToDictionary(q => q.QuestId, q => false);
			CommonFunc.UpdateQuest();
			List<RandomQuestStatus> slots = PlayerDataCenter.RandomQuestStatus;
			// Nine different quests fill the slots, and a null id is an empty slot; Quest8 is the
			// ninth slot on the board.
			Assert.Equal(9, slots.Select(q => q.QuestId).Where(id => id != null).Distinct().Count());
			Assert.True(Board("RandomQuest/Quest8").activeSelf);

			// the menu's quest button shows them, only to look at
			Assert.True(NGUIHost.Click(UI("Anchor_BottomRight/Menu/Grid/BtnQuest")));
			Transform page = QuestPage<RandomQuestWindowManager>();
			Assert.True(NGUIHost.Click(page.Find("Grid/Quest0").gameObject));
			// From the menu the delivery button's collider is off, so the window only shows the
			// quests.
			Assert.False(page.Find("BtnDelivery").GetComponent<BoxCollider>().enabled);
			// The close button belongs to the CommonScrollWindow two levels above the page.
			Assert.True(NGUIHost.Click(page.parent.parent.Find("Window/BtnClose").gameObject));
			Assert.True(Player.RunUntil(() => UI("CommonScrollWindow") == null, 2f));

			// the board's window delivers the first slot's order
			MasterRandomQuest first = MasterDataCenter.getMasterRandomQuest[slots[0].QuestId];
			NpcData npc = PlayerDataCenter.NpcList["Char" + first.QuestId.Substring(4, 2)];
			Give((first.SubId1, int.Parse(first.Num1)));
			Tap(Board("RandomQuest"));
			page = QuestPage<RandomQuestWindowManager>();
			Assert.True(NGUIHost.Click(page.Find("Grid/Quest0").gameObject));
			Assert.True(page.Find("Grid/Quest0/CheckMark").gameObject.activeSelf);
			int gold = player.Gold, hart = npc.Hart;
			Assert.True(NGUIHost.Click(page.Find("BtnDelivery").gameObject));
			Assert.Equal(0, items.GetItemCount(first.SubId1));
			Assert.Equal((gold + first.BoostGold, hart + first.BoostHart), (player.Gold, npc.Hart));
			Assert.True(PlayerDataCenter.RandomQuestData[first.QuestId]);
			Assert.Equal(CommonConst.QuestStatus.COOL_TIME, slots[0].QuestStatus);
			// One step lets the page drop the delivered entry.
			Player.Step();
			Assert.Null(page.Find("Grid/Quest0"));
			Assert.False(Board("RandomQuest/Quest0").activeSelf);

			// after the cool time (ten minutes on the server's clock) the empty slot takes one of the quests left
			string[] shown = released.Select(q => q.QuestId).Where(id => PlayerDataCenter.RandomQuestData[id] || slots.Any(q => q.QuestId == id)).ToArray();
			// Eleven minutes is just past the ten-minute cool time.
			host.Later(TimeSpan.FromMinutes(11));
			CommonFunc.UpdateQuest();
			Assert.Equal(CommonConst.QuestStatus.NORMAL, slots[0].QuestStatus);
			Assert.DoesNotContain(slots[0].QuestId, shown);
			Assert.True(Board("RandomQuest/Quest0").activeSelf);
		}

		[Fact]
		public void AQuestWithItemsMissingIsNotDeliveredTheWindowOnlyOffersToFillThemWithOrbs()
		{
			// key quest: two of three tomatoes; the offer prices the missing one and, short of orbs, leads to the orb shop
			CommonFunc.AddKeyQuest("1010010006");
			CommonFunc.StartKeyQuestEventEnd();	// its order is taken
			Give(("2010011002", 2));
			// Both kinds of orb are emptied, so the offer cannot be paid and leads to the shop.
			player.FreeOrb = player.PayOrb = 0;
			CommonFunc.CreateKeyQuestWindow();
			Assert.True(NGUIHost.Click(QuestPage<KeyQuestWindowManager>().Find("BtnDelivery").gameObject));
			Transform offer = UI("NotifyWindow").transform;
			Assert.Equal(1, offer.Find("Window/Grid").childCount);
			Assert.Equal(CommonFunc.CalcOrbToBuyItem("2010011002", CommonConst.NotifyKind.QUEST).ToString(), offer.Find("Window/BtnOrb/OrbCount").GetComponent<UILabel>().text);
			Assert.True(NGUIHost.Click(offer.Find("Window/BtnOrb").gameObject));
			Assert.NotNull(UI("OrbWindow"));
			// Nothing is taken, the order still waits, and no event starts.
			Assert.Equal(2, items.GetItemCount("2010011002"));
			Assert.Equal(CommonFunc.EventState.WAIT_ORDER_KEYQUSET, player.EventStatus);
			Assert.False(EventManager.IsEvent);

			// resident quest and random quest: the same offer, nothing taken, nothing paid
			NpcData npc = PlayerDataCenter.NpcList["Char01"];
			npc.IsHouse = true;
			npc.PeopleQuestId = "1020010001";
			npc.PeopleQuestState = NpcData.QuestStatus.WAIT_ORDER;
			// The only random quest known is Char02's, by characters 4 and 5 of its id, so Char02
			// is given a house.
			PlayerDataCenter.RandomQuestData = new Dictionary<string, bool> { { "1030020005", false } };
			PlayerDataCenter.NpcList["Char02"].IsHouse = true;
			CommonFunc.UpdateQuest();
			int gold = player.Gold;
			CommonFunc.CreatePeopleQuestWindow("Char01");
			Assert.True(NGUIHost.Click(QuestPage<PeopleQuestWindowManager>().Find("BtnDelivery").gameObject));
			CommonFunc.CreateRandomQuestWindow(false);
			Transform random = QuestPage<RandomQuestWindowManager>();
			Assert.True(NGUIHost.Click(random.Find("Grid/Quest0").gameObject));
			Assert.True(NGUIHost.Click(random.Find("BtnDelivery").gameObject));
			// No offer is closed, so they stay open together; this counts every NotifyWindow under
			// the UI root.
			Assert.Equal(3, CommonFunc.GetUIRoot().transform.Cast<Transform>().Count(t => t.name == "NotifyWindow"));
			Assert.Equal((0, NpcData.QuestStatus.WAIT_ORDER), (npc.PeopleQuestProgress, npc.PeopleQuestState));
			Assert.Equal(CommonConst.QuestStatus.NORMAL, PlayerDataCenter.RandomQuestStatus[0].QuestStatus);
			Assert.Equal(gold, player.Gold);
		}

		[Fact]
		public void AServerEventQuestBringsItsTravellerWhoseOrdersAreDeliveredAndClearedOnTheServerForPresents()
		{
			// Started an hour ago, so the game's next look finds it open.
			host.Server.Events.Add(new GameServer.Server.Event { Type = 4, EventId = "7000000001", Comment = "旅人のお願い", PrizeItemId = "2000000001", PrizeNum = 5,
				Start = host.Server.Now.AddHours(-1), End = host.Server.Now.AddDays(3) });
			host.Later(TimeSpan.FromMinutes(11));	// the game's next look at the server's events
			GameObject traveller = null;
			Assert.True(Player.RunUntil(() => (traveller = GameObject.Find("Charactor/Event_7000000001")) != null, 3f));
			Assert.Equal(new Vector3(-600f, -300f, -100f), traveller.transform.localPosition);	// MasterOperationEvent's place

			Tap(traveller.transform.Find("charaBallon").gameObject);	// the first talk
			RunEvent();
			Assert.Equal("OP,true", PlayerPrefs.GetString("EventQuest_1080000001"));

			Give(("2010011002", 3), ("2024030001", 1));
			// One step lets the balloon turn into a check once the items are held.
			Player.Step();
			Tap(traveller.transform.Find("charaBallon").gameObject);	// a check: the order is met
			Transform window = UI("EventQuestWindow/Window").transform;
			Assert.Equal(("旅人のお願い", "1/3"), (window.Find("Title").GetComponent<UILabel>().text, window.Find("Page").GetComponent<UILabel>().text));
			int gold = player.Gold;
			Assert.True(NGUIHost.Click(window.Find("EventQuestInfo/BtnDelivery").gameObject));
			Assert.Equal((0, 0, gold + 200), (items.GetItemCount("2010011002"), items.GetItemCount("2024030001"), player.Gold));
			TapAwayQuestClear();
			RunEvent();	// cleared on the server, then the end talk
			Assert.Equal("ED,true", PlayerPrefs.GetString("EventQuest_1080000002"));
			Assert.Contains(NetworkManager.GetPresentList(), p => p.ItemId == "2000000001" && p.Amount == 5);

			// the next order (its talk first) may be delivered all at once with orbs
			Tap(traveller);
			RunEvent();
			Tap(traveller);
			window = UI("EventQuestWindow/Window").transform;
			Assert.Equal("2/3", window.Find("Page").GetComponent<UILabel>().text);
			// A hundred orbs are enough to buy every missing item.
			player.AddFreeOrb(100);
			Assert.True(NGUIHost.Click(window.Find("EventQuestInfo/BtnDelivery").gameObject));
			Assert.True(NGUIHost.Click(UI("NotifyWindow/Window/BtnOrb")));
			Player.Run(1f);
			// 600 is the first order's 200 plus this order's 400.
			Assert.Equal(gold + 600, player.Gold);
			TapAwayQuestClear();
			RunEvent();
			// Each cleared order sends the prize once, so two orders make two presents.
			Assert.Equal(2, NetworkManager.GetPresentList().Count(p => p.ItemId == "2000000001"));
		}

		[Fact]
		public void AnEventQuestBeforeItsStartBringsNoTravellerAndOnceItHasEndedTakesNoDelivery()
		{
			// It starts a day from now, so it is known but not begun.
			var e = new GameServer.Server.Event { Type = 4, EventId = "7000000001", Comment = "旅人のお願い", Start = host.Server.Now.AddDays(1), End = host.Server.Now.AddDays(3) };
			host.Server.Events.Add(e);
			host.Later(TimeSpan.FromMinutes(11));
			Player.Run(2f);
			Assert.True(NetworkEventManager.Instance.NetworkQuestOpening.ContainsKey("7000000001"));	// known, not begun
			Assert.Null(GameObject.Find("Charactor/Event_7000000001"));

			// begun an hour ago, it ends while its window is open
			(e.Start, e.End) = (host.Server.Now.AddHours(-1), host.Server.Now.AddMinutes(30));
			host.Later(TimeSpan.FromMinutes(11));
			GameObject traveller = null;
			Assert.True(Player.RunUntil(() => (traveller = GameObject.Find("Charactor/Event_7000000001")) != null, 3f));
			Tap(traveller);
			RunEvent();
			Give(("2010011002", 3), ("2024030001", 1));
			Tap(traveller);
			Transform button = UI("EventQuestWindow/Window/EventQuestInfo/BtnDelivery").transform;
			// Thirty minutes more passes the event's end.
			host.Later(TimeSpan.FromMinutes(30));
			Player.Run(1f);
			// The traveller is destroyed, which Unity's == sees as null.
			Assert.True(traveller == null);
			// The greyed button takes no delivery: three items are kept and the gold is the same.
			Assert.Equal("btt_nohin_bk", button.GetComponent<UISprite>().spriteName);
			int gold = player.Gold;
			NGUIHost.Click(button.gameObject);
			Player.Run(1f);
			Assert.Equal((3, gold), (items.GetItemCount("2010011002"), player.Gold));
		}

		[Fact]
		public void TheAirshipLandsItsDoorOpensTheFriendListAndTheTeamQuestWindowSendsItOff()
		{
			// the arrival, as the story's event plays it (CommandProductionPlay)
			CommonFunc.SetAirShip();
			AirshipController airship = CommonFunc.GetSceneRootTran().Find("Building/Airship").GetComponent<AirshipController>();
			airship.Arrive();
			Assert.True(Player.RunUntil(() => airship.door.activeSelf, 15f));
			// AirShip is 1 while the airship is landed.
			Assert.Equal((new Vector3(490f, 1045f, 0f), 1), (airship.transform.localPosition, player.AirShip));

			Tap(airship.door);	// the team quest: for now the friend list
			Assert.True(NGUIHost.Click(UI("FriendListWindow/Window/BtnClose")));
			Assert.True(Player.RunUntil(() => UI("FriendListWindow") == null, 2f));

			Transform window = CommonFunc.CreateWindow(CommonConst.PREFAB_TEAM_QUEST_WINDOW, "TeamQuestWindow").transform;
			Assert.Equal("00時間00分00秒", window.Find("Window/Contents/Time").GetComponent<UILabel>().text);
			Assert.True(NGUIHost.Click(window.Find("Window/Contents/BtnTakeOff").gameObject));
			Assert.Equal(0, player.AirShip);
			Assert.False(airship.door.activeSelf);
			// window == null here is Unity's check for a destroyed window.
			Assert.True(Player.RunUntil(() => !airship.airship.activeSelf && window == null, 10f));
			Assert.Equal(new Vector3(2614f, 2666f, 0f), airship.transform.localPosition);

			Transform confirm = CommonFunc.CreateWindow(CommonConst.PREFAB_TEAM_QUEST_CONFIRM_WINDOT, "TeamQuestConfirmWindow").transform;
			Assert.True(NGUIHost.Click(confirm.Find("Window/BtnClose").gameObject));
			Assert.True(Player.RunUntil(() => confirm == null, 2f));
		}

		[Fact]
		public void BeforeEpisodeSevenTheAirshipsDoorOpensNothing()
		{
			// Episode 6 is below the seventh, where the door starts to open the friend list.
			player.MysteryProgress = 6;
			CommonFunc.SetAirShip();
			AirshipController airship = CommonFunc.GetSceneRootTran().Find("Building/Airship").GetComponent<AirshipController>();
			airship.Idle();
			Tap(airship.door);
			Assert.Null(UI("FriendListWindow"));
		}
	}
}
