using System.Linq;
using StandInPlayer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The tutorial. Its steps are the "Tutorial" rows of a story event's bundle (CommandTutorial): each opens the tutorial window with
	// its popup text (MasterTutorialPopupText), puts the hand where the step's action is, holds the player to that action and ends with it;
	// then the tutorial skip of debug builds (the title's TutorialSkip toggle, GameMain.TutorialSkipCore at GotoGame).
	[Collection("Player")]
	public class TutorialTests : IslandTest
	{
		const string Onion = "2010011005", Workshop = "2031001315";

		public TutorialTests()
		{
			// xUnit builds a new instance for each test, so every test starts from a new player's
			// story.
			Data.MysteryProgress = 0;	// a new player's story
		}

		static FieldRidgeManager[] Fields => CommonFunc.GetSceneRootTran().GetComponentsInChildren<FieldRidgeManager>();

		// Frames (the talks tapped through) until the step's window shows; its OK closes it.
		static void Step(string tutorialNo)
		{
			// The step number is the failure message, so a step that never shows names itself.
			Assert.True(EventTests.Play(() => CommonFunc.TutorialNo == tutorialNo && UI("TutorialWindow/Window/Button/BtnOk")?.activeInHierarchy == true), tutorialNo);
			// Exactly one window: a second one would mean the step opened twice.
			Assert.Equal(1, CommonFunc.GetUIRoot().GetComponentsInChildren<TutorialWindowManager>().Length);
			Assert.Equal(CommonFunc.GameState.NORMAL, CommonFunc.gameState);	// the player may act
		}

		static void Ok()
		{
			Assert.True(NGUIHost.Click(UI("TutorialWindow/Window/Button/BtnOk")));
			Assert.True(Player.RunUntil(() => UI("TutorialWindow") == null, 3f));
			// The half-second after closing lets the hand be placed on the step's target.
			Player.Run(0.5f);
		}

		[Fact]
		public void TheFirstEpisodeTeachesHarvestingSowingAndOrbsStepByStep()
		{
			// The episode's key quest and the before-event state make StartEvent play the episode
			// from its opening.
			Data.KeyQuest = "1010010001";
			Data.EventStatus = CommonFunc.EventState.KEYQUEST_BEFORE_EVENT;
			CommonFunc.StartEvent("3010010011");

			// harvest: every ripe field, the hand on the next one
			Step("3015100000");
			Assert.Equal(MasterDataCenter.getMasterTutorialPopupText["10"].Text, UI("TutorialWindow/Window/Title").GetComponent<UILabel>().text);
			Assert.Equal(MasterDataCenter.getMasterTutorialPopupText["11"].Text, UI("TutorialWindow/Window/Contents/3015100000/Panel/Label").GetComponent<UILabel>().text);
			Assert.False(UI("EventBg").activeSelf);
			Ok();
			foreach (FieldRidgeManager field in Fields)
			{
				Assert.NotNull(field.transform.Find("Hand"));
				Tap(field.gameObject);	// a press on a ripe field takes the sickle over it
				Player.Run(0.6f);
			}

			// sow: every empty field
			Step("3015100011");
			Ok();
			// The step's action count is already set when it starts, before any field is sown.
			Assert.Equal(4, CommonFunc.TutorialActionCount);
			foreach (FieldRidgeManager field in Fields)
			{
				Assert.NotNull(field.transform.Find("Hand"));
				Tap(field.gameObject);	// an empty field offers the seeds
				Drag(BalloonItem(Onion), field.gameObject);
				Player.Run(0.6f);
				// Only the first field is checked for its gauge; tapping the others again is not
				// needed.
				if (field == Fields[0])
				{
					Tap(field.gameObject);	// a sown field shows no time to skip before its step
					Assert.Null(UI("WaitTimeGauge"));
				}
			}

			// orbs: skip each crop's wait, the field with the hand first
			Step("3015100012");
			Ok();
			// Ten orbs, four crops at one orb each: 10 − 4 = 6 left at the end.
			Data.AddFreeOrb(10);
			Assert.NotNull(Find("GroundObject/FieldRidgeR030/Hand"));
			Tap(Fields.Last().gameObject);	// only the field with the hand shows its time
			Assert.Null(UI("WaitTimeGauge"));
			Tap(Fields[0].gameObject);
			foreach (FieldRidgeManager field in Fields)
			{
				Assert.True(NGUIHost.Click(UI("WaitTimeGauge/BtnOrb")));	// paid, the next growing field shows its time at once
				Player.Run(0.1f);
				Assert.Equal(CommonConst.CropGrowStatus.COMPLETE, field.CropManager.CropGrowStatus);
			}
			Assert.Equal(6, Data.Orb);

			// the episode's key quest is taken, and the next step shows how to deliver it
			Assert.True(EventTests.Play(() => !EventManager.IsEvent));
			Assert.Equal(CommonFunc.EventState.WAIT_ORDER_KEYQUSET, Data.EventStatus);
			Assert.Equal("3015100001", CommonFunc.TutorialNo);
			Assert.NotNull(UI("TutorialWindow"));
		}

		[Fact]
		public void DuringAStepTheWorkshopOpensOnlyIfTheStepIsAboutIt()
		{
			StageData forest = PlayerDataCenter.StageData("AreaForest");
			forest.GetAreaData("R01").SetBuilding(Workshop, true);
			forest.GetAreaData("R02").SetBuilding(Workshop, false);
			GameWorld.OpenArea("AreaForest");
			GameObject workshop = Find("Building/mach15");

			CommonFunc.StartTutorial(CommonConstSystem.TUTORIAL_HARVEST_CROP);
			Ok();
			Tap(workshop);
			Assert.Null(UI("WorkWindow"));
			// During the harvest step a tap on a house is no allowed action.
			Assert.False(CommonFunc.TouchEventCheck(CommonConstSystem.SYSTEM_HOUSE_CLICK));

			CommonFunc.StartTutorial(CommonConstSystem.TUTORIAL_CRAFTING_SHORT_CUT);
			Ok();
			Tap(workshop);
			Assert.NotNull(UI("WorkWindow"));

			CommonFunc.EndTutorial();	// outside a tutorial these are no actions of their own
			Assert.False(CommonFunc.TouchEventCheck(CommonConstSystem.SYSTEM_WORKSHOP_WINDOW));
		}

		[Fact]
		public void TheTitlesTutorialSkipStartsTheStoryAtEpisodeSixWithItsIslandBuilt()
		{
			Player.Reset();	// the player starts the app again
			GameMain main = GameWorld.StartApp();
			Player.Step();
			Assert.True(NGUIHost.Click(GameObject.Find("UI Root Title/TutorialSkip/Btn")));
			Assert.Equal("チュートリアルスキップ ON", GameObject.Find("UI Root Title/TutorialSkip/Btn/Label").GetComponent<UILabel>().text);
			// The toggle is kept in PlayerPrefs, which GotoGame reads when the game starts.
			Assert.Equal(1, PlayerPrefs.GetInt("PlayerPrefs_TutorialSkip"));

			Assert.True(Program.RunUntilRest(main, 30f));
			Assert.True(Player.RunUntil(() => Application.loadedLevelName == "AreaHome" && !CommonFunc.isLoad, 5f));
			// Four values compared at once, so a failure shows them all.
			Assert.Equal((5, 3, "1010010006", "3010010061"), (Data.MysteryProgress, Data.Lv, Data.KeyQuest, Data.NowEventId));
			Assert.Equal(CommonFunc.EventState.WAIT_KEYQUEST_BEFORE_EVENT, Data.EventStatus);
			Assert.Equal(Workshop, PlayerDataCenter.StageData("AreaForest").GetAreaData("R01").BuildingId);
			Assert.Equal("2031001010", PlayerDataCenter.NpcList["Char04"].HouseId);
			Assert.Equal("R07", PlayerDataCenter.StageData("AreaHome").RightOpenArea);
			Assert.Equal(Onion, PlayerDataCenter.StageData("AreaHome").GetAreaData("R03").GetGround(1).CropId);
		}
	}
}
