using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Job 49: the event script player. EventManager runs an event's MasterEvent rows, each by the EventCommand class the row names (a
	// "Tutorial" row takes in a 301010… bundle), and the talk window's TalkManager runs MasterTalk rows by the Command classes, while the
	// player taps through the talks and the tutorial's OK. Story events that together name every command class run to their end.
	[Collection("Player")]
	public class EventTests : GameTest
	{
		readonly HashSet<string> commands = new HashSet<string>();	// the command names of every row that ran

		public EventTests() : base(GameWorld.NewPlayer())
		{
			host.Server.Weather = (int)CommonConst.Weather.SUNNY;	// what area/change answers
		}

		static Transform Scene => CommonFunc.GetSceneRootTran();
		static IEnumerable<string> Residents => Scene.Find("Charactor").Cast<Transform>().Select(t => t.name).OrderBy(n => n);

		// Frames until done, as the player: now and then a tap on the talk window's close button (the last line) or arrow, and on the
		// tutorial window's OK once it shows. (NpcTests and TutorialTests play the same way.)
		internal static bool Play(Func<bool> done, Action each = null)
		{
			float next = 0f;
			return Player.RunUntil(() =>
			{
				each?.Invoke();
				if (done()) return true;
				if (Time.realtimeSinceStartup >= next)
				{
					next = Time.realtimeSinceStartup + 0.5f;
					GameObject talk = UI("TalkWindow"), ok = UI("TutorialWindow/Window/Button/BtnOk");
					GameObject tap = talk != null && talk.activeSelf ? talk.GetComponentsInChildren<UIButtonMessage>().Select(b => b.gameObject)
						.Where(b => b.activeInHierarchy).OrderBy(b => b.name == "Close" ? 0 : 1).FirstOrDefault() : ok;
					NGUIHost.Click(tap);
				}
				return false;
			}, 40f);
		}

		void Run(string eventId, Action each = null)
		{
			Note(eventId);
			CommonFunc.StartEvent(eventId);
			Assert.True(Play(() => !EventManager.IsEvent && CommonFunc.gameState == CommonFunc.GameState.NORMAL, each), "event " + eventId + " did not end");
			Player.Run(0.5f);
		}

		// The rows the event's run takes: a "Tutorial" row's bundle, a ShowTalk row's talk and the events its talk calls.
		void Note(string eventId)
		{
			foreach (MasterEvent row in MasterDataCenter.getMasterEvent[eventId])
			{
				if (row.Command == "Tutorial" && row.Param.StartsWith("301010")) Note(row.Param);
				else commands.Add(row.Command);
				if (row.Command == "ShowTalk") NoteTalk(row.Param);
			}
		}

		void NoteTalk(string talkId)
		{
			foreach (MasterTalk row in MasterDataCenter.getMasterTalk[talkId])
			{
				commands.Add(row.Command);
				if (row.Command == "CallEvent") Note(row.Param);
			}
		}

		[Fact]
		public void TheStoryEventsRunEveryCommandAndLeaveTheIslandAsTheirRowsSay()
		{
			// 嵐の夜: a rainy night while Hayate acts and talks, a light comes and goes; then the island is put back, the weather as the server has it
			string during = null;
			Run("3070100004", () => {
				if (during == null && UI("TalkWindow") != null && UI("TalkWindow").activeSelf)
					during = PlayerDataCenter.DayTime + " " + PlayerDataCenter.Weather + " " + Scene.Find("EventCharactor/Char01").localPosition.x;
			});
			Assert.Equal("NIGHT RAINY 200", during);
			Assert.Equal(CommonConst.DayTime.DAYTIME, PlayerDataCenter.DayTime);
			Assert.Equal(CommonConst.Weather.SUNNY, PlayerDataCenter.Weather);
			Assert.Null(Scene.Find("EventCharactor"));
			Assert.Null(Scene.Find("Effect/EffectMoonLight"));
			Assert.Equal(new[] { "Char13", "Char14" }, Residents);	// the home's residents at the story's start
			Assert.Null(GameObject.Find("Fader"));
			Assert.Null(GameObject.Find("MoonJake"));
			Assert.False(UI("TalkWindow").activeSelf);

			// 島が広がる: the camera goes to the right edge, the ground opens there, a close-up, and the camera comes back
			MainCameraManager camera = CommonFunc.GetMainCameraManager();
			float far = 0f, close = 1f;
			Run("3070100005", () => { far = Math.Max(far, camera.CameraPositionNGUI.x); close = Math.Min(close, camera.CameraScale); });
			Assert.InRange(far, 1499f, 1510f);
			Assert.Equal(0.8f, close, 2);
			Assert.Equal("R07", PlayerDataCenter.StageData("AreaHome").RightOpenArea);
			Assert.InRange(camera.CameraPositionNGUI.x, -10f, 10f);
			Assert.Equal(1f, camera.CameraScale, 2);
			Assert.False(CommonFunc.cameraLimitFlg);

			// 飛空艇が来る: behind an iris the airship lands with gold and axes; the residents of this point of the story come back
			Data.MysteryProgress = 6;
			int gold = Data.Gold;
			Run("3070100006");
			Assert.Equal(1, Data.AirShip);
			Assert.Equal(new Vector3(490, 1045, 0), Scene.Find("Building/Airship").localPosition);
			Assert.Equal(gold + 500, Data.Gold);
			Assert.Equal(3, PlayerDataCenter.PlayerItemData.GetItemCount("2024002901"));
			Assert.Null(GameObject.Find("IrisOut"));
			Assert.True(Scene.Find("Charactor").gameObject.activeSelf);
			Assert.Equal(new[] { "Char13", "Char14" }, Residents);

			// 思い出: a picture slides in and out, Hayate's first words as in the prologue, and the opening movie
			bool picture = false;
			Run("3070100007", () => picture |= UI("ViewImage") != null);
			Assert.True(picture);
			Assert.Null(UI("ViewImage"));
			Assert.Equal("Movie/opening_movie.mp4", Handheld.LastMovie);
			Assert.False(CommonFunc.EventKeepFlg);

			// 森へ: Hayate's talk at home calls the event that takes the player to the forest, where its residents are
			NoteTalk("3070100010");
			((HomeController)Scene.GetComponent<SceneBase>()).ShowTalkWindow("3070100010");
			Assert.True(UI("TalkWindow/BgCommon").activeSelf);
			Assert.True(Play(() => Application.loadedLevelName == "AreaForest" && !EventManager.IsEvent && CommonFunc.gameState == CommonFunc.GameState.NORMAL));
			Player.Run(0.5f);
			Assert.Equal("AreaHome", CommonFunc.prevSceneName);
			Assert.False(CommonFunc.isLoad);
			Assert.True(CommonFunc.UIWindow == null);
			Assert.Equal(new[] { "Char01", "Char03", "Char10" }, Residents);
			GameWorld.OpenArea("AreaHome");

			// 収穫のおさらい: a quick close-up while the harvest tutorial's popup plays its animation; its OK ends the step
			string popup = null;
			Run("3070100012", () => popup = popup ?? (UI("TutorialWindow/Window/Button/BtnOk")?.activeSelf == true ? UI("TutorialWindow/Window/Title").GetComponent<UILabel>().text : null));
			Assert.Equal(MasterDataCenter.getMasterTutorialPopupText["110"].Text, popup);
			Assert.Null(CommonFunc.TutorialNo);
			Assert.Null(UI("TutorialWindow"));

			// episode 10 begins (ShowTitle, its talk, KeyEventEnd): the key quest waits for its delivery
			Data.MysteryProgress = 9;
			Data.KeyQuest = "1010010010";
			Data.EventStatus = CommonFunc.EventState.KEYQUEST_BEFORE_EVENT;
			Run("3010010101");
			Assert.Equal(CommonFunc.EventState.WAIT_ORDER_KEYQUSET, Data.EventStatus);

			// a resident's quest ends: its talk, and the quests wait no more for it
			CommonFunc.isWaitPeopleQuestAfterEvent = true;
			Run("3020010012");
			Assert.False(CommonFunc.isWaitPeopleQuestAfterEvent);

			// ミステリー依頼: the board's mystery opens and the riddle's scene is loaded, the event waiting there; back from it, the riddle's end event
			Data.KeyQuest = "1010010012";
			Note("3070100009");
			bool marked = false;
			CommonFunc.StartEvent("3070100009");
			Assert.True(Play(() => Application.loadedLevelName == "MysteryQuest" && !CommonFunc.isLoad,
				() => marked |= Scene != null && Scene.Find("Building/QuestBoard/KeyQuest/Excl")?.gameObject.activeSelf == true));
			Assert.True(marked);
			Assert.True(EventManager.IsEvent);
			CommonFunc.SceneChange(CommonFunc.prevSceneName);
			Assert.True(Play(() => Application.loadedLevelName == "AreaHome" && !CommonFunc.isLoad));
			Data.EventStatus = CommonFunc.EventState.MYSTERY_END_EVENT;
			Run("3060000033");
			Assert.Equal(CommonFunc.EventState.WAIT_KEYQUEST_BEFORE_EVENT, Data.EventStatus);

			var classes = typeof(EventCommand).Assembly.GetTypes()
				.Where(t => !t.IsAbstract && (t.IsSubclassOf(typeof(EventCommand)) || t.IsSubclassOf(typeof(Command)))).Select(t => t.Name.Substring(EventCommand.Tag.Length));
			Assert.Empty(classes.Except(commands));
		}
	}
}
