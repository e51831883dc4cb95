using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Crafting at a workshop (WorkShopBase, WorkWindowManager, SelectWorkItem, WorkItemRack; SceneBase finishes and starts the crafts).
	// The new player owns the tool workshop mach15 but has not placed it: it stands in the forest as the shop places it (StageData SetBuilding).
	// A tap opens its window; a recipe dragged onto a rack takes its materials, the item is made after its time and waits before the workshop
	// for a tap; a further rack is bought with orbs. Then the refusals: missing materials (orbs offered), not enough orbs.
	[Collection("Player")]
	public class WorkshopTests : IslandTest
	{
		const string Workshop = "2031001315", SickleTool = "2022061001", Grass = "2021020002";	// the sickle takes two of the grass, 120 seconds

		static WorkShopData Shop => PlayerDataCenter.GetWorkShopData(Workshop);

		static void PlaceWorkshopAndOpenIt(string workshop = Workshop, string left = "R01", string right = "R02")
		{
			// The data has to exist before the building is placed, or the workshop has no racks to
			// show.
			PlayerDataCenter.AddWorkShopData(workshop);	// as the shop places it (the new player has mach15's already)
			StageData forest = PlayerDataCenter.StageData("AreaForest");
			// The left area holds the main part (true), the right area only the second half.
			forest.GetAreaData(left).SetBuilding(workshop, true);
			forest.GetAreaData(right).SetBuilding(workshop, false);
			GameWorld.OpenArea("AreaForest");
			Tap(Find("Building/" + MasterDataCenter.getMasterBuilding[workshop].PrefabName));
		}

		// The recipe of the open window that makes itemId.
		static GameObject Recipe(string itemId)
		{
			// Recipes are told apart by their icon sprite. First throws if the window has no
			// recipe for the item.
			return UI("WorkWindow").GetComponentsInChildren<SelectWorkItem>().First(r => r.icon.GetComponent<UISprite>().spriteName == MasterDataCenter.getMasterItem[itemId].IconName).gameObject;
		}

		static GameObject Rack(int no) => UI("WorkWindow/Racks/Rack" + no + "/WorkItemRack");

		[Fact]
		public void ARecipeOnARackTakesItsMaterialsAndTheItemIsMadeAfterItsTime()
		{
			Items.AddItem(Grass, 2);
			PlaceWorkshopAndOpenIt();
			Assert.Equal(MasterDataCenter.getMasterItemText[Workshop].Name, UI("WorkWindow/Name").GetComponent<UILabel>().text);
			int crafts = Achieved(CommonConst.AchieveAction.CRAFT);

			Drag(Recipe(SickleTool), Rack(1));
			Assert.Equal(0, Count(Grass));
			Assert.Equal(new[] { SickleTool }, Shop.CreateItemList);
			Assert.Equal(crafts + 1, Achieved(CommonConst.AchieveAction.CRAFT));
			Assert.Equal(MasterDataCenter.getMasterItem[SickleTool].IconName, Rack(1).transform.Find("Icon").GetComponent<UISprite>().spriteName);
			Assert.True(Rack(1).transform.Find("WaitTime").gameObject.activeSelf);

			Data.AddFreeOrb(5);
			// Five orbs buy the third rack, the rack count going from 2 to 3 and the orbs to 0.
			Assert.True(NGUIHost.Click(Rack(3).transform.Find("AddRack").gameObject));	// a third rack for its orbs
			Assert.Equal(3, Shop.RackCount);
			Assert.Equal(0, Data.Orb);
			Assert.True(NGUIHost.Click(UI("WorkWindow/BtnClose")));

			// One second past the sickle's 120, so the craft is surely done when SceneBase checks
			// it.
			Wait(121);	// made: it waits before the workshop
			Assert.Empty(Shop.CreateItemList);
			// The finished item moves from CreateItemList to DropItemList until it is tapped.
			Assert.Equal(new[] { SickleTool }, Shop.DropItemList);
			GameObject made = Find("Building/mach15/DropWorkItemArea");
			Assert.NotNull(made.transform.Find("WorkShopDropItem"));
			Tap(made);
			Assert.Equal(1, Count(SickleTool));
			Assert.Empty(Shop.DropItemList);
		}

		[Fact]
		public void MissingMaterialsAreOfferedForOrbsAndWithoutOrbsTheOrbShopOpens()
		{
			PlaceWorkshopAndOpenIt();
			Drag(Recipe(SickleTool), Rack(1));
			// Without grass nothing starts, and the rack stays empty.
			Assert.Empty(Shop.CreateItemList);
			Assert.Equal(LocalizeManager.LoadText("PROCESSINGTEXT_2_ProcessingErrorTitle"), UI("NotifyWindow/Window/Title").GetComponent<UILabel>().text);
			Assert.True(NGUIHost.Click(UI("NotifyWindow/Window/BtnOrb")));	// no orbs to fill in: the orb shop
			Assert.NotNull(UI("OrbWindow"));
			Assert.Empty(Shop.CreateItemList);
			Assert.True(NGUIHost.Click(UI("NotifyWindow/Window/BtnClose")));
			Assert.True(Player.RunUntil(() => UI("NotifyWindow") == null, 2f));

			Data.AddFreeOrb(2);	// two grass for an orb each
			Drag(Recipe(SickleTool), Rack(1));
			Assert.True(NGUIHost.Click(UI("NotifyWindow/Window/BtnOrb")));
			// Two grass at one orb each use up both orbs.
			Assert.Equal(0, Data.Orb);
			Assert.Equal(0, Count(Grass));
			Assert.Equal(new[] { SickleTool }, Shop.CreateItemList);
			Assert.Equal(MasterDataCenter.getMasterItem[SickleTool].IconName, Rack(1).transform.Find("Icon").GetComponent<UISprite>().spriteName);

			// With the orbs gone the purchase fails, and the rack count stays at 2.
			Assert.True(NGUIHost.Click(Rack(3).transform.Find("AddRack").gameObject));	// no orbs for a rack
			Assert.Equal(2, Shop.RackCount);
		}

		[Fact]
		public void ARecipeThatUsesUpSeedsNoFieldGrowsAsksFirst()
		{
			foreach (AreaData area in new[] { "R03", "R04" }.Select(a => PlayerDataCenter.StageData("AreaHome").GetAreaData(a)))
				for (int i = 0; i < 3; i++) area.GetGround(i).CropId = string.Empty;	// no onions on the fields
			const string Kitchen = "2031001305", Soup = "2027010001", Onion = "2010011005", Seed = "2010011002";
			Items.AddItem(Onion, 2);
			Items.AddItem(Seed, 1);
			PlaceWorkshopAndOpenIt(Kitchen, "L03", "L02");

			Drag(Recipe(Soup), Rack(1));	// the soup takes the last two onions
			// The window names the onion and takes nothing yet: the count stays 2 until OK.
			Assert.Equal(MasterDataCenter.getMasterItem[Onion].IconName, UI("WorkNotiryWindow/Window/Item").GetComponent<UISprite>().spriteName);
			Assert.Equal(2, Count(Onion));
			Assert.True(NGUIHost.Click(UI("WorkNotiryWindow/Window/BtnOk")));
			Assert.Equal(0, Count(Onion));
			Assert.Equal(0, Count(Seed));
			Assert.Equal(new[] { Soup }, PlayerDataCenter.GetWorkShopData(Kitchen).CreateItemList);
			Assert.True(Player.RunUntil(() => UI("WorkNotiryWindow") == null, 2f));
		}
	}
}
