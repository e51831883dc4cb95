/*
 * Returns the scene to its normal state after an event. It stops screen shake and sound effects,
 * resets the camera zoom and limit, removes leftover effect objects, and refreshes the time-of-day
 * icon and weather. It then rebuilds the characters, resets and replays the BGM, and shows the UI
 * again. The work runs in a coroutine with two half-second pauses, and the status stays Wait until
 * the end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 設定リセット
/// </summary>
public class CommandResetSettings : EventCommand
{
    public static readonly string Id = typeof(CommandResetSettings).Name.Replace(Tag, string.Empty);

    /// <summary>
    /// 実行
    /// </summary>
    public override void Exec()
    {
        // The shake flag is cleared at once, before the coroutine's first frame.
        CommonFunc.shakeScreenFlg = false;
        StartCoroutine(this.ResetExe());
    }

    private IEnumerator ResetExe()
    {
        // Wait keeps the event manager from moving on while the reset spans several frames.
        eventManager.Status = EventManager.StatusType.Wait;

        CloudMoveManager cmmController = CommonFunc.GetCloudMoveManager().GetComponent<CloudMoveManager>();

        // SEの再生状態をリセット
        EventManager.se_playing_count = 0;
        // Played count 999 with playing count 0 and no loop is the same stopped state that
        // CommandSe's STOP writes.
        EventManager.se_played_count = 999;
        EventManager.se_loop_flag = false;

        // SEを全て停止
        CommonFunc.GetSoundManager().StopSeAll();

        // Zoom goes back to an orthographic size of 1, and the horizontal camera limit is
        // restored.
        CommonFunc.GetMainCameraManager().SetCameraOrthographicSize(1.0f);
        CommonFunc.cameraLimitFlg = false;

        if (CommonFunc.GetSceneRootTran().FindChild("Effect") != null)
        {
            // 破片になる演出が残っているので、発生したタイミングで必ず消す処理
            GameObject effect = CommonFunc.GetSceneRootTran().FindChild("Effect").gameObject; //エフェクトを獲得
            // A child named Effect is removed whenever one is present under the scene root.
            Destroy(effect);
        }

        // ミステリー進行度が6の場合、MoonJakeを削除
        if ((PlayerDataCenter.PlayerData.MysteryProgress == 6) && (CommonFunc.GetSceneRootTran().FindChild("MoonJake") != null))
        {
            GameObject moon_jake = CommonFunc.GetSceneRootTran().FindChild("MoonJake").gameObject;
            Destroy(moon_jake);
        }

        System.DateTime serverTime = NetworkManager.GetNetworkDateTime();
        System.DayOfWeek dow = serverTime.DayOfWeek;
        // Integer division splits the day into four bands of six hours. Example: hour 13 gives
        // 13/6 = 2, so the range is 0 to 3.
        int daytime = Mathf.FloorToInt(serverTime.Hour / 6);

        // 曜日時間帯iconのリセット
        if (CommonFunc.SystemOpenCheckSystem("6010000020"))
        {
            // The time table is indexed by day of week (0 to 6, starting Sunday) and that band.
            // This runs only when the system check passes.
            PlayerDataCenter.DayTime = MasterDataCenter.getMasterTime[(int)dow, daytime];
        }

        // mysteryquestのidを検索する
        string mysteryQuestId = null;

        MasterKeyQuest t;
        // TryGetValue guards against a key quest that has no master entry, leaving the id null.
        if (PlayerDataCenter.PlayerData.KeyQuest != null && MasterDataCenter.getMasterKeyQuest.TryGetValue(PlayerDataCenter.PlayerData.KeyQuest, out t))
        {
            mysteryQuestId = t.MysteryquestId;
        }

        // mysteryQuestのIdがnullでなく、かつ、PlayerData.EventStatus（イベント状態）がWAIT_MYSTERY_QUESTであれば天気リセットはなし
        if (!string.IsNullOrEmpty(mysteryQuestId) && PlayerDataCenter.PlayerData.EventStatus == CommonFunc.EventState.WAIT_MYSTERY_QUEST)
        {
            // Weather is forced to sunny without a network call when the player is waiting on a
            // mystery quest.
            PlayerDataCenter.Weather = CommonConst.Weather.SUNNY; // ミステリー依頼を受けた後の掲示板はセリフが変わらないので、天気IDが変わると掲示板が違う表示になってしまう対策。(バグ3487対応)
        }
        else
        {
            // Otherwise the weather comes from an asynchronous area-change request. Its callback
            // sets the weather, rebuilds the environment and calls CloudReception, possibly after
            // the waits below.
            NetworkManager.RequestAreaChange((b, w) =>
            {
                PlayerDataCenter.Weather = w;
                EnvironmentEffectManager.SetupEnvironment(CommonConst.Weather.NONE);
                cmmController.CloudReception();
            });
        }

        // キャラクター及び移動状態のリセット
        SetChara();

        // Half a second passes between rebuilding the characters and resetting the BGM.
        yield return new WaitForSeconds(0.5f);

        // BGMのリセット
        CommonFunc.GetGameMain().GetComponent<SoundBgm>().BgmDefaultSetUp();

        // 移動後のBGMの再生
        if (PlayerDataCenter.Weather == CommonConst.Weather.SUNNY)
        {
            // Sunny weather plays the scene BGM; every other weather plays the sub BGM.
            CommonFunc.PlaySceneBgm();
        }
        else // 晴れ以外
        {
            CommonFunc.PlaySubBgm();
        }

        // UI 表示切り替え
        CommonFunc.GetUIRoot().SendMessage("ShowUI", true, SendMessageOptions.DontRequireReceiver);

        // A second half-second pause comes after the UI is shown and before control is handed
        // back.
        yield return new WaitForSeconds(0.5f);
        eventManager.Status = EventManager.StatusType.Command;
        Finish();
    }

    /// <summary>
    /// キャラクター修正
    /// </summary>
    private void SetChara()
    {
        if (CommonFunc.GetSceneRootTran().FindChild("EventCharactor") != null)
        {
            GameObject evCharactor = CommonFunc.GetSceneRootTran().FindChild("EventCharactor").gameObject; //イベントキャラクターを獲得

            if (evCharactor != null)
            {
                // GameObject destroy
                Destroy(evCharactor);
            }
        }
        // キャラクターの再表示
        CommonFunc.GetSceneRootTran().FindChild("Charactor").gameObject.SetActive(true);
        
        // Destroy in Unity is deferred to the end of the frame, so removing children inside this
        // loop does not shift the indices being walked.
        GameObject charas =  GameObject.Find("Charactor");
        if (charas != null)
        {
            // イベント用以外のキャラクター削除
            for (int i = 0; i < charas.transform.childCount; i++)
            {
                GameObject chara = charas.transform.GetChild(i).gameObject;
                // Only children whose names contain "Event_" are kept.
                if (!(chara.name.Contains("Event_")))
                {
                    Destroy(chara);
                }
            }
        }
        

        // Area characters are placed again after the old ones are cleared.
        CommonFunc.SetAreaChara();

        // イベントパソコン立て看板の位置を必要に応じて移動する
        SingletonMonoBehaviour<EventQuestManager>.Instance.UpdateEventQuest();
        // The event quest manager updates its quests and then its reception scene state.
        SingletonMonoBehaviour<EventQuestManager>.Instance.ReceptionSceneCange();
    }
}
