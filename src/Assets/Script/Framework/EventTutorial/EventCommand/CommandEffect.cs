/*
 * Plays or removes a named effect prefab for an event script. Exec loads Prefabs/Effect/<name>.
 * Kind 0 instantiates it under an Effect child of the scene root at (x, y, 0). Kind 1 destroys the
 * child of Effect that carries that name, and any other kind does nothing. Every path, including a
 * failed load, ends through CommandEnd.
 */
using UnityEngine;

/// <summary>
/// エフェクト
/// </summary>
public class CommandEffect : EventCommand 
{
	public static readonly string Id = typeof(CommandEffect).Name.Replace(Tag, string.Empty);

	private string effect_name;
	private int kind;
	private float posX;
	private float posY;

	/// <summary>
	/// This field is static, so every CommandEffect instance shares it. It is set just before
	/// EffectPlay reads it.
	/// </summary>
	private static Vector3 pos;	//エフェクト発生pos
	private enum EffectStatus
	{
		PLAY,	//エフェクト表示
		STOP	//表示しない
	}

	/// <summary>
	/// エフェクトコマンドは、再生かストップの2種類です
	/// 0:effect_name、1:kind、2:posx、3:posy
	/// </summary>
	public override void Exec()
	{
		eventManager.Status = EventManager.StatusType.Wait;

		effect_name = param[0];
		kind = int.Parse(param[1]);
		posX = float.Parse(param[2]);
		posY = float.Parse(param[3]);

		UnityEngine.Object obj = ResourceManager.Load( "Prefabs/Effect/" + effect_name);
		// If the prefab cannot be loaded, both playing and stopping are skipped, and the command
		// still ends.
		if( obj == null ){ CommandEnd(); return; }

		switch ((EffectStatus)kind){
		case EffectStatus.PLAY:
			pos = new Vector3(posX , posY , 0);
			EffectPlay(obj);
			break;
		case EffectStatus.STOP:
			EffectDestroy(obj);
			break;
		default:
			break;
		}

		CommandEnd();
	}


	private void EffectPlay(Object effect_obj){
		// Creates the Effect container on first use, with unit scale and zero position, so effects
		// are placed relative to the scene root.
		if (CommonFunc.GetSceneRootTran().FindChild("Effect") == null) {
			GameObject rootObj = new GameObject("Effect");
			rootObj.transform.parent = CommonFunc.GetSceneRootTran().transform;
			rootObj.transform.localScale = Vector3.one;
			rootObj.transform.localPosition = Vector3.zero;
		}
		
		GameObject effect_object = Instantiate(effect_obj) as GameObject;
		effect_object.transform.parent = CommonFunc.GetSceneRootTran().FindChild("Effect").transform;
		effect_object.transform.localScale = Vector3.one;
		effect_object.transform.localPosition = pos;

		// Naming the instance after the effect lets a later STOP command find it at Effect/<name>.
		effect_object.name = effect_name;
	}

	private void EffectDestroy(Object effect_obj){
		if(effect_obj != null)
		{
			// The lookup finds one child by name, so if the same effect was played twice, one STOP
			// removes one instance.
			Transform deleteEffect = CommonFunc.GetSceneRootTran().FindChild("Effect/" + effect_name);
			if( deleteEffect == null )
			{
				return;
			}
			GameObject deleteObj = deleteEffect.gameObject;
			Destroy(deleteObj);
		}
	}

	private void CommandEnd(){
		// Returns the manager to Command status before finishing, undoing the Wait status set at
		// the start of Exec.
		eventManager.Status = EventManager.StatusType.Command;
		Finish();
	}
}
