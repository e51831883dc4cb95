/*
 * Keeps an orthographic scene camera inside the bounds of the current ground and exposes its size,
 * position and zoom to other scripts. Awake caches the camera, transform and scene ground manager.
 * Update refreshes the world-space view size and clamps; LateUpdate clamps again, so moves made by
 * other components during the frame are pulled back. SetCameraLimit does the work: it caps zoom
 * from the ground width, shrinks the zoom to that cap, widens or narrows the horizontal range with
 * zoom, and clamps x and y.
 */
using UnityEngine;

public class MainCameraManager : MonoBehaviour {

	Camera _camera;
	Transform cameraTransform;
	/// <summary>
	/// カメラのデフォルトサイズ。
	/// </summary>
	CommonClass.Size cameraDefaultSize = new CommonClass.Size (2048, 1536);

	private GroundManager groundManager;

	public bool _debugmode = false;					// 左右方向制限フラグ(ベースで使用する場合はチェック)

	/// <summary>
	/// カメラの幅
	/// </summary>
	public float CameraWidth;
    /// <summary>
    /// カメラの高さ
    /// </summary>
    public float CameraHeight;

	/// <summary>
	/// カメラのポジション.
	/// </summary>
	public Vector3 CameraPosition{ get { return cameraTransform.localPosition; } }

	/// <summary>
	/// カメラのポジションNGUI座標系.
	/// </summary>
	public Vector3 CameraPositionNGUI{ get { return cameraTransform.localPosition * CommonConst.CameraPixelToNGUIRatio; } }

	/// <summary>
	/// カメラの使用倍率.
	/// </summary>
	public float CameraScale{ get { return _camera.orthographicSize; } }

	/// <summary>
	/// 使用されてるカメラのアスペクト比の取得.
	/// </summary>
	/// <value>The get camera aspect.</value>
	public float Aspect{ get { return (float)_camera.aspect; } }

	/// <summary>
	/// 画面のスケール.
	/// </summary>
	public float AspectScale{ get { return CommonFunc.GetScreenScale(-1f); } }

	/// <summary>
	/// Largest orthographicSize allowed, recomputed by every SetCameraLimit run and applied by
	/// SetCameraOrthographicSize when isLimit is set.
	/// </summary>
	public float LimitScale;
	public float _maxLimitX = 0;
	public float _minLimitX = 0;
	public float _minLimitY = 0;
	public float _maxLimitY = 0;
	public bool _isLimit = false;					// 上限制限フラグ

	public float limitRX;
	public float limitLX;

	void Awake () {
		_camera = gameObject.GetComponent<Camera>();

		cameraTransform = gameObject.transform;
		groundManager = CommonFunc.GetSceneGroundManager();

		UpdateCameraSize();
	}

	// Use this for initialization
	public void Start()
	{
		// When a child named EasyTouch exists, its nGUICameras list is replaced with this camera
		// and the UI camera.
		if( transform.FindChild("EasyTouch") != null ) {
			// EasyTouchにProperty設定
			EasyTouch et = transform.FindChild("EasyTouch").GetComponent<EasyTouch>();;
			et.nGUICameras = new System.Collections.Generic.List<Camera>();
			et.nGUICameras.Add(gameObject.GetComponent<Camera>());
			et.nGUICameras.Add(CommonFunc.GetUICamera().GetComponent<Camera>());
		}



		// 現在のカメラの境界の位置
		var boundMinPoint = GetComponent <Camera>().ViewportToWorldPoint(new Vector2(0, 0));
		var boundMaxPoint = GetComponent <Camera>().ViewportToWorldPoint(new Vector2(1, 1));
		
		// カメラの幅と高さ
		CameraHeight = -boundMinPoint.y + boundMaxPoint.y;
		CameraWidth = -boundMinPoint.x + boundMaxPoint.x;

        // 上下の制限値 マジックナンバーですいません
		_minLimitY = CameraHeight - (CameraHeight / 4f);
		// The upper vertical bound of half the view height is set only here; UpdateCameraSize
		// resets only _minLimitY, to three quarters of the height.
		_maxLimitY = CameraHeight / 2f;
	}

