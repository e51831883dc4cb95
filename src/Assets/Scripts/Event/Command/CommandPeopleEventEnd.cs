/*
 * Finishes a special transition for a key person. It clears the wait flag and updates quests, then
 * saves player data only when the first parameter is "1".
 */
using UnityEngine;

using System;
/// <summary>
/// 要人特殊遷移終了
/// </summary>
public class CommandPeopleEventEnd : EventCommand
{
    public static readonly string Id = typeof(CommandPeopleEventEnd).Name.Replace(Tag, string.Empty);

    /// <summary>
    /// 実行
    /// </summary>
    public override void Exec()
    {
        eventManager.Status = EventManager.StatusType.Wait;

        CommonFunc.isWaitPeopleQuestAfterEvent = false;

        // 受託直後依頼が受託済みか否か
        string ox_flag_str = param[0];

        CommonFunc.UpdateQuest();
        
        // The save is started but not awaited: the status returns to Command and Finish runs
        // before its callback.
        if (ox_flag_str == "1")
        {
            PlayerDataCenter.SavePlayerData(6, (b) =>
            {
                Debug.Log("RequestUserSave : " + (b ? "Success" : "Failed"));
            });
        }
            
        // コマンド終了
        eventManager.Status = EventManager.StatusType.Command;
        Finish();
    }
}
