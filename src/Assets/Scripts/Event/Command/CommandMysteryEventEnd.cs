/*
 * Closes a mystery-request event and decides the player's next event state. If the state is
 * MYSTERY_END_EVENT, a zero failure count leads to the key-quest wait and any failures lead to
 * another mystery wait with a cool-down. The quest board is then refreshed and the data saved. In
 * any other state, a failure is counted, the cool-down set, and after the save the game moves to
 * the MysteryQuest scene, unless that system is not open. The status stays Wait until a save
 * callback returns it to Command and calls Finish.
 */
using UnityEngine;

using System;
/// <summary>
/// ミステリー特殊遷移終了
/// </summary>
public class CommandMysteryEventEnd : EventCommand
{
    public static readonly string Id = typeof(CommandMysteryEventEnd).Name.Replace(Tag, string.Empty);

    /// <summary>
    /// 実行
    /// </summary>
    public override void Exec()
    {
        // Wait is held across the asynchronous save. Each save callback below restores Command.
        eventManager.Status = EventManager.StatusType.Wait;
        CommonFunc.EventState nowEventState = PlayerDataCenter.PlayerData.EventStatus;

        // 「ミステリー依頼完了イベント」の実行開始時は
        if (nowEventState == CommonFunc.EventState.MYSTERY_END_EVENT)
        {
            if (PlayerDataCenter.PlayerData.MysteryQuestFaildCount == 0)
            {
                // 失敗回数が0回であれば「真の親愛度イベント待機中」
                PlayerDataCenter.PlayerData.EventStatus = CommonFunc.EventState.WAIT_KEYQUEST_BEFORE_EVENT;
            }
            else
            {
                // 失敗回数が1回以上であれば「次のミステリー依頼待機中」にする
                PlayerDataCenter.PlayerData.EventStatus = CommonFunc.EventState.WAIT_MYSTERY_QUEST;
                // The cool-down end is now plus the master CoolTime parsed as an integer. Example:
                // now 1000 with CoolTime "300" gives 1300, in whatever units GetNowTime uses.
                string mysteryQuestId = MasterDataCenter.getMasterKeyQuest[PlayerDataCenter.PlayerData.KeyQuest].MysteryquestId;
                // リキャスト時間を加算する
                PlayerDataCenter.PlayerData.MysteryQuestEndCoolTime = CommonFunc.GetNowTime() + int.Parse(MasterDataCenter.getMasterMysteryQuest[mysteryQuestId].CoolTime);
            }
            // 今のお手つきの掲示板だと、まだ「ミステリー依頼」が表示されないので読み込む
            if (GameObject.Find("QuestBoard") != null)
            {
                // The board is refreshed only if a QuestBoard object exists in the scene.
                GameObject.Find("QuestBoard").GetComponent<QuestBoardController>().UpdateKeyQuestBord();
            }
            // データをセーブして
            PlayerDataCenter.SavePlayerData(6, (b) =>
            {
                // ゲーム進行状況を通常にし
                CommonFunc.gameState = CommonFunc.GameState.NORMAL;

                Debug.Log("RequestUserSave : " + (b ? "Success" : "Failed"));
                // クエストの進行待ちを解除して
                CommonFunc.UpdateQuest();
                // コマンド終了
                eventManager.Status = EventManager.StatusType.Command;
                Finish();
            });
        }
        else
        {
            // Counting the failure here means a later MYSTERY_END_EVENT goes to WAIT_MYSTERY_QUEST
            // rather than the key-quest wait.
            PlayerDataCenter.PlayerData.MysteryQuestFaildCount++;

            string mysteryQuestId = MasterDataCenter.getMasterKeyQuest[PlayerDataCenter.PlayerData.KeyQuest].MysteryquestId;
            // リキャスト時間を加算する
            PlayerDataCenter.PlayerData.MysteryQuestEndCoolTime = CommonFunc.GetNowTime() + int.Parse(MasterDataCenter.getMasterMysteryQuest[mysteryQuestId].CoolTime);

            // ミステリークエストの機能解放チェック
            if(!CommonFunc.SystemOpenCheckSystem("6010200046")) 
            { 
                Debug.LogError("ミニゲーム機能解放条件を満たしていません。6010200046");
                // Even when the system check fails, the failure count and cool-down are still
                // saved before the command ends.
                PlayerDataCenter.SavePlayerData(6, (b) =>
                {
                    Debug.Log("RequestUserSave : " + (b ? "Success" : "Failed"));
                    // コマンド終了
                    eventManager.Status = EventManager.StatusType.Command;
                    Finish();
                });
                // Returning stops the second save and the scene change below from also running.
                return;
            }

            // データをセーブして
            PlayerDataCenter.SavePlayerData(6, (b) =>
            {
                Debug.Log("RequestUserSave : " + (b ? "Success" : "Failed"));
                // ミステリー依頼のミニゲームに遷移
                CommonFunc.SceneChange("MysteryQuest");
                // コマンド終了
                eventManager.Status = EventManager.StatusType.Command;
                Finish();
            });
        }
    }
}
