/*
 * Shows the key-quest event on the quest board when the current scene is AreaHome. It resets the
 * game state to normal first and hands control back in the same call.
 */
using UnityEngine;
using System;

/// <summary>
/// 掲示板のキークエストイベント表示
/// </summary>
public class CommandShowCharaBalloon : EventCommand
{
    public static readonly string Id = typeof(CommandShowCharaBalloon).Name.Replace(Tag, string.Empty);

    /// <summary>
    /// 実行
    /// </summary>
    public override void Exec()
    {
        eventManager.Status = EventManager.StatusType.Wait;

        // モード移動できるようにしとかないとダメ
        CommonFunc.gameState = CommonFunc.GameState.NORMAL;

        // Outside AreaHome only the game state changes. Inside it, QuestBoard is assumed to exist,
        // since Find's result is used without a check.
        if (Application.loadedLevelName == "AreaHome")
        {
            // 掲示板の表示切り替え
            GameObject.Find("QuestBoard").GetComponent<QuestBoardController>().ShowKeyQuestEvent();
        }
        
        eventManager.Status = EventManager.StatusType.Command;
        Finish();
    }
}
