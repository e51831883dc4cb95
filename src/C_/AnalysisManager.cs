/*
 * Sends app analytics and orb-purchase events to whichever tracking SDKs are switched on by the
 * public bool flags, so game code reports once through this singleton. Initialize starts the Fox,
 * PartyTrack and AdtechStudio SDKs a single time. The Tapjoy side is driven instead by the Unity
 * lifecycle hooks Update, OnEnable and OnDisable. AccountingEvent reports a purchase to each
 * enabled SDK. SendEvent maps an EventType plus a loose params array to SDK-specific calls. The
 * flags are read on every call, so changing them later changes which SDKs receive later events.
 */
using UnityEngine;

/// <summary>
/// アクセス解析クラス
/// </summary>
public class AnalysisManager : SingletonMonoBehaviour<AnalysisManager>
{
    /// <summary>Partytrack決済通貨</summary>
    public const string USE_CURRENCY_CODE = "JPY";
    /// <summary>オーブ発行金額（1個の単価）</summary>
    public const int ORB_UNITPRICE = 10;

    /// <summary>
    /// イベント種別
    /// </summary>
    public enum EventType
    {
        LAUNCH,             //起動時

        KEY_QUEST_START,    //キークエスト開始
        KEY_QUEST_CLEAR,    //キークエストクリア

        RESIDENTS_QUEST_START,      //住民クエスト開始
        RESIDENTS_QUEST_CLEAR,      //住民クエストクリア
        ANYTIME_QUEST_REVOCATION,   //いつでもクエスト破棄
        ANYTIME_QUEST_CLEAR,        //いつでもクエストクリア
        COOP_QUEST_CLEAR,           //共同クエストクリア
        COOP_QUEST_REVOCATION,      //共同クエスト破棄

        COLLECTION, //採集
        FISHING,    //釣り
        LOTTERY,    //宝くじ
        WORK_FACILITY,  //加工施設

        USE_ORB,    //オーブ使用

        LEVEL_UP,   //レベルアップ
        SHOW_AD,    //広告イメージ

        ACTION,     //アクション
        EXTEND,     //伸びたか

        CONSUMPTION_PAY_ORB,    //有償オーブ消費回数
        CONSUMPTION_FREE_ORB,   //無償オーブ消費回数
        TOTAL_PAY_ORB,          //有償オーブ総流通数
        TOTAL_FREE_ORB,         //無償オーブ総流通数
        OTHER,                  //その他
    }

    /// <summary>
    /// Inspector switches that choose which SDK each call reaches; Fox, PartyTrack and AdtechStudio
    /// start off and Tapjoy starts on.
    /// </summary>
    public bool Fox = false;
    public bool PartyTrack = false;
    public bool AdtechStudio = false;
    public bool isTapjoy = true;

    /// <summary>
    /// Set once Initialize has finished; it stops the SDK start calls from repeating and makes
    /// OnApplicationPause ignore pauses that happen before that.
    /// </summary>
    private bool _isInit;
    private static float timer;

	/// <summary>
	/// 初期化
	/// </summary>
	public void Initialize()
	{
		// The flag is only set after every enabled SDK has started, so if one of the start calls
		// throws, _isInit stays false and a later Initialize call starts the SDKs again.
		if (!_isInit)
        {
            Debug.Log("Start AD Analysis");
            if (Fox)
            {
                FOXManager.Initialize(this.gameObject);
            }
            if (PartyTrack)
            {
                Partytrack.openDebugInfo();
                // Partytrack is configured with its client id and the server id from
                // NetworkManager before start is called.
                Partytrack.setConfigure(Partytrack.ClientID, NetworkManager.GetServerId());
                Partytrack.start(0, "YOUR_PARTYTRACK_APP_KEY");
            }
            if (AdtechStudio)
            {
                MonoBehaviour.print("<color=red>AdtechStduio Initialize</color>");
                // The dmid value is set before the startup event is sent and before the plugin is
                // launched and started.
                AdtechStudioPlugin.setObject("dmid", "YOUR_ADTECHSTUDIO_DMID");
                AdtechStudioPlugin.send("startup");
                AdtechStudioPlugin.launchIfNeeded();
                AdtechStudioPlugin.start();
                MonoBehaviour.print("<color=red>AdtechStudio Initialize end</color>");
            }

            _isInit = true;
        }
	}

    /// <summary>Awake</summary>
    private void Awake()
    {
        print("<color=red>Analysis Awake</color>");
    }

    /// <summary>Start</summary>
    private void Start()
    {
    }

