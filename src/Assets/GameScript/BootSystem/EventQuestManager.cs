/*
 * Runs time-limited event quests on AreaHome and a wish bottle effect on AreaBeach, both from
 * Update. Once a second the home loop compares NetworkEventManager's open events with server time.
 * Newly started events go to ReceptionSceneCange, which builds an eventQuestData entry, spawns the
 * character and replays interrupted cutscenes saved in PlayerPrefs. Expired events go to
 * EndOfTheEvent. NotificationEventCharacter, EventQuestDelivery, callbackQuest and AfetrEvent then
 * play the opening, pay rewards, report the clear, advance the quest and play its ending through
 * the StartEvent coroutine, sharing _isPerforming and the "EventQuest_" PlayerPrefs keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventQuestManager : SingletonMonoBehaviour<EventQuestManager> {

    /// <summary>
    /// PlayerPrefs key holding a date string; StartWishBottleEvent parses it with DateTime.Parse
    /// and compares it with 15:00 of the current server day.
    /// </summary>
    public const string SAVE_TODAY = "wish_today";
    public const string SAVE_BOOKMARK = "wish_bookmarkt";

    /// <summary>
    /// Starts true; WishUpdate sets it false on entering AreaBeach, and StartWishBottleEvent,
    /// OpenCurtain or an empty bottle-event list set it back to true, so it reads false only until
    /// the first bottle check completes.
    /// </summary>
    bool _isCurtain = true;
    public bool isCurtainOpen {
        get {
            return this._isCurtain;
        }
    }
    void Start() {
    }

    /// <summary>
    /// Reset when leaving AreaBeach; it makes WishUpdate close the curtain only once per beach
    /// visit.
    /// </summary>
    bool _isCreating;
    /// <summary>
    /// Set by callbackQuest and cleared by AfetrEvent after a successful server report; AfetrEvent
    /// does nothing while it is false.
    /// </summary>
    bool _isEventQuest;                         //< イベントクエストクリアフラグ

    /// <summary>
    /// Seconds accumulated in Update; the home-scene poll runs when it reaches 1 and then resets it
    /// to zero.
    /// </summary>
    float _counter;

    int _count;

    /// <summary>
    /// Active event quests keyed by the NetworkQuestOpening event key; entries are added in
    /// ReceptionSceneCange and removed only by EndOfTheEvent.
    /// </summary>
    Dictionary<string, eventQuestData> _EventQuest = new Dictionary<string, eventQuestData>();

    /* イベントクエストクラス */
    class eventQuestData {
        /// <summary>初回フラグ</summary>
        public bool isFirst;
        /// <summary>クエストクリアフラグ</summary>
        public bool ClearFlag;
        /// <summary>オペレーションイベント</summary>
        public MasterOperationEvent Operation;
        /// <summary>クエスト進行率</summary>
        public int Progress;
        /// <summary>クエストID</summary>
        public string QuestID;
        /// <summary>クエストリスト</summary>
        public List<MasterEventQuest> QuestList;
        /// <summary>前回遂行したクエストID（欠番埋め用）</summary>
        public string last_quest_id;
        /// <summary>クエストイベントID</summary>
        public string EventID;
        /// <summary>キャラクター</summary>
        public GameObject Character;
        /// <summary>開始時間</summary>
        public DateTime startTime;
        /// <summary>終了時間</summary>
        public DateTime endTime;

        /// <summary>
        /// Quest window created by NotificationEventCharacter; ClosedWindow sets it to null, and
        /// EndOfTheEvent notifies it only if it is still set.
        /// </summary>
        public GameObject window;

        /// <summary>クエスト情報を次のものに更新する</summary>
        public void NextQuest() {
            // Moves to the next QuestList entry, keeps the finished ID in last_quest_id and resets
            // both flags so the new quest starts from its opening. Example: Progress 2 becomes 3
            // and QuestID takes QuestList[3].QuestID.
            this.Progress++;
            this.ClearFlag = false;
            this.isFirst = true;
            this.last_quest_id = this.QuestID;
            this.QuestID = this.QuestList[this.Progress].QuestID;
        }

        /// <summary>現在遂行するためのクエストのマスターを返す</summary>
        public MasterEventQuest getQuest() {
            // Returns null when QuestID differs from the QuestList entry at Progress;
            // UpdateEventQuest skips such entries.
            return (this.QuestList[this.Progress].QuestID == this.QuestID) ? QuestList[this.Progress] : null;
        }
    }

    #region [--- 更新 ---]
    void Update() {
        // Runs on every frame in any scene; WishUpdate itself returns early outside AreaBeach.
        WishUpdate();
        if (Application.loadedLevelName != "AreaHome") { return; }

        // Clear flags and balloons are refreshed every frame, while the open and expiry scan below
        // is throttled to once a second.
        UpdateEventQuest();

        this._counter += Time.deltaTime;
        if (this._counter >= 1.0f) {
            DateTime now = NetworkManager.GetNetworkDateTime();

            Dictionary<string, NetworkEventManager.NetworkEventInformation> openDic
                = SingletonMonoBehaviour<NetworkEventManager>.Instance.NetworkQuestOpening;

            List<string> keys = new List<string>(openDic.Keys);

            foreach (string eventKey in keys) {
                // An event whose start time has passed but which has no entry yet triggers
                // ReceptionSceneCange, which registers every started event in one pass.
                if ((openDic[eventKey].dateTimeStart - now).TotalSeconds <= 0.0d
                    && !_EventQuest.ContainsKey(eventKey)) {
                    ReceptionSceneCange();
                }

                Debug.Log("Event : Key >> " + eventKey);
            }
            // Expired keys are collected first and removed afterwards, because EndOfTheEvent
            // removes from _EventQuest and changing a Dictionary inside its foreach throws.
            List<string> delKeys = new List<string>();
            foreach (KeyValuePair<string, eventQuestData> data in this._EventQuest) {
                if ((data.Value.endTime - now).TotalSeconds <= 0.0d) {
                    delKeys.Add(data.Key);
                }
            }
            delKeys.ForEach(EndOfTheEvent);
            this._counter = 0.0f;
        }
    }

    /// <summary>現在進行中のイベント一覧を取得、キャラクター表示更新</summary>
    public void UpdateEventQuest() {
        Dictionary<string, MasterItem> itemMaster = MasterDataCenter.getMasterItem;

        if (this._EventQuest == null || this._EventQuest.Count == 0) { return; }
        foreach (KeyValuePair<string, eventQuestData> data in this._EventQuest) {

            if (data.Value.getQuest() == null) {
                continue;
            }

            // Clear is checked only after the opening has played (isFirst false). The flag stays
            // true only if the player holds at least Nums(i) of each required item SubIDs(i),
            // scanning slots 1 to 6 and stopping at the first ID "0". Example: two slots need 3
            // and 2, the player holds 3 and 1, so the second slot sets ClearFlag false.
            if (!data.Value.isFirst) {
                data.Value.ClearFlag = true;
                for (int i = 0; i < 6; i++) {
                    string id = data.Value.getQuest().SubIDs(i + 1);
                    if (id == "0") { break; }
                    int num = data.Value.getQuest().Nums(i + 1);

                    MasterItem item = itemMaster[id];
                    Dictionary<string, int> items = PlayerDataCenter.PlayerItemData.GetItemList;

                    int nowItem = 0;
                    // Items missing from the player's list count as zero held.
                    if (items.ContainsKey(item.ItemId)) { nowItem = items[item.ItemId]; }
                    if (nowItem < num) {
                        data.Value.ClearFlag = false;
                        break;
                    }
                }
            }

            /* ここから下表示処理 */
            Transform charaTran = CommonFunc.GetSceneRootTran().FindChild("Charactor/Event_" + data.Key);
            // Balloons are left alone while a cutscene coroutine runs (_isPerforming).
            if (charaTran != null && !this._isPerforming) {
                // The CHECK balloon appears only outside EVENT state, for a cleared, already
                // opened quest whose ID lacks 9999, and only if no charaBallon child exists yet.
                // Otherwise an opened quest's balloon is removed, and unopened quests keep their
                // first-time balloon.
                if (CommonFunc.gameState != CommonFunc.GameState.EVENT
                    && data.Value.ClearFlag
                    && !data.Value.isFirst
                    && !_EventQuest[data.Key].QuestID.Contains("9999")) {
                    if (charaTran.transform.FindChild("charaBallon") == null) {
                        charaTran.GetComponent<NpcBase>().ShowCharaBalloon(CharactorBalloon.CharaBalloonType.CHECK, CharactorBalloon.EventType.EVENT_QUEST);
                    }
                } else {
                    if (!data.Value.isFirst) {
                        charaTran.GetComponent<NpcBase>().DestroyBalloon();
                    }
                }
            }
        }
    }
    #endregion

    /// <summary>拠点ロード完了時の処理(イベント発生のタイミング)</summary>
    public void ReceptionSceneCange() {
        // Returns without doing anything unless CommonFunc.SystemOpenCheckSystem passes for this
        // ID.
        if (!CommonFunc.SystemOpenCheckSystem("6010200041")) { return; }

        SingletonMonoBehaviour<NetworkEventManager>.instance.CheckNetworkQuestOpen();
        Dictionary<string, NetworkEventManager.NetworkEventInformation> openDic
            = SingletonMonoBehaviour<NetworkEventManager>.Instance.NetworkQuestOpening;

        // The network check above runs in any scene, but entries and characters are built only on
        // AreaHome.
        if (Application.loadedLevelName != "AreaHome") { return; }

        if (openDic != null && openDic.Count > 0) {

            Dictionary<string, MasterOperationEvent> masterOe = MasterDataCenter.getMasterOperationEvent;
            foreach (string key in openDic.Keys) {
                if (masterOe != null && masterOe.ContainsKey(key)) {

                    MasterOperationEvent opData = masterOe[key];

                    // PosX and PosY are master strings parsed into the character's local position;
                    // float.Parse throws on non-numeric text.
                    float posX = float.Parse(opData.PosX);
                    float posY = float.Parse(opData.PosY);

                    if (!_EventQuest.ContainsKey(key)) {
                        DateTime now = NetworkManager.GetNetworkDateTime();
                        // Events whose start is still in the future are skipped here and picked up
                        // by a later Update tick.
                        if ((openDic[key].dateTimeStart - now).TotalSeconds > 0.0d) { continue; }
                        eventQuestData newData = new eventQuestData();
                        newData.EventID = key;
                        newData.QuestList = MasterDataCenter.getMasterEventQuest[masterOe[key].OperationEventID];
                        newData.QuestID = newData.QuestList[0].QuestID;
                        newData.Progress = 0;
                        newData.Operation = masterOe[key];
                        newData.startTime = openDic[key].dateTimeStart;
                        newData.endTime = openDic[key].dateTimeEnd;
                        // isFirst true means the current quest's opening has not played yet.
                        newData.isFirst = true;

                        _EventQuest.Add(key, newData);
                        _EventQuest[key].last_quest_id = openDic[key].last_quest_id;
                        int n = 0;
                        // Resumes a run in progress. The four characters at offset 6 of
                        // last_quest_id (from NetworkQuestOpening) and of the first quest ID are
                        // read as numbers, and Progress jumps by their difference. Example: first
                        // quest 0001 and last 0003 give m = 0 and n = 3, so Progress becomes 3 and
                        // QuestID becomes the fourth list entry.
                        if (_EventQuest[key].last_quest_id != null && int.TryParse(_EventQuest[key].last_quest_id.Substring(6, 4), out n)) {
                            int m = int.Parse(_EventQuest[key].QuestID.Substring(6, 4));
                            --m;
                            if (m < n) {
                                _EventQuest[key].Progress = ((n - m));
                                string eqid = _EventQuest[key].QuestList[((n - m))].QuestID;
                                _EventQuest[key].QuestID = eqid;
                            }
                        }
                    }
                    // Cutscene replay is skipped while another cutscene is playing.
                    if (!this._isPerforming) {
                        // Saved values look like "OP,false" or "ED,true", as written by StartEvent
                        // and AfetrEvent. A false second part means that cutscene was interrupted,
                        // so it is replayed here.
                        if (PlayerPrefs.HasKey("EventQuest_" + _EventQuest[key].QuestID)) {
                            string savedState = PlayerPrefs.GetString("EventQuest_" + _EventQuest[key].QuestID);
                            string[] s = savedState.Split(',');
                            // OP means the opening was reached, so isFirst is cleared whether or
                            // not the opening is replayed.
                            if (s[0] == "OP") {
                                if (!bool.Parse(s[1])) {
                                    StartCoroutine(StartEvent(
                                           MasterDataCenter.getMasterEventQuest[_EventQuest[key].Operation.OperationEventID][_EventQuest[key].Progress].StartEventID,
                                           _EventQuest[key].QuestID,
                                           true
                                           ));
                                }
                                _EventQuest[key].isFirst = false;
                            } else if (s[0] == "ED") {
                                if (!bool.Parse(s[1])) {
                                    // The ending belongs to the quest before Progress, because
                                    // NextQuest has already advanced by the time the ending is
                                    // saved.
                                    string endEventID = MasterDataCenter.getMasterEventQuest[_EventQuest[key].Operation.OperationEventID][_EventQuest[key].Progress - 1].EndEventID;
                                    StartCoroutine(StartEvent(endEventID, _EventQuest[key].QuestID, false));
                                }
                            }
                        } else if (PlayerPrefs.HasKey("EventQuest_" + openDic[key].last_quest_id)) {
                            string savedState = PlayerPrefs.GetString("EventQuest_" + openDic[key].last_quest_id);
                            string[] s = savedState.Split(',');
                            if (s[0] == "ED") {
                                string endEventID = MasterDataCenter.getMasterEventQuest[_EventQuest[key].Operation.OperationEventID][_EventQuest[key].Progress - 1].EndEventID;
                                StartCoroutine(StartEvent(endEventID, _EventQuest[key].last_quest_id, false, true));
                            }
                        }
                    }

                    #region [--- キャラクター生成 ---]
                    // Characters live under the scene root's Charactor node as Event_<key>. An
                    // existing one is reused; otherwise the prefab named after CharID in lower
                    // case is loaded and placed at PosX, PosY with z -100.
                    Transform charaTran = CommonFunc.GetSceneRootTran().FindChild("Charactor");

                    Transform tmp = charaTran.FindChild("Event_" + key);
                    GameObject chara = null;
                    if (tmp == null) {
                        UnityEngine.Object prefab = ResourceManager.Load("Prefabs/NPCEvent/Event_" + masterOe[key].CharID.ToLower());
                        if (prefab != null) {
                            chara = UnityEngine.Object.Instantiate(prefab) as GameObject;
                            chara.transform.SetParent(charaTran);
                            chara.transform.localScale = Vector3.one;
                            chara.transform.localPosition = new Vector3(posX, posY, -100.0f);
                            chara.name = "Event_" + key;
                            _EventQuest[key].Character = chara;
                        } else {
                            chara = null;
                            Debug.LogError("Not Found Event_" + masterOe[key].CharID);
                        }
                    } else {
                        chara = tmp.gameObject;
                    }

                    // An unopened quest gets the EXCRA balloon and a cleared one gets CHECK; IDs
                    // containing 9999 get neither.
                    if (_EventQuest[key].isFirst && !_EventQuest[key].QuestID.Contains("9999")) {
                        if (chara != null) {
                            chara.GetComponent<NpcBase>().ShowCharaBalloon(CharactorBalloon.CharaBalloonType.EXCRA, CharactorBalloon.EventType.EVENT_QUEST);
                        }
                    } else {
                        if (_EventQuest[key].ClearFlag && !_EventQuest[key].QuestID.Contains("9999") && chara != null) {
                            chara.GetComponent<NpcBase>().ShowCharaBalloon(CharactorBalloon.CharaBalloonType.CHECK, CharactorBalloon.EventType.EVENT_QUEST);
                        }
                    }
                    #endregion
                } else {
                    Debug.Log("マスター登録なし" + key);
                }
            }
        }
    }

    /// <summary>
    /// 幕間劇遷移完了フラグ
    /// </summary>
    bool _isFadeInComplete;

    /// <summary>
    /// StartEvent waits on this flag. This class never sets it back to false, so once it is set,
    /// later StartEvent calls pass that wait immediately.
    /// </summary>
    public void FadeInCompleate() {
        this._isFadeInComplete = true;
    }

    /// <summary>
    /// 該当するイベントIDのイベントを開始する
    /// </summary>
    /// <param name="_eventID">イベントID</param>
    IEnumerator StartEvent(string _eventID, string _questID, bool _isOpening, bool _delete = false) {

        // Set first so Update and ReceptionSceneCange leave balloons and replays alone until the
        // cutscene ends.
        this._isPerforming = true;

        string state = _isOpening == true ? "OP" : "ED";
        // Marks the cutscene as started but unfinished before waiting. If the app stops
        // mid-cutscene, ReceptionSceneCange sees ",false" and replays it.
        PlayerPrefs.SetString("EventQuest_" + _questID, state + ",false");
        PlayerPrefs.Save();

        // Quests whose ID contains 9999 never keep a saved state.
        if (_questID.Contains("9999")) { _delete = true; }

        #region [--- 幕間劇演出待ち ---]
        while (!this._isFadeInComplete) {
            yield return null;
        }
        #endregion

        // Short pauses come before CommonFunc.StartEvent and before the curtain is lifted with
        // Obstruction(false, true). The coroutine then waits until gameState leaves EVENT.
        yield return new WaitForSeconds(0.3f);

        /* 演出 */
        CommonFunc.StartEvent(_eventID);

        yield return new WaitForSeconds(0.3f);
        /* 幕を外す */
        CommonFunc.Obstruction(false, true);

        /* 演出待ち */
        while (CommonFunc.gameState == CommonFunc.GameState.EVENT) {
            yield return null;
        }

        // Only endings refresh the present list.
        if (!_isOpening) {
            NetworkManager.UpdatePresentList(null);
        }

        /* 演出後の挙動 */
        if (!_delete) {
            // A finished cutscene is saved as ",true" so it is not replayed; a deleted key leaves
            // no saved state at all.
            PlayerPrefs.SetString("EventQuest_" + _questID, state + ",true");
            PlayerPrefs.Save();
        } else {
            PlayerPrefs.DeleteKey("EventQuest_" + _questID);
        }
        // Cleared last, after the state is saved, so balloon updates resume only once the result
        // is stored.
        this._isPerforming = false;
    }

    /// <summary>イベントクエストを受けられるキャラクターが呼び出された</summary>
    public void NotificationEventCharacter(string _eventID) {
        // The argument may be the character's object name; removing the Event_ prefix gives the
        // _EventQuest key.
        _eventID = _eventID.Replace("Event_", string.Empty);

        // On the first talk the opening plays instead of the window. 9999 quests fall through and
        // open the window straight away.
        if (_EventQuest[_eventID].isFirst) {
            /* 初回の発生 */
            List<MasterEventQuest> questList
                = MasterDataCenter.getMasterEventQuest[_EventQuest[_eventID].Operation.OperationEventID];
            // QuestID is re-read from the master list at the current Progress.
            string questID = questList[(_EventQuest[_eventID].Progress)].QuestID;
            _EventQuest[_eventID].QuestID = questID;
            Debug.Log("Fist Event Quest " + questID);
            _EventQuest[_eventID].isFirst = false;

            string startEventID = questList[_EventQuest[_eventID].Progress].StartEventID;

            if (!questID.Contains("9999")) {
                StartCoroutine(StartEvent(startEventID, questID, true));
                return;
            }
        }

        _EventQuest[_eventID].window = CommonFunc.CreateWindow("Prefabs/Common/Window/EventQuestWindow", "EventQuestWindow", SoundManager.SeName.WindowOpen);

        string title = MasterDataCenter.getMasterEventQuestText[_eventID].Name;
        string currentQuestID = _EventQuest[_eventID].QuestID;
        MasterEventQuest master = _EventQuest[_eventID].QuestList[_EventQuest[_eventID].Progress];
        string questContents = MasterDataCenter.getMasterEventQuestBoardText[currentQuestID].Board;
        int gold = int.Parse(master.Gold);
        int exp = int.Parse(master.Exp);
        string[] items = new string[6];
        int[] nums = new int[6];
        // Copies all six requirement slots into arrays, including any "0" entries.
        for (int i = 0; i < 6; i++) {
            items[i] = master.SubIDs(i + 1);
            nums[i] = master.Nums(i + 1);
        }

        // 9999 quests use the shorter SetData without gold, exp, progress or items. The others
        // also pass Progress + 1 and QuestList.Count - 1.
        if (!_EventQuest[_eventID].QuestID.Contains("9999")) {
            _EventQuest[_eventID].window.GetComponent<EventQuestWindow>().SetData(
            _eventID, title, gold, exp, questContents,
            _EventQuest[_eventID].Operation.CharID,
            _EventQuest[_eventID].Progress + 1,
            _EventQuest[_eventID].QuestList.Count - 1,
            items, nums);
        } else {
            _EventQuest[_eventID].window.GetComponent<EventQuestWindow>().SetData(
            title, questContents,
            _EventQuest[_eventID].QuestList.Count - 1,
            _EventQuest[_eventID].Operation.CharID);
        }
    }

    /// <summary>一括納品のクエストか確認</summary>
    /// <param name="_eventID">対象イベント</param>
    public bool isBulkDelivery(string _eventID) {
        if (!string.IsNullOrEmpty(_eventID) && this._EventQuest.ContainsKey(_eventID)) {
            // Reads the current quest's isBulkDelivery master string; only a value parsing to 1
            // gives true. An empty or unknown event ID gives false.
            return int.Parse(this._EventQuest[_eventID].getQuest().isBulkDelivery) == 1;
        }
        return false;
    }

    /// <summary>ウィンドウが閉じたとき</summary>
    /// <param name="eventID">対象イベント</param>
    public void ClosedWindow(string eventID) {
        if (!string.IsNullOrEmpty(eventID)) {
            if (this._EventQuest.ContainsKey(eventID)) {
                // Only drops the reference, so EndOfTheEvent does not notify a closed window.
                this._EventQuest[eventID].window = null;
            }
        }
    }

    /// <summary>コールバックで呼ばれる</summary>
    public void callbackQuest() {
        // First half of a clear: it sets the flag AfetrEvent checks, then calls Obstruction(true,
        // false) and CommonFunc.LvUpCheck.
        this._isEventQuest = true;
        CommonFunc.Obstruction(true, false);
        CommonFunc.LvUpCheck();
    }

    /// <summary>イベント終了処理</summary>
    /// <param name="eventId">イベントID</param>
    private void EndOfTheEvent(string eventId) {
        if (this._EventQuest.ContainsKey(eventId)) {
            if (this._EventQuest[eventId].window != null) {
                // The open window is notified first, then the character is destroyed immediately
                // and the entry removed.
                this._EventQuest[eventId].window.GetComponent<EventQuestWindow>().EndOfTheEvent();
            }
            var obj = this._EventQuest[eventId].Character;
            DestroyImmediate(obj);
            this._EventQuest.Remove(eventId);
        }
    }

    /// <summary>
    /// イベント演出中フラグ
    /// </summary>
    bool _isPerforming;
    /// <summary>
    /// 現在発生中のイベントID
    /// </summary>
    string _NowEventID = string.Empty;
    /// <summary>
    /// 演出後処理
    /// </summary>
    public void AfetrEvent() {
        // Does nothing unless callbackQuest ran first. The clear is reported for _NowEventID,
        // which EventQuestDelivery set. On success the quest advances, the new quest is saved as
        // "ED,false", the finished quest's key is deleted, and the finished quest's ending plays
        // under the new QuestID. That lets ReceptionSceneCange replay the ending after an
        // interruption.
        if (this._isEventQuest) {
            CommonFunc.CreateLoading(false);
            NetworkEventManager.NetworkEventQuestClear(_NowEventID, this._EventQuest[_NowEventID].QuestID, (success, data) => {
                try {
                    if (success) {
                        this._EventQuest[_NowEventID].NextQuest();
                        PlayerPrefs.SetString("EventQuest_" + this._EventQuest[_NowEventID].QuestID, "ED,false");
                        PlayerPrefs.Save();

                        CommonFunc.Obstruction(true, true);
                        string endEventID = MasterDataCenter.getMasterEventQuest[this._EventQuest[this._NowEventID].Operation.OperationEventID][this._EventQuest[this._NowEventID].Progress - 1].EndEventID;
                        PlayerPrefs.DeleteKey("EventQuest_" + _EventQuest[_NowEventID].last_quest_id);
                        StartCoroutine(StartEvent(endEventID, _EventQuest[_NowEventID].QuestID, false));
                        this._isEventQuest = false;
                    } else {
                        Debug.LogError("イベントクエストクリア通知失敗");
                        // On failure the curtain is lifted and _isPerforming cleared, but
                        // _isEventQuest stays true.
                        CommonFunc.Obstruction(false, true);
                        this._isPerforming = false;
                    }
                } catch (Exception ex) {
                    // Exceptions are only logged; finally still removes the loading overlay.
                    Debug.LogException(ex);
                } finally {
                    CommonFunc.DeleteLoading(false);
                }
            });
        }
    }

    /// <summary>
    /// イベントクエストが終了しているか確認
    /// </summary>
    /// <param name="_eventID"></param>
    public bool EventQuestEndCheck(string _eventID) {
        // True only while the event is registered and its end time is later than the current
        // server time.
        bool result = false;
        DateTime now = NetworkManager.GetNetworkDateTime();

        if (this._EventQuest.ContainsKey(_eventID)
            && this._EventQuest[_eventID].endTime > now) {
            result = true;
        }
        return result;
    }

    /// <summary>イベント達成報酬受取</summary>
    public void EventQuestDelivery(string _eventID) {
        // Obstruction(true, true) runs before any check, so it also happens on the early returns.
        CommonFunc.Obstruction(true, true);
        DateTime now = NetworkManager.GetNetworkDateTime();
        if (!this._EventQuest.ContainsKey(_eventID)) {
            Debug.Log("Event Quest Clear Failed : " + _eventID);
            return;
        }
        // An event past its end time is torn down instead of paid.
        if (this._EventQuest[_eventID].endTime <= now) {
            EndOfTheEvent(_eventID);
            return;
        }

        // Stays set until AfetrEvent's failure branch or the ending coroutine clears it.
        this._isPerforming = true;
        // Removes each required item in its count, for slots 1 to 6 up to the first "0".
        for (int i = 1; i <= 6; i++) {
            string itemId = _EventQuest[_eventID].getQuest().SubIDs(i);
            int num = _EventQuest[_eventID].getQuest().Nums(i);

            if (itemId == "0") { break; }
            CommonFunc.RemoveItem(itemId, num);
        }

        // Remembered for AfetrEvent, which reports the clear later.
        _NowEventID = _eventID;
        EventQuestWindow win = CommonFunc.GetUIRoot().GetComponentInChildren<EventQuestWindow>();
        win.deliveryFlg = true;

        // <!-- 達成報酬請求演出 -->
        CommonFunc.CreateEffectQuestClearPayment(win.transform.FindChild("Window/EventQuestInfo/gold").position, EffectQuestClearPayment.Kind.GOLD, int.Parse(_EventQuest[_eventID].getQuest().Gold), win.goldCurve, null, true, false, "EffectQuestClearPayment", null);

        // The gold and EXP effects start at the window's gold and Lv nodes using its curves. The
        // window closes without a sound, and the same amounts are added directly to player data.
        CommonFunc.CreateEffectQuestClearPayment(win.transform.FindChild("Window/EventQuestInfo/Lv").position, EffectQuestClearPayment.Kind.EXP, int.Parse(_EventQuest[_eventID].getQuest().Exp), win.expCurve, null, false, false, "EffectQuestClearPayment", null);

        win.SendMessage("CloseWindowNoSe", SendMessageOptions.DontRequireReceiver);
        PlayerDataCenter.PlayerData.AddGold(int.Parse(_EventQuest[_eventID].getQuest().Gold));
        PlayerDataCenter.PlayerData.AddExp(int.Parse(_EventQuest[_eventID].getQuest().Exp));

        // The character's balloon is removed once rewards are paid.
        Transform charaTran = CommonFunc.GetSceneRootTran().FindChild("Charactor/Event_" + _eventID);
        if (charaTran != null) {
            charaTran.GetComponent<NpcBase>().DestroyBalloon();
        }
    }

    #region [--- ワインボトル降らせ ---]

    /// <summary>
    /// Seconds since the last bottle check; reset after each one-second pass.
    /// </summary>
    float _wishCounter;

    /// <summary>
    /// False on the first pass after entering AreaBeach and true afterwards. A bottle found on
    /// arrival is placed already landed, while one appearing later falls in.
    /// </summary>
    bool _isFirst;

    void WishUpdate() {
        // Leaving the beach resets both flags, so the next visit starts over.
        if (Application.loadedLevelName != "AreaBeach") { _isCreating = false; _isFirst = false; return; }

        if (!CommonFunc.SystemOpenCheckSystem("6010200049")) { return; }

        // No bottle work happens during an event or while an event scene change is pending.
        if (CommonFunc.gameState == CommonFunc.GameState.EVENT
            || CommonFunc.gameState == CommonFunc.GameState.EVENT_SCENE_CHANGE_WAIT) {
            return;
        }

        if (!_isCreating) {
            this._isCurtain = false;
            _isCreating = true;
        }

        this._wishCounter += Time.deltaTime;

        if (this._wishCounter >= 1.0f) {
            Dictionary<string, NetworkEventManager.NetworkEventInformation> openDic = SingletonMonoBehaviour<NetworkEventManager>.Instance.BottleEventOpening;

            DateTime now = NetworkManager.GetNetworkDateTime();

            // With no bottle events, the curtain opens at once.
            if (openDic.Count == 0) {
                this._isCurtain = true;
            }

            // _generation holds at most one event. A new key is added only when it is empty, and
            // its bottle starts right away if now is inside the event window. Known keys whose
            // bottle has not appeared yet are retried each second; one starting exactly now falls
            // in.
            foreach (string key in openDic.Keys) {
                if (!this._generation.ContainsKey(key)) {
                    if (this._generation.Count < 1) {
                        this._generation.Add(key, false);
                        if (openDic[key].dateTimeStart <= now && openDic[key].dateTimeEnd > now) {
                            bool nowStart = this._isFirst ? true : false;
                            StartWishBottleEvent(openDic[key].event_id, nowStart);
                        }
                    } else {
                        Debug.LogError("Size Over");
                    }
                } else {
                    if (!this._generation[key]) {
                        if (openDic[key].dateTimeStart < now && openDic[key].dateTimeEnd > now) {
                            StartWishBottleEvent(openDic[key].event_id, false);
                        } else if (openDic[key].dateTimeStart == now) {
                            StartWishBottleEvent(openDic[key].event_id, true);
                        }
                    }
                }
            }

            // Keys are copied before removal. Entries past their end time are dropped, so a later
            // event can take the single slot.
            foreach (string generKey in new List<string>(this._generation.Keys)) {
                if (openDic[generKey].dateTimeEnd <= now) {
                    this._generation.Remove(generKey);
                }
            }

            this._isFirst = true;
            this._wishCounter = 0.0f;
        }
    }
    /// <summary>ワインボトルが発生しているか確認用</summary>
    Dictionary<string, bool> _generation = new Dictionary<string, bool>(1);

    void StartWishBottleEvent(string eventID, bool _isNowStart) {
        // With a saved date, a bottle appears only from 15:00 server time today and only if the
        // saved date is not later than that; otherwise the curtain opens and nothing spawns.
        // Example: saved yesterday with now 16:00 passes, now 14:00 returns, and exactly 15:00
        // makes it fall in.
        if (PlayerPrefs.HasKey(SAVE_TODAY)) {
            DateTime past = DateTime.Parse(PlayerPrefs.GetString(SAVE_TODAY));
            DateTime now = NetworkManager.GetNetworkDateTime();
            DateTime day = DateTime.Parse(now.Year + "/" + now.Month + "/" + now.Day + " 15:00:00");

            if (now < day || past > day) { this._isCurtain = true; return; }
            if (now == day) { _isNowStart = true; }
        }

        // Unknown event IDs open the curtain and spawn nothing.
        if (!MasterDataCenter.getMasterOperationEvent.ContainsKey(eventID)) {
            this._isCurtain = true;
            Debug.LogError("Wish Bottle OperationEvent ID Failed [ " + eventID + " ]");
            return;
        }

        // Spawns once per event key; the entry is set true after the effect is placed.
        if (!this._generation[eventID]) {
            GameObject wishBottle = UnityEngine.Object.Instantiate(ResourceManager.Load("Prefabs/Effect/Effect_WishBottle")) as GameObject;
            Transform rootObj = CommonFunc.GetSceneRootTran();
            wishBottle.transform.parent = rootObj.FindChild("FrontGround");

            List<MasterBottleDropPoint> dropPoints = MasterDataCenter.getMasterBottleDropPoint["AreaBeach"];
            float x = dropPoints[0].X;
            // A falling bottle starts at y -1000 and cannot be touched until waitTouch(6.0f) ends.
            // iTween moves it to the drop point over 6 s after a 1 s delay, scaling both axes by
            // the root's x scale. Otherwise it sits at AreaBeach's first drop point.
            float y = (_isNowStart) ? -1000.0f : dropPoints[0].Y;
            float z = 1000.0f;
            wishBottle.transform.localPosition = new Vector3(x, y, z);
            wishBottle.transform.localScale = new Vector3(100.0f, 100.0f, 100.0f);
            EffectWishBottle effec = wishBottle.GetComponent<EffectWishBottle>();
            if (_isNowStart) {
                effec.IsTouch = false;
                effec.StartCoroutine(effec.waitTouch(6.0f));
                iTween.MoveTo(wishBottle, iTween.Hash(
                    "x", x * rootObj.transform.localScale.x,
                    "y", dropPoints[0].Y * rootObj.transform.localScale.x,
                    "easeType", "easeOutQuad",
                    "delay", 1.0f,
                    "time", 6.0f
                    ));
            }
            // The world position is stored before the delayed tween moves the bottle.
            effec._pos = wishBottle.transform.position;
            effec._eventId = eventID;

            this._generation[eventID] = true;
        }
        this._isCurtain = true;
    }

    void OpenCurtain() {
        this._isCurtain = true;
    }
    #endregion
}
