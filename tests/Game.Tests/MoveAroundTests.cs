/*
 * Drives area moves and camera control through simulated input. Tap queues a mouse click at an
 * object's screen position. Swipe and Pinch raise EasyTouch gesture events directly, and Player
 * advances frames so the game can react. AssertMovedTo waits for a finished load and checks the
 * recorded previous scene; AssertStaysIn waits and checks that no load began. Each test starts
 * from a new player at story progress 2, then changes progress, game state or open windows to show
 * both a move and its refusal.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Moving between the areas (signpost window, area gate, the UI's back and map buttons, HomeController.GoForest) and the
	// camera and touch navigation of an area (TouchEventManager and MainCameraManager with EasyTouch gestures and taps), then their refusals.
	[Collection("Player")]
	public class MoveAroundTests : GameTest
	{
		public MoveAroundTests() : base(GameWorld.NewPlayer())
		{
			PlayerDataCenter.PlayerData.MysteryProgress = 2;	// far enough in the story for the signpost and the forest
		}

		// A finger down and up on the object's place on the screen.
		static void Tap(GameObject obj)
		{
			// WorldToScreenPoint on the main camera turns the object's world position into the
			// pixel the click must hit.
			Input.QueueMouseClick(CommonFunc.GetMainCamera().GetComponent<Camera>().WorldToScreenPoint(obj.transform.position));
			// A tenth of a second of frames lets the touch handling see both the press and the
			// release.
			Player.Run(0.1f);
		}

		// A finger on the sky that swipes dx pixels in a frame and lets go; the camera glides on.
		static void Swipe(float dx)
		{
			Input.QueueMouseClick(new Vector3(568f, 600f), 0.1f);
			// One frame passes so the press is registered before the gesture events arrive.
			Player.Step();
			EasyTouch.RaiseSwipeStart(new Gesture());
			// The whole dx is given in a single swipe event, timed with this frame's deltaTime.
			EasyTouch.RaiseSwipe(new Gesture { deltaPosition = new Vector2(dx, 0f), deltaTime = Time.deltaTime });
			EasyTouch.RaiseSwipeEnd(new Gesture());
			// Two seconds let the glide after release finish before the caller reads the camera
			// position.
			Player.Run(2f);
		}

		// Two fingers closing (deltaPinch > 0: the view widens) or opening (< 0: a close-up) in a frame.
		static void Pinch(float deltaPinch)
		{
			// A caller passes one signed value: a positive value raises PinchIn, and a negative
			// one raises PinchOut with its magnitude.
			if (deltaPinch > 0f) EasyTouch.RaisePinchIn(new Gesture { deltaPinch = deltaPinch });
			else EasyTouch.RaisePinchOut(new Gesture { deltaPinch = -deltaPinch });
			EasyTouch.RaisePinchEnd(new Gesture());
			Player.Run(0.1f);
		}

		static void AssertMovedTo(string level, string from)
		{
			// Waits up to three seconds for the named level to be loaded with no load still
			// running.
			Assert.True(Player.RunUntil(() => Application.loadedLevelName == level && !CommonFunc.isLoad, 3f), "not in " + level);
			Assert.Equal(from, CommonFunc.prevSceneName);
		}

		static void AssertStaysIn(string level)
		{
			// A second and a half gives any scene change time to show in the level name or in
			// isLoad.
			Player.Run(1.5f);
			Assert.Equal(level, Application.loadedLevelName);
			Assert.False(CommonFunc.isLoad);
		}

		static void CloseSignpostWindow()
		{
			Assert.True(NGUIHost.Click(GameObject.Find("SignpostWindow/Window/Close")));
			// Both the window object and CommonFunc.UIWindow must be cleared. The swipe and pinch
			// tests show that gestures have no effect while a window is open.
			Assert.True(Player.RunUntil(() => GameObject.Find("SignpostWindow") == null && CommonFunc.UIWindow == null, 2f));
		}

		static SceneBase Scene => CommonFunc.GetSceneRootTran().GetComponent<SceneBase>();

		[Fact]
		public void TheSignpostListsTheOtherAreasAndTakesThePlayerToTheChosenOne()
		{
			Tap(GameObject.Find("Building/Signpost"));

			Transform plates = CommonFunc.GetUIRoot().transform.Find("SignpostWindow/Window/Grid");
			// Home, the area the player is in, has no plate; the others come in this fixed order.
			Assert.Equal(new[] { "AreaForest", "AreaTown", "AreaBeach", "AreaMine", "AreaRemains" }, plates.Cast<Transform>().Select(t => t.name));
			Assert.Equal("森", plates.Find("AreaForest/Label").GetComponent<UILabel>().text);
			Assert.True(NGUIHost.Click(plates.Find("AreaForest").gameObject));

			AssertMovedTo("AreaForest", "AreaHome");
			Assert.IsType<ForestController>(Scene);
			Assert.NotNull(GameObject.Find("Building/Signpost"));	// the forest's own, from its StageData
			Assert.Null(GameObject.Find("SignpostWindow"));
		}

		[Fact]
		public void AnAreaTheStoryHasNotOpenedCannotBeChosenAndBeforeTheForestTheSignpostStaysShut()
		{
			Tap(GameObject.Find("Building/Signpost"));
			Transform town = CommonFunc.GetUIRoot().transform.Find("SignpostWindow/Window/Grid/AreaTown");
			// At progress 2 the town is not open: its plate has the not-open sprite and no label,
			// and Click returns false.
			Assert.Equal("btt_not_open_ita", town.GetComponent<UISprite>().spriteName);
			Assert.Equal(string.Empty, town.Find("Label").GetComponent<UILabel>().text);
			Assert.False(NGUIHost.Click(town.gameObject));
			AssertStaysIn("AreaHome");

			GameWorld.OpenArea("AreaHome");
			// After home is reopened at progress 1, the signpost window does not open at all.
			PlayerDataCenter.PlayerData.MysteryProgress = 1;
			Tap(GameObject.Find("Building/Signpost"));
			Assert.Null(GameObject.Find("SignpostWindow"));
		}

		[Fact]
		public void AnAreaGateTakesThePlayerToItsAreaOnceTheStoryAllows()
		{
			StageData town = PlayerDataCenter.StageData("AreaTown");
			town.GetAreaData("R02").SetBuilding("2031001401", true);
			town.GetAreaData("R03").SetBuilding("2031001401", false);
			GameWorld.OpenArea("AreaTown");
			GameObject gate = GameObject.Find("Building/gate_forest");
			// The gate stands at the position GetBuildingPosition gives for R02 with 2.
			Assert.Equal(CommonFunc.GetBuildingPosition("R02", 2), gate.transform.localPosition);

			PlayerDataCenter.PlayerData.MysteryProgress = 1;
			Tap(gate);
			AssertStaysIn("AreaTown");

			PlayerDataCenter.PlayerData.MysteryProgress = 2;
			Tap(gate);
			AssertMovedTo("AreaForest", "AreaTown");
		}

		[Fact]
		public void HomeGoesToTheForestAndTheBackButtonReturnsToThePreviousAreaOrElseHome()
		{
			((HomeController)Scene).GoForest();
			AssertMovedTo("AreaForest", "AreaHome");

			CommonFunc.getUIController().OnBackScene();
			AssertMovedTo("AreaHome", "AreaForest");
			Assert.IsType<HomeController>(Scene);

			CommonFunc.SceneChange("MysteryMap");
			AssertMovedTo("MysteryMap", "AreaHome");
			CommonFunc.SceneChange("AreaMine");	// reached from a scene that is no area
			AssertMovedTo("AreaMine", "MysteryMap");
			// This mine was reached from the map, which is no area, so back returns to AreaHome
			// rather than to the map.
			CommonFunc.getUIController().OnBackScene();
			AssertMovedTo("AreaHome", "AreaMine");
		}

		[Fact]
		public void TheMapButtonOpensTheMysteryMapOnlyOnceTheStoryHasReachedItAndNotDuringAnEvent()
		{
			GameObject map = CommonFunc.GetUIRoot().transform.Find("Anchor_BottomRight/Menu/Grid/BtnMap").gameObject;
			NGUIHost.Click(map);
			AssertStaysIn("AreaHome");

			PlayerDataCenter.PlayerData.MysteryProgress = 6;
			// Progress 6 is enough for the map, yet the EVENT state still blocks it; only NORMAL
			// lets the third click through.
			CommonFunc.gameState = CommonFunc.GameState.EVENT;
			NGUIHost.Click(map);
			AssertStaysIn("AreaHome");

			CommonFunc.gameState = CommonFunc.GameState.NORMAL;
			NGUIHost.Click(map);
			AssertMovedTo("MysteryMap", "AreaHome");
		}

		[Fact]
		public void ASwipeMovesTheCameraAndItStopsAtTheEdgeOfTheOpenGround()
		{
			MainCameraManager manager = CommonFunc.GetMainCameraManager();
			Transform camera = manager.transform;
			float x = camera.localPosition.x;
			Tap(GameObject.Find("Building/Signpost"));	// with a window open the island does not glide
			Swipe(-400f);
			// The camera x is exactly unchanged, so a swipe with a window open moves the camera
			// not at all.
			Assert.Equal(x, camera.localPosition.x);
			CloseSignpostWindow();

			Swipe(-40f);
			// A -40 swipe moves the camera toward larger x, by at least 0.1 but not past
			// _maxLimitX.
			Assert.InRange(camera.localPosition.x, x + 0.1f, manager._maxLimitX);
			Swipe(-4000f);
			// Oversized swipes clamp at _maxLimitX and, the other way, at _minLimitX, compared to
			// four decimals.
			Assert.Equal(manager._maxLimitX, camera.localPosition.x, 4);
			Swipe(8000f);
			Assert.Equal(manager._minLimitX, camera.localPosition.x, 4);
			Assert.True(manager._minLimitX < 0f && manager._maxLimitX > 0f);
		}

		[Fact]
		public void APinchZoomsBetweenTheCloseUpAndTheWholeOpenGround()
		{
			Camera camera = CommonFunc.GetMainCamera().GetComponent<Camera>();
			MainCameraManager manager = CommonFunc.GetMainCameraManager();
			Assert.Equal(1f, camera.orthographicSize);
			Tap(GameObject.Find("Building/Signpost"));	// with a window open a pinch does nothing
			Pinch(600f);
			Assert.Equal(1f, camera.orthographicSize);
			CloseSignpostWindow();

			Pinch(60f);
			// A 60-pixel pinch-in widens the view from orthographicSize 1 to 1.04.
			Assert.Equal(1.04f, camera.orthographicSize, 4);
			Pinch(6000f);
			// A huge pinch-in stops at LimitScale, and a huge pinch-out stops at 0.7.
			Assert.Equal(manager.LimitScale, camera.orthographicSize);
			Assert.True(manager.LimitScale < 2f);
			Pinch(-6000f);
			Assert.Equal(0.7f, camera.orthographicSize, 4);
		}

		[Fact]
		public void ATapReachesTheObjectUnderTheFingerButNotWhileTheScreenFades()
		{
			GameWorld.OpenArea("AreaForest");
			GameObject signpost = GameObject.Find("Building/Signpost");
			// In the forest the signpost stands at the position GetBuildingPosition gives for L01
			// with 1.
			Assert.Equal(CommonFunc.GetBuildingPosition("L01", 1), signpost.transform.localPosition);

			Tap(signpost);
			Assert.NotNull(GameObject.Find("SignpostWindow"));
			CloseSignpostWindow();

			// Changing to the current area starts the scene fade, and a tap made during it does
			// not open the window.
			CommonFunc.SceneChange("AreaForest");
			Tap(signpost);
			Assert.Null(GameObject.Find("SignpostWindow"));
		}
	}
}
