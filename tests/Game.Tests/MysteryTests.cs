using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The mystery quest (the quest board's riddle: its events, the MysteryQuest scene's mini-game, the cool time after a
	// failure and its skip with orbs) and the mystery map (the story's episodes, the friends' progress, a friend's island, the clear
	// after a key quest); then their refusals.
	[Collection("Player")]
	public class MysteryTests : GameTest
	{
		readonly PlayerData player;

		public MysteryTests() : base(GameWorld.NewPlayer())
		{
			player = PlayerDataCenter.PlayerData;
			player.Lv = player.ShowLv = 20;
			// Level, shown level and exp are kept consistent at level 20's line.
			player.NowExp = int.Parse(MasterDataCenter.getMasterLevelUp["20"].ExpLine);
		}

		static Transform Map => GameObject.Find("MysteryMap").transform;

		// Another player at that episode of the story, registered from their own device, whom this player follows.
		void Follow(string name, int progress)
		{
			// The progress is swapped only while the island is registered, so it carries the
			// friend's episode, then restored.
			int mine = player.MysteryProgress;
			player.MysteryProgress = progress;
			string code = FriendTests.AddIsland(host, name);
			player.MysteryProgress = mine;
			FriendData friend = GameServerHost.Wait<FriendData>(cb => FriendDataCenter.SearchFriend(code, cb));
			// The follow must succeed, or the map has no friend to show.
			Assert.True(GameServerHost.Wait<bool>(cb => FriendDataCenter.AddFriend(friend, cb)));
		}

		static GameObject Board(string part) => GameObject.Find("Building/QuestBoard").transform.Find(part).gameObject;

		// A tap on the board's key quest: the riddle's talk, then the MysteryQuest scene once its opening is over.
		static Transform StartRiddle()
		{
			Tap(Board("KeyQuest").transform);
			return Riddle();
		}

		static Transform Riddle()
		{
			// The riddle's talk runs until the MysteryQuest scene loads, then 2.5 seconds let its
			// opening finish.
			QuestTests.RunEvent(() => Application.loadedLevelName == "MysteryQuest");
			Player.Run(2.5f);
			return GameObject.Find("UI Root/MysteryQuest/MiniGame1").transform;
		}

		// The answer button's choice, then the answer's effect.
		static void Answer(Transform riddle, int button)
		{
			Assert.True(NGUIHost.Click(riddle.Find("Answers/Buttons/Btn" + button).gameObject));
			Player.Run(2.5f);
		}

		// Back in the area from the riddle: the board's effect and the talk of the riddle's end (CommandMysteryEventEnd).
		static void BackFromRiddle()
		{
			// The board's effect and the end talk run only once the area has loaded.
			Assert.True(Player.RunUntil(() => Application.loadedLevelName == "AreaHome" && !CommonFunc.isLoad, 5f));
			QuestTests.RunEvent();
		}

		static void OpenMap()
		{
			Assert.True(NGUIHost.Click(CommonFunc.GetUIRoot().transform.Find("Anchor_BottomRight/Menu/Grid/BtnMap").gameObject));
			Assert.True(Player.RunUntil(() => Application.loadedLevelName == "MysteryMap" && !CommonFunc.isLoad, 3f));
		}

		// A finger down and up at the object's place on the screen (the map and the riddles look for what is under it themselves).
		static void Tap(Transform obj)
		{
			// Taps are placed through the camera named MainCamera, which both the map and the
			// riddles use.
			Input.QueueMouseClick(GameObject.Find("MainCamera").GetComponent<Camera>().WorldToScreenPoint(obj.position));
			Player.Run(0.2f);
		}

		[Fact]
		public void TheMapShowsTheEpisodesTheirMemoriesAndTheFriendsProgressAndTakesThePlayerToAFriendsIsland()
		{
			player.MysteryProgress = 9;
			CommonFunc.AddKeyQuest("1010010010");
			CommonFunc.StartKeyQuestEventEnd();
			OpenMap();
			Transform points = Map.Find("Point");
			// The map has fifteen episode points.
			Assert.Equal(15, points.childCount);
			// Episode 9 is cleared, 10 is the current one, 11 is still locked.
			Assert.Equal(new[] { "point_s_clear", "point_l_now", "point_s_lock" }, new[] { "Point_009", "Point_010", "Point_011" }.Select(p => points.Find(p).GetComponent<UISprite>().spriteName));
			// Clouds cover the episodes not yet reached: cloud_010 through cloud_015.
			Assert.Equal(Enumerable.Range(10, 6).Select(n => string.Format("cloud_{0:D3}", n)), Map.Find("CloudBase").Cast<Transform>().Select(t => t.name));

			// a cleared episode shows its memory; the next tap puts it away
			Tap(points.Find("Point_003"));
			Transform memory = Map.Find("ToolTipLarge");
			Assert.True(memory.gameObject.activeSelf);
			// The memory's title and text come from meter text "3", the tapped episode's.
			Assert.Equal((MasterDataCenter.getMasterMeterText["3"].Title, MasterDataCenter.getMasterMeterText["3"].Memory), (memory.Find("Title").GetComponent<UILabel>().text, memory.Find("Detail").GetComponent<UILabel>().text));
			Tap(points.Find("Point_003"));
			Assert.False(memory.gameObject.activeSelf);
			Tap(points.Find("Point_010"));	// the one in hand: its number and name
			Assert.Equal("Episode-10", Map.Find("ToolTipSmall/Title").GetComponent<UILabel>().text);
			Tap(points.Find("Point_010"));

			// the friends this player follows, each at the episode it plays (what the Facebook login's follow-up loads)
			foreach (var (name, progress) in new[] { ("Ren", 3), ("Mio", 9) })
				Follow(name, progress);
			// A friend at progress n is listed at the next episode: Ren at 3 under point 4, Mio at
			// 9 under point 10.
			MysteryMapManager manager = Map.GetComponent<MysteryMapManager>();
			// The call must start the request; the map builds the friend lists in its callback.
			Assert.True(FriendDataCenter.GetFavoriteFriendList(0, 0, manager.FavoriteLoadEnd));
			Assert.True(Player.RunUntil(() => Map.Find("parentFriendList_4") != null && Map.Find("parentFriendList_10") != null, 3f));
			Tap(points.Find("Point_004"));
			Transform friends = Map.Find("ToolTipLargeFriend/Friend");
			FriendListIcon ren = friends.GetComponentInChildren<FriendListIcon>();
			Assert.Equal("Ren", ren.islandNameLabel.text);
			Assert.True(NGUIHost.Click(ren.gameObject));	// a visit to the friend's island
			Assert.True(Player.RunUntil(() => Application.loadedLevelName == "AreaHome" && !CommonFunc.isLoad, 5f));
			// The visit loads home as the friend's island, not the player's.
			Assert.Equal((CommonConst.IslandKind.FRIEND_ISLAND, "Ren"), (CommonFunc.islandKind, CommonFunc.visitFriendData.IslandName));
		}

		[Fact]
		public void AfterAKeyQuestTheMapShowsTheEpisodeClearedAndAtEpisodeFourteenTheServerGivesTheTutorialPresent()
		{
			player.MysteryProgress = 13;
			CommonFunc.AddKeyQuest("1010010014");
			CommonFunc.EndKeyQuestEventEnd();	// what the key quest's end event leaves: episode 14 and the next key quest
			// The end event sets the next key quest and asks the map to move its meter.
			Assert.Equal(("1010010031", true), (player.KeyQuest, CommonFunc.mysteryMeterMoveFlg));
			OpenMap();
			// The back button stays hidden while the map moves on.
			Assert.False(Map.Find("BtnBack").gameObject.activeSelf);
			Player.Run(12f);	// the cloud goes, the flower opens, the camera moves to the next episode
			Assert.Equal("point_s_clear", Map.Find("Point/Point_014").GetComponent<UISprite>().spriteName);
			// The map returns home by itself after the move.
			Assert.True(Player.RunUntil(() => Application.loadedLevelName == "AreaHome" && !CommonFunc.isLoad, 10f));
			// The meter flag is cleared once the move has played.
			Assert.Equal((CommonFunc.EventState.WAIT_KEYQUEST_BEFORE_EVENT, false), (player.EventStatus, CommonFunc.mysteryMeterMoveFlg));
			Assert.Contains(NetworkManager.GetPresentList(), p => p.ItemId == "2000000001" && p.Amount == 10);
		}

		[Fact]
		public void OnTheMapAnEpisodeNotReachedShowsNothingAndFacebookDoesNotBringTheFriends()
		{
			player.MysteryProgress = 9;
			CommonFunc.AddKeyQuest("1010010010");
			CommonFunc.StartKeyQuestEventStart();	// episode 10 not yet taken
			OpenMap();
			foreach (string point in new[] { "Point_010", "Point_012" })
				Tap(Map.Find("Point/" + point));
			// Tapping episodes not yet reached only beeps.
			Assert.True(SoundManager.Instance.checkSeClipPlaying(SoundManager.Instance.getSeAudioClip(SoundManager.SeName.BEEP)));
			Assert.DoesNotContain(Map.Cast<Transform>(), t => t.name.StartsWith("ToolTip") && t.gameObject.activeSelf);

			Assert.True(NGUIHost.Click(Map.Find("BtnFacebook").gameObject));	// the login is turned down
			Player.Run(1f);
			// The button still offers the login after it is turned down.
			Assert.Equal(LocalizeManager.LoadText("OPTIONINDEXTEXT_3_OptionButtonFBdisconnect"), Map.Find("BtnFacebook/Label").GetComponent<UILabel>().text);
			// No friend list is built without the login.
			Assert.DoesNotContain(Map.Cast<Transform>(), t => t.name.StartsWith("parentFriendList_"));

			Assert.True(NGUIHost.Click(Map.Find("BtnBack").gameObject));
			Assert.True(Player.RunUntil(() => Application.loadedLevelName == "AreaHome" && !CommonFunc.isLoad, 3f));
		}

		[Fact]
		public void TheMapsClearSetsTheBoardsRiddleWhoseRightAnswersOpenTheNextKeyQuest()
		{
			player.MysteryProgress = 6;
			CommonFunc.AddKeyQuest("1010010007");
			CommonFunc.EndKeyQuestEventEnd();	// episode 7: the next key quest waits behind a riddle
			OpenMap();
			// The map's clear plays and returns home on its own, which takes up to 25 seconds.
			Assert.True(Player.RunUntil(() => Application.loadedLevelName == "AreaHome" && !CommonFunc.isLoad, 25f));
			// A new riddle starts with no cool time and no failures.
			Assert.Equal((CommonFunc.EventState.WAIT_MYSTERY_QUEST, 0, 0), (player.EventStatus, player.MysteryQuestEndCoolTime, player.MysteryQuestFaildCount));
			// The same state is in the save, not only in memory.
			Assert.Equal(CommonFunc.EventState.WAIT_MYSTERY_QUEST, Saved().EventStatus);
			Assert.True(Board("KeyQuest/mk_mystery_stay").activeSelf);

			Transform riddle = StartRiddle();
			MasterMiniGameText text = MasterDataCenter.getMasterMiniGameText["tmg021"];
			Assert.Equal((text.Question1Text, text.Btn1Text), (riddle.Find("TalkLabel").GetComponent<UILabel>().text, riddle.Find("Answers/Buttons/Btn1/Label").GetComponent<UILabel>().text));
			Assert.True(NGUIHost.Click(riddle.Find("BtnHint").gameObject));
			Assert.Equal(text.HintText, riddle.Find("Hint/Text").GetComponent<UILabel>().text);
			Assert.True(NGUIHost.Click(riddle.Find("Hint/BtnClose").gameObject));
			Answer(riddle, 1);
			Answer(riddle, 1);	// the bundle's second riddle
			// The result shows the second riddle's correct-answer text.
			Assert.Equal(MasterDataCenter.getMasterMiniGameText["tmg022"].CorrectText, riddle.Find("Result").GetComponent<UILabel>().text);
			Input.QueueMouseClick(new Vector3(568f, 320f));	// a tap on the result
			BackFromRiddle();

			Assert.Equal((CommonFunc.EventState.WAIT_KEYQUEST_BEFORE_EVENT, 0), (player.EventStatus, player.MysteryQuestFaildCount));
			Assert.True(Board("KeyQuest/Excl").activeSelf);
			Assert.Equal(CommonFunc.EventState.WAIT_KEYQUEST_BEFORE_EVENT, Saved().EventStatus);
		}

		[Fact]
		public void AWrongAnswerClosesTheRiddleForItsCoolTimeWhichOrbsCutShort()
		{
			player.MysteryProgress = 7;
			CommonFunc.AddKeyQuest("1010010008");
			player.EventStatus = CommonFunc.EventState.WAIT_MYSTERY_QUEST;	// as the map leaves it
			// The board is refreshed for the state just set.
			CommonFunc.UpdateQuest();

			Transform riddle = StartRiddle();
			Assert.True(NGUIHost.Click(riddle.Find("BtnBack").gameObject));	// the way out is asked again, and turned down
			Player.Step();
			Assert.True(NGUIHost.Click(GameObject.Find("MysteryQuest/MiniGameAbortWindow/Window/BtnCancel").gameObject));
			Player.Run(1f);
			// Turning down the way out closes the question and keeps the riddle running.
			Assert.Null(GameObject.Find("MysteryQuest/MiniGameAbortWindow"));
			// Button 2 is a wrong answer.
			Answer(riddle, 2);
			BackFromRiddle();

			int coolTime = int.Parse(MasterDataCenter.getMasterMysteryQuest["1060000002"].CoolTime);
			Assert.Equal((CommonFunc.EventState.WAIT_MYSTERY_QUEST, 1), (player.EventStatus, player.MysteryQuestFaildCount));
			// The cool time set at the failure is at most its master length, a few seconds less
			// for the time the test took.
			Assert.InRange(player.MysteryQuestEndCoolTime - CommonFunc.GetNowTime(), coolTime - 5, coolTime);
			Assert.True(Board("KeyQuest/mk_mystery_close").activeSelf);
			Assert.Equal(player.MysteryQuestEndCoolTime, Saved().MysteryQuestEndCoolTime);

			// during the cool time the board shows what is left; the orbs it costs, none to spare: the orb shop
			player.FreeOrb = player.PayOrb = 0;
			Tap(Board("KeyQuest").transform);
			Transform gauge = CommonFunc.GetUIRoot().transform.Find("WaitTimeGauge");
			// The orb price is reckoned from the seconds still left.
			int orbs = CommonFunc.CalcOrbShortCutTimeForMysteryQuest(player.MysteryQuestEndCoolTime - CommonFunc.GetNowTime(), 1f);
			Assert.Equal(orbs.ToString(), gauge.Find("BtnOrb/Count").GetComponent<UILabel>().text);
			Assert.True(NGUIHost.Click(gauge.Find("BtnOrb").gameObject));
			Assert.NotNull(CommonFunc.GetUIRoot().transform.Find("OrbWindow"));
			// Without orbs nothing is cut short.
			Assert.NotEqual(0, player.MysteryQuestEndCoolTime);

			player.AddFreeOrb(orbs);
			Assert.True(NGUIHost.Click(gauge.Find("BtnOrb").gameObject));
			// The skip costs exactly the orbs just given, so both fall to 0.
			Assert.Equal((0, 0), (player.MysteryQuestEndCoolTime, player.Orb));
			Player.Run(1.5f);
			Assert.True(Board("KeyQuest/mk_mystery_stay").activeSelf);

			// the next try starts with the other talk, and a way out counts as another failure
			riddle = StartRiddle();
			// A retry starts with the quest's start event, not the first try's talk.
			Assert.Equal(MasterDataCenter.getMasterMysteryQuest["1060000002"].StartEventId, player.NowEventId);
			Assert.True(NGUIHost.Click(riddle.Find("BtnBack").gameObject));
			Player.Step();
			Assert.True(NGUIHost.Click(GameObject.Find("MysteryQuest/MiniGameAbortWindow/Window/BtnOk").gameObject));
			Player.Run(3f);
			BackFromRiddle();
			// Leaving the riddle adds a failure just as a wrong answer does.
			Assert.Equal((CommonFunc.EventState.WAIT_MYSTERY_QUEST, 2), (player.EventStatus, player.MysteryQuestFaildCount));
		}

		[Fact]
		public void AStoryEventsRiddleLetsAWrongAnswerTryAgainWithTheHintAndGoesOnWithTheEvent()
		{
			player.MysteryProgress = 7;
			CommonFunc.AddKeyQuest("1010010007");	// no riddle of its own: the event plays the first one
			player.EventStatus = CommonFunc.EventState.WAIT_ORDER_KEYQUSET;
			CommonFunc.StartEvent("3060000011");
			Transform riddle = Riddle();
			// A story event's riddle offers no way out.
			Assert.False(riddle.Find("BtnBack").gameObject.activeSelf);
			Answer(riddle, 2);
			// A wrong answer here brings the hint and another try, not the cool time.
			Assert.True(riddle.Find("BtnHint").gameObject.activeSelf);
			Answer(riddle, 1);
			Answer(riddle, 1);
			Input.QueueMouseClick(new Vector3(568f, 320f));
			Assert.True(Player.RunUntil(() => Application.loadedLevelName == "AreaHome", 5f));
			QuestTests.RunEvent();	// the event's last talk

			// The event's riddle leaves the failure count and cool time untouched.
			Assert.Equal((CommonFunc.EventState.WAIT_ORDER_KEYQUSET, 0, 0), (player.EventStatus, player.MysteryQuestFaildCount, player.MysteryQuestEndCoolTime));
			// The riddle's command is removed once the event goes on.
			Assert.Null(CommonFunc.GetGameMain().GetComponent<CommandMysteryQuest>());
		}
	}
}
