using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Gathering in the forest (CollectingManager) and mining in the cave (MiningManager). A tool dragged from the point's
	// balloon onto it is used up and drops what MasterAreaObjectDrop holds there, as many as MasterToolDropCount draws for the tool; a tap on
	// the point takes them one by one. Then the refusal without the tool.
	[Collection("Player")]
	public class GatheringTests : IslandTest
	{
		/// <summary>
		/// The tool items the forest point and the mine's rock take.
		/// </summary>
		const string Sickle = "2022061001", Pickaxe = "2024002902";

		// Drags the tool from the point's balloon onto it; checks it is used, the achievement counted and the drops drawn from pointDrops.
		static List<string> UseTool(GroundActionBase point, string tool, CommonConst.AchieveAction action, string pointDrops)
		{
			int done = Achieved(action);
			Tap(point.gameObject);
			Drag(BalloonItem(tool), point.gameObject);
			Assert.Equal(0, Count(tool));
			Assert.Equal(done + 1, Achieved(action));
			// The drops lie on the point's ground until they are tapped.
			List<string> drops = point.GetGround().GetDropItem().ToList();
			// The drop count must lie between the smallest and largest count in the tool's rows.
			// For example, rows of 1, 2 and 3 allow 1 to 3 drops.
			int[] counts = MasterDataCenter.getMasterToolDropCount[tool].Select(c => int.Parse(c.Count)).ToArray();
			Assert.InRange(drops.Count, counts.Min(), counts.Max());
			// Every drop must be an item of the point's drop table.
			Assert.All(drops, d => Assert.Contains(MasterDataCenter.getMasterAreaObjectDrop[pointDrops], o => o.ItemId == d));
			return drops;
		}

		// Taps the point once for each drop; each tap puts one in the storage.
		static void TakeDrops(GroundActionBase point, List<string> drops)
		{
			int storage = Items.GetStorageItemCount();
			// One tap per drop. The loop variable is only a counter.
			foreach (string _ in drops)
				Tap(point.gameObject);
			Assert.Empty(point.GetGround().GetDropItem());
			Assert.Equal(storage + drops.Count, Items.GetStorageItemCount());
		}

		[Fact]
		public void AGatheringToolOnAGrownPointDropsItsFindsAndThePointGrowsAgain()
		{
			Items.AddItem(Sickle, 1);
			GameWorld.OpenArea("AreaForest");
			CollectingManager point = Find("GroundObject/FollenTree1").GetComponent<CollectingManager>();
			Assert.Equal("s-f1", point.PointId);

			List<string> drops = UseTool(point, Sickle, CommonConst.AchieveAction.COLLECTING, "f1");
			// The grow timer restarts when the tool is used, within a second of game time.
			Assert.Equal(CommonFunc.GetNowTime(), point.GetGround().GrowStartTime, 1f);
			TakeDrops(point, drops);

			Tap(point.gameObject);	// picked clean: it shows the time until it grows again
			Assert.Equal("s-f1", UI("WaitTimeGauge/Name").GetComponent<UILabel>().text);
		}

		[Fact]
		public void APickaxeOnARockDropsItsOre()
		{
			ReachLevel(10);
			Items.AddItem(Pickaxe, 1);
			GameWorld.OpenArea("AreaMine");
			MiningManager rock = Find("GroundObject/MiningPoint").GetComponent<MiningManager>();
			Assert.Equal("L01", rock.AreaName);

			List<string> drops = UseTool(rock, Pickaxe, CommonConst.AchieveAction.MINING, "m1");
			Player.Run(1.6f);	// the ore falls out
			TakeDrops(rock, drops);
		}

		[Fact]
		public void WithoutTheToolTheOrbsAreOffered()
		{
			GameWorld.OpenArea("AreaForest");
			GameObject point = Find("GroundObject/FollenTree1");
			Tap(point);
			Drag(BalloonItem(Sickle), point);
			Assert.Equal(LocalizeManager.LoadText("GATHERINGTEXT_1_GatheringErrorTitle"), UI("NotifyWindow/Window/Title").GetComponent<UILabel>().text);
			// Without the tool nothing is dropped.
			Assert.Empty(point.GetComponent<CollectingManager>().GetGround().GetDropItem());
			Assert.True(NGUIHost.Click(UI("NotifyWindow/Window/BtnClose")));
			Assert.True(Player.RunUntil(() => CommonFunc.UIWindow == null, 2f));

			ReachLevel(10);
			GameWorld.OpenArea("AreaMine");
			GameObject rock = Find("GroundObject/MiningPoint");
			Tap(rock);
			Drag(BalloonItem(Pickaxe), rock);
			Assert.Equal(LocalizeManager.LoadText("MININGTEXT_1_MiningErrorTitle"), UI("NotifyWindow/Window/Title").GetComponent<UILabel>().text);
			Assert.Empty(rock.GetComponent<MiningManager>().GetGround().GetDropItem());
		}
	}
}
