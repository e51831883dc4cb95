/*
 * Walks an existing event character towards a target point at a given speed. It passes MoveEnd to
 * NpcBase.SetTargetPositon as the callback that finishes the command. Parameters are target, x, y
 * (0 if null), direction, speed, wait flag and sound index (-1 if null). With a wait flag of 0,
 * the manager is held in Wait status until MoveEnd runs.
 */
using UnityEngine;

/// <summary>
/// 歩く
/// </summary>
public class CommandCharaActionWalk : EventCommand
{
	public static readonly string Id = typeof(CommandCharaActionWalk).Name.Replace(Tag, string.Empty);

	private enum WaitState
	{
		WAIT,
		THROUGH
	}

	private enum DirType
	{
		LEFT,
		RIGHT
	}
	
	public override void Exec()
	{
		string target = param[0];
		float posX = float.Parse(param[1]);
		float posY = param[2] != null ? float.Parse(param[2]) : 0.0f;
		int dir = int.Parse(param[3]);
		float speed = float.Parse(param[4]);
		int waitFlg = int.Parse(param[5]);
		int seName = param[6] != null ? int.Parse(param[6]) : -1;

		GameObject eventChar = GameObject.Find("EventCharactor/" + target);

		// A speed of 0 or less returns before any sound or status change, and without calling
		// Finish.
		if( speed <= 0 ){ return; }

		SoundManager.Instance.PlaySe((SoundManager.SeName)seName , 1.0f , 1.0f );

		if (waitFlg == (int)WaitState.WAIT) {
			CommonFunc.animationChar = target;
			CommonFunc.animationState = "walk";
		}

		// The distance is measured in the xy plane only, from the character's current local
		// position.
		float dis = Vector2.Distance( new Vector2(eventChar.transform.localPosition.x , eventChar.transform.localPosition.y) , new Vector2(posX , posY) );

		if (waitFlg == (int)WaitState.WAIT) {
			eventManager.Status = EventManager.StatusType.Wait;
		}
		// A distance under 10 units counts as already there. From (0,0), a target of (6,7) is
		// about 9.22 away and ends at once, while (6,8) is exactly 10 and still walks.
		if( dis < 10.0f ){
			MoveEnd();
		}
		else{
			eventChar.GetComponent<NpcBase>().SetTargetPositon(new Vector2(posX , posY) , MoveEnd, string.Empty, speed);
			// The facing is set only when the character actually walks.
			NpcBase npc = null == eventChar ? null : eventChar.GetComponent<NpcBase>();
			switch (dir) {
			case (int)DirType.LEFT:
				npc.BodyLFlip();
				break;
			case (int)DirType.RIGHT:
				npc.BodyRFlip();
				break;
			default:
				break;
			}
		}
	}

	/// <summary>
	/// キャラクターの移動終了時に呼ばれます
	/// </summary>
	/// <param name="param">0番目に実行中のイベント番号</param>
	public void MoveEnd(string param = "")
	{
		eventManager.Status = EventManager.StatusType.Command;
		Finish();
	}
}
