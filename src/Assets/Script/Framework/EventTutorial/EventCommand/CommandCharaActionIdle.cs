/*
 * Places a named event character at a local position and turns it left or right. If no child of
 * that name exists under EventCharactor, it spawns the character through
 * CommonFunc.ShowEventChara. It then sets the Idle animation and finishes at once. Parameters are
 * target, x, y (0 if null) and direction.
 */
using UnityEngine;

/// <summary>
/// 待機
/// </summary>
public class CommandCharaActionIdle : EventCommand
{
	public static readonly string Id = typeof(CommandCharaActionIdle).Name.Replace(Tag, string.Empty);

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

		GameObject eventChar = GameObject.Find("EventCharactor/" + target);
		Vector3 txPos = new Vector3(posX, posY, 0);

		if (eventChar != null) {
			eventChar.transform.localPosition = txPos;
		} else {
			CommonFunc.ShowEventChara(target , txPos);
			eventChar = GameObject.Find("EventCharactor/" + target);
		}

		NpcBase npc = null == eventChar ? null : eventChar.GetComponent<NpcBase>();
		// Direction 0 flips the body left and 1 flips it right. Any other value keeps the current
		// facing.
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
		npc.SetAnimation(NpcBase.AnimationTypeNpc.Idle, 0, string.Empty);
		
		Finish();
	}
}
