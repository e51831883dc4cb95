/*
 * Keeps the timed events fetched from the server and files those whose start time has passed into
 * per-kind tables and a boost list that other code queries. CallStartQuestBeginCheck starts a
 * coroutine that, about once a second, requests the event list when no request is in flight and
 * the saved next-request time has passed. The reply replaces the event list, and the next request
 * time is stored in PlayerPrefs. Separately, Update counts down a one-second timer and calls
 * CheckNetworkQuestOpen, which drops ended events and rebuilds the tables. Init must run first,
 * because it creates the collections that this check clears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// The static methods reach the live object through Instance from the singleton base class.
/// </summary>
public class NetworkEventManager : SingletonMonoBehaviour<NetworkEventManager>
{
    // イベント基幹に関わる処理を内包したクラス
    // イベントの時間や、更新を担っている。

    #region Data Network API
    private bool _updating;
    /// <summary>
    /// UpdateFromServer fills this from next_request_time as a float, while SaveNextDate parses the
    /// same text separately as an int.
    /// </summary>
    private float next_update_sec;
    /// <summary>
    /// Finish sets this flag. The coroutine reads it at the end of a pass, resets it to false and
    /// exits, so one Finish stops one running loop.
    /// </summary>
    private bool _finishUpdateCoroutine;
    /// <summary>
    /// True from sending the event-list request until its callback has applied the reply. The start
    /// loop sends nothing while it is set.
    /// </summary>
    public bool IsUpdating
    {
        get
        {
            return this._updating;
        }
    }

    /// <summary>
    /// When false, UpdateNetworkQuest sends nothing. CallStartQuestBeginCheck sets it back to true.
    /// </summary>
    private bool _isEventQuestCheck = true;
    public bool IsEventQuestCheck
    {
        get
        {
            return _isEventQuestCheck;
        }
        set
        {
            _isEventQuestCheck = value;
        }
    }

    /// <summary>
    /// One parsed server event. CheckNetworkQuestOpen files these objects into the per-kind tables
    /// by type and start time.
    /// </summary>
    public class NetworkEventInformation
    {
        // APIなどで取得したイベントの情報を管理するクラス
        // パースした情報を保持して、機能クラスからはこのクラスを参照してもらう

        public string event_id;  // こいつでAPI上のイベントを指定する。こいつを参照して各サービスを区別する。
        public string comment;  // こいつを参照して、受注画面に表示する。
        public NetworkEventType type = NetworkEventType.None;
        string start_date_time;
        string end_date_time;
        public DateTime dateTimeStart;  // イベント開始日時
        public DateTime dateTimeEnd;  // イベント終了日時
        public InfoParams[] _event_params;  // イベント個別情報→配列なので注意。typeが個別情報の種類を↑の数字で指定。valueが個別情報。イベント未開催時はnull
        public string last_quest_id;  // 前回クリア完了のクエストを示す。女騎士クエストが未クリアの場合は、女騎士クエストの直前に達成したクエスト。

        /// <summary>
        /// 解析・保存処理
        /// </summary>
        /// <param name="e"></param>
        public void SetDataFrom(ResponseNetworkQuestEvents e)
        {
            this.event_id = e.event_id;
            this.comment = e.comment;
            this.start_date_time = e.start_date_time;
            this.end_date_time = e.end_date_time;
            this.last_quest_id = e.last_quest_id;

            // int.Parse throws on non-numeric text. A number with no enum member, such as 9, still
            // casts, but it matches no case in CheckNetworkQuestOpen, so the event stays in the
            // list and is filed nowhere.
            int eventID = int.Parse(e.type);
            this.type = (NetworkEventType)eventID;
            // The date strings must be copied before this call, because the conversion reads those
            // fields.
            ConvertString2DateTime();

            // Each parameter is copied into a new InfoParams. If e.event_params is null, reading
            // Length throws.
            _event_params = new InfoParams[e.event_params.Length];
            for (int i = 0; i < _event_params.Length; i++)
            {
                var param = e.event_params[i];
                _event_params[i] = new InfoParams();
                _event_params[i].type = param.type;
                _event_params[i].value = param.value;
            }
        }

        /// <summary>
        /// 文字列→日時の変換
        /// 文字列保持はJsonUtilityが文字列しか受け付けないから。
        /// </summary>
        void ConvertString2DateTime()
        {
            // Text that does not match NetworkCommon.DateTimeFormat throws FormatException. The
            // exception leaves SetDataFrom and stops the UpdateFromServer loop that called it.
            dateTimeStart = DateTime.ParseExact(start_date_time, NetworkCommon.DateTimeFormat, null, System.Globalization.DateTimeStyles.None);
            dateTimeEnd = DateTime.ParseExact(end_date_time, NetworkCommon.DateTimeFormat, null, System.Globalization.DateTimeStyles.None);
        }

        public class InfoParams
        {
            // 個別情報保持クラス 型違いに対応するためにstringで保持して、プロパティからキャスト
            public string type;
            public string value;

            // --- プロパティ

            /// <summary>
            /// 個別情報型を数字で返す。
            /// 解説
            /// 「NetworkQuestEventParamtypes」を参照
            /// </summary>
            public int typeInt
            {
                // Throws when type is not an integer string.
                get { return int.Parse(type); }
            }

            /// <summary>
            /// 個別情報の値を返す(数値型)
            /// 型の問題があるので、stringではない
            /// </summary>
            public float valueFloat
            {
                get
                {
                    // Returns the parsed number, or 1 when value is null or not numeric. For
                    // example, "1.5" gives 1.5 and "abc" gives 1, the same neutral value
                    // GetNetworkBoostScale returns.
                    float ret = 0;
                    if (float.TryParse(value, out ret))
                    {
                        return ret;
                    }
                    return 1;
                }
            }
        };
    }

    /// <summary>
    /// These values match the integer type field that SetDataFrom parses from the server.
    /// </summary>
    public enum NetworkEventType
    {
        // イベントの種類
        None = 0,
        Market = 1,
        MyShop = 2,
        SellOrb = 3,
        Quest = 4,
        Boost = 5,
        Sale = 6,
        Bottle = 7,
    }

    /// <summary>
    /// The Boost case turns InfoParams.type into this enum with Enum.Parse, which accepts either a
    /// member name or a number.
    /// </summary>
    public enum NetworkBoostType
    {
        // ブーストの種類
        QuestGold = 1,  // ゴールド獲得量
        QuestExp = 2,  // 経験値取得量
        QuestNPCHeart = 3,  // 調査隊の好感度。動物ののんびりクエに関連
        QuestPiece = 4,  // 蟲ゲーム魔法陣の欠片
        HarvestRareDrop = 5,  // 農場レア卵確率
        HarvestExp = 6,  // 農場成長量s
    }

    /// <summary>
    /// A fixed pair of boost kind and multiplier, built from one parameter of a started Boost
    /// event.
    /// </summary>
    public class NetworkBoostInformation
    {
        // ブーストクラス
        // 通常のイベント情報と分けて処理する。

        NetworkBoostType _type;
        float _scale;

        public NetworkBoostInformation(NetworkBoostType t, float f1)
        {
            _type = t;
            _scale = f1;
        }

        public NetworkBoostType Type
        {
            get
            {
                return _type;
            }
        }

        public float Scale
        {
            get
            {
                return _scale;
            }
        }
    }

    /// <summary>
    /// APIで取得したイベント情報
    /// </summary>
    private List<NetworkEventInformation> serverListNetworkEvent;

    #region イベント場所に対応するデータ
    // 現状有効な情報(ユーザー利用OK判定)

    /// <summary>
    /// マーケットに対応するイベントデータ
    /// </summary>
    Dictionary<string, NetworkEventInformation> eventMarketOpening;
    /// <summary>
    /// マイショップのイベントデータ
    /// </summary>
    Dictionary<string, NetworkEventInformation> eventMyShopOpening;
    /// <summary>
    /// 神器のビンに対応するイベントデータ
    /// </summary>
    Dictionary<string, NetworkEventInformation> eventBottleOpening;
    /// <summary>
    /// クエストモードに対応するイベントデータ
    /// </summary>
    Dictionary<string, NetworkEventInformation> eventQuestOpening;
    /// <summary>
    /// イベント販売に対応するイベントデータ
    /// </summary>
    Dictionary<string, NetworkEventInformation> eventSaleOpening;
    /// <summary>
    /// ブーストに対応するイベントデータ
    /// </summary>
    List<NetworkBoostInformation> eventBoostOpening;
    #endregion

    #endregion
    /// <summary>
    /// 現在日時の取得
    /// </summary>
    /// <returns></returns>
    private DateTime GetDateTimeNow()
    {
        return NetworkManager.GetNetworkDateTime();
    }

    /// <summary>
    /// ユーザーデータ削除時に行うAPI関連制御リセット処理
    /// </summary>
    public void ClearUserData()
    {
        // Deleting the saved next-request time makes IsNextDatePassed return true, so the loop
        // requests on its next pass.
        PlayerPrefs.DeleteKey(PlayerPrefsKey);
    }
    /// <summary>
    /// 更新処理の終了処理
    /// </summary>
    public static void Finish()
    {
        // Takes effect the next time the loop reaches its flag check, up to one interval later.
        NetworkEventManager.Instance._finishUpdateCoroutine = true;
    }

    void Awake()
    {
        this._finishUpdateCoroutine = false;
    }

    void Start()
    {
        // Creating the boost list here lets IsNetworkBoost work before Init runs. Init creates the
        // list again and drops any boosts already filed.
        BoostInitialize();
    }

    /// <summary>
    /// 内部状態をイニシャライズ
    /// </summary>
    public void Init()
    {
        // Stops the per-second check until CallStartQuestBeginCheck runs again. It also clears
        // _updating even if a request is outstanding, and that request's callback will still fill
        // the new list.
        this._startQuestCheck = false;
        this._updating = false;
        ResetCheckTimer();
        // New collections replace the old references, so callers holding a dictionary from the
        // properties keep the old object.
        this.serverListNetworkEvent = new List<NetworkEventInformation>();
        this.eventQuestOpening = new Dictionary<string, NetworkEventInformation>();
        this.eventMarketOpening = new Dictionary<string, NetworkEventInformation>();
        this.eventMyShopOpening = new Dictionary<string, NetworkEventInformation>();
        this.eventSaleOpening = new Dictionary<string, NetworkEventInformation>();
        this.eventBottleOpening = new Dictionary<string, NetworkEventInformation>();
        BoostInitialize();
    }

    #region APIイベント時間帯取得関連
    /// <summary>
    /// Sends a request without checking the saved time, but still only when IsEventQuestCheck is
    /// true.
    /// </summary>
    public static void RequestUpdateNetworkQuest()
    {
        UpdateNetworkQuest();
    }

    /// <summary>
    /// ネットワークの更新処理
    /// </summary>
    static void UpdateNetworkQuest()
    {
        if (NetworkEventManager.Instance.IsEventQuestCheck)
        {
            // Setting the flag before the request keeps the loop from sending a second request
            // while this one is waiting. The callback clears it after both updates.
            Instance._updating = true;
            NetworkManager.RequestEventList((b, d) =>
            {
                Debug.Log("NetworkManager.RequestEventList " + b);
                Instance.UpdateFromServer(d);
                instance.SaveNextDate(d);
                Instance._updating = false;
            });
        }
    }

    /// <summary>
    /// APIから通知された情報から固有データを更新する。
    /// </summary>
    /// <param name="data"></param>
    void UpdateFromServer(NetworkQuestData data)
    {
        // If parsing fails, only an error is logged, and the event list is still replaced below.
        if (float.TryParse(data.next_request_time, out next_update_sec))
        {
            Debug.Log("UpdateFromServer next update time is : " + next_update_sec);
        }
        else
        {
            Debug.LogError("UpdateFromServer failed " + "next time is : " + data.next_request_time);
        }

        // 古い情報を削除する
        this.serverListNetworkEvent.Clear();

        // 配列のイベント情報を整理して、管理クラスを作成し、リストにセット
        foreach (var ev in data.events)
        {
            // Events from the reply reach the tables only at the next CheckNetworkQuestOpen, up to
            // one second later. An exception in SetDataFrom stops the loop and leaves only the
            // events added before it.
            NetworkEventInformation ni = new NetworkEventInformation();
            ni.SetDataFrom(ev);
            this.serverListNetworkEvent.Add(ni);
        }
    }
    #endregion

    #region 次の取得日時管理
    void SaveNextDate(NetworkQuestData data)
    {
        int nextSecond;
        // The int parse rejects text such as "30.5", which the float parse in UpdateFromServer
        // accepts. In that case nothing is saved, and the old saved time, or its absence, decides
        // the next request. For example, "30" received at 12:00:00 saves 12:00:30.
        if (!int.TryParse(data.next_request_time, out nextSecond))
        {
            return;
        }

        // 次に日時取得を行う日時を計算
        var nowDateTime = this.GetDateTimeNow();
        var nextDateTime = nowDateTime.AddSeconds(nextSecond);

        // PlayerPrefsに保存
        PlayerPrefs.SetString(PlayerPrefsKey, nextDateTime.ToString(NetworkCommon.DateTimeFormat));
    }

    DateTime LoadNextDate()
    {
        // Parses the value SaveNextDate wrote. Unlike IsNextDatePassed, it does not check HasKey
        // first.
        return DateTime.ParseExact(PlayerPrefs.GetString(PlayerPrefsKey), NetworkCommon.DateTimeFormat, null, System.Globalization.DateTimeStyles.None);
    }

    bool IsNextDatePassed()
    {
        // 比較日時が存在しないならとりあえず受け付ける
        if (!PlayerPrefs.HasKey(PlayerPrefsKey))
        {
            // No saved time exists on the first run or after ClearUserData or RestTime, so a
            // request is allowed at once.
            return true;
        }

        // 比較日時を復元
        var time = PlayerPrefs.GetString(PlayerPrefsKey);
        var nextDateTime = DateTime.ParseExact(time, NetworkCommon.DateTimeFormat, null, System.Globalization.DateTimeStyles.None);

        // 比較日時との比較
        return (nextDateTime - this.GetDateTimeNow()).TotalSeconds < 0;
    }

    /// <summary>
    /// PlayerPres情報を解除する
    /// </summary>
    public void RestTime()
    {
        // Has the same effect as ClearUserData: the next loop pass requests immediately.
        if (PlayerPrefs.HasKey(PlayerPrefsKey))
        {
            PlayerPrefs.DeleteKey(PlayerPrefsKey);
        }
    }
    #endregion

    #region 開始時の更新チェック
    bool _startQuestCheck;

    /// <summary>
    /// ゲーム開始時、更新処理を開始させる。
    /// </summary>
    public void CallStartQuestBeginCheck()
    {
        // Each call starts another loop. Two loops both respect _updating, but one Finish stops
        // only the loop that reads the flag first.
        base.StartCoroutine(StartQuestBeginCheckSub());
        _startQuestCheck = true;
        IsEventQuestCheck = true;
    }


    /// <summary>
    /// ゲーム開始時ループ処理
    /// </summary>
    IEnumerator StartQuestBeginCheckSub()
    {
        while (true)
        {
            // The request check comes before the finish check, so the pass that sees Finish may
            // still send one request.
            if ((!NetworkEventManager.Instance._updating) && IsNextDatePassed())
            {
                UpdateNetworkQuest();
            }

            if (_finishUpdateCoroutine)
            {
                _finishUpdateCoroutine = false;
                break;
            }

            // WaitForSeconds uses scaled time, so a Time.timeScale of 0 pauses the loop.
            yield return new WaitForSeconds(this.QUEST_CHECK_TIMER_INTERVAL_MIN);
        }
    }
    #endregion

    #region イベント開始確認の定時処理
    private const string PlayerPrefsKey = "PlayerPrefs_NetworkQuestNext";
    /// <summary>
    /// Update starts from this value and resets to it after each check, so the tables are rebuilt
    /// about once per second.
    /// </summary>
    private readonly float QUEST_CHECK_TIMER_MAX = 1f;  // 更新通信を行う秒数(1秒后)

    private readonly float QUEST_CHECK_TIMER_INTERVAL_MIN = 1f; // 更新通信を行う秒数

    /// <summary>
    /// 更新タイマーイニシャライズ
    /// </summary>
    private void ResetCheckTimer()
    {
        this.quest_check_timer = QUEST_CHECK_TIMER_MAX;
    }
    /// <summary>
    /// タイマー管理
    /// </summary>
    float quest_check_timer;

    /// <summary>
    /// イベント受付の定時処理
    /// </summary>
    void Update()
    {
        if (this._startQuestCheck)
        {
            // Time.deltaTime is scaled game time. A long frame triggers one check, and the timer
            // restarts at a full second without carrying over the overshoot.
            quest_check_timer -= Time.deltaTime;
            if (quest_check_timer <= 0)
            {
                // クエスト更新後のタイマーリセット
                ResetCheckTimer();

                // クエスト開始チェック
                CheckNetworkQuestOpen();
            }
        }
    }
    #endregion

    #region 情報の開始・終了の制御
    /// <summary>
    /// Searches the full server list, so it also finds events that have not started yet. When no
    /// event has the id or the comment is empty, it returns diagnostic text instead of null.
    /// </summary>
    public string GetNetworkQuestComment(string event_id)
    {
        // 同じイベントIDのイベント情報を返す
        var ret = serverListNetworkEvent.Find(q => q.event_id == event_id);
        if (ret == null)
        {
            return "GetNetworkQuestComment ret == null";
        }
        if (string.IsNullOrEmpty(ret.comment))
        {
            return "コメントが見つかりません。GetNetworkQuestComment";
        }
        return ret.comment;
    }

    /// <summary>
    /// ネットワーククエストの開始状態を全てチェック
    /// </summary>
    public void CheckNetworkQuestOpen()
    {
        // One time reading is used for every comparison in this pass, so all tables agree on what
        // "now" is.
        var nowDateTime = GetDateTimeNow();

        // 有効な情報を一新
        // マーケット
        this.eventMarketOpening.Clear();
        // マイショップ
        this.eventMyShopOpening.Clear();
        // クエスト
        this.eventQuestOpening.Clear();
        // ブースト
        this.eventBoostOpening.Clear();
        // イベント販売
        this.eventSaleOpening.Clear();
        // 神器のビン
        this.eventBottleOpening.Clear();

        // 何もなければここで終わる。
        if (this.serverListNetworkEvent == null)
        {
            return;
        }

        // リストから通知情報を取得し、削除用リストに登録
        List<NetworkEventInformation> rmList = new List<NetworkEventInformation>();
        foreach (var ev in serverListNetworkEvent)
        {
            // Example with start 10:00 and end 11:00: at 11:30 the event is removed; at 10:30 it
            // is kept and filed; at 09:00 it is kept but not filed. Removal goes through a second
            // list because a List cannot change while foreach enumerates it.
            if ((ev.dateTimeStart - nowDateTime).TotalSeconds < 0)
            {
                // 終了時刻以降のイベントを削除リストに登録
                if ((ev.dateTimeEnd - nowDateTime).TotalSeconds < 0)
                {
                    rmList.Add(ev);
                }
            }
        }

        // 削除リストから情報を削除
        foreach (var rmEv in rmList)
        {
            this.serverListNetworkEvent.Remove(rmEv);
        }

        // サーバーから受け取ったイベント情報を処理する。
        foreach (var ev in this.serverListNetworkEvent)
        {
            // Market, MyShop and Boost events are filed only once started. Quest, Sale and Bottle
            // events are filed whenever they are in the list. A duplicate event_id within one
            // dictionary makes Add throw, which ends the pass.
            switch (ev.type)
            {
                case NetworkEventType.Market:
                    // マーケットへ情報を登録する。(キーにイベントID)
                    if ((ev.dateTimeStart - nowDateTime).TotalSeconds <= 0)
                    {
                        this.eventMarketOpening.Add(ev.event_id, ev);
                    }
                    break;

                case NetworkEventType.MyShop:
                    // マイショップへ情報を登録する。(キーにイベントID)
                    if ((ev.dateTimeStart - nowDateTime).TotalSeconds <= 0)
                    {
                        this.eventMyShopOpening.Add(ev.event_id, ev);
                    }
                    break;

                // SellOrb events stay in the list but go into no table.
                case NetworkEventType.SellOrb:
                    break;

                case NetworkEventType.Quest:
                    // クエストへ情報を登録する。(キーにイベントID)
                    // 解説
                    // クエストの日時指定はネットワーククエストの洗浄処理で
                    // ファイル読み込みの時点で縛り付けている。
                    this.eventQuestOpening.Add(ev.event_id, ev);
                    break;

                case NetworkEventType.Boost:
                    if ((ev.dateTimeStart - nowDateTime).TotalSeconds <= 0)
                    {
                        // Each non-null parameter becomes one boost. float.Parse throws on
                        // non-numeric text, unlike valueFloat. Two parameters of the same kind are
                        // both added, and lookups return the first.
                        foreach (var b in ev._event_params)
                        {
                            // ブーストセットの取得
                            if (b == null) continue;
                            var bi = new NetworkBoostInformation(
                                (NetworkBoostType)Enum.Parse(typeof(NetworkBoostType), b.type),
                                float.Parse(b.value));
                            // 情報を登録する。
                            eventBoostOpening.Add(bi);
                        }
                    }
                    break;

                case NetworkEventType.Sale:
                    // This runs on every pass while a Sale event is listed, so the banner is
                    // requested again about once per second.
                    eventSaleOpening.Add(ev.event_id, ev);

                    int targetID = 0;
                    if (PurchaseManager.IsBuyOrbEvent(out targetID))
                    {
                        UIController uiController = CommonFunc.getUIController();
                        if (uiController != null)
                        {
                            uiController.ShowTimeSaleBanner(true, targetID);
                        }
                    }
                    break;

                case NetworkEventType.Bottle:
                    // 神器のビンへ情報を登録する。(キーにイベントID)
                    // 解説
                    // ビンイベントの日時指定はビンイベントの洗浄処理で
                    // ファイル読み込みの時点で縛り付けている。
                    this.eventBottleOpening.Add(ev.event_id, ev);
                    break;
            }
        }
    }
    #endregion

    #region イベントクエスト達成処理

    /// <summary>
    /// 女騎士心折ポイントイベント、
    /// </summary>
    public static void NetworkEventQuestClear(string event_id, string quest_id, Action<bool, NetworkQuestPrize[]> _onFinish)
    {
        // Forwards the request to NetworkManager. The callback receives the result and prizes, and
        // no local table changes here.
        NetworkManager.RequestEventClear(event_id, quest_id, _onFinish);
    }
    #endregion

    #region プロパティ

    /// <summary>
    /// ネットワーク対応のマーケットの取得
    /// </summary>
    public Dictionary<string, NetworkEventInformation> NetworkMarketOpening
    {
        get { return eventMarketOpening; }
    }

    /// <summary>
    /// ネットワーク対応のマーケットの取得
    /// </summary>
    /// <returns></returns>
    public List<string> GetNetworkMarketOpening()
    {
        // Returns a copy of the keys, which stays intact when the next pass clears the dictionary.
        // It returns null only before Init.
        if (this.NetworkMarketOpening == null)
        {
            return null;
        }

        var ret = new List<string>();
        foreach (var key in this.NetworkMarketOpening.Keys)
        {
            ret.Add(key);
        }

        return ret;
    }

    /// <summary>
    /// ネットワーク対応マイショップの取得
    /// </summary>
    public Dictionary<string, NetworkEventInformation> NetworkMyShopOpening
    {
        get { return eventMyShopOpening; }
    }

    /// <summary>
    /// ネットワーク対応マイショップの取得
    /// </summary>
    /// <returns></returns>
    public List<string> GetNetworkMyShopOpening()
    {
        if (this.NetworkMyShopOpening == null)
        {
            return null;
        }

        var ret = new List<string>();
        foreach (var key in this.NetworkMyShopOpening.Keys)
        {
            ret.Add(key);
        }

        return ret;
    }

    /// <summary>
    /// 神器のビン対象イベントの取得
    /// </summary>
    /// <returns></returns>
    public Dictionary<string, NetworkEventInformation> BottleEventOpening
    {
        // These properties return the live dictionaries, which CheckNetworkQuestOpen clears and
        // refills on each pass.
        get { return eventBottleOpening; }
    }

    /// <summary>
    /// ネットワーククエストの取得
    /// </summary>
    public Dictionary<string, NetworkEventInformation> NetworkQuestOpening
    {
        get { return eventQuestOpening; }
    }

    /// <summary>
    /// 販売イベントの情報の取得
    /// </summary>
    public Dictionary<string, NetworkEventInformation> eventSale
    {
        get { return eventSaleOpening; }
    }
    #endregion

    #region ブーストのイベント

    void BoostInitialize()
    {
        eventBoostOpening = new List<NetworkBoostInformation>();
    }

    public static bool IsNetworkBoost()
    {
        // True when the last pass filed at least one boost of any kind.
        return Instance.eventBoostOpening.Count > 0;
    }

    public static bool IsNetworkBoost(NetworkBoostType t)
    {
        if (Instance.eventBoostOpening.Count > 0)
        {
            // 指定タイプを対応するブーストを探索
            var retBoost = Instance.eventBoostOpening.Find(o => o.Type == t);

            return retBoost != null;
        }
        return false;
    }

    /// <summary>
    /// Returns the scale of the first matching boost, or 1 when none of that kind is active. With
    /// QuestGold entries 1.5 and then 2, it returns 1.5.
    /// </summary>
    public static float GetNetworkBoostScale(NetworkBoostType t)
    {
        // 指定タイプを対応するブースト情報を探索
        var retBoost = Instance.eventBoostOpening.Find(b => b.Type == t);
        if (retBoost != null)
        {
            return retBoost.Scale;
        }

        // 取得できない場合はとりあえず1:1
        return 1;
    }
    #endregion
}
