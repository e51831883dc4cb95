/*
 * Ends a conversation. After the key-quest end event it moves the player to waiting for the next
 * event, restores the normal game state and saves; it then clears the talk flag, hides itself, and
 * opens HokoraWindow when param[0] is "1".
 */
using UnityEngine;

/// <summary>
/// 会話終了
/// </summary>
public class CommandTalkEnd : Command
{
	public static readonly string Id = typeof(CommandTalkEnd).Name.Replace(Tag, "");

	public override void Exec()
	{
		talk.Status = TalkManager.StatusType.Wait;

		if (PlayerDataCenter.PlayerData.EventStatus == CommonFunc.EventState.FINISH_KEYQUEST_END_EVENT)
		{
			PlayerDataCenter.PlayerData.EventStatus = CommonFunc.EventState.WAIT_KEYQUEST_BEFORE_EVENT;
			CommonFunc.gameState = CommonFunc.GameState.NORMAL;
			CommonFunc.UIWindow = null;
			PlayerDataCenter.SavePlayerData(6, b => Debug.Log("RequestUserSave : " + (b ? "Success" : "Failed")));
		}

        CommonFunc.talkEventOnFlg = false;
        gameObject.SetActive(false);
		talk.Status = TalkManager.StatusType.Command;

		// The length check lets the command run with no parameters.
		if( 0 < param.Length && param[0] == "1" )
		{
			CommonFunc.CreateWindow( "Prefabs/Common/Window/HokoraWindow", "HokoraWindow", SoundManager.SeName.WindowOpen);
		}

		Finish();
	}
}
