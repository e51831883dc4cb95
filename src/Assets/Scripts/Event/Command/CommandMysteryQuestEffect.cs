/*
 * Plays the quest board's mystery-request open or close effect. It then waits a fixed two seconds
 * before returning control to the event manager.
 */
using UnityEngine;

/// <summary>
/// ミステリー依頼演出
/// </summary>
public class CommandMysteryQuestEffect : EventCommand
{
    public static readonly string Id = typeof(CommandMysteryQuestEffect).Name.Replace(Tag, string.Empty);
    /// <summary>
    /// 実行
    /// </summary>
    public override void Exec()
    {
        eventManager.Status = EventManager.StatusType.Wait;

        if (GameObject.Find("QuestBoard") != null)
        {
            // Parameter "0" closes the board; any other value opens it.
            if (param[0] == "0")
            {
                GameObject.Find("QuestBoard").GetComponent<QuestBoardController>().MysteryQuestClose();
            }
            else
            {
                GameObject.Find("QuestBoard").GetComponent<QuestBoardController>().MysteryQuestOpen();
            }
        }
        // AnimEnd is scheduled even when no QuestBoard exists, so the command always ends after
        // two seconds.
        Invoke("AnimEnd", 2.0f);       
    }
    private void AnimEnd()
    {
        eventManager.Status = EventManager.StatusType.Command;
        Finish();
    }
}
