/*
 * Opens a talk window for the story id in the first parameter, sets the talk-event flag, and hands
 * control straight back without waiting for the talk to end.
 */
using UnityEngine;

/// <summary>
/// 会話表示
/// </summary>
public class CommandShowTalk : EventCommand
{
    public static readonly string Id = typeof(CommandShowTalk).Name.Replace(Tag, string.Empty);

    /// <summary>
    /// 実行
    /// </summary>
    public override void Exec()
    {
        eventManager.Status = EventManager.StatusType.Wait;

        string storyId = param[0]; //会話の再生ＩＤ

        CommonFunc.CreateTalkWindow(storyId, false);

        //会話イベント発生時画面が暗くなるのを防ぐための処理
        CommonFunc.talkEventOnFlg = true;

        eventManager.Status = EventManager.StatusType.Command;
        Finish();
    }
}
