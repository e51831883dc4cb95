using UnityEngine;
using System;
using System.Collections.Generic;

using TapjoyUnity;

/// <summary>
/// Tapjoy Manager
/// </summary>
public class TapjoyManager : MonoBehaviour
{
	public const string IAP_PUSH = "IAP_OFFERWALL"; //!< 購入OffLine用プッシュ
	public const string IAP_CLOSE = "IAP_CLOSE";			//!< 購入後のダイアログの[X]
	public const string SHORT = "CLOSE_SHORT_MATERIAL";	//!< 素材不足
	public const string LEVELUP = "CLOSE_LEVELUP";
	public const string QUEST_CLEAR = "KEYQUEST_CLEAR"; //!< クリア
	// TapJoy Cohort Value
	public const string COHORT_PREFIX_1 = "KeyQuest_Clear:";
	public const string COHORT_PREFIX_2 = "KeyQuest_Start:";
	public const string COHORT_PREFIX_3 = "FreeOrb:";
	public const string COHORT_PREFIX_4 = "PayOrb:";
	public const string COHORT_PREFIX_5 = "倉庫={0}:穀物庫={1}";

	private static List<DisimmisCallBack> _PlacementDissimsCallBack = new List<DisimmisCallBack>();

	static Action _AdDisimiss;

	private static Dictionary<string, TJPlacement> _Placements = new Dictionary<string, TJPlacement>();

	private static int _currency = 0;
	public static int Currency
	{
		get{ return _currency; }
	}
	public bool isConnected
	{
		get{ return Tapjoy.IsConnected; }
	}


	/// <summary>
	/// Awake
	/// </summary>
	public static void FirstAwake()
	{
		// OnEnable does not add these two, while OnDisable removes them, so FirstAwake has to run
		// again after OnDisable. Calling FirstAwake twice without OnDisable makes each handler run
		// twice.
		Tapjoy.OnConnectSuccess += HandleConnectSuccess;
		Tapjoy.OnConnectFailure += HandleConnectFailure;
	}

	/// <summary>
	/// Update
	/// Start from MainUnityObject
	/// </summary>
	public static void Update()
	{
		// Unity Object Point is Destroyed , When Activity is returned . Connect is not Work
		if (Tapjoy.IsConnected == false)
		{
			// This is retried on every call while not connected, so it only works if Update keeps
			// being called.
			Tapjoy.Connect();
		}
	}

