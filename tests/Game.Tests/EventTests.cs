using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The event script player. EventManager runs an event's MasterEvent rows, each by the EventCommand class the row names, under
	// its black background (EventBg) with the HUD hidden, and the talk window's TalkManager runs MasterTalk rows by the Command classes; at the
	// end the quests are looked at again and the HUD comes back. A finished house plays its resident's thanks as the game starts it; then the
	// rule that a title and a talk hold the rows after them.
	[Collection("Player")]
	public class EventTests : IslandTest
	{
		const string House = "2031001001";	// Hayate's house; its thanks: event 3050100001

		static GameObject Hud => UI("Anchor_TopRight");

		// Frames until done, as the player: now and then a tap on the talk window's close button (the last line) or arrow, and on the
		// tutorial window's OK once it shows. (NpcTests and TutorialTests play the same way.)
		internal static bool Play(Func<bool> done, Action each = null)
		{
			// next starts at 0, so the first tap comes at once. After that there is at most one
			// tap every 0.5 s of real time.
			float next = 0f;
			return Player.RunUntil(() =>
			{
				// Runs every frame before the done check, so it also sees the frame on which play
				// ends.
				each?.Invoke();
				if (done()) return true;
				if (Time.realtimeSinceStartup >= next)
				{
					next = Time.realtimeSinceStartup + 0.5f;
					GameObject talk = UI("TalkWindow"), ok = UI("TutorialWindow/Window/Button/BtnOk");
					// Close comes first because it ends the talk. Only buttons active in the
					// hierarchy are tapped. With no talk window, the tutorial's OK is tapped.
					GameObject tap = talk != null && talk.activeSelf ? talk.GetComponentsInChildren<UIButtonMessage>().Select(b => b.gameObject)
						.Where(b => b.activeInHierarchy).OrderBy(b => b.name == "Close" ? 0 : 1).FirstOrDefault() : ok;
					NGUIHost.Click(tap);
				}
				return false;
			}, 40f);
		}

		/// <summary>
		/// The event has ended only when it is no longer running and the game state is back to
		/// normal.
		/// </summary>
		static bool Ended() => !EventManager.IsEvent && CommonFunc.gameState == CommonFunc.GameState.NORMAL;

		/// <summary>
		/// A missing window counts as not talking.
		/// </summary>
		static bool Talking() => UI("TalkWindow")?.activeSelf == true;

		[Fact]
		public void AFinishedHousePlaysItsResidentsThanksAndGivesTheIslandBack()
		{
			StageData home = PlayerDataCenter.StageData("AreaHome");
			home.RightOpenArea = "R06";
			// The building is waiting to open, and its time is a minute past, so a tap opens it.
			home.GetAreaData("R06").SetBuilding(House, CommonConst.BuildingStatus.OPEN_WAIT, CommonFunc.GetNowTime() - 60, 0, true);
			GameWorld.OpenArea("AreaHome");
			NpcData hayate = PlayerDataCenter.NpcList["Char01"];
			Assert.Null(hayate.PeopleQuestId);

			Tap(Find("Building/house_01_01"));
			Assert.True(Player.RunUntil(() => EventManager.IsEvent, 5f));	// after the house's opening effect
			Assert.Equal("3050100001", Data.NowEventId);
			Assert.True(UI("EventBg").activeSelf);
			Assert.False(Hud.activeSelf);

			bool talked = false;
			// The or-assignment keeps true once any frame has shown the talk.
			Assert.True(Play(() => Ended() && !Talking(), () => talked |= Talking()));
			Assert.True(talked);
			Assert.Null(UI("EventBg"));
			Assert.True(Hud.activeSelf);
			// the quests looked at again: the resident in its house asks for its first
			Assert.Equal(("1020010001", NpcData.QuestStatus.BEFORE_EVENT), (hayate.PeopleQuestId, hayate.PeopleQuestState));

			// the house's next step has no thanks: after its opening the island is given back all the same
			home.GetAreaData("R06").SetBuilding("2031001002", CommonConst.BuildingStatus.OPEN_WAIT, CommonFunc.GetNowTime() - 120, 0, true);
			GameWorld.OpenArea("AreaHome");
			Tap(Find("Building/house_01_02"));
			Player.Run(3.5f);
			Assert.False(EventManager.IsEvent);
			Assert.Equal(CommonFunc.GameState.NORMAL, CommonFunc.gameState);
		}

		// The start of episode 10: its title (ShowTitle) for two seconds, then its talk; the key quest (KeyEventEnd) only once the talk is closed.
		[Fact]
		public void ATitleAndATalkHoldTheRowsAfterThem()
		{
			Data.MysteryProgress = 9;
			Data.KeyQuest = "1010010010";
			Data.EventStatus = CommonFunc.EventState.KEYQUEST_BEFORE_EVENT;
			CommonFunc.StartEvent("3010010101");
			Player.Run(1.5f);
			// At 1.5 s the title is still up; the talk follows within the next second.
			Assert.False(Talking());
			Assert.True(Player.RunUntil(Talking, 1f));
			Player.Run(2f);
			// The status is unchanged while the talk is still open.
			Assert.Equal(CommonFunc.EventState.KEYQUEST_BEFORE_EVENT, Data.EventStatus);
			Assert.True(Play(Ended));
			Assert.Equal(CommonFunc.EventState.WAIT_ORDER_KEYQUSET, Data.EventStatus);
		}
	}
}
