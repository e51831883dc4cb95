/*
 * Event command that sets daytime for param[0] 0 or night for 1 and resets weather effects to
 * none. It then refreshes clouds, background color and BGM to match. Any other value leaves the
 * time unchanged but still runs the refresh.
 */
using UnityEngine;

public class CommandChangeBg : EventCommand
{
	//コマンド名
	public static readonly string Id = typeof(CommandChangeBg).Name.Replace(EventCommand.Tag, string.Empty);

	public override void Exec()
	{
		int changeBg = int.Parse(param[0]);
		
		//背景切り替え
		switch (changeBg)
		{
		case 0:
			PlayerDataCenter.DayTime = CommonConst.DayTime.DAYTIME;
			EnvironmentEffectManager.SetupEnvironment(CommonConst.Weather.NONE);

			break;
		case 1:
			PlayerDataCenter.DayTime = CommonConst.DayTime.NIGHT;
			EnvironmentEffectManager.SetupEnvironment(CommonConst.Weather.NONE);
			break;
		default:
			break;
		}


		CommonFunc.GetCloudMoveManager().CloudReception();
		
		CommonFunc.GetSceneRootTran().gameObject.GetComponent<SceneBase>().SetBackGroundColor();

		CommonFunc.PlayBgm();
		//次シーン
		Finish();
	}

}