	/// <summary>
	/// Tapjoy Start
	/// </summary>
	public static void TapjoyStart()
	{
		// Reads the server id and player data once, so it must run after they are loaded. Later
		// changes reach Tapjoy only through SetCohort or SetFriend.
		string userID = NetworkManager.GetServerId ();
		Debug.Log ("Tapjoy Manager Initialize " + userID);
		Tapjoy.SetAppDataVersion(Version.internalversion.ToString()); // バージョン指定

		// アプリは、ユーザーID、ユーザーレベル、およびユーザーの友人の数を設定する
		Tapjoy.SetUserID(userID);
		Tapjoy.SetUserLevel(PlayerDataCenter.PlayerData.Lv);
		Tapjoy.SetUserFriendCount(0);
		// TapJoy 送信データ用
		Tapjoy.SetUserCohortVariable (1, COHORT_PREFIX_1 + PlayerDataCenter.PlayerData.MysteryProgress); //!< KeyQuestの最終ステージ
		// Each cohort value is prefix plus value, e.g. an event id of 12 sends
		// "KeyQuest_Start:12".
		Tapjoy.SetUserCohortVariable (2, COHORT_PREFIX_2 + PlayerDataCenter.PlayerData.NowEventId); //!< 現在受注しているKeyQuest
		Tapjoy.SetUserCohortVariable (3, COHORT_PREFIX_3 +PlayerDataCenter.PlayerData.FreeOrb); //!< 無償秘晶石
		Tapjoy.SetUserCohortVariable (4, COHORT_PREFIX_4 +PlayerDataCenter.PlayerData.PayOrb); //!< 有償秘晶石
		// With StorageMax 100 and SiloMax 50 this sends "倉庫=100:穀物庫=50".
		Tapjoy.SetUserCohortVariable (5, string.Format(COHORT_PREFIX_5,
			PlayerDataCenter.PlayerItemData.StorageMax,
			PlayerDataCenter.PlayerItemData.SiloMax)); //!< 倉庫・穀物庫の容量

		// プッシュ再生 : IAP_PUSH
		_Placements.Add (IAP_PUSH, TJPlacement.CreatePlacement(IAP_PUSH));
		 // Preloads so that RequestAd(IAP_PUSH, ...) can show content right away.
		 _Placements [IAP_PUSH].RequestContent ();

	}
	/// <summary>
	/// OnEnable
	/// </summary>
	public static void OnEnable()
	{
		// アプリは、TapjoyのSDK登録コールバックのサインアップする必要があります
		Tapjoy.OnViewWillOpen += HandleViewWillOpen;
		Tapjoy.OnViewWillClose += HandleViewWillClose;

		Tapjoy.OnGetCurrencyBalanceResponse += HandleGetCurrencyBalanceResponse; //残高
		Tapjoy.OnGetCurrencyBalanceResponseFailure += HandleGetCurrencyBalanceFailure;
		Tapjoy.OnSpendCurrencyResponse += HandleSpendCurrencyResponse; //使用通貨
		Tapjoy.OnSpendCurrencyResponseFailure += HandleSpendCurrencyResponseFaiulre;
		// オファーウォールとして同じ受賞のイベントまたはPlacement.RequestContentわしのPlacement.ShowContent
		Tapjoy.OnEarnedCurrency += HandleEarnedCurrency;
		Tapjoy.OnAwardCurrencyResponse += HandleAwardCurrencyResponse;
		Tapjoy.OnAwardCurrencyResponseFailure += HandleAwardCurrencyResponseFailure;

		// PlacementConnect
		TJPlacement.OnRequestSuccess += HandlePlacementRequestSuccess; 	// リクエストの成功
		TJPlacement.OnRequestFailure += HandlePlacementRequestFailure; 	// リクエストの失敗
		TJPlacement.OnContentReady += HandlePlacementContentReady; 		// Contentの準備
		TJPlacement.OnContentShow += HandlePlacementContentShow;		// Contentの表示
		TJPlacement.OnContentDismiss += HandlePlacementDismiss; 		// Contentの非表示
		TJPlacement.OnPurchaseRequest += HandleOnPurchaseRequest;		// 購入リクエスト
		TJPlacement.OnRewardRequest += HandleOnRewardRequest;			// 報酬要求
		Debug.Log ("Tapjoy Manager Start End");
	}

	/// <summary>
	/// OnDisable
	/// </summary>
	public static void OnDisable()
	{
		// Removing a handler that was never added has no effect, so this may run before OnEnable.
		Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
		Tapjoy.OnConnectFailure -= HandleConnectFailure;
		Tapjoy.OnViewWillOpen -= HandleViewWillOpen;
		Tapjoy.OnViewWillClose -= HandleViewWillClose;
		Tapjoy.OnGetCurrencyBalanceResponse -= HandleGetCurrencyBalanceResponse;
		Tapjoy.OnGetCurrencyBalanceResponseFailure -= HandleGetCurrencyBalanceFailure;
		Tapjoy.OnSpendCurrencyResponse -= HandleSpendCurrencyResponse;
		Tapjoy.OnSpendCurrencyResponseFailure -= HandleSpendCurrencyResponseFaiulre;
		Tapjoy.OnEarnedCurrency -= HandleEarnedCurrency;
		Tapjoy.OnAwardCurrencyResponse -= HandleAwardCurrencyResponse;
		Tapjoy.OnAwardCurrencyResponseFailure -= HandleAwardCurrencyResponseFailure;

		TJPlacement.OnRequestSuccess -= HandlePlacementRequestSuccess; // when a request succeeds
		TJPlacement.OnRequestFailure -= HandlePlacementRequestFailure; // when a request fails
		TJPlacement.OnContentReady -= HandlePlacementContentReady;// when content for the placement is available
		TJPlacement.OnContentShow -= HandlePlacementContentShow;// when an ad shows
		TJPlacement.OnContentDismiss -= HandlePlacementDismiss;// when an ad is dismissed
		TJPlacement.OnPurchaseRequest -= HandleOnPurchaseRequest; // occurs when user clicks a purchase button
		TJPlacement.OnRewardRequest -= HandleOnRewardRequest; // occurs when user clicks a button to view a video for an item reward
	}


