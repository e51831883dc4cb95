/*
 * Event command that turns the action effects of unopened areas on or off: param[0] "0" turns them
 * off and any other value turns them on. It tells the ground manager first. It then walks the
 * direct children of GroundObject and, if present, SeeObject. For each child with GroundActionBase
 * whose area is not open in the current stage, it calls ShowActionEffect on the first collecting,
 * mining or fishing manager found, in that order.
 */
using UnityEngine;

public class CommandAreaActionPointEffect : EventCommand
{
	//コマンド名
	public static readonly string Id = typeof(CommandAreaActionPointEffect).Name.Replace(Tag, string.Empty);

	public override void Exec()
	{
		eventManager.Status = EventManager.StatusType.Wait;

		//拡張エフェクト
		bool flag = true;
		if (param[0] == "0")
		{
			flag = false;
		}
		
		// グローバルの表示処理
		CommonFunc.GetSceneGroundManager().eventExtenShow(flag);

		StageData stagedata = PlayerDataCenter.StageData(Application.loadedLevelName);
		// GroundObject is iterated without a null check, so the scene must contain it; SeeObject
		// is optional.
		Transform groundTrans = CommonFunc.GetSceneRootTran().FindChild("GroundObject");
		Transform ribbonTrans = CommonFunc.GetSceneRootTran().FindChild("SeeObject");

		//地面
		foreach(Transform obj in groundTrans)
		{
			// 地面用処理
			if(obj.GetComponent<GroundActionBase>() != null)
			{
				string areaname = obj.GetComponent<GroundActionBase>().AreaName;
				//※イベントシーン側はelseにいく処理はなし
				if(stagedata.GetAreaData(areaname).IsOpen == false)
				{
					// 解放されていない
					if(obj.GetComponent<CollectingManager>() != null)
					{
						obj.GetComponent<CollectingManager>().ShowActionEffect(flag);
					}
					else if(obj.GetComponent<MiningManager>() != null)
					{
						obj.GetComponent<MiningManager>().ShowActionEffect(flag);
					}
					else if(obj.GetComponent<FishingManager>() != null)
					{
						obj.GetComponent<FishingManager>().ShowActionEffect(flag);
					}
				}
			}
		}
		//空中
		if(ribbonTrans != null)
		{
			foreach(Transform obj in ribbonTrans)
			{
				// 地面用処理
				if(obj.GetComponent<GroundActionBase>() != null)
				{
					string areaname = obj.GetComponent<GroundActionBase>().AreaName;
					//※イベントシーン側はelseにいく処理はなし
					if(stagedata.GetAreaData(areaname).IsOpen == false)
					{
						// 解放されていない
						if(obj.GetComponent<CollectingManager>() != null)
						{
							obj.GetComponent<CollectingManager>().ShowActionEffect(flag);
						}
						else if(obj.GetComponent<MiningManager>() != null)
						{
							obj.GetComponent<MiningManager>().ShowActionEffect(flag);
						}
						else if(obj.GetComponent<FishingManager>() != null)
						{
							obj.GetComponent<FishingManager>().ShowActionEffect(flag);
						}
					}
				}
			}
		}

		eventManager.Status = EventManager.StatusType.Command;

		Finish();
	}
}
