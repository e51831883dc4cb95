/*
 * Places a named event character at a local position, turns it left or right, plays a sound and
 * starts its Joy animation. Parameters are read by position: target, x, y (0 if null), direction,
 * animation number, wait flag and sound index (-1 if null). Exec never calls Finish, so the
 * command stays open until MoveEnd returns the manager to Command status and finishes it.
 */
using UnityEngine;

/// <summary>
/// 喜び:Joy
/// </summary>
public class CommandCharaActionJoy : EventCommand
{
	/// <summary>
	/// The command's identifier is the class name with the base class's Tag text removed.
	/// </summary>
	public static readonly string Id = typeof(CommandCharaActionJoy).Name.Replace(Tag, string.Empty);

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
		int animNo = int.Parse(param[4]);
		int waitFlg = int.Parse(param[5]);
		int seName = param[6] != null ? int.Parse(param[6]) : -1;

		GameObject eventChar = GameObject.Find("EventCharactor/" + target);
		Vector3 txPos = new Vector3(posX, posY, 0);

		SoundManager.Instance.PlaySe((SoundManager.SeName)seName , 1.0f , 1.0f );

		// A wait flag of 0 (WAIT) stores the target and the state "joy" in CommonFunc's shared
		// animation fields. A flag of 1 (THROUGH) skips this.
		if (waitFlg == (int)WaitState.WAIT) {
			CommonFunc.animationChar = target;
			CommonFunc.animationState = "joy";
		}

		if (eventChar != null) {
			eventChar.transform.localPosition = txPos;
		} else {
			// When no child of that name exists under EventCharactor, the character is spawned at
			// the position and then looked up again.
			CommonFunc.ShowEventChara(target , txPos);
			eventChar = GameObject.Find("EventCharactor/" + target);
		}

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
		npc.SetAnimation(NpcBase.AnimationTypeNpc.Joy, animNo, string.Empty);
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