	// Sign Calback
	/// <summary>
	/// Connect Success
	/// </summary>
	public static void HandleConnectSuccess()
	{
		Debug.Log("Tapjoy 接続 " + System.DateTime.Now);
	}
	/// <summary>
	/// Connect Failed
	/// </summary>
	public static void HandleConnectFailure()
	{
		Debug.Log("Tapjoy 非接続");
	}
	/// <summary>
	/// OffterWall : open
	/// </summary>
	/// <param name="viewType">View type.</param>
	public static void HandleViewWillOpen(int viewType)
	{
		Debug.Log("広告を開きました:" + viewType);
	}
	/// <summary>
	/// OffterWall : close
	/// </summary>
	/// <param name="viewType">View type.</param>
	public static void HandleViewWillClose(int viewType)
	{
		Debug.Log("広告を閉じました:" + viewType);
	}

	/// <summary>
	/// Show Offer Wall
	/// </summary>
	public static void OnShowOfferwall()
	{
		Tapjoy.ShowOffers();
	}
	/// <summary>
	/// View Placement Demo Button
	/// </summary>
	public static void OnShowPlacement()
	{
		// Awards a fixed 10 without the connection check that Award has.
		Tapjoy.AwardCurrency(10);
	}

	/// <summary>
	/// Get Currency Balance
	/// </summary>
	public static void OnShowGetCurrency()
	{
		Tapjoy.GetCurrencyBalance ();
	}


	/// <summary>
	/// OnPlacement
	/// </summary>
	public static void OnPlacement()
	{
		TJPlacement TestPlacement = TJPlacement.CreatePlacement(string.Empty);
		TestPlacement.RequestContent();
	}

	/// <summary>
	/// Handles the get currency balance response.
	/// </summary>
	/// <param name="currencyName">Currency name.</param>
	/// <param name="balance">Balance.</param>
	public static void HandleGetCurrencyBalanceResponse(string currencyName, int balance)
	{
		Debug.Log(currencyName + " " + balance);
		// Currency changes only here and in HandleSpendCurrencyResponse. The award response does
		// not set it, so it stays stale until the next balance query.
		_currency = balance;
	}
	/// <summary>
	/// Handles the get currency balance failure.
	/// </summary>
	/// <param name="errorMessage">Error message.</param>
	public static void HandleGetCurrencyBalanceFailure(string errorMessage)
	{
		Debug.LogError("GetCurrencyBalance :" + errorMessage);
	}

	/// <summary>
	/// Handles the earned currency.
	/// </summary>
	/// <param name="CurrencyName">通貨名称</param>
	/// <param name="amount">Amount.</param>
	public static void HandleEarnedCurrency(string CurrencyName, int amount)
	{
		Debug.Log("HandleEarnedCurrency:" + CurrencyName + " : " + amount);
		// Runs for every earned-currency event, so each one shows an alert.
		Tapjoy.ShowDefaultEarnedCurrencyAlert(); // 獲得ポイント表示
	}
	/// <summary>
	/// Handles the spend currency response.
	/// </summary>
	/// <param name="currencyName">通貨名称</param>
	/// <param name="balance">残高</param>
	public static void HandleSpendCurrencyResponse(string currencyName, int balance)
	{
		Debug.Log("HandleSpendCurrencyResponse:" + currencyName + " : " + balance);
		_currency = balance;
	}
	/// <summary>
	/// Response Failure
	/// </summary>
	/// <param name="errorMessage">Error message.</param>
	public static void HandleSpendCurrencyResponseFaiulre(string errorMessage)
	{
		Debug.LogError(errorMessage);
	}

