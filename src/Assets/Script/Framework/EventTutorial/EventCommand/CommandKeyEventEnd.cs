/*
 * Takes one step of the key-quest flow, chosen by param[0], then finishes at once. "0" starts the
 * end event, first starting tutorial 3015100001 if mystery progress is 6 or less. "1" ends that
 * event. Any other value is treated as a key id, which is added before the start conversation
 * begins.
 */
using UnityEngine;


public class CommandKeyEventEnd : EventCommand
{
	public static readonly string Id = typeof(CommandKeyEventEnd).Name.Replace(Tag, string.Empty);

	public override void Exec()
	{
		eventManager.Status = EventManager.StatusType.Wait;

		string keyParam = param[0];

		if( keyParam == "0" ){
			// チュートリアル終了
			if( PlayerDataCenter.PlayerData.MysteryProgress <= 6 ){
				CommonFunc.StartTutorial("3015100001");
			}

			// 鍵に関する会議
			CommonFunc.StartKeyQuestEventEnd();
		}
		else if( keyParam == "1" ){
			// 最後の会議への会話イベント
			// 強制閉じ
			CommonFunc.EndKeyQuestEventEnd();
		}
		else{
			// 次　keyParam -> keyType
			// 鍵をもらう
			CommonFunc.AddKeyQuest(keyParam);
			
			// もらうときの会話
			CommonFunc.StartKeyQuestEventStart();
		}

		eventManager.Status = EventManager.StatusType.Command;
		Finish();
	}
}
