using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Fruit trees and felling. A tree on the home island (TreeManager) gives its fruit to a press, dies after its third crop and is felled
	// with an axe from its balloon; a dead tree can be put up for friends to fell (the cut-down requests through NetworkIslandDataCenter and the
	// server), also on a friend's island; the forest's log (LoggingManager) is felled with the axe from its balloon. Then the refusals.
	[Collection("Player")]
	public class TreeTests : IslandTest
	{
		const string Tree = "2030001002", Fruit = "2010012001", Axe = "2024002901";

		static StageData Home => PlayerDataCenter.StageData("AreaHome");

		// A tree at R06–R07 (opened for it) that has given that many harvests, grown since the start of time.
		static TreeManager PlantTree(int harvests)
		{
			// The tree spans R06 and R07, so R07 has to be open before the home island is built.
			Home.RightOpenArea = "R07";
			// R06 carries the tree's state, and the tests read its HarvestCount and drops. R07
			// only holds the tree's second half.
			Home.GetAreaData("R06").SetTree(Tree, harvests, null, 0, false, true);
			Home.GetAreaData("R07").SetTree(Tree, false);
			GameWorld.OpenArea("AreaHome");
			// One short run lets the island spawn its buildings, so that the Find below sees the
			// tree.
			Player.Run(0.1f);
			return Find("Building/tree_02").GetComponent<TreeManager>();
		}

		// Taps the drops on the ground, one after another, and returns how many were taken.
		static int PickUpDrops(string under)
		{
			int taken = 0;
			// The loop ends only when no DropItem is left, so every tap has to remove the drop it
			// hit.
			for (GameObject drop; (drop = Find(under + "/DropItem")) != null; taken++)
			{
				Tap(drop);
				// A frame after each tap lets the pickup finish; without it Find would hand back
				// the same drop.
				Player.Step();
			}
			return taken;
		}

		[Fact]
		public void ATreeGivesItsFruitDiesAfterItsThirdCropAndIsFelledWithTheAxe()
		{
			// Two harvests already given, so this crop is the third and the tree dies after it.
			TreeManager tree = PlantTree(2);
			Assert.Equal(CommonConst.CropGrowStatus.COMPLETE, tree.CropGrowStatus);
			for (int i = 1; i <= 4; i++)
				Tap(Find("Building/tree_02/tree_02/step02/step02_fruit_" + i));	// a press on a fruit takes the scissors to it
			// Four presses give 12 in all, three a fruit.
			Assert.Equal(12, Count(Fruit));
			Assert.Equal(CommonConst.CropGrowStatus.DEATH, tree.CropGrowStatus);
			Assert.Equal(3, Home.GetAreaData("R06").HarvestCount);

			Items.AddItem(Axe, 1);
			// Counters are read just before the felling, so the asserts check only its change,
			// whatever earlier tests left.
			int felled = Achieved(CommonConst.AchieveAction.LOGGING), storage = Items.GetStorageItemCount();
			Tap(tree.gameObject);	// a dead tree offers the tools
			Assert.Equal("SelectTool", CommonFunc.harvestBalloon.name);
			Drag(BalloonItem(Axe), tree.gameObject);
			Assert.Equal(0, Count(Axe));
			Assert.Equal(felled + 1, Achieved(CommonConst.AchieveAction.LOGGING));
			Assert.False(Home.GetAreaData("R06").IsBuilding);
			Assert.False(Home.GetAreaData("R07").IsBuilding);
			List<string> drops = Home.GetAreaData("R06").GetDropItem().ToList();
			Assert.InRange(drops.Count, 2, 4);	// MasterToolDropCount of the axe

			Player.Run(3f);	// the tree falls, its wood drops
			Assert.Null(Find("Building/tree_02"));
			Assert.Equal(drops.Count, PickUpDrops("Building"));
			Assert.Empty(Home.GetAreaData("R06").GetDropItem());
			// The axe leaves storage and the wood enters it; with 3 drops that is storage − 1 + 3.
			Assert.Equal(storage - 1 + drops.Count, Items.GetStorageItemCount());
		}

		[Fact]
		public void TheForestLogIsFelledWithTheAxeFromItsBalloonAndItsWoodTakenFromIt()
		{
			Items.AddItem(Axe, 1);
			GameWorld.OpenArea("AreaForest");
			GameObject log = Find("GroundObject/LoggingPoint");
			int felled = Achieved(CommonConst.AchieveAction.LOGGING), storage = Items.GetStorageItemCount();
			Tap(log);	// a grown log offers the axe
			// The log's balloon itself is dragged, not one of its items.
			Drag(UI("HarvestBalloon"), log);
			Assert.Equal(0, Count(Axe));
			Assert.Equal(felled + 1, Achieved(CommonConst.AchieveAction.LOGGING));
			Ground ground = log.GetComponent<LoggingManager>().GetGround();
			int drops = ground.GetDropItem().Count;
			Assert.InRange(drops, 2, 4);

			Player.Run(3f);	// the log falls, its wood drops, a stump is left
			Assert.True(log.GetComponent<LoggingManager>().kirikabu.activeSelf);
			// One tap per drop: a tap more would find none, a tap less would leave wood on the
			// ground.
			for (int i = 0; i < drops; i++)
				Tap(log);	// each tap takes a piece
			Assert.Empty(ground.GetDropItem());
			Assert.Equal(storage - 1 + drops, Items.GetStorageItemCount());
		}

		[Fact]
		public void WithoutAnAxeTheOrbsFillInForIt()
		{
			// Three harvests given, so the tree is dead from the start.
			TreeManager tree = PlantTree(3);
			Tap(tree.gameObject);
			// No axe in storage, so the tree is not felled and stays dead; the error window opens
			// instead.
			Drag(BalloonItem(Axe), tree.gameObject);
			Assert.Equal(CommonConst.CropGrowStatus.DEATH, tree.CropGrowStatus);
			Assert.Equal(LocalizeManager.LoadText("FELLINGTEXT_0_FellingErrorTitle"), UI("NotifyWindow/Window/Title").GetComponent<UILabel>().text);
			// One orb is exactly what the axe costs here, which the Orb of 0 below proves.
			Data.AddFreeOrb(1);
			Assert.True(NGUIHost.Click(UI("NotifyWindow/Window/BtnOrb")));	// an axe for its orbs, and the tree is felled with it
			Assert.Equal(0, Data.Orb);
			// The axe bought with orbs is used at once and never stays in storage.
			Assert.Equal(0, Count(Axe));
			Assert.False(Home.GetAreaData("R06").IsBuilding);
			// The window must be gone before the forest opens, or it would still be up over the
			// next check.
			Assert.True(Player.RunUntil(() => CommonFunc.UIWindow == null, 2f));

			GameWorld.OpenArea("AreaForest");
			GameObject log = Find("GroundObject/LoggingPoint");
			Tap(log);
			// Neither an axe nor orbs are left now, so the log stays ready and only the notice
			// shows.
			Drag(UI("HarvestBalloon"), log);
			Assert.True(log.GetComponent<LoggingManager>().IsReady);
			Assert.NotNull(UI("NotifyWindow"));
		}

		[Fact]
		public void ADeadTreeIsPutUpForFriendsToFellAndTheFriendsTreeIsFelledOnHerIsland()
		{
			TreeManager tree = PlantTree(3);
			Tap(tree.gameObject);
			Drag(BalloonItem(CommonConst.TOOL_HELP_BOARD), tree.gameObject);	// the help board puts the tree up for friends (saved, then asked)
			Assert.True(Home.GetAreaData("R06").IsHelp);
			// The put-up is saved first and asked afterwards, so the help sign can take some
			// frames.
			Assert.True(Player.RunUntil(() => Find("Building/tree_02/FriendHelp/FriendHelp/Help") != null, 5f));
			// The server lists exactly one put-up tree for the player.
			Assert.Single(GameServerHost.Wait<List<TreeStatus>>(cb => NetworkManager.RequestCutDownList(null, (ok, list) => cb(list))));

			// a friend on her own device joins with a copy of this island (its dead tree put up too) and fells the player's tree
			string mine = NetworkManager.GetFriendCode(), hers = null;
			// The code is read beforehand, because inside the other device GetFriendCode returns
			// the friend's. hers is filled there for use afterwards.
			host.OnOtherDevice("friend", () =>
			{
				GameServerHost.AddUser("ともだち島");
				FriendData me = GameServerHost.Wait<FriendData>(cb => NetworkManager.RequestFriendSearch(mine, cb));
				// The copied island has its dead tree put up too, so the list is not empty.
				TreeStatus asked = PlayerDataCenter.GetTreeStatusList()[0];
				// Asked first, then executed: the execute acts on the request.
				Assert.True(GameServerHost.Wait<bool>(cb => NetworkIslandDataCenter.RequestCutDownRequest(asked, cb)));
				Assert.True(GameServerHost.Wait<bool>(cb => NetworkIslandDataCenter.RequestCutDownExecute(me, asked, cb)));
				hers = NetworkManager.GetFriendCode();
			});

			// at the next start the player sees who felled it: a tap thanks her (a present for her) and the wood drops, no axe needed
			Assert.True(GameServerHost.Wait<bool>(PlayerDataCenter.LoadTreeStatus));
			Tap(tree.gameObject);
			Assert.False(Home.GetAreaData("R06").IsBuilding);
			Assert.True(Player.RunUntil(() => Find("Building/tree_02/FriendHelp/FriendHelp/Message")?.activeSelf == true, 5f));
			// Once thanked, the felled tree leaves the local list.
			Assert.Empty(PlayerDataCenter.GetTreeStatusList());
			host.OnOtherDevice("friend", () => Assert.Contains(GameServerHost.Wait<List<PresentData>>(cb => NetworkManager.UpdatePresentList((ok, list) => cb(list))),
				p => p.ItemId == "2000000002" && p.Amount == 100));

			// the player finds the friend by her code and goes to her island, and fells the tree she put up, with no axe of her own
			FriendData friend = GameServerHost.Wait<FriendData>(cb => NetworkManager.RequestFriendSearch(hers, cb));
			// The result window is opened directly with the found friend rather than reached
			// through the search screen.
			CommonFunc.CreateWindow("Prefabs/Common/Window/FriendSearchResultWindow", "FriendSearchResultWindow").GetComponent<FriendSearchResultWindowManager>().SetData(friend);
			Assert.True(NGUIHost.Click(UI("FriendSearchResultWindow/Window/BtnGoIsland")));
			// The island load has to end before its trees can be found.
			Assert.True(Player.RunUntil(() => !CommonFunc.isLoad, 3f));
			Assert.Equal(CommonConst.IslandKind.FRIEND_ISLAND, CommonFunc.islandKind);
			GameObject hersTree = Find("Building/tree_02");
			Tap(hersTree);
			// No axe was given in this test, yet the felling goes through.
			Drag(BalloonItem(Axe), hersTree);
			// A friend's tree ends as DESTROY, not DEATH as on the home island.
			Assert.Equal(CommonConst.CropGrowStatus.DESTROY, hersTree.GetComponent<TreeManager>().CropGrowStatus);
			// The server now has a helper recorded on her tree.
			Assert.NotEqual(string.Empty, GameServerHost.Wait<List<TreeStatus>>(cb => NetworkManager.RequestCutDownList(friend, (ok, list) => cb(list))).Single().HelperId);
		}

		[Fact]
		public void APutUpTreeFelledByThePlayerHerselfIsTakenBackFromTheFriends()
		{
			TreeManager tree = PlantTree(3);
			Tap(tree.gameObject);
			Drag(BalloonItem(CommonConst.TOOL_HELP_BOARD), tree.gameObject);
			// Half a second lets the put-up be saved and asked before the next tap.
			Player.Run(0.5f);
			Items.AddItem(Axe, 1);
			Tap(tree.gameObject);	// put up: the balloon offers the whistle instead of the board
			Assert.Equal(CommonConst.TOOL_WHISTLE, CommonFunc.harvestBalloon.GetComponentsInChildren<SelectItem>()[0].ItemId);
			Drag(BalloonItem(Axe), tree.gameObject);
			Assert.Equal(0, Count(Axe));
			Assert.False(Home.GetAreaData("R06").IsBuilding);
			// The withdrawal reaches the server after a short run, and both the server's list and
			// the local list end empty.
			Player.Run(0.5f);
			Assert.Empty(GameServerHost.Wait<List<TreeStatus>>(cb => NetworkManager.RequestCutDownList(null, (ok, list) => cb(list))));
			Assert.Empty(PlayerDataCenter.GetTreeStatusList());
		}
	}
}
