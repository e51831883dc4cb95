/*
 * Fades the whole screen out or in for an event script, hiding the UI first. param[0] picks the
 * kind: 0 is out and 1 is in, and an empty value logs and falls back to 0. param[1] indexes
 * color_list, where 0 is black and 1 is white, and an empty value keeps black. Both fades hold the
 * event manager in Wait status while CommonFunc runs a 0.5 second fade. Each then finishes from
 * its completion callback, which returns the status to Command.
 */
using UnityEngine;

/// <summary>
/// 画面全体にフェードをかけるコマンド
/// </summary>
public class CommandEventFade : EventCommand
{
	public static readonly string Id = typeof(CommandEventFade).Name.Replace(Tag,string.Empty);

	/// <summary>
	/// フェードの種類
	/// </summary>
	public enum FadeKind
	{
		FadeOut,
		FadeIn
	};

	private const int EVENT_END = 1;
	/// <summary>
	/// The indices in this list must match the colour numbers that scripts pass in param[1].
	/// </summary>
	private Color[] color_list = new Color[]{ Color.black , Color.white};

	/// <summary>
	/// <param 0>0:fadeout 1:fadein </param>
	/// <param 1>color</param>
	/// <param 2>speed</param>
	/// </summary>
	public override void Exec()
	{
		int fadeType = 0;
		Color fadeColor = color_list[0];

		CommonFunc.GetUIRoot().SendMessage("ShowUI",false,SendMessageOptions.DontRequireReceiver);

		if( param[0] == null || param[0] == string.Empty ){
			Debug.Log("No parameter is in param[0] of CommandEventFade");
		}
		else{
			fadeType = int.Parse(param[0]);
		}
		if( param[1] != null && param[1] != string.Empty ){
			fadeColor = color_list[int.Parse(param[1])];
		}
		
		// A fade type other than 0 or 1 matches no case, so no fade starts and Finish is not
		// reached from here.
		switch (fadeType) {
		case (int)FadeKind.FadeOut:
			FadeOut(fadeColor);
			break;
		case (int)FadeKind.FadeIn:
			FadeIn(fadeColor);
			break;
		}
	}

	public void FadeOut(Color color){
		// If an object named Fader already exists, no new fade starts and the completion step runs
		// straight away.
		if (UnityEngine.GameObject.Find ("Fader") == null) {
			eventManager.Status = EventManager.StatusType.Wait;
			CommonFunc.FadeOut(OnFadeOutComplete, null, 0.5f, true, color, true);
		}else{
			OnFadeOutComplete();
		}
	}

	/// <summary>
	/// Whichever way the fade-out ended, this resets the main camera to the origin with
	/// orthographic size 1. It also removes a MoonJake object if one exists, and then finishes the
	/// command.
	/// </summary>
	public void OnFadeOutComplete(string tmp = "")
	{
		// 必ずやる
		GameObject mainCamera = CommonFunc.GetMainCamera();
		mainCamera.transform.position = Vector3.zero;
		mainCamera.GetComponent<Camera>().orthographicSize = 1f;
		if(GameObject.Find("MoonJake"))Destroy(GameObject.Find("MoonJake"));

		eventManager.Status = EventManager.StatusType.Command;
		Finish();
	}

	/// <summary>
	/// 戻す
	/// </summary>
	/// <param name="color">Color.</param>
	public void FadeIn(Color color){
		if(CommonFunc.fadeWaitFlg == false){
			eventManager.Status = EventManager.StatusType.Wait;
			// fadeWaitFlg stays true for the whole fade and is cleared again in OnFadeInComplete.
			CommonFunc.fadeWaitFlg = true;
		}
		eventManager.Status = EventManager.StatusType.Wait;
		CommonFunc.FadeIn(OnFadeInComplete, null, 0.5f, true, color, true);

		//アイリスアウトのとき正面にアイリスアウトがのこっているので
		GameObject iris_out = GameObject.Find("IrisOut");
		if(iris_out != null){
			Destroy(iris_out);
		}
	}

	public void OnFadeInComplete(string tmp = "")
	{
		//降臨窓の場合はタイトル画面から呼ばれたとき窓をとる
		if (CommonFunc.UIWindow != null && CommonFunc.UIWindow.name == "TalkWindow")
		{
			CommonFunc.UIWindow = null;
		}
		eventManager.Status = EventManager.StatusType.Command;
		// The manager's status is restored and the shared flag is cleared before Finish is called.
		CommonFunc.fadeWaitFlg = false;
		Finish();
	}
}
