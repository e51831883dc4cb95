using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The residents. A talk (HomeController.ShowTalkWindow: the talk window, TalkManager and MasterTalk) ends in an event whose
	// ResetSettings puts the area's residents out as MasterCharaPosition has them at this point of the story (CommonFunc.ShowChara, the
	// resident prefabs, CharacterManager's limits); each lives by its MasterCharaActionPattern (NpcBase), runs from a tap once the story
	// allows it, and the friend points a resident gets fill its heart on the HUD (CommonFunc.AddFriendPoint).
	[Collection("Player")]
	public class NpcTests : IslandTest
	{
		static NpcBase Resident(string id) => Find("Charactor/" + id).GetComponent<NpcBase>();
		static UILabel Label(string path) => UI("TalkWindow/Left/AnchorBottom/" + path).GetComponent<UILabel>();

		public NpcTests()
		{
			host.Server.Weather = (int)CommonConst.Weather.SUNNY;
			Data.NowEventId = "3010010062";	// the last story event of a player at episode 7 (CommandChangeArea reads it)
		}

		// The event of Hayate's talk: to the forest, whose residents come out.
		static void ToTheForest()
		{
			CommonFunc.StartEvent("3070100008");
			Assert.True(EventTests.Play(() => Application.loadedLevelName == "AreaForest" && !EventManager.IsEvent && CommonFunc.gameState == CommonFunc.GameState.NORMAL));
			Player.Run(0.1f);
		}

		[Fact]
		public void HayatesTalkLeadsToTheForestWhoseResidentsLiveByTheirPatterns()
		{
			((HomeController)CommonFunc.GetSceneRootTran().GetComponent<SceneBase>()).ShowTalkWindow("3070100010");
			Assert.True(UI("TalkWindow/BgCommon").activeSelf);
			Assert.True(Player.RunUntil(() => Label("Balloon/Text/Label").text == "[4C2408]森のほうで何か光ったよ。", 4f));
			Assert.Equal("ハヤテ", Label("NamePlate/Name").text);
			UISprite more = UI("TalkWindow/Left/AnchorBottom/Balloon/Arrow").GetComponent<UISprite>();
			Assert.True(more.enabled);	// a line follows: the arrow pages on
			GameObject arrow = UI("TalkWindow/Left/AnchorBottom/Chara/ArrowCollider");
			for (int i = 0; i < 3 && !Label("Balloon/Text/Label").text.EndsWith("いっしょに見に行こう！"); i++)
			{
				Assert.True(NGUIHost.Click(arrow));	// the first tap shows the whole line, the next one pages
				Player.Run(0.3f);
			}
			Assert.Equal("[4C2408]いっしょに見に行こう！", Label("Balloon/Text/Label").text);
			Assert.False(more.enabled);
			Assert.True(EventTests.Play(() => Application.loadedLevelName == "AreaForest" && !EventManager.IsEvent && CommonFunc.gameState == CommonFunc.GameState.NORMAL));

			Assert.Equal(new[] { "Char01", "Char03", "Char10" }, Find("Charactor").transform.Cast<Transform>().Select(t => t.name).OrderBy(n => n));
			Assert.IsType<NpcJake>(Resident("Char01"));
			// pattern 1 walks 200 around its place, pattern 4 400 around its own; pattern 3 never walks
			bool walked = false;
			Random.seed = 43;	// the residents draw their next action: a run that does not hang on luck
			for (int i = 0; i < 80; i++)
			{
				Player.Run(0.5f);
				Vector3 hayate = Resident("Char01").transform.localPosition, gorou = Resident("Char03").transform.localPosition;
				Assert.InRange(hayate.x, -200f, 200f);
				Assert.InRange(gorou.x, 100f, 900f);
				Assert.InRange(gorou.y, -50f, 0f);
				Assert.Equal(-500f, Resident("Char10").transform.localPosition.x);
				walked |= gorou.x != 500f;
			}
			Assert.True(walked);
		}

		[Fact]
		public void ATappedResidentRunsAwayOnlyOnceTheStoryAllowsIt()
		{
			Data.MysteryProgress = 6;
			ToTheForest();
			NpcBase yuzu = Resident("Char10");	// its pattern never walks
			Tap(yuzu.gameObject);
			Player.Run(2f);
			Assert.Equal(-500f, yuzu.transform.localPosition.x);

			Data.MysteryProgress = 7;
			Tap(yuzu.gameObject);
			Player.Run(0.5f);
			Assert.False(yuzu.IsTargetArrived);
			Assert.True(Player.RunUntil(() => yuzu.IsTargetArrived, 2f));
			float run = yuzu.transform.localPosition.x + 500f;
			Assert.Equal(588f, Mathf.Abs(run), 1);
			Assert.Equal(-Mathf.Sign(run), Mathf.Sign(yuzu.transform.Find("char10").localScale.x));	// it faced the way it ran
		}

		[Fact]
		public void FriendPointsFillTheResidentsHeartOnTheHud()
		{
			CommonFunc.AddFriendPoint("Char03", 4);
			Assert.Equal(4, PlayerDataCenter.NpcList["Char03"].Hart);
			GameObject heart = UI("Anchor_TopRight/Heart");
			Assert.True(heart.activeSelf);
			Assert.Equal("icon_custom_03_001", heart.transform.Find("Icon").GetComponent<UISprite>().spriteName);
			UISprite gauge = heart.transform.Find("Gauge").GetComponent<UISprite>();
			Assert.Equal(0f, gauge.fillAmount);
			Player.Run(3f);
			Assert.Equal(0.4f, gauge.fillAmount, 3);	// four of the ten its next quest asks
			Player.Run(2.5f);
			Assert.False(heart.activeSelf);
			Assert.Equal(4, PlayerDataCenter.GetAchieveData(((int)CommonConst.AchieveAction.FRIEND_CHAR03).ToString()).Count);
		}

		[Fact]
		public void AfterATalkTheIslandTakesAPinchAgain()
		{
			((HomeController)CommonFunc.GetSceneRootTran().GetComponent<SceneBase>()).ShowTalkWindow("3020010011");
			Assert.True(EventTests.Play(() => !UI("TalkWindow").activeSelf));
			EasyTouch.RaisePinchIn(new Gesture { deltaPinch = 60f });
			EasyTouch.RaisePinchEnd(new Gesture());
			Player.Run(0.1f);
			Assert.Equal(1.04f, CommonFunc.GetMainCamera().GetComponent<Camera>().orthographicSize, 4);
		}

		[Fact]
		public void AnAreaEnteredByTheSignpostHasItsResidentsOut()
		{
			Tap(Find("Building/Signpost"));
			Assert.True(NGUIHost.Click(UI("SignpostWindow/Window/Grid/AreaMine")));
			Assert.True(Player.RunUntil(() => Application.loadedLevelName == "AreaMine" && !CommonFunc.isLoad, 3f));
			Assert.Equal(new[] { "Char07", "Char08" }, Find("Charactor").transform.Cast<Transform>().Select(t => t.name).OrderBy(n => n));

			// Char07 has a pair of eyes for each way it faces: open eyes stay open when it turns
			NpcBase char07 = Resident("Char07");
			char07.OpenEyes();
			char07.BodyRFlip();
			Assert.True(char07.transform.Find("char07/body/eye/eye_open_RFlip").gameObject.activeSelf);
			Assert.False(char07.transform.Find("char07/body/eye/eye_close_RFlip").gameObject.activeSelf);
		}
	}
}
