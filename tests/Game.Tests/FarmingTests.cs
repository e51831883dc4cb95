using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Farming on the home island's fields (FieldRidgeManager, CropManager): a seed dragged from the field's balloon onto the
	// field is planted, grows on the server's clock and is cut with the sickle (a press on the ripe field); then its refusals.
	[Collection("Player")]
	public class FarmingTests : IslandTest
	{
		const string Onion = "2010011005";	// the new player's seed: 60 seconds to grow, two a harvest

		static FieldRidgeManager Field(string name) => Find("GroundObject/FieldRidge" + name).GetComponent<FieldRidgeManager>();
		static Ground Ground(string area, int partition) => PlayerDataCenter.StageData("AreaHome").GetAreaData(area).GetGround(partition);

		[Fact]
		public void ASeedIsPlantedGrowsOnTheClockAndIsHarvested()
		{
			FieldRidgeManager field = Field("R030");
			// One frame so the fields' crops are set up before they are read.
			Player.Run(0.1f);
			Assert.Equal(CommonConst.CropGrowStatus.COMPLETE, field.CropManager.CropGrowStatus);	// the new player's crops are ripe
			int exp = Data.NowExp;

			Tap(field.gameObject);	// a press on a ripe field takes the sickle over it
			// The new player has no onions, so a harvest of two gives 2.
			Assert.Equal(2, Count(Onion));
			Assert.Null(field.CropManager);
			Assert.Equal(string.Empty, Ground("R03", 0).CropId);
			Player.Run(2f);
			Assert.Equal(exp + 2, Data.NowExp);	// the crop's experience, once the star reaches the gauge

			Tap(field.gameObject);	// an empty field offers the seeds
			Assert.Equal("SelectSeed", CommonFunc.harvestBalloon.name);
			int planted = Achieved(CommonConst.AchieveAction.PLANT);
			Drag(BalloonItem(Onion), field.gameObject);
			// One of the two onions was planted.
			Assert.Equal(1, Count(Onion));
			Assert.Equal(Onion, Ground("R03", 0).CropId);
			// The grow start is now, allowing up to one second to pass.
			Assert.InRange(Ground("R03", 0).GrowStartTime, CommonFunc.GetNowTime() - 1, CommonFunc.GetNowTime());
			Assert.Equal(planted + 1, Achieved(CommonConst.AchieveAction.PLANT));
			Assert.Equal(CommonConst.CropGrowStatus.GROW, field.CropManager.CropGrowStatus);

			// 61 seconds is past the 60-second grow time.
			Wait(61);
			Assert.Equal(CommonConst.CropGrowStatus.COMPLETE, field.CropManager.CropGrowStatus);
			Tap(field.gameObject);
			// 1 + 2: the one left plus the harvest.
			Assert.Equal(3, Count(Onion));
		}

		[Fact]
		public void WithoutSeedsTheOrbsFillInAndAFullSiloLeavesTheCrop()
		{
			Ground("R03", 0).CropId = string.Empty;
			GameWorld.OpenArea("AreaHome");
			FieldRidgeManager field = Field("R030");
			// The player has 3 orbs, so the orb button can pay for the missing seed.
			Data.AddFreeOrb(3);

			Tap(field.gameObject);
			Drag(BalloonItem(Onion), field.gameObject);	// none left, and the other fields grow onions: the orbs can fill in
			Assert.Null(field.CropManager);
			Assert.True(NGUIHost.Click(UI("NotifyWindow/Window/BtnOrb")));
			// 3 - 1: one orb paid for the seed.
			Assert.Equal(2, Data.Orb);
			Assert.Equal(0, Count(Onion));
			Assert.Equal(Onion, Ground("R03", 0).CropId);
			Assert.True(Player.RunUntil(() => UI("NotifyWindow") == null, 2f));

			// Onions were at 0, so this fills the silo to exactly its maximum.
			Items.AddItem(Onion, Items.SiloMax);	// the silo is full: the ripe crop stays on its field
			FieldRidgeManager ripe = Field("R040");
			Tap(ripe.gameObject);
			// The count is unchanged: nothing was harvested.
			Assert.Equal(Items.SiloMax, Count(Onion));
			Assert.Equal(CommonConst.CropGrowStatus.COMPLETE, ripe.CropManager.CropGrowStatus);
			Assert.Equal(LocalizeManager.LoadText("GRANARYTEXT_0_GranaryTitle"), UI("StorageFullWindow/Window/Title").GetComponent<UILabel>().text);
		}
	}
}
