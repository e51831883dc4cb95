/*
 * Handles taps on an expansion-area marker. setPosition stores the area name and may mirror the
 * marker. OnClickEvent joins the current scene name and that area name into a key for the
 * extend-area master data. A non-empty Localize_ID in that entry shows a plain message window. An
 * entry without one goes to CheckAndShow, which either plays a floating notice or opens the area
 * window. A key with no entry opens the window directly. setPosition must run before any click,
 * since areaName feeds both the key and the window.
 */
using UnityEngine;

public class ExtendAreaController : MonoBehaviour
{
	public UISprite sprite;
	private string areaName;
	
	//拡張エリアの左右反転処理
	public void setPosition( string areaName )
	{
	
		this.areaName = areaName;

		// areaName must have at least one character, and only its first character decides
		// mirroring.
		string str = areaName.Substring(0,1);
		if(str == "R" && Application.loadedLevelName!="AreaRemains") {
			transform.SetLocalEulerAngles( 0f, 180f, 0f );
			// Turning the Message child 180° again inside the already turned parent cancels the
			// flip, so its text is not shown mirrored.
			transform.FindChild("Message").SetLocalEulerAngles( 0f, 180f, 0f );
		}
	}
	
	public void OnClickEvent()
	{
		if (Input.touchCount > 1) return;

		//ゲームの状態がイベントならばタップしない
		if (CommonFunc.gameState == CommonFunc.GameState.EVENT) {
			return;
		}
		
		// For example, scene "AreaMine" with area "R1" gives the key "AreaMineR1".
		string key = Application.loadedLevelName + areaName;

		//ピラミッド専用リリースだったらニンフの遺跡への移動ウインドウ
		if (MasterDataCenter.getMasterExtendArea.ContainsKey(key)){
			var extend = MasterDataCenter.getMasterExtendArea;
			string Localize_ID = extend[key].Localize_ID;
			if(!string.IsNullOrEmpty(Localize_ID)){
				var mWind = CommonFunc.CreateWindow("Prefabs/Common/Window/SimpleMessageWindow", "SimpleMessage", SoundManager.SeName.WindowOpen, false).GetComponent<SimpleMessageWindow>();
				mWind.SetData(LocalizeManager.LoadText(Localize_ID));
			}else{
				CheckAndShow(key);
			}
		} 
		else {
			ShowWindow();
		}
	}

	/// <summary>
	/// 拡張機能開放状態だったらウィンドウ、非開放情報だったら吹き出しを出す
	/// </summary>
	/// <param name="key">Key.</param>
	private void CheckAndShow(string key)
	{
		string funcId = MasterDataCenter.getMasterExtendArea[key].FunctionId;

		// There are three outcomes. A locked function with MysteryProgress of 7 or more beeps and
		// plays the floating notice. A locked function below 7 only beeps. A funcId of "0" or an
		// opened function shows the window.
		if(funcId != "0" && !CommonFunc.SystemOpenCheckSystem(funcId) && PlayerDataCenter.PlayerData.MysteryProgress >= 7 )
		{
			SoundManager.Instance.PlaySe(SoundManager.SeName.BEEP);
			string noticeText = string.Empty;
			MasterFunctionReleaseFunctionReleaseCondition masterCondition = null;

			//開放条件があればメッセージを表示
			if(MasterDataCenter.getMasterFunctionReleaseFunctionReleaseCondition.ContainsKey(funcId))
			{
				masterCondition = MasterDataCenter.getMasterFunctionReleaseFunctionReleaseCondition[funcId];
				noticeText = string.Format(LocalizeManager.LoadText("EXTENDAREATEXT_3_ExtendAreaEpisodeNotice"),masterCondition.MysteryProgress);
			}
			else
			{
				// 使われていない機能解放のため注意させる
				Debug.LogWarning(funcId + "の機能解放データがありません");
				noticeText = LocalizeManager.LoadText("EXTENDAREATEXT_7_ExtendAreaEpisodeNotice");
			}

			MainCameraManager mainCameraManager = CommonFunc.GetMainCameraManager();
			Transform messageObj = transform.FindChild("Message");
			TweenPosition pos = messageObj.GetComponent<TweenPosition>();
			TweenAlpha alpha = messageObj.GetComponent<TweenAlpha>();
			// The target y is read before pos.to is overwritten. The tween then restarts at x =
			// 150 from its old start y, scaled to the camera.
			float basePosY = pos.to.y;
			float posX = 150f;
			messageObj.transform.localPosition = new Vector3(posX,pos.from.y);
			messageObj.transform.localScale = Vector3.one * mainCameraManager.CameraScale;
			pos.from = messageObj.transform.localPosition;
			pos.to = new Vector3(posX,basePosY);
			messageObj.gameObject.SetActive(true);
			messageObj.GetComponent<UILabel>().text = noticeText;
			// Resetting both tweens before PlayForward makes a repeated tap replay the notice from
			// the start rather than from its finished state.
			pos.ResetToBeginning();
			alpha.ResetToBeginning();
			pos.PlayForward();
			alpha.PlayForward();
		}
		else if(funcId != "0" && !CommonFunc.SystemOpenCheckSystem(funcId) && PlayerDataCenter.PlayerData.MysteryProgress < 7 )
		{
			// へんなプレイヤーを封印
			SoundManager.Instance.PlaySe(SoundManager.SeName.BEEP);
		}
		else
		{
			ShowWindow();
		}
	}
	
	
	/// <summary>
	/// ウインドウ生成
	/// </summary>
	private void ShowWindow()
	{
		// Nothing happens when the touch check fails. During that tutorial step, the guiding Hand
		// child is removed before the window opens.
		if (CommonFunc.TouchEventCheck("6010200039", true, true, true) == false ) return;
		
		if(CommonFunc.TutorialNo == "3015100150" && transform.FindChild("Hand") != null)
		{
			Destroy(transform.FindChild("Hand").gameObject);
		}

		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok);
		var window = CommonFunc.CreateExtendWindow(ExtendWindowManager.WindowType.AREA);
		window.GetComponent<ExtendWindowManager>().SetAreaName(areaName);
	}
}