	/// <summary>
	/// Recomputes view width and height from the current zoom; for example, a view 10 units tall
	/// gives CameraHeight 10 and _minLimitY 7.5.
	/// </summary>
	void UpdateCameraSize()
	{
		var boundMinPoint = GetComponent <Camera>().ViewportToWorldPoint(new Vector2(0, 0));
		var boundMaxPoint = GetComponent <Camera>().ViewportToWorldPoint(new Vector2(1, 1));
		
		float cameraWidth = -boundMinPoint.x + boundMaxPoint.x;
		CameraHeight = -boundMinPoint.y + boundMaxPoint.y;
		CameraWidth = cameraWidth;
		
		_minLimitY = CameraHeight - (CameraHeight / 4f);
	}
	

    // カメラの拡大縮小時にスワイプ範囲の最大値を更新する
    void Update()
    {
        UpdateCameraSize();
        SetCameraLimit();
    }
	/// <summary>
	/// Clamping again after Update catches position changes made earlier in the frame by other
	/// components.
	/// </summary>
	void LateUpdate () {
		SetCameraLimit();
		
		MysteryConsole.UpdateReservedStringPositon(cameraTransform.localPosition);
	}
	
	/// <summary>
	///  カメラの位置をなめらかに移動　カメラに使う場合は　相対での移動量になるのに注意
	/// </summary>
	public void SetSmoothCameraPosition( float add ) {
		// MoveBy treats add as an offset from the current position over 0.8 s; the per-frame clamp
		// still applies, so a target past the bounds stops at the edge.
		iTween.MoveBy(gameObject, iTween.Hash(
			"x", add,
			"easeType", "EaseOutQuad",
			"time", 0.8f
			));
	}

	/// <summary>
	/// カメラを対象のオブジェクトの [y] 方向へなめらかに移動
	/// </summary>
	public void SetSmoothObjectCameraPositionY( float diff ) {
		iTween.MoveBy( gameObject, iTween.Hash(
			"y", diff,
			"easeType", "EaseOutQuad",
			"time", 0.4f
			));
	}
	
	/// <summary>
	/// カメラを対象のオブジェクトの [x] へなめらかに移動
	/// </summary>
	public void SetSmoothObjectCameraPositionX( float diff ) {
		iTween.MoveBy( gameObject, iTween.Hash(
			"x", diff,
			"easeType", "EaseOutQuad",
			"time", 0.4f
			));
	}
	
	/// <summary>
	/// ScrollView移動
	/// </summary>
	/// <param name="diffX"></param>
	/// <param name="diffY"></param>
	public void SetSmoothObjectCameraPositionXY( float diffX, float diffY ) {
		iTween.MoveBy( gameObject, iTween.Hash(
			"x", diffX,
			"y", diffY,
			"easeType", "EaseOutQuad",
			"time", 0.4f
			));
	}
	
	/// <summary>
	/// カメラポジションの移動
	/// </summary>
	/// <param name="add"></param>
	public void SetCameraPositionAdd( Vector3 add ) {
		cameraTransform.localPosition += add;
		SetCameraLimit();
	}
	
	/// <summary>
	/// カメラのサイズを変える orthographicSize にて
	/// </summary>
	/// <param name="s">サイズ</param>
	public void SetCameraOrthographicSize( float s, bool isLimit = false ) {
		
		// Equals Mathf.Min(s, LimitScale) when isLimit is true and s otherwise; for example, s 2.5
		// with LimitScale 2 gives 2.
		_camera.orthographicSize = (isLimit)? ( s < LimitScale ) ? s : LimitScale : s ;
	}

