/*
 * Holds the player's game state as static members, backed by one PlayerDataCore in _core plus
 * device settings kept directly in PlayerPrefs. Init must run first: it creates _core and the
 * notification table, and every accessor that reads _core or pushData fails until then. Load then
 * adds stage and achievement entries missing from _core. LocalSavePlayerData writes _core as
 * encrypted, Base64-encoded JSON under one PlayerPrefs key, and LocalLoadPlayerData reverses those
 * steps and replaces _core. Server saves go through NetworkManager, while SetPlayerDataCore copies
 * fields from another core into the existing one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using Pathfinding.Serialization.JsonFx;


public static class PlayerDataCoreVersionConverter
{
    /// <summary>
    /// Example: a core saved with version 3 while Version.savedataversion is 4 gives true; an equal
    /// or higher version gives false.
    /// </summary>
    public static bool savedataVersionCheck(PlayerDataCore _p)
    {
        bool ret = _p.saveDataVersion < global::Version.savedataversion;
        return ret;
    }
    /// <summary>
    /// Returns the same instance it receives, with no fields changed.
    /// </summary>
    public static PlayerDataCore Convert(PlayerDataCore _p)
    {
        return _p;
    }
}

/// <summary>
/// All state lives in static fields, so there is one player per process and every caller shares the
/// same _core.
/// </summary>
public class PlayerDataCenter
{
    // セーブの種類（SavePlayerDataのeditType）
    public static class SaveType { public const int UPDATE = 0, GLOBAL_AND_TOKIYOM = 4, EVENT_DATA = 5; }

    /// <summary>
    /// Init and LocalLoadPlayerData replace this object outright, while SetPlayerDataCore changes
    /// it in place. References taken earlier from GetPlayerDataCore see the in-place changes but
    /// not a reload.
    /// </summary>
    private static PlayerDataCore _core;

    /// <summary>
    /// Changed only through the Weather setter, which logs each change.
    /// </summary>
    private static CommonConst.Weather weather;

    private static CommonConst.DayTime time;

    /// <summary>
    /// Unlocked function ids for this session. They are not part of _core, so they are neither
    /// saved locally nor copied by SetPlayerDataCore, and Init clears them.
    /// </summary>
    private static Dictionary<string, bool> _FunctionalReleased = null;

    /// <summary>
    /// One PushData list per notification type, built by Init. PLANT, CRAFT and QUEST hold one
    /// entry at index 0, MARKET_STREET holds ten indexed by rack number, and BUILDING grows with
    /// each item.
    /// </summary>
    private static Dictionary<LocalNotification.Type, List<PushData>> pushData;

    /// <summary>
    /// Empty after Init; replaced by LoadTreeStatus only on a successful fetch.
    /// </summary>
    private static List<TreeStatus> areaHomeTreeStatusList;

    private static string facebook_icon = null;

    private static string facebook_id = null;

    //////////////////////////////////////////////////////
    // 謎の地図。マップ情報を格納。

    // マップが選択されたときに、フレンドの情報を表示するためのキャッシュ
    private static Dictionary<int, List<FriendData>> mysteryMapFriendDataDictionary;
    // マップの仲間情報を取得するプロトコルを受け取った時刻。
    private static int mysteryMapFriendListGetTime;

    //////////////////////////////////////////////////////


    public static Dictionary<LocalNotification.Type, List<PushData>> PushData { get{ return pushData; } }
    public static string FacebookIcon { get { return facebook_icon; } set { facebook_icon = value; } }
    public static string FacebookId { get { return facebook_id; } set { facebook_id = value; } }
    public static Dictionary<int, List<FriendData>> MysteryMapFriendDataDictionary { get { return mysteryMapFriendDataDictionary; } set { mysteryMapFriendDataDictionary = value; } }
    public static int MysteryMapFriendListGetTime { get { return mysteryMapFriendListGetTime; } set { mysteryMapFriendListGetTime = value; } }


    /// <summary>
    /// Notification switches default to 1. Init overwrites them with stored PlayerPrefs values, and
    /// the matching properties write back on every set.
    /// </summary>
    private static int push = 1;
    private static int cropGrowEndPush = 1;
    private static int craftEndPush = 1;
    private static int buildEndPush = 1;
    private static int questPush = 1;
    private static int marketPush = 1;

    /// <summary>
    /// Adds an entry for each scene in CommonConst.SCENE_LIST and each master achievement id that
    /// _core lacks, leaving existing entries untouched, so running it again adds no duplicates. It
    /// needs _core.stageDataList and _core.achieveData to be non-null. The master area dictionary
    /// must hold every scene name, or its indexer throws KeyNotFoundException.
    /// </summary>
    public static void Load()
    {
        //各エリアのステージ情報を作る
        Dictionary<string, MasterArea> areaData = MasterDataCenter.getMasterArea;
        for (int sceneNo = 0; sceneNo < CommonConst.SCENE_LIST.Length; sceneNo++)
        {
            string sceneName = CommonConst.SCENE_LIST[sceneNo];
            if (!_core.stageDataList.ContainsKey(sceneName))
            {
                // The new stage's bounds come from the master area's LeftMaxArea and RightMaxArea.
                _core.stageDataList.Add(sceneName, new StageData(areaData[sceneName].LeftMaxArea, areaData[sceneName].RightMaxArea));
            }
        }
        //実績情報初期
        Dictionary<string, MasterAchievement> achieveData = MasterDataCenter.getMasterAchievement;
        foreach (string ach in achieveData.Keys)
        {
            if (!_core.achieveData.ContainsKey(ach))
            {
                _core.achieveData.Add(ach, new AchieveData());
            }
        }
    }


    /// <summary>
    /// Resets all in-memory player state. It reads or seeds the notification switches, then creates
    /// a fresh _core, empty function unlocks, nine random quest slots, the notification table and
    /// an achievement dictionary. Calling it again discards the current _core.
    /// </summary>
    public static void Init()
    {
        // A missing key is seeded with 1 so later launches find it; the field keeps its
        // initializer value of 1.
        if (PlayerPrefs.HasKey("Push"))
        {
            push = PlayerPrefs.GetInt("Push");
        }
        else
        {
            PlayerPrefs.SetInt("Push", 1);
        }
        if (PlayerPrefs.HasKey("CropGrowEndPush"))
        {
            cropGrowEndPush = PlayerPrefs.GetInt("CropGrowEndPush");
        }
        else
        {
            PlayerPrefs.SetInt("CropGrowEndPush", 1);
        }
        if (PlayerPrefs.HasKey("CraftEndPush"))
        {
            craftEndPush = PlayerPrefs.GetInt("CraftEndPush");
        }
        else
        {
            PlayerPrefs.SetInt("CraftEndPush", 1);
        }
        if (PlayerPrefs.HasKey("BuildEndPush"))
        {
            buildEndPush = PlayerPrefs.GetInt("BuildEndPush");
        }
        else
        {
            PlayerPrefs.SetInt("BuildEndPush", 1);
        }
        if (PlayerPrefs.HasKey("QuestPush"))
        {
            questPush = PlayerPrefs.GetInt("QuestPush");
        }
        else
        {
            PlayerPrefs.SetInt("QuestPush", 1);
        }
        if (PlayerPrefs.HasKey("QuestPush"))
        {
            questPush = PlayerPrefs.GetInt("QuestPush");
        }
        else
        {
            PlayerPrefs.SetInt("QuestPush", 1);
        }
        if (PlayerPrefs.HasKey("MarketPush"))
        {
            marketPush = PlayerPrefs.GetInt("MarketPush");
        }
        else
        {
            PlayerPrefs.SetInt("MarketPush", 1);
        }

        areaHomeTreeStatusList = new List<TreeStatus>();

       
        _core = new PlayerDataCore();
        _FunctionalReleased = new Dictionary<string, bool>();

        /////////////////////////////////////////////////////////
        _core.randomQuestStatus = new List<RandomQuestStatus>();
        for (int i = 0; i < 9; i++)
        {
            _core.randomQuestStatus.Add(new RandomQuestStatus());
        }
        /////////////////////////////////////////////////////////

        pushData = new Dictionary<LocalNotification.Type, List<PushData>>();
        // GetPushData and the single-entry UpdatePushTime methods rely on these lists having an
        // element at index 0.
        pushData.Add(LocalNotification.Type.PLANT, new List<PushData>() { new PushData(LocalNotification.Type.PLANT, "LocalNotificationIdPlant") });
        pushData.Add(LocalNotification.Type.CRAFT, new List<PushData>() { new PushData(LocalNotification.Type.CRAFT, "LocalNotificationIdCraft") });
        pushData.Add(LocalNotification.Type.QUEST, new List<PushData>() { new PushData(LocalNotification.Type.QUEST, "LocalNotificationIdQuest") });
        // BUILDING starts empty; SetBuildEndPush adds one entry per item id.
        pushData.Add(LocalNotification.Type.BUILDING, new List<PushData>());
        List<PushData> ms = new List<PushData>();
        // Ids are suffixed 0 to 9, and MarketStreetUpdatePushTime indexes by rackNo, so rackNo
        // must lie in that range.
        for (int i = 0; i < 10; i++)
        {
            ms.Add(new PushData(LocalNotification.Type.MARKET_STREET, "LocalNotificationIdMarketStreet" + i));
        }
        pushData.Add(LocalNotification.Type.MARKET_STREET, ms);

        //実績情報初期
        _core.achieveData = new Dictionary<string, AchieveData>();
        // A placeholder "Dummy" entry is created here; Load later adds the master achievements
        // alongside it.
        _core.achieveData.Add("Dummy", new AchieveData());
    }


    public static PurchaseData PurchaseData { get { return _core.purchaseData; } set { _core.purchaseData = value; } }

    public static List<RandomQuestStatus> RandomQuestStatus { get { return _core.randomQuestStatus; } set { _core.randomQuestStatus = value; } }

    public static Dictionary<string, bool> RandomQuestData { get { return _core.randomQuestData; } set { _core.randomQuestData = value; } }

    /// <summary>
    /// The setter logs the new value with one line of the current stack trace, so the log shows
    /// where the weather was changed.
    /// </summary>
    public static CommonConst.Weather Weather
    {
        get { return weather; }
        set
        {
            string[] stack = StackTraceUtility.ExtractStackTrace().Split(new char[] { '\n' });
            Debug.Log("<color=white>天気変更: " + value + "\n" + stack[1] + "</color>");
            weather = value;
        }
    }

    /// <summary>
    /// Like Weather, the setter logs the new value with one stack trace line.
    /// </summary>
    public static CommonConst.DayTime DayTime
    {
        get { return time; }
        set
        {
            Debug.Log("<color=white>昼夜変更: " + value + "\n" + StackTraceUtility.ExtractStackTrace().Split(new char[] { '\n' })[1] + "</color>");
            time = value;
        }
    }

    /// <summary>
    /// Returns true when eventId equals the stored id; otherwise it stores eventId and returns
    /// false. Example: with "a" stored, passing "b" gives false and stores "b", and passing "b"
    /// again gives true.
    /// </summary>
    public static bool CheckMarketStoreEventId(string eventId) {
        if (MaketStoreEventId == eventId) {
            return true;
        } else {
            MaketStoreEventId = eventId;
            return false;
        }
    }

    /// <summary>
    /// Reading the getter creates the key with an empty string when it is missing.
    /// </summary>
    public static string MaketStoreEventId {
        get {
            if (PlayerPrefs.HasKey("MarketStoreEventId")) {
                return PlayerPrefs.GetString("MarketStoreEventId");
            } else {
                PlayerPrefs.SetString("MarketStoreEventId", string.Empty);
                return string.Empty;
            }
        }
        set { PlayerPrefs.SetString("MarketStoreEventId", value); }
    }

    /// <summary>
    /// Read from PlayerPrefs on every get, defaulting to 1 and storing it when the key is missing.
    /// Unlike Push, no field caches this value.
    /// </summary>
    public static int Se
    {
        get
        {
            if (PlayerPrefs.HasKey("Se"))
            {
                return PlayerPrefs.GetInt("Se");
            }
            else
            {
                PlayerPrefs.SetInt("Se", 1);
                return 1;
            }
        }
        set
        {
            PlayerPrefs.SetInt("Se", value);
        }
    }

    /// <summary>
    /// Same pattern as Se under the "Bgm" key.
    /// </summary>
    public static int Bgm
    {
        get
        {
            if (PlayerPrefs.HasKey("Bgm"))
            {
                return PlayerPrefs.GetInt("Bgm");
            }
            else
            {
                PlayerPrefs.SetInt("Bgm", 1);
                return 1;
            }
        }
        set
        {
            PlayerPrefs.SetInt("Bgm", value);
        }
    }

    /// <summary>
    /// Each setter updates the cached field and PlayerPrefs together. In this class, only
    /// LocalSavePlayerData and DeleteLocalData call PlayerPrefs.Save.
    /// </summary>
    public static int Push
    {
        get { return push; }
        set { push = value; PlayerPrefs.SetInt("Push", push); }
    }
    public static int CropGrowEndPush
    {
        get { return cropGrowEndPush; }
        set { cropGrowEndPush = value; PlayerPrefs.SetInt("CropGrowEndPush", cropGrowEndPush); }
    }
    public static int CraftEndPush
    {
        get { return craftEndPush; }
        set { craftEndPush = value; PlayerPrefs.SetInt("CraftEndPush", craftEndPush); }
    }
    public static int BuildEndPush
    {
        get { return buildEndPush; }
        set { buildEndPush = value; PlayerPrefs.SetInt("BuildEndPush", buildEndPush); }
    }
    public static int QuestPush
    {
        get { return questPush; }
        set { questPush = value; PlayerPrefs.SetInt("QuestPush", questPush); }
    }
    public static int MarketPush
    {
        get { return marketPush; }
        set { marketPush = value; PlayerPrefs.SetInt("MarketPush", marketPush); }
    }

    /// <summary>
    /// Changes only the single PLANT entry at index 0 created by Init.
    /// </summary>
    public static void CropUpdatePushTime(int time)
    {
        pushData[LocalNotification.Type.PLANT][0].UpdatePushTime(time);
    }
    /// <summary>
    /// If a BUILDING entry already has Param1 equal to itemId, only its time is updated. Otherwise
    /// a new entry is created with id "LocalNotificationIdBuilding" plus itemId, so this method
    /// keeps one entry per item id. Entries left with PushTime 0 are dropped in
    /// LocalSavePlayerData.
    /// </summary>
    public static void SetBuildEndPush(string itemId, int time)
    {
        List<PushData> lpd = pushData[LocalNotification.Type.BUILDING];
        for(int i = 0; i < lpd.Count; i++)
        {
            if( itemId == lpd[i].Param1 )
            {
                lpd[i].Param1 = itemId;
                lpd[i].UpdatePushTime(time);
                return;
            }
        }
        PushData pd = new PushData(LocalNotification.Type.BUILDING, "LocalNotificationIdBuilding" + itemId);
        pd.Param1 = itemId;
        pd.UpdatePushTime(time);
        pushData[LocalNotification.Type.BUILDING].Add( pd );
    }
    public static void CraftUpdatePushTime(int time)
    {
        pushData[LocalNotification.Type.CRAFT][0].UpdatePushTime(time);
    }
    public static void QuestUpdatePushTime(int time)
    {
        pushData[LocalNotification.Type.QUEST][0].UpdatePushTime(time);
    }

    /// <summary>
    /// rackNo selects one of Init's ten entries; values outside 0 to 9 throw
    /// ArgumentOutOfRangeException. npcId, itemId and rackNo as text are stored in Param1 to Param3
    /// beside the time.
    /// </summary>
    public static void MarketStreetUpdatePushTime(int rackNo, string npcId, string itemId, int time)
    {
        pushData[LocalNotification.Type.MARKET_STREET][rackNo].UpdatePushTime(time);
        pushData[LocalNotification.Type.MARKET_STREET][rackNo].Param1 = npcId;
        pushData[LocalNotification.Type.MARKET_STREET][rackNo].Param2 = itemId;
        pushData[LocalNotification.Type.MARKET_STREET][rackNo].Param3 = rackNo.ToString();
    }

    /// <summary>
    /// Null until AddWorkShopData or a loaded core sets it.
    /// </summary>
    public static Dictionary<string, WorkShopData> getWorkShopList
    {
        get
        {
            return _core.workShopList;
        }
    }

    /// <summary>
    /// Throws KeyNotFoundException for an unknown id, and NullReferenceException while workShopList
    /// is null.
    /// </summary>
    public static WorkShopData GetWorkShopData( string workShopId )
    {
        return _core.workShopList[workShopId];
    }

    /// <summary>
    /// Creates the dictionary on first use. An id already present is left as it is, so a repeated
    /// call does not reset its racks or queue; a new entry starts with RackCount 2.
    /// </summary>
    public static void AddWorkShopData( string workShopId )
    {
        if (_core.workShopList == null)
        {
            _core.workShopList = new Dictionary<string, WorkShopData>();
        }
        var workShopData = new WorkShopData();
        workShopData.WorkShopId = workShopId;
        workShopData.RackCount = 2;
        if (!_core.workShopList.ContainsKey(workShopId))
        {
            _core.workShopList.Add(workShopId, workShopData);
        }
    }

    public static PlayerData PlayerData { get { return _core.playerData; } }

    public static PlayerItemData PlayerItemData { get { return _core.playerItemData; } }

    public static ShopData ShopData { get { return _core.shopData; } }

    public static TreasureData TreasureData { get { return _core.treasureData; } }

    /// <summary>
    /// A new charaId gets an NpcData with a last argument of 0, and a known one is moved with
    /// MoveArea, so the dictionary holds one entry per charaId.
    /// </summary>
    public static void AddNpc(string charaId, string areaName, Vector3 pos)
    {
        if (!_core.npcData.ContainsKey(charaId))
        {
            NpcData data = new NpcData(charaId, areaName, pos, 0);
            _core.npcData.Add(charaId, data);
        }
        else
        {
            _core.npcData[charaId].MoveArea(areaName, pos);
        }
    }

    public static Dictionary<string, NpcData> NpcList
    {
        get
        {
            return _core.npcData;
        }
    }

    /// <summary>
    /// Throws KeyNotFoundException for a scene with no entry; Load creates one for each scene in
    /// SCENE_LIST.
    /// </summary>
    public static StageData StageData(string sceneName)
    {
        return _core.stageDataList[sceneName];
    }

    public static Dictionary<string, StageData> StageDataList()
    {
        return _core.stageDataList;
    }

    /// <summary>
    /// Returns null both when no fish dictionary exists yet and when fishId is unknown.
    /// </summary>
    public static CollectingFish CollectingFish(string fishId)
    {
        if (_core.collectingFishData == null)
        {
            return null;
        }
        if (_core.collectingFishData.ContainsKey(fishId))
        {
            return _core.collectingFishData[fishId];
        }
        return null;
    }

    public static Dictionary<string, CollectingFish> CollectingFishData()
    {
        return _core.collectingFishData;
    }

    /// <summary>
    /// Sets NewFlg on the new fish. Dictionary.Add throws ArgumentException if fishId is already
    /// recorded, so check CollectingFish first.
    /// </summary>
    public static void AddNewFish(string fishId)
    {
        if (_core.collectingFishData == null)
        {
            _core.collectingFishData = new Dictionary<string, CollectingFish>();
        }

        CollectingFish fishData = new CollectingFish(fishId);
        fishData.NewFlg = true;
        _core.collectingFishData.Add(fishId, fishData);
    }

    /// <summary>
    /// Unknown ids count as locked. ReleaseFunction only ever sets true, so nothing here locks a
    /// function again.
    /// </summary>
    public static bool CheckFunctionReleased(string functionId)
    {
        if (_FunctionalReleased.ContainsKey(functionId))
        {
            return _FunctionalReleased[functionId];
        }

        return false;
    }

    /// <summary>
    /// Uses the indexer, so releasing the same id twice does not throw.
    /// </summary>
    public static void ReleaseFunction(string functionId)
    {
        _FunctionalReleased[functionId] = true;
    }

    public static List<PresentData> GetPresentList()
    {
        return NetworkManager.GetPresentList();
    }

    /// <summary>
    /// Compares each present's string id with presentId as text; for example, 12 matches id "12".
    /// Removes the first match from NetworkManager's list, and does nothing when the list is null
    /// or no present matches.
    /// </summary>
    public static void RemovePresent(int presentId)
    {
        List<PresentData> data = NetworkManager.GetPresentList();
        if (data != null)
        {
            for (int i = 0; i < data.Count; i++)
            {
                if (data[i].id == presentId.ToString())
                {
                    NetworkManager.GetPresentList().RemoveAt(i);
                    return;
                }
            }
        }
    }

    public static List<NewsData> GetNewsList()
    {
        return NetworkManager.GetNewsList();
    }

    public static MarketData GetMarketData()
    {
        return _core.marketData;
    }

    /// <summary>
    /// Both market getters go through GetMarketData, so they fail while _core.marketData is null.
    /// </summary>
    public static List<MarketStoreData> GetMarketStoreData()
    {
        return GetMarketData().GetMarketStoreData();
    }

    public static List<MarketStreetData> GetMarketStreetData()
    {
        return GetMarketData().GetMarketStreetData();
    }

    /// <summary>
    /// Uses Add, so an action name that is already present throws ArgumentException; Load avoids
    /// this with ContainsKey.
    /// </summary>
    public static void AddAchieveKind(String actionName)
    {
        _core.achieveData.Add(actionName, new AchieveData());
    }

    public static Dictionary<String, AchieveData> GetAchieveList()
    {
        return _core.achieveData;
    }

    /// <summary>
    /// Returns null for an action with no entry.
    /// </summary>
    public static AchieveData GetAchieveData(String action)
    {
        if (_core.achieveData.ContainsKey(action))
        {
            return _core.achieveData[action];
        }
        return null;
    }

    /// <summary>
    /// Returns only the first entry of the type's list; for an empty BUILDING list this throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static PushData GetPushData(LocalNotification.Type pushType)
    {
        return pushData[pushType][0];
    }
    public static List<PushData> GetPushDataList(LocalNotification.Type pushType)
    {
        return pushData[pushType];
    }
    /// <summary>
    /// Returns the list last stored by LoadTreeStatus, or the empty list from Init.
    /// </summary>
    public static List<TreeStatus> GetTreeStatusList(string srageId = "AreaHome")
    {
        return areaHomeTreeStatusList;
    }

    // 切り株の情報をネットから更新する
    public static void LoadTreeStatus(Action<bool> _onFinish)
    {
        // On failure the previous list is kept and the error is only logged; _onFinish runs in
        // both cases with the success flag.
        NetworkManager.RequestCutDownList(null, (bool isSuccess, List<TreeStatus> tl) => {
            if (isSuccess) {
                areaHomeTreeStatusList = tl;
            } else {
                Debug.LogError("LoadTreeStatus Failed.");
            }
            _onFinish(isSuccess);
        });
    }
    public static void SendRequestTutorialPresent(Action<bool> _onFinish)
    {
        NetworkManager.RequestPresentTutorial(new System.Action<bool>(( bool isSuccess ) => {
            Debug.Log("SendRequestTutorialPresent " + isSuccess);
            _onFinish(isSuccess);
        }));
    }

    /// <summary>
    /// Uses editType 0, SaveType.UPDATE.
    /// </summary>
    public static bool SavePlayerData(Action<bool> onFinish)
    {
        return SavePlayerData(0, onFinish);
    }
    /// <summary>
    /// Resets NetworkManager's save timer first, then starts RequestUserSave. The true it always
    /// returns only means the request was started; the actual result arrives later through
    /// onFinish.
    /// </summary>
    public static bool SavePlayerData(int editType, Action<bool> onFinish)
    {
        NetworkManager networkManager = SingletonMonoBehaviour<NetworkManager>.Instance;
        networkManager.ResetTimerPlayerDataSave();

        NetworkManager.RequestUserSave(editType, (bool isSuccess, String message) =>
        {
            onFinish(isSuccess);
        });

        return true;
    }

    /// <summary>
    /// Hands off to the NetworkManager singleton's own CallSavePlayerData.
    /// </summary>
    public static void CallSavePlayerData()
    {
        NetworkManager networkManager = SingletonMonoBehaviour<NetworkManager>.Instance;
        networkManager.CallSavePlayerData();
    }


    /// <summary>
    /// Stamps _core.saveTime with network time, serializes _core to JSON, turns it into
    /// Encoding.Default bytes, encrypts them with CrypterAES.EncryptBinary and stores them
    /// Base64-encoded, then forces PlayerPrefs.Save. With isEntryLocalNotification true, it also
    /// clears local notifications, calls SavePushTime on every PushData and drops BUILDING entries
    /// whose PushTime is 0. Only PlayerPrefsException is caught; other exceptions propagate.
    /// </summary>
    public static void LocalSavePlayerData(bool isEntryLocalNotification = false)
    {
        try
        {
            _core.saveTime = NetworkManager.GetNetworkTimeSpecfiedSecond();

            Debug.Log("===============================================\nローカルセーブ");
            //データの変換
            string data = JsonWriter.Serialize(_core);
            Byte[] dataB = Encoding.Default.GetBytes(data);

            //データの暗号化
            Byte[] enc = CrypterAES.EncryptBinary(dataB);
            string encStr = Convert.ToBase64String(enc);
            Debug.Log("データ サイズ：" + encStr.Length);
            //暗号化データの保存
            PlayerPrefs.SetString("PlayerPrefis_LocalSave", encStr);
            PlayerPrefs.Save();
            Debug.Log("ローカルセーブ終了\n===============================================");
            if (isEntryLocalNotification)
            {
                LocalNotificationManager.ClearAll();
                Dictionary<LocalNotification.Type, List<PushData>> pns = pushData;
                foreach (LocalNotification.Type type in pns.Keys)
                {
                    List<PushData> l = pns[type];
                    for (int i = 0; i < l.Count; i++)
                    {
                        l[i].SavePushTime();
                        // The i-- after RemoveAt keeps the loop on the element that shifted into
                        // slot i, so consecutive zero-time entries are all removed.
                        if(type == LocalNotification.Type.BUILDING && l[i].PushTime == 0)
                        {
                            l.RemoveAt(i);
                            i--;
                        }
                    }
                }
            }
        }
        catch (PlayerPrefsException e)
        {
            Debug.LogException(e);
        }
    }


    /// <summary>
    /// Reverses LocalSavePlayerData: Base64-decode, CrypterAES.Decrypt, Encoding.Default text, then
    /// JSON into a new PlayerDataCore. Any exception is logged and the current _core is kept.
    /// </summary>
    public static void LocalLoadPlayerData()
    {
        try
        {
            Debug.Log("===============================================\nローカルロードスタート");
            //暗号化データの取得と復号
            string encStr = PlayerPrefs.GetString("PlayerPrefis_LocalSave");
            Byte[] encB = Convert.FromBase64String(encStr);
            Byte[] dec = CrypterAES.Decrypt(encB);
            string decStr = Encoding.Default.GetString(dec);
            Debug.Log("データ サイズ：" + decStr.Length);
            //データのデシリアライズ
            PlayerDataCore pc = JsonReader.Deserialize<PlayerDataCore>(decStr);
            Debug.Log("ローカルロード　終了\n===============================================");
            // Reached only after every decoding step succeeds. This replaces the object, so
            // references from an earlier GetPlayerDataCore still point at the old core.
            _core = pc;
        }
        catch (PlayerPrefsException e)
        {
            Debug.LogException(e);
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
        }
    }


    /// <summary>
    /// Removes only the saved core; notification switches and other PlayerPrefs keys stay.
    /// </summary>
    public static void DeleteLocalData()
    {
        Debug.Log("=== ローカル削除 ===");
        PlayerPrefs.DeleteKey("PlayerPrefis_LocalSave");
        PlayerPrefs.Save();
    }



    /// <summary>
    /// Returns the live object rather than a copy, so changes made through it affect the current
    /// state.
    /// </summary>
    public static PlayerDataCore GetPlayerDataCore()
    {
        return _core;
    }


    /// <summary>
    /// Copies the listed fields into the existing _core instead of replacing it, so saveTime and
    /// any other unlisted field keep their current values. The collections are shared with c, not
    /// duplicated.
    /// </summary>
    public static void SetPlayerDataCore(PlayerDataCore c)
    {
        _core.saveDataVersion = c.saveDataVersion;
        _core.playerData = c.playerData;
        _core.playerItemData = c.playerItemData;
        _core.shopData = c.shopData;
        _core.npcData = c.npcData;
        _core.stageDataList = c.stageDataList;
        _core.workShopList = c.workShopList;
        _core.randomQuestStatus = c.randomQuestStatus;
        _core.randomQuestData = c.randomQuestData;
        _core.collectingFishData = c.collectingFishData;
        _core.treasureData = c.treasureData;
        _core.achieveData = c.achieveData;
        _core.marketData = c.marketData;
        _core.purchaseData = c.purchaseData;
    }
}