	/// <summary>
	/// Awads the currency response.//報酬
	/// </summary>
	/// <param name="currencyName">Currency name.</param>
	/// <param name="balance">Balance.</param>
	public static void HandleAwardCurrencyResponse(string currencyName, int balance)
	{
		// Balance is logged only and not stored in _currency.
		Debug.Log(currencyName + " " + balance);
	}
	/// <summary>
	/// Response Failure
	/// </summary>
	/// <param name="errorMessage">Error message.</param>
	public static void HandleAwardCurrencyResponseFailure(string errorMessage)
	{
		Debug.LogError(errorMessage);
	}

	/// <summary>
	/// プレートメントReqest
	/// </summary>
	/// <param name="placement">Placement.</param>
	public static void HandlePlacementRequestSuccess(TJPlacement placement)
	{
		Debug.Log(placement.GetName() + " request " + placement.IsContentAvailable() +" ready? " + placement.IsContentReady());
	}
	/// <summary>
	/// Request Fail
	/// </summary>
	/// <param name="placement">Placement.</param>
	/// <param name="error">Error message</param>
	private static void HandlePlacementRequestFailure(TJPlacement placement, string error)
	{
		Debug.LogError("PlaicementRequestFailure:" + placement.GetName() + " Error: " + error);
		if( _AdDisimiss != null )
		{
			// A failed request counts as a dismiss, so the caller's action runs even when no
			// content was shown.
			_AdDisimiss();
		}
	}
	/// <summary>
	/// Content Ready
	/// </summary>
	/// <param name="placement">Placement.</param>
	private static void HandlePlacementContentReady(TJPlacement placement)
	{
		Debug.Log("Readey " + placement.GetName());
	}
	/// <summary>
	/// HandlePlacementContentShow
	/// </summary>
	/// <param name="placement">Placement.</param>
	private static void HandlePlacementContentShow(TJPlacement placement)
	{
		Debug.Log(placement.GetName() + " 表示");
	}
	/// <summary>
	/// HandlePlacementContentDismiss
	/// </summary>
	/// <param name="placement">Placement.</param>
	private static void HandlePlacementDismiss(TJPlacement placement)
	{
		Debug.Log( placement.GetName() + " Dismiss");
		if( _AdDisimiss != null )
		{
			_AdDisimiss();
		}
	}
	/// <summary>
	/// 購入
	/// </summary>
	/// <param name="placement">Placement.</param>
	/// <param name="request">Request.</param>
	/// <param name="productId">Product identifier.</param>
	private static void HandleOnPurchaseRequest(TJPlacement placement, TJActionRequest request, string productId)
	{
		Debug.Log("購入："+ placement.GetName() + " " +productId);
		// Only logs and completes the request, and nothing is given in game here. Completed must
		// still be called so the SDK sees the action as handled.
		request.Completed();
	}
	/// <summary>
	/// リワード
	/// </summary>
	/// <param name="placement">Placement.</param>
	/// <param name="request">Request.</param>
	/// <param name="itemId">Item identifier.</param>
	/// <param name="quantity">Quantity.</param>
	private static void HandleOnRewardRequest(TJPlacement placement, TJActionRequest request, string itemId, int quantity)
	{
		Debug.Log("リワード：" + placement.GetName() + " " + itemId + " "+ quantity);
		// Same as the purchase request: logs, completes, and grants nothing here.
		request.Completed();
	}

