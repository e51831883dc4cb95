using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Picking up drops. What a gathering left on its point (DropItem, kept in the ground's data) shows again when the area loads and a
	// tap on the point takes it; what a workshop finished waits before it (DropItemSpace, WorkShopDropItem) for a tap. A full storage keeps both.
	[Collection("Player")]
	public class PickUpTests : IslandTest
	{
		const string Workshop = "2031001315", SickleTool = "2022061001", Berry = "2021020001", Herb = "2021020004";

		/// <summary>
		/// Ground 0 of area L02 of the forest.
		/// </summary>
		static Ground PointGround => PlayerDataCenter.StageData("AreaForest").GetAreaData("L02").GetGround(0);	// the gathering point s-f1

		// The forest with two finds left on its gathering point and a sickle finished at the workshop mach15 placed there.
		static void LeaveDrops()
		{
			PointGround.AddDropItem(Berry);
			PointGround.AddDropItem(Herb);
			StageData forest = PlayerDataCenter.StageData("AreaForest");
			forest.GetAreaData("R01").SetBuilding(Workshop, true);
			forest.GetAreaData("R02").SetBuilding(Workshop, false);
			PlayerDataCenter.GetWorkShopData(Workshop).CreateItem(SickleTool);
			PlayerDataCenter.GetWorkShopData(Workshop).CreateTime = 0;	// begun long ago
			// The area is opened only after the data is set, so it shows the drops as it loads.
			GameWorld.OpenArea("AreaForest");
			Player.Run(0.2f);
		}

		[Fact]
		public void DropsWaitOnThePointAndBeforeTheWorkshopForATap()
		{
			LeaveDrops();
			GameObject point = Find("GroundObject/FollenTree1");
			Assert.Equal(2, point.GetComponentsInChildren<DropItem>().Length);
			int exp = Data.NowExp;
			// One tap takes one drop, the first one added first.
			Tap(point);
			Assert.Equal(1, Count(Berry));
			Assert.Equal(new[] { Herb }, PointGround.GetDropItem());
			Tap(point);
			Assert.Equal(1, Count(Herb));
			Assert.Empty(PointGround.GetDropItem());
			Player.Run(2f);
			// The two pickups give 4 experience in all, which is in after two seconds.
			Assert.Equal(exp + 4, Data.NowExp);

			Tap(Find("Building/mach15/DropWorkItemArea"));
			Assert.Equal(1, Count(SickleTool));
			Assert.Empty(PlayerDataCenter.GetWorkShopData(Workshop).DropItemList);
		}

		[Fact]
		public void AFullStorageLeavesTheDropsWhereTheyAre()
		{
			LeaveDrops();
			// The storage is filled up to StorageMax with berries.
			Items.AddItem(Berry, Items.StorageMax);
			Tap(Find("GroundObject/FollenTree1"));
			// Neither drop leaves the point.
			Assert.Equal(2, PointGround.GetDropItem().Count);
			Assert.Equal(LocalizeManager.LoadText("STORAGETEXT_0"), UI("StorageFullWindow/Window/Title").GetComponent<UILabel>().text);
			Assert.True(NGUIHost.Click(UI("StorageFullWindow/Window/BtnClose")));
			Assert.True(Player.RunUntil(() => UI("StorageFullWindow") == null, 2f));

			Tap(Find("Building/mach15/DropWorkItemArea"));
			// The sickle stays in the workshop's list, and the full storage window opens again.
			Assert.Equal(new[] { SickleTool }, PlayerDataCenter.GetWorkShopData(Workshop).DropItemList);
			Assert.Equal(0, Count(SickleTool));
			Assert.NotNull(UI("StorageFullWindow"));
		}

		[Fact]
		public void AWorkshopsDropStillWaitsAfterTheAreaLoadsAgain()
		{
			LeaveDrops();
			// A second load: the workshop's drop must come back from its data.
			GameWorld.OpenArea("AreaForest");
			Tap(Find("Building/mach15/DropWorkItemArea"));
			Assert.Equal(1, Count(SickleTool));
		}
	}
}
