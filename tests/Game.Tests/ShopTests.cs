using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The shop (UIController.GoShop → ShopWindowManager, its tabs and ShopItems): buy a field, a tree, a building and a decoration,
	// place them with MoveObject/MoveObjectUI into StageData; move a placed object or put it in stock and place it again; then the refusals.
	[Collection("Player")]
	public class ShopTests : GameTest
	{
		static Transform shop => CommonFunc.GetUIRoot().transform.Find("Anchor_BottomLeft/ShopWindow");

		public ShopTests() : base(GameWorld.NewPlayer())
		{
			PlayerData player = PlayerDataCenter.PlayerData;
			player.MysteryProgress = 7;
			player.Lv = player.ShowLv = 10;
			player.Gold = 3000;
			player.FreeOrb = 600;
			PlayerDataCenter.StageData("AreaHome").RightOpenArea = "R09";	// the ground extended twice: room for two-wide objects
			GameWorld.OpenArea("AreaHome");
		}

		static void OpenTab(int tab)
		{
			if (!CommonFunc.getUIController().shopMenuOpenFlg)
			{
				Assert.True(NGUIHost.Click(CommonFunc.GetUIRoot().transform.Find("Anchor_BottomLeft/BtnShop").gameObject));
				Player.Run(0.5f);	// it slides in and scrolls to what is new
			}
			Assert.True(NGUIHost.Click(shop.Find("BtnTab" + tab).gameObject));
			Player.Run(0.5f);
		}

		static ShopItem Item(string itemId) => shop.Find("ScrollView").Cast<Transform>().Select(t => t.GetComponent<ShopItem>()).Single(i => i.ItemId == itemId);

		// Taps the item in the open tab: the shop closes and the item waits on the ground with the move UI.
		static MoveObject Pick(int tab, string itemId)
		{
			OpenTab(tab);
			Assert.True(NGUIHost.Click(Item(itemId).gameObject));
			Player.Run(0.5f);
			Assert.False(CommonFunc.getUIController().shopMenuOpenFlg);
			return CommonFunc.moveObject.GetComponent<MoveObject>();
		}

		// The move UI's OK button.
		static GameObject Ok(MoveObject moving)
		{
			GameObject obj = moving.gameObject;
			obj.SendMessage("OkClick");
			Player.Run(0.5f);
			return obj;
		}

		[Fact]
		public void BoughtItemsArePaidForCountedAndPlacedInTheArea()
		{
			PlayerData player = PlayerDataCenter.PlayerData;
			StageData home = PlayerDataCenter.StageData("AreaHome");

			MoveObject field = Pick(2, "2030001001");
			string area = field.areaNo; int partition = field.partitionNo;
			Assert.Equal(CommonFunc.GameState.MOVE_ITEM, CommonFunc.gameState);
			GameObject ridge = Ok(field);
			Assert.Equal(3000 - 10, player.Gold);
			Assert.Equal(1, PlayerDataCenter.ShopData.GetBuyItemCount("2030001001"));
			Assert.Equal(CommonConst.GroundType.FIELD, home.GetAreaData(area).GetGround(partition).GroundType);
			Assert.Equal("FieldRidge" + area + partition, ridge.name);
			Assert.Null(ridge.GetComponent<MoveObject>());
			Assert.Equal(CommonFunc.GameState.NORMAL, CommonFunc.gameState);

			MoveObject tree = Pick(2, "2030001002");
			area = tree.areaNo;
			Ok(tree);
			Assert.Equal(3000 - 10 - 800, player.Gold);
			Assert.Equal(CommonConst.BuildType.TREE, home.GetAreaData(area).BuildType);
			Assert.Equal("2030001002", home.GetAreaData(area).BuildingId);

			MoveObject workshop = Pick(1, "2031001305");
			area = workshop.areaNo;
			Ok(workshop);
			Assert.Equal(3000 - 10 - 800 - 900, player.Gold);
			Assert.Equal("2031001305", home.GetAreaData(area).BuildingId);
			Assert.Equal(CommonConst.BuildingStatus.BUILD, home.GetAreaData(area).BuildingStatus);
			Assert.NotNull(PlayerDataCenter.GetWorkShopData("2031001305"));

			MoveObject decoration = Pick(3, "2032001005");
			area = decoration.areaNo; partition = decoration.partitionNo;
			Ok(decoration);
			Assert.Equal(600 - 500, player.Orb);
			Assert.Equal("2032001005", home.GetAreaData(area).GetDecorationId(partition));
			Assert.Equal(1, PlayerDataCenter.ShopData.GetBuyItemCount("2032001005"));
			Assert.Equal(1, PlayerDataCenter.GetAchieveData(((int)CommonConst.AchieveAction.BUY_DECORATION).ToString()).Count);
		}

		[Fact]
		public void APlacedBuildingMovesAndADecorationGoesToStockAndBackOnTheGround()
		{
			StageData home = PlayerDataCenter.StageData("AreaHome");
			home.GetAreaData("R08").SetDecorationId(0, "2032001034", true);	// one bought before, in the open
			GameWorld.OpenArea("AreaHome");
			Transform storage = GameObject.Find("Building/storage_01").transform;
			Vector3 at = GameWorld.ScreenPoint(storage.parent, storage.localPosition + new Vector3(0f, 200f, 0f));	// above the fields in front
			GameWorld.Tap(storage.gameObject, new Vector3(0f, 200f, 0f), 1f);	// a long tap lifts it
			Assert.Equal("MoveBuilding", storage.name);
			Input.QueueMouseDrag(at, GameWorld.ScreenPoint(storage.parent, CommonFunc.GetBuildingPosition("R06", 2) + new Vector3(0f, 200f, 0f)));
			Player.Run(0.2f);
			Ok(storage.GetComponent<MoveObject>());
			Assert.Equal("2000000201", home.GetAreaData("R06").BuildingId);
			Assert.False(home.GetAreaData("R03").IsBuilding);
			Assert.Equal(CommonFunc.GetBuildingPosition("R06", 2), storage.localPosition);

			Transform decoration = GameObject.Find("Decoration").transform.Cast<Transform>().Single(t => t.localPosition == CommonFunc.GetDecrationPosition("R08", 0, 1));
			GameWorld.Tap(decoration.gameObject, Vector3.zero, 1f);
			Assert.Equal("MoveDecoration", decoration.name);
			decoration.SendMessage("StockClick");	// the move UI's stock button
			Player.Run(0.5f);
			Assert.True(decoration == null);
			Assert.False(home.GetAreaData("R08").IsDecoration(0));
			Assert.Equal(1, PlayerDataCenter.ShopData.ShopStockList["2032001034"]);

			MoveObject stocked = Pick(4, "2032001034");
			string area = stocked.areaNo; int partition = stocked.partitionNo;
			Ok(stocked);
			Assert.Equal("2032001034", home.GetAreaData(area).GetDecorationId(partition));
			Assert.Equal(0, PlayerDataCenter.ShopData.ShopStockList["2032001034"]);
			Assert.Equal(3000, PlayerDataCenter.PlayerData.Gold);
			OpenTab(4);
			Assert.Equal(0, shop.Find("ScrollView").childCount);
		}

		[Fact]
		public void WithTooLittleGoldTheDifferenceIsPaidInOrbsOrTheItemGoesBackAndSoldOutOrLockedItemsCannotBePicked()
		{
			PlayerData player = PlayerDataCenter.PlayerData;
			StageData home = PlayerDataCenter.StageData("AreaHome");
			player.Gold = 4;

			MoveObject field = Pick(2, "2030001001");
			Ok(field);
			Transform notify = CommonFunc.GetUIRoot().transform.Find("NotifyWindow");
			Assert.Equal(4, player.Gold);
			Assert.Equal(0, PlayerDataCenter.ShopData.GetBuyItemCount("2030001001"));
			Assert.True(NGUIHost.Click(notify.Find("Window/BtnClose").gameObject));
			Player.Run(1f);
			Assert.True(field == null);
			Assert.Null(CommonFunc.moveObject);

			field = Pick(2, "2030001001");
			string area = field.areaNo; int partition = field.partitionNo;
			Ok(field);
			notify = CommonFunc.GetUIRoot().transform.Find("NotifyWindow");
			int orbs = int.Parse(notify.Find("Window/BtnOrb/OrbCount").GetComponent<UILabel>().text);
			Assert.Equal(CommonFunc.CalcOrbToFillGold(10 - 4, 0.05f), orbs);
			Assert.True(NGUIHost.Click(notify.Find("Window/BtnOrb").gameObject));
			Player.Run(1f);
			Assert.Equal(0, player.Gold);
			Assert.Equal(600 - orbs, player.Orb);
			Assert.Equal(CommonConst.GroundType.FIELD, home.GetAreaData(area).GetGround(partition).GroundType);
			Assert.Equal(1, PlayerDataCenter.ShopData.GetBuyItemCount("2030001001"));

			player.Gold = 3000;
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001305", 1);	// its one allowed
			OpenTab(1);
			ShopItem soldOut = Item("2031001305");
			Assert.True(soldOut.soldOutObj.activeSelf);
			Assert.True(NGUIHost.Click(soldOut.gameObject));
			OpenTab(2);
			ShopItem locked = Item("2030001004");
			Assert.Equal("レベル12で解放", locked.itemDetailLabel.text);
			Assert.True(NGUIHost.Click(locked.gameObject));
			Player.Run(0.5f);
			Assert.Null(CommonFunc.moveObject);
			Assert.True(CommonFunc.getUIController().shopMenuOpenFlg);
			Assert.Equal(3000, player.Gold);

			GameWorld.OpenArea("AreaTown");	// fields and trees are for the home island
			OpenTab(2);
			Assert.Equal(new Color(0.8f, 0.8f, 0.8f, 1f), shop.Find("BtnTab2").GetComponent<UISprite>().color);
			Assert.Equal("ホームで建てられます", Item("2030001001").itemDetailLabel.text);
			Assert.True(NGUIHost.Click(Item("2030001001").gameObject));
			Assert.Null(CommonFunc.moveObject);
		}

		[Fact]
		public void TheOrbShopThatANotifyWindowOpenedClosesItWhenNothingWasBought()
		{
			PlayerDataCenter.PlayerData.Gold = 4;
			PlayerDataCenter.PlayerData.FreeOrb = 0;
			Ok(Pick(2, "2030001001"));
			Assert.True(NGUIHost.Click(UI("NotifyWindow/Window/BtnOrb")));	// too few orbs for the difference: the orb shop opens over it
			Assert.NotNull(UI("OrbWindow"));
			Assert.True(NGUIHost.Click(UI("OrbWindow/Window/BtnClose")));
			Assert.True(Player.RunUntil(() => UI("OrbWindow") == null && UI("NotifyWindow") == null, 3f));
		}
	}
}