    /// <summary>Update</summary>
	private void Update()
	{
        // The Tapjoy hooks do not check _isInit, so TapjoyManager is forwarded frames and
        // enable/disable changes even if Initialize never ran.
        if (isTapjoy)
        {
            TapjoyManager.Update();
        }
	}

    /// <summary>OnEnable</summary>
    private void OnEnable()
    {
        if (isTapjoy)
        {
            TapjoyManager.OnEnable();
        }
    }

    /// <summary>OnDisable</summary>
    private void OnDisable()
    {
        if (isTapjoy)
        {
            TapjoyManager.OnDisable();
        }
    }

	/// <summary>
	/// アプリケーションポーズハンドラ
	/// </summary>
	/// <param name='pauseStatus'>通知フラグ</param>
	void OnApplicationPause(bool pauseStatus)
	{
        print("<color=red>Analysis Pause " + pauseStatus + "</color>");
		// Pauses before Initialize are dropped, so FOXManager only hears about pauses after it was
		// initialized here.
		if (_isInit)
		{
            if (Fox)
            {
                FOXManager.OnApplicationPauseFox(pauseStatus);
            }
		}
	}

	/*
	 *	会計イベント送信
	 */
	public void AccountingEvent(int price, int amount)
	{
        // price is the total paid and amount is the orb count. Fox gets a per-orb price by integer
        // division: 120 and 12 give 10, and 100 and 3 give 33. An amount of 0 throws
        // DivideByZeroException here before any SDK is called.
        if (Fox)
        {
            FOXManager.EventPurchase(0, price / amount, amount, USE_CURRENCY_CODE);  //itemcode,price,amount,currency
        }
        if (isTapjoy)
        {
            // Tapjoy and PartyTrack get the whole price under an item name built from the count,
            // e.g. amount 12 gives "Orb_12"; PartyTrack records it as quantity 1.
            TapjoyManager.Purchase("Orb_" + amount, price, USE_CURRENCY_CODE);
        }
        if (PartyTrack)
        {
            Partytrack.sendPayment("Orb_" + amount, 1, USE_CURRENCY_CODE, price);
        }
        if (AdtechStudio)
        {
            // AdtechStudio gets only the total price and the currency, not the orb count.
            var values = new System.Collections.Generic.Dictionary<string, string>();
            values.Add("price", price.ToString());
            values.Add("currency", USE_CURRENCY_CODE);
            AdtechStudioPlugin.send("puchase", values);
        }
	}

