using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Orb purchases through PurchaseManager: the store stand-in answers unpaid unless the test sets its next answer;
	// a paid answer goes to the stand-in server, which sends the orbs as a present.
	[Collection("Player")]
	public class PurchaseTests : IDisposable
	{
		readonly GameServerHost host = new GameServerHost();

		public PurchaseTests()
		{
			GameServerHost.AddUser("Aki");
			MasterDataCenter.Init();
			AddOrb("5000000101", "orb_10", 10, 1000);
			AddOrb("5000000102", "orb_30", 30, 3000);
			AddOrb("5000000103", "orb_20", 20, 2000);
		}

		public void Dispose()
		{
			Store.NextAnswer = null;
			host.Dispose();
		}

		void AddOrb(string sellId, string productId, int orbs, int price)
		{
			host.Server.Products[sellId] = new GameServer.Server.Product { Id = productId, Orbs = orbs };
			MasterBuyOrbStandardList m = new MasterBuyOrbStandardList();
			m.setData(new[] { "sell_id", "pay_orb", "price", "product_id_android" }, new[] { sellId, orbs.ToString(), price.ToString(), productId });
			MasterDataCenter.getMasterBuyOrbStandardList[sellId] = m;
		}

		static (bool, string) Buy(string sellId)
		{
			return GameServerHost.Wait<(bool, string)>(cb => PurchaseManager.Start(sellId, (ok, message) => cb((ok, message))));
		}

		static List<PresentData> Presents()
		{
			return GameServerHost.Wait<List<PresentData>>(cb => NetworkManager.UpdatePresentList((ok, list) => cb(list)));
		}

		[Fact]
		public void UnpaidStoreAnswerChangesNothingAndReportsTheCancel()
		{
			PurchaseManager.SaveBillingAmountType(PurchaseManager.BillingAmountType.Type_5000);

			Assert.False(Buy("5000000101").Item1);

			Assert.True(PurchaseManager.IsCancel());
			Assert.False(PurchaseManager.IsRepurchaseProccesing());
			Assert.Equal(0, PlayerDataCenter.PlayerData.PayOrb);
			Assert.Empty(Presents());
			// nothing was spent: the whole 5000 of the month is still open
			Assert.True(PurchaseManager.CheckBillingAmount("5000000102"));
			Assert.True(PurchaseManager.CheckBillingAmount("5000000103"));
		}

		[Fact]
		public void PurchaseOverTheMonthlyLimitIsRefusedUntilTheNextMonth()
		{
			Assert.True(PurchaseManager.IsDispBillingAmountWindow());
			Assert.False(PurchaseManager.CheckBillingAmount("5000000101"));
			PurchaseManager.SaveBillingAmountType(PurchaseManager.BillingAmountType.Type_5000);
			Assert.False(PurchaseManager.IsDispBillingAmountWindow());

			Store.NextAnswer = StoreResult.PaidFor("orb_30");
			Assert.True(Buy("5000000102").Item1);
			Assert.True(PurchaseManager.IsPurchaseEnable());
			Assert.Equal(30, Assert.Single(Presents()).Amount);

			// 3000 spent: 2000 more fits under 5000, 3000 more does not (under 20000 it does)
			Assert.True(PurchaseManager.CheckBillingAmount("5000000103"));
			Assert.False(PurchaseManager.CheckBillingAmount("5000000102"));
			PurchaseManager.SaveBillingAmountType(PurchaseManager.BillingAmountType.Type_20000);
			Assert.True(PurchaseManager.CheckBillingAmount("5000000102"));

			// a new month by the server clock starts from nothing
			PurchaseManager.SaveBillingAmountType(PurchaseManager.BillingAmountType.Type_5000);
			host.Server.Shift = TimeSpan.FromDays(31);
			Assert.True(GameServerHost.Wait<bool>(cb => NetworkManager.UpdateNetworkSystem(cb)));
			Assert.True(PurchaseManager.CheckBillingAmount("5000000102"));
		}

		[Fact]
		public void PaidPurchaseTheServerRefusedIsResentAfterARestart()
		{
			PurchaseManager.SaveBillingAmountType(PurchaseManager.BillingAmountType.Type_NoLimit);
			StoreResult paid = StoreResult.PaidFor("orb_10");
			GameServer.Server.Product sold = host.Server.Products["5000000101"];
			host.Server.Products.Remove("5000000101");
			Store.NextAnswer = paid;

			// the server does not sell orb_10 yet: -3000
			Assert.False(Buy("5000000101").Item1);
			Assert.False(PurchaseManager.IsCancel());
			Assert.True(PurchaseManager.IsBackTitle());
			Assert.Equal("AP001(-3000)", PurchaseManager.GetErrorCode());
			Assert.Equal(paid.TransactionId, PurchaseManager.GetTransactionCode());
			Assert.Empty(Presents());

			Player.Reset();
			PlayerDataCenter.Init();
			Assert.True(PurchaseManager.IsRepurchaseProccesing());
			Assert.Equal("5000000101", PurchaseManager.GetRepurchaseOrbSellId());
			Assert.Equal(10, PurchaseManager.GetRepurchaseOrbBuyCount());

			host.Server.Products["5000000101"] = sold;
			Assert.True(GameServerHost.Wait<bool>(cb => PurchaseManager.ReStart((ok, message) => cb(ok))));
			Assert.True(PurchaseManager.IsPurchaseEnable());
			Assert.False(PurchaseManager.IsRepurchaseProccesing());
			Assert.Equal(10, Assert.Single(Presents()).Amount);
			// the transaction is finished: nothing is left to resend
			Assert.False(GameServerHost.Wait<bool>(cb => PurchaseManager.ReStart((ok, message) => cb(ok))));
		}
	}
}
