// Stand-in for the Tapjoy SDK (namespace TapjoyUnity): it never connects, so no placement has content and no currency is earned.
using System;
#pragma warning disable CS0067 // the events that need a connection are never raised

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public static event Action OnConnectSuccess;
		public static event Action OnConnectFailure;
		public static event Action<int> OnViewWillOpen;
		public static event Action<int> OnViewWillClose;
		public static event Action<string, int> OnGetCurrencyBalanceResponse;
		public static event Action<string> OnGetCurrencyBalanceResponseFailure;
		public static event Action<string, int> OnSpendCurrencyResponse;
		public static event Action<string> OnSpendCurrencyResponseFailure;
		public static event Action<string, int> OnEarnedCurrency;
		public static event Action<string, int> OnAwardCurrencyResponse;
		public static event Action<string> OnAwardCurrencyResponseFailure;

		public static bool IsConnected { get { return false; } }

		/// <summary>
		/// This stub does nothing here and raises neither OnConnectSuccess nor OnConnectFailure,
		/// whereas the Tapjoy SDK starts a connection and reports its result through one of them.
		/// </summary>
		public static void Connect() { }
		public static void SetAppDataVersion(string version) { }
		public static void SetUserID(string userId) { }
		public static void SetUserLevel(int level) { }
		public static void SetUserFriendCount(int count) { }
		public static void SetUserCohortVariable(int index, string value) { }
		public static void TrackEvent(string category, string name, long value) { }
		public static void TrackEvent(string category, string name, string parameter1, string parameter2, long value) { }
		public static void TrackEvent(string category, string name, string parameter1, string parameter2, string value1Name, long value1, string value2Name, long value2, string value3Name, long value3) { }
		public static void TrackPurchase(string productId, string currencyCode, double price, string campaignId) { }
		public static void ShowOffers() { }
		public static void ShowDefaultEarnedCurrencyAlert() { }

		// Nothing has been earned: the balance is 0; an award needs a connection.
		public static void GetCurrencyBalance()
		{
			OnGetCurrencyBalanceResponse?.Invoke(string.Empty, 0);
		}

		public static void AwardCurrency(int amount)
		{
			OnAwardCurrencyResponseFailure?.Invoke("Tapjoy is not connected");
		}
	}

	public class TJPlacement
	{
		public static event Action<TJPlacement> OnRequestSuccess;
		public static event Action<TJPlacement, string> OnRequestFailure;
		public static event Action<TJPlacement> OnContentReady;
		public static event Action<TJPlacement> OnContentShow;
		public static event Action<TJPlacement> OnContentDismiss;
		public static event Action<TJPlacement, TJActionRequest, string> OnPurchaseRequest;
		public static event Action<TJPlacement, TJActionRequest, string, int> OnRewardRequest;

		readonly string name;

		TJPlacement(string name) { this.name = name; }

		public static TJPlacement CreatePlacement(string name)
		{
			return new TJPlacement(name);
		}

		public string GetName() { return name; }
		public bool IsContentAvailable() { return false; }
		public bool IsContentReady() { return false; }
		public void ShowContent() { }

		public void RequestContent()
		{
			// This stub fails at once, inside the call, whereas the SDK asks its server and raises
			// success or failure later.
			OnRequestFailure?.Invoke(this, "No content available");
		}
	}

	public class TJActionRequest
	{
		public void Completed() { }
	}
}
