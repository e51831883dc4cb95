using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The town market (MarketController → MarketWindowManager, MarketItem): the day's lineup from MasterMarketStore*, bought with gold or
	// with orbs for the missing gold (MarketGoldNotifyWindow); a market event of the server's (MarketEventWindowManager).
	// The street market: an item put on a rack (MarketStreetSelectCountWindow) is bought by a neighbour after a while (gold, the
	// favourite's letter with a wish piece: MarketNpcLetterWindow) or taken back for an orb (MarketStreetCancelWindow); then the refusals.
	[Collection("Player")]
	public class MarketTests : GameTest
	{

		/// <summary>
		/// Progress 7, 1000 gold and 100 free orbs are the starting values the price and orb checks
		/// below count from.
		/// </summary>
		public MarketTests() : base(GameWorld.NewPlayer())
		{
			PlayerData player = PlayerDataCenter.PlayerData;
			player.MysteryProgress = 7;
			player.Gold = 1000;
			player.FreeOrb = 100;
			StageData town = PlayerDataCenter.StageData("AreaTown");	// the market and the street market, as the story builds them
			town.GetAreaData("R02").SetBuilding("2000000401", true);
			town.GetAreaData("R03").SetBuilding("2000000401", false);
			town.GetAreaData("R04").SetBuilding("2000000402", true);
			town.GetAreaData("R05").SetBuilding("2000000402", false);
			// The area opens only after its stage data is set, so the scene it loads has the
			// market buildings.
			GameWorld.OpenArea("AreaTown");
		}

		/// <summary>
		/// Transform.Find returns null when no window of that name is open, which the close and
		/// refusal checks rely on.
		/// </summary>
		static Transform Window(string name) => CommonFunc.GetUIRoot().transform.Find(name);

		/// <summary>
		/// Rack i is the grid's i-th child, in the same order as the store data list.
		/// </summary>
		static Transform Racks => Window("MarketWindow").Find("Window/Grid");

		static Transform OpenMarket(string building)
		{
			GameWorld.Tap(GameObject.Find("Building/" + building), new Vector3(0f, 200f, 0f));
			Assert.NotNull(Window("MarketWindow"));
			return Racks;
		}

		static void CloseMarket()
		{
			Assert.True(NGUIHost.Click(Window("MarketWindow").Find("Window/BtnClose").gameObject));
			// The window takes some frames to go away, so the test waits up to 2 seconds for it.
			Assert.True(Player.RunUntil(() => Window("MarketWindow") == null, 2f));
		}

		[Fact]
		public void TheMarketSellsTheDaysLineupForGold()
		{
			Transform racks = OpenMarket("market01");
			Assert.Equal("テスト島のマーケット", Window("MarketWindow").Find("Window/Name").GetComponent<UILabel>().text);
			Assert.Equal("レベル5で解放", racks.GetChild(3).Find("Notify").GetComponent<UILabel>().text);	// level 1: three racks
			List<MarketStoreData> store = PlayerDataCenter.GetMarketStoreData();
			for (int i = 0; i < 3; i++)	// a rack whose lot (its rarity, the day's goods) finds nothing open stays empty
				if (store[i].ItemStatus == CommonConst.MarketItemStatus.SELL)
				{
					Assert.Contains(store[i].ItemId, MasterDataCenter.getMasterMarketStoreItemList.Keys);
					// The price is the item's BuyGold times the count, e.g. BuyGold 11 and count 3
					// make 33.
					Assert.Equal(int.Parse(MasterDataCenter.getMasterItem[store[i].ItemId].BuyGold) * store[i].Count, store[i].Gold);
					Assert.Equal(store[i].Gold.ToString(), racks.GetChild(i).Find("StoreItem/Gold").GetComponent<UILabel>().text);
				}
			// At level 1 the fourth rack is locked and holds nothing.
			Assert.Equal(CommonConst.MarketItemStatus.EMPTY, store[3].ItemStatus);

			string itemId = store[2].ItemId; int count = store[2].Count, price = store[2].Gold;	// the last rack draws among the common goods
			Assert.True(NGUIHost.Click(racks.GetChild(2).gameObject));
			Assert.Equal(1000 - price, PlayerDataCenter.PlayerData.Gold);
			Assert.Equal(count, PlayerDataCenter.PlayerItemData.GetItemCount(itemId));
			Assert.Equal(CommonConst.MarketItemStatus.BUY, store[2].ItemStatus);
			Assert.True(racks.GetChild(2).Find("SoldOut").gameObject.activeSelf);
			Assert.Equal((1000 - price).ToString(), Window("MarketWindow").Find("Window/Gold/Label").GetComponent<UILabel>().text);

			// the same day the sold rack stays empty
			CloseMarket();
			OpenMarket("market01");
			// A second tap on a sold rack the same day must charge nothing.
			Assert.True(NGUIHost.Click(Racks.GetChild(2).gameObject));
			Assert.Equal(1000 - price, PlayerDataCenter.PlayerData.Gold);
			Assert.True(Racks.GetChild(2).Find("SoldOut").gameObject.activeSelf);
		}

		[Fact]
		public void WithTooLittleGoldTheDifferenceIsPaidWithOrbsAndWithTooFewOrbsTheOrbShopOpens()
		{
			PlayerDataCenter.PlayerData.Gold = 0;
			PlayerDataCenter.PlayerData.Lv = 5;	// four racks: the last two draw among the common goods
			Transform racks = OpenMarket("market01");
			MarketStoreData rack = PlayerDataCenter.GetMarketStoreData()[2];
			// With no gold the whole price is missing, so the orbs are reckoned on the full rack
			// price before the tap.
			string itemId = rack.ItemId; int count = rack.Count, orbs = CommonFunc.CalcOrbToFillGold(rack.Gold);

			Assert.True(NGUIHost.Click(racks.GetChild(2).gameObject));
			Transform notify = Window("MarketGoldNotifyWindow");
			Assert.Equal(orbs.ToString(), notify.Find("Window/BtnOrb/OrbCount").GetComponent<UILabel>().text);
			// Closing the notice must leave the rack for sale and the 100 free orbs untouched.
			Assert.True(NGUIHost.Click(notify.Find("Window/BtnClose").gameObject));	// not this time
			Assert.True(Player.RunUntil(() => Window("MarketGoldNotifyWindow") == null, 2f));
			Assert.Equal(CommonConst.MarketItemStatus.SELL, rack.ItemStatus);
			Assert.Equal(100, PlayerDataCenter.PlayerData.Orb);

			Assert.True(NGUIHost.Click(racks.GetChild(2).gameObject));
			Assert.True(NGUIHost.Click(Window("MarketGoldNotifyWindow").Find("Window/BtnOrb").gameObject));
			// The orb purchase finishes some frames after the click, so the test waits for the
			// items.
			Assert.True(Player.RunUntil(() => PlayerDataCenter.PlayerItemData.GetItemCount(itemId) == count, 2f));
			Assert.Equal(100 - orbs, PlayerDataCenter.PlayerData.Orb);
			// The orbs cover the whole gap: gold stays at 0 rather than going below.
			Assert.Equal(0, PlayerDataCenter.PlayerData.Gold);
			Assert.Equal(CommonConst.MarketItemStatus.BUY, rack.ItemStatus);

			// With no orbs left, the orb button must open the orb shop in place of the notice and
			// sell nothing.
			PlayerDataCenter.PlayerData.FreeOrb = 0;
			Assert.True(NGUIHost.Click(racks.GetChild(3).gameObject));
			Assert.True(NGUIHost.Click(Window("MarketGoldNotifyWindow").Find("Window/BtnOrb").gameObject));
			Player.Run(0.5f);
			Assert.NotNull(Window("OrbWindow"));
			Assert.Null(Window("MarketGoldNotifyWindow"));
			Assert.Equal(CommonConst.MarketItemStatus.SELL, PlayerDataCenter.GetMarketStoreData()[3].ItemStatus);
		}

		[Fact]
		public void AMarketEventOnTheServerPutsItsGoodsOnTheRacksAndShowsItsBanner()
		{
			PlayerDataCenter.PlayerData.Lv = 12;	// five racks, two of them the day's; the event's goods are open
			// The event lasts three days; the seconds the test takes make the window show 2 days
			// 23 hours.
			host.AddEvent(1, "8010000001", TimeSpan.FromDays(3));
			Transform racks = OpenMarket("market01");
			GameObject banner = Window("MarketWindow").Find("Window/Banner").gameObject;
			Assert.True(banner.activeSelf);
			Assert.Equal("bnr_store_01", banner.GetComponent<UISprite>().spriteName);
			List<MarketStoreData> store = PlayerDataCenter.GetMarketStoreData();
			// Both of the day's racks now hold the event's item.
			Assert.All(new[] { store[3], store[4] }, rack => Assert.Equal("2010011010", rack.ItemId));
			Assert.Equal(30 * store[4].Count, store[4].Gold);	// the event's price

			Assert.True(NGUIHost.Click(banner));
			Transform window = Window("MarketEventWindow");
			Assert.Equal("春の果物まつり", window.Find("Window/Name").GetComponent<UILabel>().text);
			Assert.StartsWith("開催期間：あと2日23時間", window.Find("Window/Date").GetComponent<UILabel>().text);
		}

		// Puts count of the item on the empty street rack no: the rack opens the silo and storage pages, the item's tip the count window.
		static MarketStreetSelectCountWindow Offer(int no, string itemId)
		{
			// The test taps the rack and then waits a short moment so the scroll window's pages
			// are built before the tips are searched.
			Assert.True(NGUIHost.Click(Racks.GetChild(no).gameObject));
			Player.Run(0.2f);
			// Single fails if the item's tip is missing or shown more than once.
			ItemTip tip = CommonFunc.GetUIRoot().transform.Find("CommonScrollWindow").GetComponentsInChildren<ItemTip>().Single(t => t.ItemId == itemId);
			Assert.Equal("MarketStreetSelectItem", tip.name);
			tip.ShowSelectWindow();	// a short tap on it
			Transform window = Window("MarketStreetSelectCountWindow");
			// Null means the count window did not open, as for an item none of which is held.
			return window == null ? null : window.GetComponent<MarketStreetSelectCountWindow>();
		}

		[Fact]
		public void AnItemOnTheStreetRackIsBoughtByANeighbourWhoPaysGoldAndForAFavouriteWritesWithAWishPiece()
		{
			CommonFunc.AddItem("2010011001", 5);
			PlayerDataCenter.NpcList["Char01"].MarketLikeItemPieceCount = 9;	// nine of her favourites bought before
			Transform racks = OpenMarket("market02");
			Assert.Equal("レベル8で解放", racks.GetChild(2).Find("Notify").GetComponent<UILabel>().text);	// level 1: two racks

			MarketStreetSelectCountWindow count = Offer(0, "2010011001");
			// The count starts at 1: up, down, up leaves 2.
			count.CountUp();	// the count buttons
			count.CountDown();
			count.CountUp();
			Assert.Equal("22", count.goldLabel.text);	// 2 x 11
			// The search itself advances the generator, so the seed is set again before the game
			// draws the buyer.
			int seed = Enumerable.Range(0, 1000).First(s => { UnityEngine.Random.seed = s; return UnityEngine.Random.Range(0, 14) == 0; });
			UnityEngine.Random.seed = seed;	// the lot among the fourteen neighbours falls on the first, who likes this crop
			Assert.True(NGUIHost.Click(count.transform.Find("Window/BtnOk").gameObject));
			Player.Run(0.5f);
			Assert.Null(Window("CommonScrollWindow"));
			MarketStreetData rack = PlayerDataCenter.GetMarketStreetData()[0];
			Assert.Equal(CommonConst.MarketItemStatus.SELL, rack.ItemStatus);
			// Five were added and two put on the rack, leaving three.
			Assert.Equal(3, PlayerDataCenter.PlayerItemData.GetItemCount("2010011001"));
			Assert.Equal("Char01", rack.BuyNpcId);
			Assert.True(rack.IsFavorite);
			Assert.InRange(rack.BuyTime - CommonFunc.GetNowTime(), 180, 3600);	// a favourite goes at half the time, three minutes at least

			// An hour is past the latest buy time the check above allows.
			host.Later(TimeSpan.FromHours(1));
			Assert.Equal(CommonConst.MarketItemStatus.BUY, rack.ItemStatus);
			Assert.True(Racks.GetChild(0).Find("Chara").gameObject.activeSelf);
			Assert.True(NGUIHost.Click(Racks.GetChild(0).gameObject));	// collect the pay
			// The 1000 starting gold plus the 22 the neighbour paid.
			Assert.Equal(1000 + 22, PlayerDataCenter.PlayerData.Gold);
			Assert.Equal(CommonConst.MarketItemStatus.EMPTY, rack.ItemStatus);
			Assert.Equal(1, PlayerDataCenter.GetAchieveData(((int)CommonConst.AchieveAction.MARKET_SELL_COUNT).ToString()).Count);
			// With her count at 9 beforehand, this sale brings exactly one wish piece.
			Assert.Equal(1, PlayerDataCenter.PlayerItemData.GetItemCount(CommonConst.ITEM_PIECE));
			Assert.Equal("ハヤテより：いつもいい品をありがとう！", Window("MarketNpcLetterWindow").Find("Window/Letter").GetComponent<UILabel>().text);
		}

		[Fact]
		public void AnOfferIsTakenBackForAnOrbAndAnEmptyHoldingOrAFullRackIsRefused()
		{
			CommonFunc.AddItem("2010011001", 2);
			Transform racks = OpenMarket("market02");
			Assert.Null(Offer(0, "2010011005"));	// listed, but none held
			Assert.NotNull(Window("MarketCommonWindow"));
			Assert.True(NGUIHost.Click(Window("MarketCommonWindow").Find("Window/BtnOk").gameObject));
			Assert.True(Player.RunUntil(() => Window("MarketCommonWindow") == null, 2f));
			// The scroll window stays open after the refusal and is closed from its silo page.
			Assert.True(NGUIHost.Click(Window("CommonScrollWindow").Find("Scroll View/SiloWindow/Window/BtnClose").gameObject));
			Assert.True(Player.RunUntil(() => Window("CommonScrollWindow") == null, 2f));

			MarketStreetSelectCountWindow count = Offer(0, "2010011001");
			count.CountUp();
			count.CountUp();	// no more than held
			// Two held, so the second CountUp stays at 2, still 22 gold.
			Assert.Equal("22", count.goldLabel.text);
			Assert.True(NGUIHost.Click(count.transform.Find("Window/BtnOk").gameObject));
			Player.Run(0.5f);
			// Both held pieces are now on the rack.
			Assert.Equal(0, PlayerDataCenter.PlayerItemData.GetItemCount("2010011001"));

			// a rack in use offers the offer back, for an orb
			Assert.True(NGUIHost.Click(Racks.GetChild(0).gameObject));
			Assert.Null(Window("CommonScrollWindow"));
			Transform cancel = Window("MarketStreetCancelWindow");
			Assert.True(NGUIHost.Click(cancel.Find("Window/BtnOrb").gameObject));
			Player.Run(0.5f);
			Assert.Equal(2, PlayerDataCenter.PlayerItemData.GetItemCount("2010011001"));
			// The 100 free orbs less the one the cancel costs.
			Assert.Equal(99, PlayerDataCenter.PlayerData.Orb);
			Assert.Equal(CommonConst.MarketItemStatus.EMPTY, PlayerDataCenter.GetMarketStreetData()[0].ItemStatus);
		}
	}
}