    /// <summary>
    /// イベント送信
    /// </summary>
    /// <param name="type">イベント種別</param>
    /// <param name="param">イベント用パラメータ</param>
    public void SendEvent(AnalysisManager.EventType type, params System.Object[] param)
    {
        // Exceptions from a too-short param array, a null element or an SDK call are caught here
        // and logged with the event type and the first parameter.
        try
        {
            // Each case reads only the param positions it needs. Key quest events use param[0] as
            // the quest id. Resident, anytime, fishing, collection and work facility events need
            // param[0] and param[1], and fishing and collection also need param[2]. An EventType
            // with no case here sends nothing.
            switch (type)
            {
                case EventType.KEY_QUEST_START:
                    if (isTapjoy)
                    {
                        // Key quest events also set a Tapjoy cohort. Cohort 2 holds the last
                        // started quest and cohort 1 the last cleared one, so each call overwrites
                        // the previous value.
                        TapjoyManager.TapjoyEvent("キークエスト", "開始", "キークエスト" + param[0], null, "キークエスト:" + param[0], 1, null, 0, null, 0);
                        TapjoyManager.SetCohort(2, "KeyQuest_Start:" + param[0]);
                    }
                    if (AdtechStudio)
                    {
                        var values = new System.Collections.Generic.Dictionary<string, string>();
                        values.Add("id", param[0].ToString());
                        AdtechStudioPlugin.send("KeyQuestStart", values);
                    }
                    break;

                case EventType.KEY_QUEST_CLEAR:
                    if (isTapjoy)
                    {
                        TapjoyManager.TapjoyEvent("キークエスト", "クリア", "キークエスト" + param[0], null, "キークエスト:" + param[0], 1, null, 0, null, 0);
                        TapjoyManager.SetCohort(1, "KeyQuest_Clear:" + param[0]);
                    }
                    if (Fox)
                    {
                        // Fox gets only the quest-clear LTV mark, without the quest id.
                        FOXManager.LTV(FOXManager.FoxLTV.QUEST_CLEAR);
                    }
                    break;

                case EventType.RESIDENTS_QUEST_START:
                    if (isTapjoy)
                    {
                        TapjoyManager.TapjoyEvent("住民クエスト", "開始", param[0].ToString(), param[1].ToString(), param[0].ToString(), 1, null, 0, null, 0);
                    }
                    break;

                case EventType.RESIDENTS_QUEST_CLEAR:
                    if (isTapjoy)
                    {
                        TapjoyManager.TapjoyEvent("住民クエスト", "クリア", param[0].ToString(), param[1].ToString(), param[0].ToString(), 1, null, 0, null, 0);
                    }
                    break;

                case EventType.ANYTIME_QUEST_CLEAR:
                    if (isTapjoy)
                    {
                        // Anytime quest events pass param[1] in the fifth argument, where resident
                        // quest events pass param[0].
                        TapjoyManager.TapjoyEvent("いつでもクエスト", "クリア", param[0].ToString(), param[1].ToString(), param[1].ToString(), 1, null, 0, null, 0);
                    }
                    break;

                case EventType.ANYTIME_QUEST_REVOCATION:
                    if (isTapjoy)
                    {
                        TapjoyManager.TapjoyEvent("いつでもクエスト", "破棄", param[0].ToString(), param[1].ToString(), param[1].ToString(), 1, null, 0, null, 0);
                    }
                    break;
                case EventType.FISHING:
                    if (isTapjoy)
                    {
                        // param[2] is placed inside the action label, e.g. 3 gives "実施(3)".
                        TapjoyManager.TapjoyEvent("釣り", "実施(" + param[2] + ")", param[0].ToString(), param[1].ToString(), param[0].ToString(), 1, null, 0, null, 0);
                    }
                    break;

                case EventType.COLLECTION:
                    if (isTapjoy)
                    {
                        TapjoyManager.TapjoyEvent("採集", "実施(" + param[2] + ")", param[0].ToString(), param[1].ToString(), param[0].ToString(), 1, null, 0, null, 0);
                    }
                    break;

                case EventType.USE_ORB:
                    if (isTapjoy)
                    {
                        // USE_ORB expects the free orb value first and the paid value second,
                        // written to cohorts 3 and 4.
                        TapjoyManager.SetCohort(3, "FreeOrb:" + param[0]);
                        TapjoyManager.SetCohort(4, "PayOrb:" + param[1]);
                    }
                    break;

                case EventType.CONSUMPTION_PAY_ORB:
                    if (isTapjoy)
                    {
                        TapjoyManager.TapjoyEvent("オーブ消費回数", "有償", param[0].ToString(), null, 0);
                    }
                    break;

                case EventType.CONSUMPTION_FREE_ORB:
                    if (isTapjoy)
                    {
                        TapjoyManager.TapjoyEvent("オーブ消費回数", "無償", param[0].ToString(), null, 0);
                    }
                    break;

                case EventType.TOTAL_PAY_ORB:
                    if (isTapjoy)
                    {
                        // Convert.ToInt64 accepts numeric values and numeric strings; a value it
                        // cannot convert throws and is caught below.
                        TapjoyManager.TapjoyEvent("オーブ流通量", "有償", System.Convert.ToInt64(param[0]));
                    }
                    break;

                case EventType.TOTAL_FREE_ORB:
                    if (isTapjoy)
                    {
                        TapjoyManager.TapjoyEvent("オーブ流通量", "無償", System.Convert.ToInt64(param[0]));
                    }
                    break;

                case EventType.SHOW_AD:
                    if (isTapjoy)
                    {
                        // SHOW_AD passes both params through unchanged as category and action.
                        TapjoyManager.TapjoyEvent(param[0].ToString(), param[1].ToString(), null, null, 0);
                    }
                    break;
                case EventType.WORK_FACILITY:
                    if (isTapjoy)
                    {
                        TapjoyManager.TapjoyEvent("加工品", "製造開始", param[0].ToString(), param[1].ToString(), param[0].ToString(), 1, null, 0, null, 0);
                    }
                    break;
                case EventType.LOTTERY:
                    if (isTapjoy)
                    {
                        // LOTTERY sends a fixed event and does not read param.
                        TapjoyManager.TapjoyEvent("精霊のほこら", "交換実施",1);
                    }
                    break;

            }// switch(type)
        }
        catch (System.Exception e)
        {
            Debug.LogError(type + " " + param[0]);
            Debug.LogException(e);
        }
    }

    public void Advertising(string PlacementName)
    {
    }

}
