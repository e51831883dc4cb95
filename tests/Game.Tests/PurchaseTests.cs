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

		/// <summary>
		/// Each test starts with the user Aki and fresh master data, and the two orb products are
		/// known both to the server and to the client's orb list.
		/// </summary>
		public PurchaseTests()
		{
			GameServerHost.AddUser("Aki");
			MasterDataCenter.Init();
			AddOrb("5000000101", "orb_10", 10, 1000);
			AddOrb("5000000102", "orb_30", 30, 3000);
		}

		public void Dispose()
		{
			Store.NextAnswer = null;
			host.Dispose();
		}

		void AddOrb(string sellId, string productId, int orbs, int price)
		{
			// The server looks the product up by sell id, and what it sends comes from this
			// entry's Orbs.
			host.Server.Products[sellId] = new GameServer.Server.Product { Id = productId, Orbs = orbs };
			MasterBuyOrbStandardList m = new MasterBuyOrbStandardList();
			// The client's row ties the same sell id to the store's product id; a mismatch here
			// would leave the paid answer with nothing to match.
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
		public void PurchaseOverTheMonthlyLimitIsRefusedUntilTheNextMonth()
		{
			// CurrencyTests sees the limit within a month; here the month's count starts again in the next month by the server's clock
			PurchaseManager.SaveBillingAmountType(PurchaseManager.BillingAmountType.Type_5000);
			Store.NextAnswer = StoreResult.PaidFor("orb_30");
			Assert.True(Buy("5000000102").Item1);
			Assert.False(PurchaseManager.CheckBillingAmount("5000000102"));	// 3000 spent: 3000 more is over 5000

			// Thirty-one days always lands in a later month, whatever today's date;
			// UpdateNetworkSystem brings that clock to the game.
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
			// Without the product the server refuses the paid purchase; sold is kept so it can be
			// put back before the resend.
			host.Server.Products.Remove("5000000101");
			Store.NextAnswer = paid;

			// the server does not sell orb_10 yet: -3000
			Assert.False(Buy("5000000101").Item1);
			Assert.False(PurchaseManager.IsCancel());
			Assert.True(PurchaseManager.IsBackTitle());
			Assert.Equal("AP001(-3000)", PurchaseManager.GetErrorCode());
			Assert.Equal(paid.TransactionId, PurchaseManager.GetTransactionCode());
			Assert.Empty(Presents());

			// Resetting the player and reloading its data stands for a restart, and the unfinished
			// purchase has to survive it.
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