	/// <summary>
	/// Tracks the purchase. 課金の报酬データ
	/// </summary>
	/// <param name="itemName">Item name.</param>
	/// <param name="price">Price.</param>
	/// <param name="currencyCode">ISO 4217</param>
	public static void Purchase(string itemName,
		int price,
		string currencyCode
	)
	{
		if (Tapjoy.IsConnected)
		{
			// Passes itemName, currencyCode, price in the SDK's own order. The purchase is
			// dropped, not queued, while disconnected.
			Tapjoy.TrackPurchase(itemName,
				currencyCode,
				price,
				null);
		}
	}

	/// <summary>
	/// Tracks the purchase in the apple app store.
	/// </summary>
	/// <param name="productId">Product identifier.</param>
	/// <param name="currencyCode">ISO 4217</param>
	/// <param name="productPrice">Product price.</param>
	/// <param name="transactionId">Transaction identifier.</param>
	/// <param name="campaignId">Campaign identifier.</param>
	static void TrackPurchaseInAppleAppStore(string productId, string currencyCode, double productPrice, string transactionId, string campaignId = null)
	{
	}
	/// <summary>
	/// TapJoy 収集データ
	/// </summary>
	/// <param name="category">イベントのタイプ</param>
	/// <param name="eventName">カテゴリ内のイベントを識別する名前</param>
	/// <param name="value">オプションの引数。このイベントに関連付けることができる値</param>
	public static void TapjoyEvent(
		string category,
		string eventName,
		long value
	)
	{
		Debug.Log("Tapjoy Event:"+ category + " Name:" + eventName + " value:" + value );
		Tapjoy.TrackEvent(category, eventName, value );
	}

	/// <summary>
	/// TapJoy 収集データ
	/// </summary>
	/// <param name="category">イベントのタイプ</param>
	/// <param name="eventName">カテゴリ内のイベントを識別する名前</param>
	/// <param name="parameter1">イベントの追加のコンテキストを識別する文字列の任意の引数</param>
	/// <param name="parameter2">イベントの追加のコンテキストを識別する文字列の任意の引数。</param>
	/// <param name="value">オプションの引数。このイベントに関連付けることができる値</param>
	public static void TapjoyEvent(
		string category,
		string eventName,
		string parameter1,
		string parameter2 = null,
		long value = 0
	)
	{
		Debug.Log("Tapjoy Event:"+ category + " Name:" + eventName + "\nparameter1:" + parameter1 + " paramter2:" + parameter2 + " value:" + value );
		Tapjoy.TrackEvent(category, eventName, parameter1, parameter2, value );
	}
	/// <summary>
	/// TapJoy 収集データ
	/// </summary>
	/// <param name="category">イベントのタイプ</param>
	/// <param name="eventName">カテゴリ内のイベントを識別する名前</param>
	/// <param name="parameter1">イベントの追加のコンテキストを識別する文字列の任意の引数</param>
	/// <param name="parameter2">イベントの追加のコンテキストを識別する文字列の任意の引数</param>
	/// <param name="value1Name">アプリ定義のフィールド名に最大8文字</param>
	/// <param name="value1">任意の引数値。このイベントに関連付けることができる値</param>
	/// <param name="value2Name">アプリ定義のフィールド名に最大8文字</param>
	/// <param name="value2">任意の引数値。このイベントに関連付けることができる値</param>
	/// <param name="value3Name">アプリ定義のフィールド名に最大8文字</param>
	/// <param name="value3">任意の引数値。このイベントに関連付けることができる値</param>
	public static void TapjoyEvent(
		string category,
		string eventName,
		string parameter1,
		string parameter2,
		string value1Name,
		long value1,
		string value2Name = null,
		long value2 = 0,
		string value3Name = null,
		long value3 = 0
	)
	{
		string osInfo = SystemInfo.operatingSystem ;
		string[] splitByMaker = osInfo.Split('/');
		string[] splitByBlank = splitByMaker[0].Split(' ');
		// Assumes the text before the first '/' has at least three blank-separated words with the
		// version third, e.g. "Android OS 4.1.2 / API-16" gives "4", "1", "2". Fewer words throw
		// IndexOutOfRangeException, and a non-numeric third word just fails the 4.1 check.
		string[] version = splitByBlank[2].Split ('.');
		Debug.Log ("Tapjoy Android Version " + string.Join(".", version));
		// Matches any 4.1 version such as "4.1" or "4.1.2", but not "4.10". On those versions the
		// event is dropped with no log, so only this overload loses data there.
		if (version [0] == "4" && version.Length > 1 && version [1] == "1"){
			// AndroidVersion 4.1.2 以上で落ちる現象は版権の問題（暫定対応）
		}else{
			Debug.Log("Tapjoy Event:"+ category + " Name:" + eventName + "\nparameter1:" + parameter1 + " paramter2:" + parameter2 + "\nvalue1Name:" + value1Name + " value1:" + value1 + " value2Name:" + value2Name + " value2:" + value2 + " value3Name:" + value3Name + " value3:" + value3  );
			Tapjoy.TrackEvent(category, eventName, parameter1, parameter2, value1Name, value1, value2Name, value2, value3Name, value3 );
		}
	}

