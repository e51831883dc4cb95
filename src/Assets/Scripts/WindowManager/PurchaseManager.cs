/*
 * Runs orb purchases and the rules around them, keeping state in PlayerPrefs and static fields.
 * Start resets the static result fields and pays through Store. For a paid result it adds the
 * price to this month's total, saves a Transaction and the repurchase keys, and sends the receipt
 * through SendReceipt. When the server accepts, the transaction and repurchase keys are deleted;
 * otherwise they stay and ReStart can resend the saved receipt without paying again. The event and
 * beginner sale helpers work out which limited products can still be bought.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;

/// <summary>
/// オーブの課金購入
/// ストア（Store）の支払い済みの返事だけがサーバーに送られ、サーバーが受け付けたオーブはプレゼントで届く。
/// 年齢ごとの月の上限額、支払い済みでサーバーが受け付けなかった購入の再購入、イベント販売・ビギナー販売を扱う。
/// </summary>
public static class PurchaseManager
{
	/// <summary>
	/// 年齢確認で選んだ月の上限額
	/// </summary>
	public enum BillingAmountType
	{
		Type_None,
		Type_5000,
		Type_20000,
		Type_NoLimit,
	}

	const string PREFS_KEY_BILLING_AMOUNT_TYPE = "PlayerPrefs_BillingAmountType";
	const string PREFS_KEY_BILLING_AMOUNT = "PlayerPrefs_BillingAmount";
	const string PREFS_KEY_BILLING_MONTH = "PlayerPrefs_BillingMonth";
	const string PREFS_KEY_REPURCHASE_SELL_ID = "PlayerPrefs_RepurchaseSellId";
	const string PREFS_KEY_REPURCHASE_BUY_COUNT = "PlayerPrefs_RepurchaseBuyCount";
	const string PREFS_KEY_TRANSACTION = "PlayerPrefs_PurchaseTransaction";
	const string PREFS_KEY_KEY_QUEST_END_TIME = "PlayerPrefs_BuyOrbKeyQuestEndTime";

	// 問い合わせ用エラーコードの種類（AP000：ストア、AP001：サーバー）
	const int ERROR_STORE = 0;
	const int ERROR_SERVER = 1;

	const int SERVER_SUCCESS = 1;

	/// <summary>
	/// 最後の購入でのサーバーの返事のコード（-3002：受付済みのレシート）
	/// </summary>
	public static int ServerErrorCode;

	/// <summary>
	/// Result of the current attempt; ResetState clears these at the start of Start and ReStart,
	/// and the getters below read them afterward.
	/// </summary>
	static int price;
	static string transactionCode = string.Empty;
	static string errorCode = string.Empty;
	static string errorDateTime = string.Empty;
	static bool isCancel;
	static bool isBackTitle;

	/// <summary>
	/// ストアの終わっていない取引（支払い済みでサーバーに受け付けられていないレシート）
	/// </summary>
	class Transaction
	{
		/// <summary>
		/// Saved as JSON under PREFS_KEY_TRANSACTION; the price is kept as a string and parsed back
		/// by ReStart.
		/// </summary>
		public string product_id;
		public string sell_id;
		public string price;
		public string receipt;
		public string signature;
		public string transaction_id;
	}

	#region 年齢確認・月の上限額
	public static void SaveBillingAmountType(BillingAmountType type)
	{
		PlayerPrefs.SetInt(PREFS_KEY_BILLING_AMOUNT_TYPE, (int)type);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// 年齢確認がまだなら年齢確認を出す
	/// </summary>
	public static bool IsDispBillingAmountWindow()
	{
		// An unset key reads as 0, which is Type_None, so the check shows until a type is saved.
		return (BillingAmountType)PlayerPrefs.GetInt(PREFS_KEY_BILLING_AMOUNT_TYPE) == BillingAmountType.Type_None;
	}

	/// <summary>
	/// 今月の課金額にこの商品の価格を足して上限額以内か（年齢確認前は買えない）
	/// </summary>
	public static bool CheckBillingAmount(string sellId)
	{
		int limit;
		switch ((BillingAmountType)PlayerPrefs.GetInt(PREFS_KEY_BILLING_AMOUNT_TYPE))
		{
			case BillingAmountType.Type_5000:
				limit = 5000;
				break;
			case BillingAmountType.Type_20000:
				limit = 20000;
				break;
			case BillingAmountType.Type_NoLimit:
				return true;
			default:
				return false;
		}
		// Example: Type_5000 with 4000 spent this month and a 1200 price gives 5200, over the
		// limit, so false; a 1000 price gives exactly 5000 and passes.
		return GetBillingAmount() + GetPriceFromSellId(sellId) <= limit;
	}

	/// <summary>
	/// 今月（サーバー時刻）の課金額。月が変わっていれば0
	/// </summary>
	static int GetBillingAmount()
	{
		// The total is tied to the stored month string; when the current month differs, the old
		// total is ignored, which resets the limit each month.
		return PlayerPrefs.GetString(PREFS_KEY_BILLING_MONTH) == GetMonth() ? PlayerPrefs.GetInt(PREFS_KEY_BILLING_AMOUNT) : 0;
	}

	static void AddBillingAmount(int amount)
	{
		// Reads through GetBillingAmount, so the first purchase in a new month starts from 0 and
		// the new month is saved with it.
		PlayerPrefs.SetInt(PREFS_KEY_BILLING_AMOUNT, GetBillingAmount() + amount);
		PlayerPrefs.SetString(PREFS_KEY_BILLING_MONTH, GetMonth());
		PlayerPrefs.Save();
	}

	static string GetMonth()
	{
		return NetworkManager.GetNetworkDateTime().ToString("yyyyMM");
	}
	#endregion

	#region 購入
	public static bool CanMakePayments()
	{
		return Store.CanMakePayments;
	}

	/// <summary>
	/// 購入：ストアで支払い、支払い済みならレシートをサーバーに送る
	/// </summary>
	public static void Start(string sellId, Action<bool, string> onFinish)
	{
		MasterData product = GetProduct(sellId);
		// The price comes from the product's price field and throws if it is not an integer; this
		// clears any result left from an earlier attempt.
		ResetState(int.Parse(product.getData("price")), string.Empty);
		Store.Purchase(product.getData("product_id_android"), (StoreResult result) =>
		{
			// The transaction id is kept even for a failed payment so the error report can include
			// it.
			transactionCode = result.TransactionId ?? string.Empty;
			if (!result.Paid)
			{
				// Unpaid result: only the store error is reported; nothing is saved and the
				// monthly total is unchanged.
				isCancel = result.Cancelled;
				SetError(ERROR_STORE, result.ErrorCode);
				onFinish(false, errorCode);
				return;
			}

			// 支払った額は今月の課金額に入る。サーバーが受け付けるまで再購入できるように取っておく
			AddBillingAmount(price);
			Transaction t = new Transaction();
			t.product_id = product.getData("product_id_android");
			t.sell_id = sellId;
			t.price = price.ToString();
			t.receipt = result.Receipt;
			t.signature = result.Signature;
			t.transaction_id = transactionCode;
			// The transaction is saved before the server call, so a failed send still leaves it
			// for ReStart.
			PlayerPrefs.SetString(PREFS_KEY_TRANSACTION, JsonWriter.Serialize(t));
			PlayerPrefs.SetString(PREFS_KEY_REPURCHASE_SELL_ID, sellId);
			// This key holds the product's pay_orb value, which GetRepurchaseOrbBuyCount returns.
			PlayerPrefs.SetInt(PREFS_KEY_REPURCHASE_BUY_COUNT, int.Parse(product.getData("pay_orb")));
			PlayerPrefs.Save();
			SendReceipt(t, onFinish);
		});
	}

	/// <summary>
	/// 再購入：支払い済みの取引のレシートをもう一度サーバーに送る（ストアでは支払わない）
	/// </summary>
	public static void ReStart(Action<bool, string> onFinish)
	{
		// Nothing saved: fails with a store-type error for code -1 and a price of 0.
		if (!PlayerPrefs.HasKey(PREFS_KEY_TRANSACTION))
		{
			ResetState(0, string.Empty);
			SetError(ERROR_STORE, -1);
			onFinish(false, errorCode);
			return;
		}
		Transaction t = JsonReader.Deserialize<Transaction>(PlayerPrefs.GetString(PREFS_KEY_TRANSACTION));
		// Price and transaction id are restored from the saved transaction, so the getters report
		// the original purchase.
		ResetState(int.Parse(t.price), t.transaction_id);
		SendReceipt(t, onFinish);
	}

	/// <summary>
	/// サーバーが受け付ければ取引を終える。受け付けなければ取引を残し、タイトルへ戻って再購入する
	/// </summary>
	static void SendReceipt(Transaction t, Action<bool, string> onFinish)
	{
		NetworkManager.RequestPurchase(t.product_id, t.sell_id, t.price, t.receipt, t.signature, (bool ok, int code) =>
		{
			// Stored on both success and failure; IsPurchaseEnable compares it with
			// SERVER_SUCCESS.
			ServerErrorCode = code;
			if (ok)
			{
				// Accepted: the saved transaction and the repurchase keys are deleted, so
				// IsRepurchaseProccesing turns false.
				Finish();
				ResetRepurchase();
				onFinish(true, transactionCode);
				return;
			}
			// Rejected: nothing saved is removed, so ReStart can send the same receipt again.
			isBackTitle = true;
			SetError(ERROR_SERVER, code);
			onFinish(false, errorCode);
		});
	}

	static void ResetState(int p, string transaction)
	{
		price = p;
		transactionCode = transaction;
		ServerErrorCode = 0;
		errorCode = string.Empty;
		errorDateTime = string.Empty;
		isCancel = false;
		isBackTitle = false;
	}

	static void SetError(int type, int code)
	{
		// The error code combines the Kakin category, the store or server type and the code; the
		// time is taken when the error is recorded.
		errorCode = NetworkCommon.CreateOtoiawaseErrorCode(NetworkCommon.NetworkOtoiawaseErrorType.Kakin, type, code);
		errorDateTime = NetworkManager.GetNetworkTime();
	}

	/// <summary>
	/// サーバーが購入を受け付けたか（オーブはプレゼントで届く。そうでなければ端末で足す）
	/// </summary>
	public static bool IsPurchaseEnable()
	{
		// True only when the last server reply code was 1; it is 0 after ResetState.
		return ServerErrorCode == SERVER_SUCCESS;
	}

	/// <summary>
	/// ストアの取引を終える（レシートはもう送らない）
	/// </summary>
	public static void Finish()
	{
		PlayerPrefs.DeleteKey(PREFS_KEY_TRANSACTION);
		PlayerPrefs.Save();
	}
	#endregion

	#region 再購入
	/// <summary>
	/// 支払い済みでサーバーに受け付けられていない購入があるか
	/// </summary>
	public static bool IsRepurchaseProccesing()
	{
		// Based on the sell id key alone; ReStart checks the saved Transaction separately.
		return PlayerPrefs.HasKey(PREFS_KEY_REPURCHASE_SELL_ID);
	}

	public static string GetRepurchaseOrbSellId()
	{
		return PlayerPrefs.GetString(PREFS_KEY_REPURCHASE_SELL_ID);
	}

	public static int GetRepurchaseOrbBuyCount()
	{
		return PlayerPrefs.GetInt(PREFS_KEY_REPURCHASE_BUY_COUNT);
	}

	public static void ResetRepurchase()
	{
		PlayerPrefs.DeleteKey(PREFS_KEY_REPURCHASE_SELL_ID);
		PlayerPrefs.DeleteKey(PREFS_KEY_REPURCHASE_BUY_COUNT);
		PlayerPrefs.Save();
	}
	#endregion

	#region エラー
	/// <summary>
	/// 問い合わせ用のエラーコード（"AP001(-3000)"）
	/// </summary>
	public static string GetErrorCode()
	{
		return errorCode;
	}

	public static string GetTransactionCode()
	{
		return transactionCode;
	}

	public static string GetErrorDateTime()
	{
		return errorDateTime;
	}

	public static bool IsCancel()
	{
		return isCancel;
	}

	public static bool IsBackTitle()
	{
		return isBackTitle;
	}
	#endregion

	#region 商品
	/// <summary>
	/// 販売IDの商品（通常・増量・イベント販売・ビギナー販売）
	/// </summary>
	static MasterData GetProduct(string sellId)
	{
		// Lookup order is standard, standard plus, event, then beginner sale; an id found in none
		// of them throws KeyNotFoundException from the last indexer.
		if (MasterDataCenter.getMasterBuyOrbStandardList.ContainsKey(sellId))
		{
			return MasterDataCenter.getMasterBuyOrbStandardList[sellId];
		}
		if (MasterDataCenter.getMasterBuyOrbStandardListPlus.ContainsKey(sellId))
		{
			return MasterDataCenter.getMasterBuyOrbStandardListPlus[sellId];
		}
		if (MasterDataCenter.getMasterBuyOrbEvent.ContainsKey(sellId))
		{
			return MasterDataCenter.getMasterBuyOrbEvent[sellId];
		}
		return MasterDataCenter.getMasterBuyOrbKeyQuest[sellId];
	}

	public static int GetPriceFromSellId(string sellId)
	{
		return int.Parse(GetProduct(sellId).getData("price"));
	}

	/// <summary>
	/// 今の購入の価格
	/// </summary>
	public static int GetPrice()
	{
		return price;
	}

	/// <summary>
	/// 販売IDごとの購入回数（セーブデータのPurchaseData.BuyData）
	/// </summary>
	static Dictionary<string, int> GetBuyCounts()
	{
		string data = PlayerDataCenter.PurchaseData.BuyData;
		// Buy counts are stored as a JSON dictionary string in the save data; an empty or null
		// string means nothing has been bought yet.
		return string.IsNullOrEmpty(data) ? new Dictionary<string, int>() : JsonReader.Deserialize<Dictionary<string, int>>(data);
	}

	static int GetBuyCount(string sellId)
	{
		int count;
		GetBuyCounts().TryGetValue(sellId, out count);
		return count;
	}

	public static void SaveBuyCount(string sellId)
	{
		Dictionary<string, int> counts = GetBuyCounts();
		// Reads, increments and writes back the whole dictionary: an id already bought twice goes
		// from 2 to 3.
		counts[sellId] = GetBuyCount(sellId) + 1;
		PlayerDataCenter.PurchaseData.BuyData = JsonWriter.Serialize(counts);
	}

	/// <summary>
	/// 増量（初回だけ）の商品がまだ買えるか
	/// </summary>
	public static bool IsBuyStandardPlus(string sellId)
	{
		// Any earlier purchase of this id recorded by SaveBuyCount makes it unavailable.
		return GetBuyCount(sellId) == 0;
	}

	/// <summary>
	/// 限定販売の残り回数
	/// </summary>
	static int GetRestCount(MasterData sale)
	{
		// Limit minus purchases: a limit of 3 with one bought gives 2; no sale gives 0.
		return sale == null ? 0 : int.Parse(sale.getData("buy_limit_count")) - GetBuyCount(sale.getData("sell_id"));
	}

	static int GetNum(MasterData sale, string key)
	{
		return sale == null ? 0 : int.Parse(sale.getData(key));
	}
	#endregion

	#region イベント販売
	/// <summary>
	/// 開催中の販売イベントの商品で、まだ買えるもの（endTimeは終了時刻）
	/// </summary>
	static MasterBuyOrbEvent GetEventSale(out int endTime)
	{
		endTime = 0;
		// No event list from the network means no event sale.
		Dictionary<string, NetworkEventManager.NetworkEventInformation> sales = NetworkEventManager.Instance.eventSale;
		if (sales == null)
		{
			return null;
		}
		DateTime now = NetworkManager.GetNetworkDateTime();
		foreach (MasterBuyOrbEvent m in MasterDataCenter.getMasterBuyOrbEvent.Values)
		{
			NetworkEventManager.NetworkEventInformation ev;
			if (sales.TryGetValue(m.EventId, out ev) && ev.dateTimeStart <= now && now < ev.dateTimeEnd && GetRestCount(m) > 0)
			{
				// Converts the time left into the CommonFunc.GetNowTime scale: 3600 seconds left
				// gives GetNowTime() plus 3600.
				endTime = CommonFunc.GetNowTime() + (int)(ev.dateTimeEnd - now).TotalSeconds;
				return m;
			}
		}
		return null;
	}

	static MasterBuyOrbEvent GetEventSale()
	{
		int endTime;
		return GetEventSale(out endTime);
	}

	public static bool IsBuyOrbEvent(out int endTime)
	{
		return GetEventSale(out endTime) != null;
	}

	public static string GetBuyOrbEventSellId()
	{
		MasterBuyOrbEvent sale = GetEventSale();
		return sale == null ? string.Empty : sale.SellId;
	}

	/// <summary>
	/// 残り購入回数
	/// </summary>
	public static int GetBuyOrbEventBuyCount()
	{
		return GetRestCount(GetEventSale());
	}

	public static int GetBuyOrbEventOrbNum()
	{
		return GetNum(GetEventSale(), "pay_orb");
	}

	public static int GetBuyOrbEventPrice()
	{
		return GetNum(GetEventSale(), "price");
	}
	#endregion

	#region ビギナー販売（キークエスト）
	/// <summary>
	/// 機能が解放されたビギナー販売の商品
	/// </summary>
	static MasterBuyOrbKeyQuest GetKeyQuestSale()
	{
		foreach (MasterBuyOrbKeyQuest m in MasterDataCenter.getMasterBuyOrbKeyQuest.Values)
		{
			// First beginner sale, in dictionary order, whose FuncReleaseId system is open.
			if (CommonFunc.SystemOpenCheckSystem(m.FuncReleaseId))
			{
				return m;
			}
		}
		return null;
	}

	/// <summary>
	/// ビギナー販売中か（解放済み・終了時刻前・残り回数あり）
	/// </summary>
	public static bool IsBuyOrbKeyQuest()
	{
		// Needs an end time saved by SetBuyOrbKeyQuestEndTime, a current time before it, and
		// purchases left.
		return PlayerPrefs.HasKey(PREFS_KEY_KEY_QUEST_END_TIME) && CommonFunc.GetNowTime() < GetBuyOrbKeyQuestEndTime() && GetRestCount(GetKeyQuestSale()) > 0;
	}

	public static int GetBuyOrbKeyQuestEndTime()
	{
		return PlayerPrefs.GetInt(PREFS_KEY_KEY_QUEST_END_TIME);
	}

	/// <summary>
	/// ビギナー販売を今から始める（終了は販売のend_date_offset日後）
	/// </summary>
	public static void SetBuyOrbKeyQuestEndTime()
	{
		MasterBuyOrbKeyQuest sale = GetKeyQuestSale();
		if (sale == null)
		{
			// No open sale: the end time is removed, so IsBuyOrbKeyQuest stays false.
			PlayerPrefs.DeleteKey(PREFS_KEY_KEY_QUEST_END_TIME);
		}
		else
		{
			// EndDateOffset is in days: 3 gives 3 × 86400 = 259200 seconds after now; calling
			// again moves the end time.
			PlayerPrefs.SetInt(PREFS_KEY_KEY_QUEST_END_TIME, CommonFunc.GetNowTime() + int.Parse(sale.EndDateOffset) * 24 * 60 * 60);
		}
		PlayerPrefs.Save();
	}

	public static string GetBuyOrbKeyQuestSellId()
	{
		MasterBuyOrbKeyQuest sale = GetKeyQuestSale();
		return sale == null ? string.Empty : sale.SellId;
	}

	/// <summary>
	/// 残り購入回数
	/// </summary>
	public static int GetBuyOrbKeyQuestBuyCount()
	{
		return GetRestCount(GetKeyQuestSale());
	}

	public static int GetBuyOrbKeyQuestOrbNum()
	{
		return GetNum(GetKeyQuestSale(), "pay_orb");
	}

	public static int GetBuyOrbKeyQuestPrice()
	{
		return GetNum(GetKeyQuestSale(), "price");
	}

	public static string GetBuyOrbKeyQuestBonusItemName()
	{
		MasterBuyOrbKeyQuest sale = GetKeyQuestSale();
		// Empty when no sale is open; otherwise the bonus item's name from the item text master
		// data.
		return sale == null ? string.Empty : MasterDataCenter.getMasterItemText[sale.BonusItemId].Name;
	}
	#endregion
}
