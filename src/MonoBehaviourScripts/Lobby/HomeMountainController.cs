/*
 * Scales and slides the home mountain background as the main camera zooms and pans. Start waits
 * for main init and ground creation and fetches the camera and ground managers. On the first
 * LateUpdate after main init with area master data loaded, it reads the current scene's left and
 * right area limits and turns them into camera x limits. Every LateUpdate after main init, it
 * updates the background's scale and x position from the camera.
 */
using UnityEngine;
using System.Collections;

public class HomeMountainController : MonoBehaviour {
	[SerializeField]
	private float _size = 0f;
	private MainCameraManager mainCameraManager;
	private GroundManager groundManager;
	
	[SerializeField]private float _magnification = 2.0f;					// エリア遷移時の背景拡大倍率
	
	private bool _init = false;

	private int left_max = 0;
	private int right_max = 0;

	private float limitR;
	private float limitL;

	private System.Collections.IEnumerator Start()
	{
		// メインの初期化が終わるまで待つ.
		while(!GameMain.InitLoadFlg)
			yield return null;

		groundManager = CommonFunc.GetSceneGroundManager();
		mainCameraManager = CommonFunc.GetMainCameraManager();

		// 地面構築が完了するまで待つ.
		while( !groundManager.isCreated )
			yield return null;
	}

	private void LateUpdate()
	{
		if (_init == false && MasterDataCenter.getMasterArea != null)
		{
			if (!GameMain.InitLoadFlg)
			{
				return ;
			}

			MasterArea data = MasterDataCenter.getMasterArea[Application.loadedLevelName];

			// The area codes are parsed after dropping their first character, so the rest must be
			// an integer or int.Parse throws.
			left_max = int.Parse(data.LeftMaxArea.Substring(1));
			right_max = int.Parse(data.RightMaxArea.Substring(1));

			// Each area step is 294 NGUI units, plus two extra steps. The result is converted to
			// camera units, and half the camera width is taken off so the limit is where the
			// view's edge reaches the area's end.
			limitR = ((right_max * 294f) + 294f*2)/CommonConst.CameraPixelToNGUIRatio - mainCameraManager.CameraWidth/2;
			limitL = ((left_max * 294f) + 294f*2)/CommonConst.CameraPixelToNGUIRatio - mainCameraManager.CameraWidth/2;
			_init = true;
		}

		if(GameMain.InitLoadFlg)
		{
			/// スケール値.
			float limitScale = Mathf.Min(mainCameraManager.LimitScale, 2f);
			// Example: with a LimitScale of 3 and the default 2, both limitScale and magnification
			// are 2. A CameraScale of 1.5 then gives 0.5 and a scale of 1.5.
			float magnification= Mathf.Min(limitScale, _magnification);
			float changeScaleValue = Mathf.InverseLerp(1f, limitScale, mainCameraManager.CameraScale);
			float scale = Mathf.Lerp(1f, magnification, changeScaleValue);
			this.gameObject.transform.localScale = Vector3.one * scale;
			
			int offsetFlip = 1;
			float changePositionValue = 0;
			// The side is chosen by the camera's NGUI x, and progress toward that side's limit is
			// measured with the camera-space x.
			if(mainCameraManager.CameraPositionNGUI.x > 0)
			{
				changePositionValue = Mathf.InverseLerp(0, limitR, mainCameraManager.CameraPosition.x);
			}
			else
			{
				changePositionValue = Mathf.InverseLerp(0, limitL, -mainCameraManager.CameraPosition.x);
				offsetFlip = -1;
			}
			float spriteSizeNGUI = _size * scale;
			// The shift grows to half of the amount by which the scaled sprite is wider than the
			// view. It reaches that full amount when the camera reaches the side's limit, and is
			// applied away from the camera's direction by offsetFlip.
			float posChangeValue = Mathf.Lerp(0, (spriteSizeNGUI - (mainCameraManager.CameraWidth * CommonConst.CameraPixelToNGUIRatio))*0.5f, changePositionValue);
			this.gameObject.transform.localPosition = new Vector3(mainCameraManager.CameraPositionNGUI.x - posChangeValue * offsetFlip, this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z);
		}
	}
}
