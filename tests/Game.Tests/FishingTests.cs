using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Fishing at the beach (FishingManager, FishingResultWindowManager): bait dragged from the spot's balloon onto it starts the line,
	// a tap once the fish bites lands one from MasterFishing for that spot and bait, records it in the picture book and shows its size, a new
	// size stamp paying the orbs of MasterCollectingFishBonus. Then the refusals: no bait, a full storage.
	[Collection("Player")]
	public class FishingTests : IslandTest
	{
		/// <summary>
		/// The bait item the fishing spot takes. The tests drag it from the spot's balloon, and
		/// they count it in the storage.
		/// </summary>
		const string Bait = CommonConst.ITEM_113;

		/// <summary>
		/// Opens the beach and returns the manager of its one fishing point. Every test here starts
		/// from this scene.
		/// </summary>
		static FishingManager Spot()
		{
			GameWorld.OpenArea("AreaBeach");
			return Find("GroundObject/FishingPoint").GetComponent<FishingManager>();
		}

		[Fact]
		public void BaitOnTheSpotLandsAFishThatIsRecordedWithItsSizeStamp()
		{
			ReachLevel(5);	// every fish of the spot can be landed
			Items.AddItem(Bait, 1);
			FishingManager spot = Spot();
			Assert.Equal("L02", spot.AreaName);
			// Taken before the line goes in. The result window pays the stamp's orbs, and the
			// experience only arrives after the window closes.
			int orbs = Data.Orb, exp = Data.NowExp;

			Tap(spot.gameObject);
			Drag(BalloonItem(Bait), spot.gameObject);
			Assert.Equal(CommonFunc.GameState.FISING, CommonFunc.gameState);
			Assert.True(Player.RunUntil(() => spot.transform.Find("EffectFishHit(Clone)") != null, 6f), "no bite");
			Tap(spot.gameObject);	// the fish bites: a tap lands it

			Assert.Equal(0, Count(Bait));
			// The landed fish is the one of this spot's fish that the storage now holds exactly
			// once. A new player starts holding none of them.
			MasterFish fish = MasterDataCenter.getMasterFishing["f-s1"].Select(f => MasterDataCenter.getMasterFish[f.FishId]).First(f => Count(f.ItemId) == 1);
			CollectingFish record = PlayerDataCenter.CollectingFish(fish.Id);
			Assert.NotNull(record);
			// A fish with no stamp pays nothing. The bonus table is keyed by the stamp's name in
			// lower case.
			int bonus = record.Stamp == CommonConst.CollectingStamp.NONE ? 0
				: int.Parse(MasterDataCenter.getMasterCollectingFishBonus[record.Stamp.ToString().ToLower()].OrbCount);
			Assert.True(Player.RunUntil(() => UI("FishingResultWindow/Window")?.activeSelf == true, 1f));
			Assert.Equal(orbs + bonus, Data.Orb);	// a first stamp pays
			Assert.Equal(CommonFunc.GameState.NORMAL, CommonFunc.gameState);

			Player.Run(4f);	// the size is shown; a tap anywhere closes the window and the fish's experience flies to the gauge
			Input.QueueMouseClick(new Vector3(20f, 20f));
			Assert.True(Player.RunUntil(() => UI("FishingResultWindow") == null, 2f));
			// The experience flies to the gauge before NowExp rises, so the check waits for it.
			Player.Run(2f);
			Assert.Equal(exp + int.Parse(MasterDataCenter.getMasterItem[fish.ItemId].Exp), Data.NowExp);
		}

		[Fact]
		public void WithoutBaitTheOrbsAreOfferedAndAFullStorageKeepsTheLineIn()
		{
			FishingManager spot = Spot();
			Tap(spot.gameObject);
			Drag(BalloonItem(Bait), spot.gameObject);
			// Without bait the line never starts and the state stays NORMAL.
			Assert.Equal(CommonFunc.GameState.NORMAL, CommonFunc.gameState);
			Assert.Equal(LocalizeManager.LoadText("FISHINGTEXT_1_FishingErrorTitle"), UI("NotifyWindow/Window/Title").GetComponent<UILabel>().text);
			Assert.True(NGUIHost.Click(UI("NotifyWindow/Window/BtnClose")));
			Assert.True(Player.RunUntil(() => CommonFunc.UIWindow == null, 2f));

			// Bait up to StorageMax fills the storage. The tap then opens the storage-full window
			// instead of the bait balloon.
			Items.AddItem(Bait, Items.StorageMax);
			Tap(spot.gameObject);
			Assert.Null(CommonFunc.harvestBalloon);
			Assert.NotNull(UI("StorageFullWindow"));
		}
	}
}
