/*
 * Moves and scales the town background every LateUpdate to give parallax against the camera. Near
 * the center the background follows the camera's NGUI x at a reduced rate; past 2712 it stays a
 * fixed 244 units behind the camera. Its scale grows from 1 toward _maginification as the camera
 * zooms from scale 1 to 2.
 */
using UnityEngine;

public class TownBgController : MonoBehaviour {
	private MainCameraManager mainCameraManager;
	
	[SerializeField]private float _maginification = 2.0f;					// エリア遷移時の背景拡大倍率
	
	private void Start() {
		mainCameraManager = CommonFunc.GetMainCameraManager();
	}

	private void LateUpdate() {
		//カメラ位置に合わせて背景をセットする
		float offset = 1.1f;
		if (Application.loadedLevelName == "AreaBeach") // 港エリアの背景は位置合わせが特別
		{
			offset = 2.2f;
		}
		
		// Example: with a camera x of 1100 the background sits at 1000, or at 500 in AreaBeach.
		// With a camera x of 3000 it sits at 2756.
		if(Mathf.Abs(mainCameraManager.CameraPositionNGUI.x) <= 2712f)
			this.gameObject.transform.localPosition = new Vector3(mainCameraManager.CameraPositionNGUI.x/offset, this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z);
		else
			this.gameObject.transform.localPosition = new Vector3(mainCameraManager.CameraPositionNGUI.x - 244f * Mathf.Sign(mainCameraManager.CameraPositionNGUI.x) , this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z);
		
		float changeScaleValue = Mathf.InverseLerp(1f, 2f, mainCameraManager.CameraScale);
		// Example: with a camera scale of 1.5 and the default 2, the background scale is 1.5.
		// Camera scales outside 1 to 2 are clamped by InverseLerp.
		this.transform.transform.localScale = Vector3.one * Mathf.Lerp(1f, _maginification, changeScaleValue);
	}
}
