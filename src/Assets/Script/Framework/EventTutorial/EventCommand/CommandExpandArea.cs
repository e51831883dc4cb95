/*
 * Unlocks the next area on one side of a stage. param[0] is the stage id and param[1] is an area
 * name made of one direction letter and two digits. The pair must exist as a key in the
 * extend-area master. The side's stored open area moves on by one, the ground manager opens the
 * named area, and the command finishes after a one-second coroutine.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 立ち入りが許されている範囲を増やします
/// </summary>
public class CommandExpandArea : EventCommand 
{
	public static readonly string Id = typeof(CommandExpandArea).Name.Replace(Tag,string.Empty);

	public override void Exec()
	{
		// ex:Area1-1 ,L09
		string stageId = param[0];
		string openAreaName = param[1];

		string direction = openAreaName.Substring(0 , 1);
		// The code uses exactly two characters after the letter, for example "09" from "L09".
		string areaIdStr = openAreaName.Substring(1 , 2);

		/// キーが見つからない場合は解放できない場所かもしれないのでエラーで止める
		if( !MasterDataCenter.getMasterExtendArea.ContainsKey(stageId + openAreaName)){
			Debug.LogError("Cannot open area");
			return;
 		}

		/// プレイヤーデータの書き換え
		if( direction == "L" ){
			// For example, L09 stores L10, and L05 stores L06. The number is padded to two digits.
			PlayerDataCenter.StageData(stageId).LeftOpenArea = direction + string.Format("{0:d2}", int.Parse(areaIdStr) + 1);
		}
		else if( direction == "R" ){
			PlayerDataCenter.StageData(stageId).RightOpenArea = direction + string.Format("{0:d2}", int.Parse(areaIdStr) + 1);
		}

		/// エリアオブジェクトの生成
		GroundManager groundManager = CommonFunc.GetSceneGroundManager();
		// The area is opened even when the letter is neither L nor R; in that case the player data
		// is left unchanged.
		groundManager.OpenArea(openAreaName);

		eventManager.Status = EventManager.StatusType.Wait;
		StartCoroutine(ExpandEnd());
	}

	public IEnumerator ExpandEnd()
	{
		// The manager stays in Wait status for this one second and is then handed back to Command.
		yield return new WaitForSeconds(1f);
		eventManager.Status = EventManager.StatusType.Command;
		Finish();
	}
}
