/*
 * Event command that stores param[0] as the CommonConst.Weather value, resets environment effects
 * and refreshes the clouds. After half a second it plays the scene BGM and updates the background
 * color. Finish runs only then.
 */
using UnityEngine;
using System.Collections;

public class CommandChangeWeather : EventCommand
{
	//コマンド名
	public static readonly string Id = typeof(CommandChangeWeather).Name.Replace(Tag, string.Empty);

	public override void Exec()
	{
		int weather = int.Parse(param[0]);

		StartCoroutine(setWeather((CommonConst.Weather)weather));
	}
   
	private IEnumerator setWeather(CommonConst.Weather weather)
	{
		CloudMoveManager cmmController = CommonFunc.GetCloudMoveManager().GetComponent<CloudMoveManager>();
		PlayerDataCenter.Weather = weather;
		EnvironmentEffectManager.SetupEnvironment(CommonConst.Weather.NONE);


		cmmController.CloudReception();
		//一フレ数秒待って雲に天気を反映させ、音を変更する
		yield return new WaitForSeconds(0.5f);
		CommonFunc.PlaySceneBgm();
		CommonFunc.GetSceneRootTran().gameObject.GetComponent<SceneBase>().SetBackGroundColor();
        Finish();
	}
}
