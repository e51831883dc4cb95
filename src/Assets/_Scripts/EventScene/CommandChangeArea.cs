/*
 * Event command that moves the event to the scene named in param[0]. A different scene is loaded
 * with the manager left in Wait and the game state set to EVENT_SCENE_CHANGE_WAIT, so the command
 * only completes when SceneChangeEnd is called after the load. The current scene skips loading and
 * runs SceneChangeEnd at once.
 */
using UnityEngine;

public class CommandChangeArea : EventCommand
{
	//コマンド名
	public static readonly string Id = typeof(CommandChangeArea).Name.Replace(Tag, string.Empty);

	public override void Exec()
	{
		string changeAreaName = param[0];

		if(changeAreaName != Application.loadedLevelName)
		{
			eventManager.Status = EventManager.StatusType.Wait;
			CommonFunc.isLoad = true;
			CommonFunc.gameState = CommonFunc.GameState.EVENT_SCENE_CHANGE_WAIT;
			CommonFunc.prevSceneName = Application.loadedLevelName;
			Application.LoadLevel(changeAreaName);
		}
		else
		{
			changeAreaName = "";
			SceneChangeEnd();
			eventManager.Status = EventManager.StatusType.Command;

			Finish();
		}
	}

	/// <summary>
	/// Hides the scene's Charactor object, places the event character, shows the UI again and
	/// resumes the queue. Event ids starting with "3050" seat the character near a house using
	/// characters 8 and 9 of the id, so those ids must be at least ten characters long.
	/// </summary>
	public void SceneChangeEnd()
	{
		GameObject victim = CommonFunc.GetSceneRootTran().FindChild("Charactor").gameObject;
		victim.SetActive(false);

		//次のシーンにイベントキャラが存在する場合はそのキャラを表示する
		if (PlayerDataCenter.PlayerData.NowEventId.Substring(0, 4) == "3050")
		{
			//近くの家にイベントキャラを座らせる
			CommonFunc.SetEventCharaNearHouse(PlayerDataCenter.PlayerData.NowEventId.Substring(8, 2));
		}
		else if (CommonFunc.GetSceneRootTran().FindChild("EventCharactor") == null)
		{
			// Other events create the event character only when no EventCharactor child exists
			// yet, so it is never duplicated.
			CommonFunc.CreateEventCharactorObject();
		}

		CommonFunc.GetUIRoot().SendMessage("ShowUI", false, SendMessageOptions.DontRequireReceiver);

		//次シーン
		eventManager.Status = EventManager.StatusType.Command;

		Finish();
	}


	public override void Update()
	{
	}
}
