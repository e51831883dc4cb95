/*
 * Drives the game's currency screens by clicking UI paths, then checks the player's data, the
 * saved copy and the server's presents. Each test starts as a new player with 100 free orbs.
 * Store.NextAnswer queues the store's reply to the next purchase, so a test that expects a refusal
 * before the store can check that the reply is still queued. Orb purchases first pass an age
 * prompt, and its answer picks a monthly spending limit that is checked before the store is asked.
 * The sale tests move the server clock through the host to reach a sale's end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The currency shop (BuyWindowManager from the UI's gold, orb and wish piece buttons): gold and wish pieces for orbs, orbs through
	// PurchaseManager and the store stand-in (unpaid unless the test says otherwise), the ad button on the Tapjoy stand-in.
	// The limited orb sales (the UI's sale banners → SaleWindowManager): the event sale of a server event and the beginner sale.
	[Collection("Player")]
	public class CurrencyTests : GameTest
	{
		/// <summary>
		/// The base gets a fresh player world, and the 100 free orbs leave room for the orb-priced
		/// purchases: Gold1000 takes 10 and Piece55 another 50, leaving 40.
		/// </summary>
		public CurrencyTests() : base(GameWorld.NewPlayer())
		{
			PlayerDataCenter.PlayerData.FreeOrb = 100;
		}

		public override void Dispose()
		{
			// Cleared before the base disposal, so a reply queued but never used (as in both limit
			// tests) does not reach the next test of the shared "Player" collection.
			Store.NextAnswer = null;
			base.Dispose();
		}

		/// <summary>
		/// Asserts the click with the path as its message, then runs 0.1 s of frames so its effects
		/// appear. Returns the root named by the path's first segment:
		/// "BuyWindow/Window/Confirm/BtnYes" gives UI("BuyWindow"), and a path with no slash gives
		/// itself.
		/// </summary>
		static GameObject Click(string path)
		{
			Assert.True(NGUIHost.Click(UI(path)), path);
			Player.Run(0.1f);
			return UI(path.Substring(0, path.IndexOf('/') < 0 ? path.Length : path.IndexOf('/')));
		}

		/// <summary>
		/// The item grid of whichever shop window is open, taking the orb window when both exist.
		/// </summary>
		static Transform Items => (UI("OrbWindow") ?? UI("BuyWindow")).transform.Find("Window/ItemGrid");

		/// <summary>
		/// Waits up to 2 s of frames for the window to be destroyed, because UI returns null once
		/// it is gone.
		/// </summary>
		static void Closed(string window) => Assert.True(Player.RunUntil(() => UI(window) == null, 2f), window + " is still open");

		[Fact]
		public void GoldAndWishPiecesAreBoughtWithOrbs()
		{
			Click("Anchor_TopRight/GameObject/Gold");
			Assert.Equal("ゴールドを買う", UI("BuyWindow/Window/Title").GetComponent<UILabel>().text);
			Assert.Equal(new[] { "Gold1000", "Gold5500", "Gold12000" }, Items.Cast<Transform>().Select(t => t.name));
			Assert.True(NGUIHost.Click(Items.Find("Gold1000").gameObject));
			// Clicking an item only opens its confirm panel; nothing is bought until its yes.
			Assert.True(UI("BuyWindow/Window/Confirm").activeSelf);
			Click("BuyWindow/Window/Confirm/BtnYes");
			Closed("BuyWindow");
			// The gold arrives and 10 orbs are taken (100 → 90); Saved shows the purchase also
			// reached the saved data.
			Assert.Equal(1000, PlayerDataCenter.PlayerData.Gold);
			Assert.Equal(90, PlayerDataCenter.PlayerData.Orb);
			Assert.Equal(1000, Saved().Gold);

			PlayerDataCenter.PlayerData.MysteryProgress = 6;	// the wish piece button opens then
			Click("Anchor_TopRight/GameObject/Piece");
			Assert.Equal(new[] { "Piece10", "Piece55", "Piece120" }, Items.Cast<Transform>().Select(t => t.name));
			Assert.True(NGUIHost.Click(Items.Find("Piece55").gameObject));
			Click("BuyWindow/Window/Confirm/BtnYes");
			Closed("BuyWindow");
			Assert.Equal(55, PlayerDataCenter.PlayerItemData.GetItemCount(CommonConst.ITEM_PIECE));
			// Piece55 costs 50 orbs: 90 → 40.
			Assert.Equal(40, PlayerDataCenter.PlayerData.Orb);

			// too few orbs for the next: the orb shop opens instead
			Click("Anchor_TopRight/GameObject/Gold");
			Assert.True(NGUIHost.Click(Items.Find("Gold5500").gameObject));
			Click("BuyWindow/Window/Confirm/BtnYes");
			// With 40 orbs the Gold5500 confirmation leads to the orb window instead, and neither
			// gold nor orbs change.
			Assert.Equal("オーブを買う", UI("OrbWindow/Window/Title").GetComponent<UILabel>().text);
			Assert.Equal(1000, PlayerDataCenter.PlayerData.Gold);
			Assert.Equal(40, PlayerDataCenter.PlayerData.Orb);
		}

		// The orb list (the age asked before, on this visit or an earlier one) → an item → its confirm's yes; the answer shown in the window.
		static string BuyOrbs(string item)
		{
			Click("Anchor_TopRight/GameObject/Orb");
			Assert.True(NGUIHost.Click(Items.Find(item).gameObject));
			Click("OrbWindow/Window/Confirm/BtnYes");
			// The store's reply comes over several frames, so the result panel is awaited for up
			// to 5 s before its text is read.
			Assert.True(Player.RunUntil(() => UI("OrbWindow/Window/Result").activeSelf, 5f));
			string result = UI("OrbWindow/Window/Result/Detail").GetComponent<UILabel>().text;
			Click("OrbWindow/Window/Result/BtnOk");
			Closed("OrbWindow");
			return result;
		}

		[Fact]
		public void OrbsAskTheAgeFirstAndWithTheStoreUnpaidNothingIsBought()
		{
			Click("Anchor_TopRight/GameObject/Orb");
			// On the first visit the age prompt is shown and the item grid stays hidden until it
			// is answered.
			Assert.True(UI("OrbWindow/Window/AgeConfirm").activeSelf);
			Assert.False(Items.gameObject.activeSelf);
			Click("OrbWindow/Window/AgeConfirm/BtnOver20");
			Assert.Equal(new[] { "Orb0", "Orb5000000201", "Orb5000000202", "Orb5000000203", "Orb5000000204" }, Items.Cast<Transform>().Select(t => t.name));
			Assert.Equal("6オーブおまけ", Items.Find("Orb5000000201/Sale/SaleLabel").GetComponent<UILabel>().text);	// the first purchase's bonus
			Assert.True(NGUIHost.Click(Items.Find("Orb5000000201").gameObject));
			Click("OrbWindow/Window/Confirm/BtnYes");
			Assert.True(Player.RunUntil(() => UI("OrbWindow/Window/Result").activeSelf, 5f));
			// No reply is queued, so the purchase ends as cancelled, and neither the orb count nor
			// PayOrb moves.
			Assert.Equal("購入キャンセル", UI("OrbWindow/Window/Title").GetComponent<UILabel>().text);
			Assert.Equal("[4C2408]購入をキャンセルしました。", UI("OrbWindow/Window/Result/Detail").GetComponent<UILabel>().text);
			Assert.Equal(100, PlayerDataCenter.PlayerData.Orb);
			Assert.Equal(0, PlayerDataCenter.PlayerData.PayOrb);
			Click("OrbWindow/Window/Result/BtnOk");
			Closed("OrbWindow");

			// the free orbs of an advertisement: the ad network has nothing to show
			Click("Anchor_TopRight/GameObject/Orb");
			Assert.True(UI("OrbWindow/Window/ItemGrid").activeSelf);	// the age is asked once
			Assert.True(NGUIHost.Click(Items.Find("Orb0").gameObject));
			// The ad network has nothing to show, so half a second later the orbs are still 100.
			Player.Run(0.5f);
			Assert.Equal(100, PlayerDataCenter.PlayerData.Orb);
		}

		[Fact]
		public void PaidOrbsArriveAsPresentsUntilTheMonthsLimitForTheAgeIsReached()
		{
			// Type_5000 is stored as if answered before, so the window opens straight on its list
			// and the month's spending is checked against 5000.
			PurchaseManager.SaveBillingAmountType(PurchaseManager.BillingAmountType.Type_5000);	// under 16, asked on an earlier visit
			Store.NextAnswer = StoreResult.PaidFor("orbplus_1200");
			Assert.Equal("[4C2408]オーブを受け取りました。", BuyOrbs("Orb5000000204"));
			Store.NextAnswer = StoreResult.PaidFor("orb_1200");
			Assert.Equal("[4C2408]オーブを受け取りました。", BuyOrbs("Orb5000000104"));	// the bonus only once
			// GameServerHost.Wait turns the present list callback into a value; paid orbs arrive
			// as server presents, not in the orb count.
			List<PresentData> presents = GameServerHost.Wait<List<PresentData>>(cb => NetworkManager.UpdatePresentList((ok, list) => cb(list)));
			// Sorted, the two presents are 1200 and 1320 orbs.
			Assert.Equal(new[] { 1200, 1320 }, presents.Select(p => p.Amount).OrderBy(n => n));

			// 1960 + 1960 spent this month: another 1960 is over 5000
			Store.NextAnswer = StoreResult.PaidFor("orb_1200");
			Click("Anchor_TopRight/GameObject/Orb");
			Assert.True(NGUIHost.Click(Items.Find("Orb5000000104").gameObject));
			Click("OrbWindow/Window/Confirm/BtnYes");
			// 1960 + 1960 + 1960 = 5880 is over 5000, so the limit panel shows and no result
			// follows.
			Assert.True(UI("OrbWindow/Window/LimitOver").activeSelf);
			Assert.False(UI("OrbWindow/Window/Result").activeSelf);
			Assert.NotNull(Store.NextAnswer);	// the store was not asked
		}

		[Fact]
		public void TheLimitAnsweredOnScreenIsKeptAndAPurchasePastItIsRefusedBeforeTheStore()
		{
			// The month key is the server time's "yyyyMM", so the 19000 counts as spent in the
			// current month.
			PlayerPrefs.SetInt("PlayerPrefs_BillingAmount", 19000);	// spent this month on this device
			PlayerPrefs.SetString("PlayerPrefs_BillingMonth", NetworkManager.GetNetworkDateTime().ToString("yyyyMM"));
			Click("Anchor_TopRight/GameObject/Orb");
			Click("OrbWindow/Window/AgeConfirm/BtnUnder20");
			Click("OrbWindow/Window/Under20/BtnOk");
			// The under-20 answer given on screen is stored as Type_20000.
			Assert.Equal(PurchaseManager.BillingAmountType.Type_20000, (PurchaseManager.BillingAmountType)PlayerPrefs.GetInt("PlayerPrefs_BillingAmountType"));
			Store.NextAnswer = StoreResult.PaidFor("orbplus_1200");
			Assert.True(NGUIHost.Click(Items.Find("Orb5000000204").gameObject));
			Click("OrbWindow/Window/Confirm/BtnYes");
			// 19000 plus this pack's 1960 is 20960, over 20000, so the purchase is refused at the
			// limit panel.
			Assert.True(UI("OrbWindow/Window/LimitOver").activeSelf);
			Assert.NotNull(Store.NextAnswer);	// the store was not asked
		}

		[Fact]
		public void AnEventSaleOnTheServerShowsItsBannerAndSellsItsOrbsOnce()
		{
			PlayerDataCenter.PlayerData.MysteryProgress = 7;
			// The event runs three days from now; the story is set to 7 first, as in the beginner
			// sale test.
			host.AddEvent(6, "8030000001", TimeSpan.FromDays(3));
			Assert.True(UI("Anchor_BottomRight/TimeSale").activeSelf);
			// Once any time has passed, just under three days remain, so the label starts at 2
			// days and 23 hours.
			Assert.StartsWith("2日 23:", UI("Anchor_BottomRight/TimeSale/Time").GetComponent<UILabel>().text);

			Click("Anchor_BottomRight/TimeSale");
			Assert.True(UI("SaleWindow/Window/AgeConfirm").activeSelf);
			Click("SaleWindow/Window/AgeConfirm/BtnOver20");
			Assert.Equal("[000000]300オーブを480円で販売中！", UI("SaleWindow/Window/TimeSale/Detail").GetComponent<UILabel>().text);
			Assert.Equal("のこり1回", UI("SaleWindow/Window/TimeSale/Limit").GetComponent<UILabel>().text);
			Store.NextAnswer = StoreResult.PaidFor("orbsale_0300");
			Click("SaleWindow/Window/BtnBuy");
			Assert.True(Player.RunUntil(() => UI("SaleWindow/Window/Result").activeSelf, 5f));
			Assert.Equal("[4C2408]オーブを受け取りました。", UI("SaleWindow/Window/Result/Detail").GetComponent<UILabel>().text);
			Click("SaleWindow/Window/Result/BtnOk");
			Closed("SaleWindow");
			List<PresentData> presents = GameServerHost.Wait<List<PresentData>>(cb => NetworkManager.UpdatePresentList((ok, list) => cb(list)));
			// Sorted by item id: the 300 orbs and the sale's 5 wish pieces both arrive as
			// presents.
			Assert.Equal(new[] { ("2000000000", 300), (CommonConst.ITEM_PIECE, 5) }, presents.Select(p => (p.ItemId, p.Amount)).OrderBy(p => p.Item1));	// the sale's bonus pieces
			// The sale's single purchase is used, so its banner hides.
			Assert.False(UI("Anchor_BottomRight/TimeSale").activeSelf);	// sold its once
		}

		[Fact]
		public void TheBeginnerSaleRunsForThreeDaysAndASaleWindowLeftOpenPastItsEndCannotBuy()
		{
			PlayerDataCenter.PlayerData.MysteryProgress = 7;
			PurchaseManager.SetBuyOrbKeyQuestEndTime();	// as the story starts it
			PurchaseManager.SaveBillingAmountType(PurchaseManager.BillingAmountType.Type_NoLimit);
			// The UI refresh plus 0.1 s of frames lets the beginner banner appear.
			CommonFunc.UpdateUI();
			Player.Run(0.1f);
			int left = PurchaseManager.GetBuyOrbKeyQuestEndTime() - CommonFunc.GetNowTime();
			// The end lies three days after SetBuyOrbKeyQuestEndTime; the 2-second slack covers
			// seconds that tick between that call and this check.
			Assert.InRange(left, 3 * 86400 - 2, 3 * 86400);
			Assert.Equal(CommonFunc.GetTimeDayString(left), UI("Anchor_BottomRight/BeginnerSale/Time").GetComponent<UILabel>().text);
			Click("Anchor_BottomRight/BeginnerSale");
			Assert.Equal("[000000]100オーブを120円で。おまけにねがいのかけらつき！", UI("SaleWindow/Window/BeginnerSale/Detail").GetComponent<UILabel>().text);
			// While the sale runs, the buy button's collider is enabled.
			Assert.True(UI("SaleWindow/Window/BtnBuy").GetComponent<BoxCollider>().enabled);

			// Moves the clock one minute past the sale's end while the window stays open.
			host.Later(TimeSpan.FromDays(3) + TimeSpan.FromMinutes(1));
			Assert.Equal("0:00:00", UI("SaleWindow/Window/BeginnerSale/Time").GetComponent<UILabel>().text);
			Store.NextAnswer = StoreResult.PaidFor("orbbegin_0100");
			// The click is refused and the queued reply stays, so the store was never asked; the
			// banner then hides and the sale no longer counts as running.
			Assert.False(NGUIHost.Click(UI("SaleWindow/Window/BtnBuy")));
			Assert.NotNull(Store.NextAnswer);
			Assert.False(UI("Anchor_BottomRight/BeginnerSale").activeSelf);
			Assert.False(PurchaseManager.IsBuyOrbKeyQuest());
		}
	}
}
