using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The base of the production-loop tests: a new player far enough in the story for every island action, and a finger
	// on the screen: taps, presses and drags queued for the frames, so that TouchEventManager raycasts them to the objects as a device would.
	public abstract class IslandTest : GameTest
	{
		protected IslandTest() : base(GameWorld.NewPlayer())
		{
			PlayerDataCenter.PlayerData.MysteryProgress = 7;	// every island action is open from the story's seventh step
			TreasureData treasure = PlayerDataCenter.TreasureData;	// today's chests lie in the ruins, out of the way of the taps here
			treasure.ResetTodayCount();
			// Both chest sets are moved to the ruins' origin, away from the objects tapped here.
			treasure.SetMyIslandTreasureData("AreaRemains", Vector3.zero);
			treasure.SetFriendIslandTreasureData("AreaRemains", Vector3.zero);
		}

		protected static PlayerItemData Items => PlayerDataCenter.PlayerItemData;
		protected static GameObject Find(string path) => CommonFunc.GetSceneRootTran().Find(path)?.gameObject;

		// Where the object shows on the screen: the middle of its collider, through the UI camera for the UI and the main camera for the island.
		protected static Vector3 OnScreen(GameObject obj)
		{
			Vector3 pos = obj.transform.position;
			BoxCollider2D box = obj.GetComponent<BoxCollider2D>();
			// The collider's offset is scaled with the object. For example, an offset of (0, 1) at
			// scale 2 lands 2 units above the pivot.
			if (box != null) pos += Vector3.Scale(box.offset, obj.transform.lossyScale);
			// Objects under a UIRoot are seen through the UI camera.
			bool ui = obj.transform.GetComponentInParent<UIRoot>() != null;
			return (ui ? CommonFunc.GetUICamera() : CommonFunc.GetMainCamera()).GetComponent<Camera>().WorldToScreenPoint(pos);
		}

		/// <summary>A finger down and up on the object.</summary>
		protected static void Tap(GameObject obj)
		{
			Input.QueueMouseClick(OnScreen(obj));
			// A tenth of a second lets the down and the up be handled.
			Player.Run(0.1f);
		}

		/// <summary>A finger down on from, moved onto to and lifted there.</summary>
		protected static void Drag(GameObject from, GameObject to)
		{
			Vector3 start = OnScreen(from), end = OnScreen(to);
			// The finger moves over 0.05 s, then lifts on the target.
			Input.QueueMouseDrag(start, end, 0.05f);
			Player.Run(0.1f);
		}

		/// <summary>The item of the open choice balloon (seeds, tools, bait) that holds itemId.</summary>
		protected static GameObject BalloonItem(string itemId)
		{
			// Throws if no balloon is open or if it lacks the item.
			return CommonFunc.harvestBalloon.GetComponentsInChildren<SelectItem>().First(i => i.ItemId == itemId).gameObject;
		}

		/// <summary>The server's clock moved to that many seconds after the game's (which runs on frames) and the game set to it.</summary>
		protected void Wait(int seconds)
		{
			// The server tells whole seconds, so one more is added. For example, game time 100 and
			// 30 seconds give a server time of 131.
			long target = CommonFunc.GetNowTime() + seconds + 1;	// the server tells whole seconds
			// Shifts the server by the gap between the target and its current time.
			host.Server.Shift += TimeSpan.FromSeconds(target - new DateTimeOffset(host.Server.Now).ToUnixTimeSeconds());
			// The network update reads the server's clock into the game.
			Assert.True(GameServerHost.Wait<bool>(NetworkManager.UpdateNetworkSystem));
			Player.Run(0.1f);
		}

		protected static int Count(string itemId) => Items.GetItemCount(itemId);
		protected static int Achieved(CommonConst.AchieveAction action) => PlayerDataCenter.GetAchieveData(((int)action).ToString()).Count;

		/// <summary>The player at level lv, with the experience that level starts at.</summary>
		protected static void ReachLevel(int lv)
		{
			Data.Lv = Data.ShowLv = lv;
			// The experience is set to the start of that level's row, so no level-up is pending.
			Data.NowExp = int.Parse(MasterDataCenter.getMasterLevelUp[lv.ToString()].ExpLine);
		}
	}
}