	// 今の残高を呼ぶ
	public static int getCurrency(){
		Tapjoy.GetCurrencyBalance();//プレイヤーの皆さんの現在のカスタム通貨のバランスを照会するために使用される、Tapjoyのタップでカスタムポイントシステムの
		// Returns the value stored by the last balance or spend response, not the one this call
		// asks for, which arrives later through HandleGetCurrencyBalanceResponse. Before any
		// response it is 0.
		return Currency;
	}

	// ポイントの付与
	public static void Award(int amount){
		if (Tapjoy.IsConnected)
		{
			// Like Purchase, the award is dropped while disconnected.
			Tapjoy.AwardCurrency (amount);
		}
	}

	public static void RequestAd(string name , Action _Disimiss)
	{
		// Shows the loaded content, then requests it again so the next call has content ready.
		// Only names added in TapjoyStart are known.
		if (_Placements.ContainsKey(name)) {
			_Placements[name].ShowContent ();
			_Placements[name].RequestContent ();
			// One static dismiss action serves every placement and is never cleared. A newer call
			// replaces it, and a later dismiss or request failure on any placement, including the
			// re-request above, invokes it again.
			_AdDisimiss = _Disimiss;
		}else{
			Debug.LogWarning("not Register AdID [" + name + "]");
		}
	}

	/// <summary>
	/// Set Cohort
	/// </summary>
	/// <param name="index">1..5</param>
	/// <param name="value"></param>
	public static void SetCohort(int index, string value)
	{
		// Keeps index within cohort slots 1..5, the same ones TapjoyStart fills. Values such as 0
		// or 6 are ignored without a log.
		if( index <= 0 || 6 <= index ) {
			return;
		}
		Tapjoy.SetUserCohortVariable (index , value);
	}
	/// <summary>
	/// Set Friend
	/// </summary>
	/// <param name="friendCount">Friend count.</param>
	public static void SetFriend(int friendCount)
	{
		Tapjoy.SetUserFriendCount (friendCount);
	}
    public static void PlacementAppLaunch()
    {
    }
    /// <summary>
    /// ゲーム終了時の広告を表示
    /// </summary>
    public static void QuitGameAd()
    {
    }

	/// <summary>
	/// Tracks the purchase in the google play store.
	/// </summary>
	/// <param name="skuDetails">Sku details.</param>
	/// <param name="purchaseData">Purchase data.</param>
	/// <param name="dataSignature">Data signature.</param>
	/// <param name="campaignId">Campaign identifier.</param>
	static void TrackPurchaseInGooglePlayStore(string skuDetails, string purchaseData, string dataSignature, string campaignId = null)
	{
	}

	//Json生成用
	class TapjoyJson
	{
		public string title;
		public string productId;
		public string type;
		public int price;
		public float price_amount_micros;
		public int price_currency_code = 392;
	}
	public enum Category
	{
		Event,
		Purchasing
	};

	private delegate void DisimmisCallBack();
}
