using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Skipping a wait with orbs (WaitTimeGauge). A tap on a growing crop, a growing tree or a building under construction shows the
	// time left and its price in orbs (MasterTableTimeOrb × the item's factor); paying it ends the wait: the crop and the tree are ripe,
	// the building is complete (BuildingBase.UseOrb, BuildComplete) and opens at the next tap. Then the refusal: not enough orbs.
	[Collection("Player")]
	public class SkipWaitTests : IslandTest
	{
		const string Onion = "2010011005", Tree = "2030001002", Workshop = "2031001315";

		static StageData Home => PlayerDataCenter.StageData("AreaHome");
		static GameObject Gauge(string path = "") => UI("WaitTimeGauge" + path);

		// Pays the gauge's price; returns it.
		static int PayOrbs()
		{
			int price = int.Parse(Gauge("/BtnOrb/Count").GetComponent<UILabel>().text);
			Data.AddFreeOrb(price);
			Assert.True(NGUIHost.Click(Gauge("/BtnOrb")));
			Assert.Equal(0, Data.Orb);
			Player.Run(0.1f);
			Assert.Null(Gauge());
			return price;
		}

		[Fact]
		public void OrbsRipenACropAndATreeAndCompleteABuilding()
		{
			Ground field = Home.GetAreaData("R03").GetGround(0);
			field.GrowStartTime = CommonFunc.GetNowTime();	// just planted: 60 seconds to go
			Home.RightOpenArea = "R07";
			Home.GetAreaData("R06").SetTree(Tree, 0, null, CommonFunc.GetNowTime(), false, true);
			Home.GetAreaData("R07").SetTree(Tree, false);
			GameWorld.OpenArea("AreaHome");

			FieldRidgeManager ridge = Find("GroundObject/FieldRidgeR030").GetComponent<FieldRidgeManager>();
			Tap(ridge.gameObject);
			Assert.Equal(MasterDataCenter.getMasterItemText[Onion].Name, Gauge("/Name").GetComponent<UILabel>().text);
			Assert.Equal(1, PayOrbs());	// up to a minute left: one orb
			Player.Run(0.1f);
			Assert.Equal(CommonConst.CropGrowStatus.COMPLETE, ridge.CropManager.CropGrowStatus);

			TreeManager tree = Find("Building/tree_02").GetComponent<TreeManager>();
			Tap(tree.gameObject);
			Assert.Equal(15, PayOrbs());	// under three hours: fifteen
			Player.Run(0.1f);
			Assert.Equal(CommonConst.CropGrowStatus.COMPLETE, tree.CropGrowStatus);
			Assert.True(tree.transform.Find("tree_02/step02/step02_fruit_1").gameObject.activeSelf);

			StageData forest = PlayerDataCenter.StageData("AreaForest");
			forest.GetAreaData("R01").SetBuilding(Workshop, CommonConst.BuildingStatus.BUILD, CommonFunc.GetNowTime(), 0, true);
			forest.GetAreaData("R02").SetBuilding(Workshop, false);
			GameWorld.OpenArea("AreaForest");
			GameObject workshop = Find("Building/mach15");
			Assert.NotNull(workshop.transform.Find("BuildBuilding"));	// the scaffolding
			Tap(workshop);
			Assert.Equal(1, PayOrbs());
			Assert.Equal(CommonConst.BuildingStatus.OPEN_WAIT, forest.GetAreaData("R01").BuildingStatus);
			Assert.NotNull(workshop.transform.Find("BuildComplete"));
			Tap(workshop);	// opened with its effect
			Assert.True(Player.RunUntil(() => forest.GetAreaData("R01").BuildingStatus == CommonConst.BuildingStatus.NORMAL, 3f));
			Player.Run(1.5f);
			Tap(workshop);
			Assert.NotNull(UI("WorkWindow"));
		}

		[Fact]
		public void WithoutEnoughOrbsTheOrbShopOpensAndTheWaitGoesOn()
		{
			Home.GetAreaData("R03").GetGround(0).GrowStartTime = CommonFunc.GetNowTime();
			GameWorld.OpenArea("AreaHome");
			FieldRidgeManager ridge = Find("GroundObject/FieldRidgeR030").GetComponent<FieldRidgeManager>();
			Tap(ridge.gameObject);
			Assert.True(NGUIHost.Click(Gauge("/BtnOrb")));
			Assert.NotNull(UI("OrbWindow"));
			Player.Run(0.1f);
			Assert.Equal(CommonConst.CropGrowStatus.GROW, ridge.CropManager.CropGrowStatus);
			Assert.NotNull(Gauge());
		}
	}
}