	/// <summary>
	/// 対象の畑上限値取得
	/// </summary>
	/// <returns>畑上限値</returns>
	/// <param name="d">D.</param> d : [-1] = left, [1] = right
	float GetFieldGroundLimitPositionY( int d ) {
		float limitX = 0.0f;
		if( 0 <= d ) {
			limitX = 1536.0f * 2;
		}
		else {
			float unknown = _camera.orthographicSize - 1.0f;
			limitX = cameraDefaultSize.height * unknown * 0.5f;
		}
		return limitX;
	}
	
	/// <summary>
	/// カメラが移動できるようにスワイプ時に移動制限を行う.
	/// </summary>
	public void SetCameraLimit() {

		// Nothing is clamped until the scene's ground exists, and _isLimit turns clamping off
		// entirely.
		if (groundManager == null || !groundManager.isCreated) {
			return;
		}

		if (_isLimit) {
			return;
		}
		if ( groundManager == null ) {
			return;
		}
		
		// The ground's left and right edges, each pushed out by 588.
		float pointLeft = groundManager.GetFieldGroundLimitPositionX (-1) - 588f;
		float pointRight = groundManager.GetFieldGroundLimitPositionX (1) + 588f;
		
		// 左右方向制限処理(デバッグモード時は範囲中央を表示固定)
		if (Debug.isDebugBuild) {
			if (_debugmode == true) {
				
				pointLeft = CommonConst.FIELD_GROUND_OBJECT_SIZE.width * -15;
				pointRight = CommonConst.FIELD_GROUND_OBJECT_SIZE.width * 15;
			}
		}

		// 制限拡大値
		float normalLimitScale = (pointRight - pointLeft) / (cameraDefaultSize.height * Aspect);

		// 鉱山
		if(Application.loadedLevelName == "AreaMine") {
			normalLimitScale = normalLimitScale >= 1.87f ? 1.87f : normalLimitScale;
		} else {
			normalLimitScale = normalLimitScale >= 2f ? 2f : normalLimitScale;
		}
			
		// The cap is the padded ground width over the reference view width: edges -3000 and 3000
		// at aspect 4:3 give 6000 / 2048 ≈ 2.93, which is cut to 2 (1.87 in AreaMine).
		LimitScale = normalLimitScale;


		// 制限値より大きい時は制限値に合わせる
		if( _camera.orthographicSize > normalLimitScale ) {
			// Zoom past the cap is undone before UpdateCameraSize, so the width used below matches
			// the capped zoom.
			SetCameraOrthographicSize( normalLimitScale );
		}
		
		UpdateCameraSize();

		
		// X 補正
		float diffLeft = 588.0f;
		float diffRight = 588.0f;
		
		// ズームアウト時の制限範囲を広げる
		if(Application.loadedLevelName == "AreaHome") {
			// 家 560 + 1204
			diffLeft = diffRight = 1764.0f;
		}

		//　鉱山
		if(Application.loadedLevelName == "AreaMine" && (pointRight >= 4700)) {
			// In AreaMine, a right edge at 4700 or beyond is pulled in by 450 before the zoom
			// widening.
			pointRight = pointRight - 450;
		}


		// Zoom progress from 0.7 to 2, clamped to 0..1. At 0.7 or closer, the left edge moves in
		// by 73.5; by 2, both edges move out by 588 (1764 in AreaHome).
		float ratioZoomOutLimitValue = Mathf.InverseLerp (0.7f, 2f, _camera.orthographicSize);
		float addLeft = Mathf.Lerp ( pointLeft + 73.5f, pointLeft-diffLeft, ratioZoomOutLimitValue);
		float addRight = Mathf.Lerp(pointRight, pointRight + diffRight, ratioZoomOutLimitValue);

		float cameraPixelX = CameraWidth * CommonConst.CameraPixelToNGUIRatio;
		// Half the view width in NGUI pixels is kept inside each edge, so the whole view, not just
		// its centre, stays within range.
		float cameraLeft = addLeft + cameraPixelX / 2f;
		float cameraRight= addRight - cameraPixelX / 2f;
		
		limitLX = cameraLeft;
		limitRX = cameraRight;
		
		float ratioZoomOutRecoverValue = 0f;
		float ratioZoomOutRecoverValueRight = 0f;
		
		// ズームアウト時の制限範囲を広げる
		if(Application.loadedLevelName == "AreaHome") {
			ratioZoomOutRecoverValueRight = ratioZoomOutRecoverValue = 1164f;
		}
		
		if(Application.loadedLevelName == "AreaMine") {
			ratioZoomOutRecoverValueRight = 480.0f;
		}
		
		
		// Part of the extra room added while zoomed out is taken back, scaled by the same zoom
		// progress: up to 1164 per side in AreaHome and 480 on the right in AreaMine. Both bounds
		// then go back to camera units.
		cameraRight -= Mathf.Lerp (0, ratioZoomOutRecoverValueRight, ratioZoomOutLimitValue);
		cameraLeft += Mathf.Lerp (0, ratioZoomOutRecoverValue, ratioZoomOutLimitValue);

		cameraLeft /= CommonConst.CameraPixelToNGUIRatio;
		cameraRight /= CommonConst.CameraPixelToNGUIRatio;
		
		_minLimitX = cameraLeft;
		_maxLimitX = cameraRight;
		
		float limitX = Mathf.Clamp( transform.localPosition.x, cameraLeft, cameraRight );
		
		
		// 上下方向制限処理
		float limitUpY = _maxLimitY;

	//家　棚の上下限値
		float limitUnknown;
		if(Application.loadedLevelName == "AreaHome") {
			limitUnknown = _camera.orthographicSize -0.9f;
		}else if(Application.loadedLevelName == "AreaRemains") {
			limitUnknown = _camera.orthographicSize -1.0f;
		}else{
			limitUnknown = _camera.orthographicSize -1.0f;
		}

		// The lower bound grows with zoom; outside AreaHome, a size of 1 gives 0 and a size of 2
		// gives 768 pixels before conversion.
		float limitDownY = cameraDefaultSize.height * limitUnknown * 0.5f;
		
		limitDownY /= CommonConst.CameraPixelToNGUIRatio;

		
		// The upper bound slides from _minLimitY, three quarters of the view height just reset by
		// UpdateCameraSize, at size 0.7 to limitDownY at the zoom cap, where vertical movement is
		// fixed. The write to _minLimitY below is replaced on the next call.
		float ratioDownYLimitValue = Mathf.InverseLerp (0.7f, normalLimitScale, _camera.orthographicSize);
		limitUpY = Mathf.Lerp (_minLimitY, limitDownY, ratioDownYLimitValue);
		_minLimitY = limitDownY;

		float limitY = Mathf.Clamp ( transform.localPosition.y, limitDownY, limitUpY );

		// When CommonFunc.cameraLimitFlg is set, only y is clamped and x is left as it is.
		if (CommonFunc.cameraLimitFlg) {
			transform.localPosition = new Vector3 (transform.localPosition.x, limitY, transform.localPosition.z);
		} else {
			transform.localPosition = new Vector3 (limitX, limitY, transform.localPosition.z);
		}
	}
	
	/// <summary>
	/// シーン遷移の
	/// </summary>
	public void SceneChanged() {
		groundManager = CommonFunc.GetSceneGroundManager ();
	}
		

	private CE_WeatherEffect GetWeatherEffect(){
		return gameObject.GetComponent<CE_WeatherEffect>();
	}

	/// <summary>
	/// Reuses the CE_WeatherEffect on this camera and adds one only the first time, so repeated
	/// calls keep a single component.
	/// </summary>
	public CE_WeatherEffect ChangeWeatherEffect(Color32 multiColor) {
		CE_WeatherEffect weatherEffect = GetWeatherEffect ();
		if (weatherEffect == null) {
			weatherEffect = gameObject.AddComponent<CE_WeatherEffect>();
		}
		weatherEffect.SetMultiColor (multiColor);
		return weatherEffect;
	}
}
