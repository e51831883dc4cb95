/*
 * Sets the event manager to Wait and switches to the MysteryQuest scene. Exec never ends the
 * command; the public CommandEnd restores Command status and calls Finish.
 */
using UnityEngine;

/// <summary>
/// ミステリー依頼ミニゲーム遷移
/// </summary>
public class CommandMysteryQuest : EventCommand
{
    public static readonly string Id = typeof(CommandMysteryQuest).Name.Replace(Tag, string.Empty);

    /// <summary>
    /// 実行
    /// </summary>
    public override void Exec()
    {
        eventManager.Status = EventManager.StatusType.Wait;

        // ミステリー依頼のミニゲームに遷移
        CommonFunc.SceneChange("MysteryQuest");
    }

    /// <summary>
    /// コマンド終了
    /// </summary>
    public void CommandEnd()
    {
        eventManager.Status = EventManager.StatusType.Command;
        Finish();
    }
}
