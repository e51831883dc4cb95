/*
 * Scales and moves a background layer in step with the main camera. Start waits for
 * GameMain.InitLoadFlg before fetching the camera manager. LateUpdate first derives scroll limits
 * from the master area entry named after the loaded scene. Each frame after that, a distant-view
 * layer is scaled by camera zoom and, unless _ScaleOnly is set, shifted sideways by how far the
 * camera sits between the center and a limit. Other layers follow the camera at half its distance,
 * with the sign reversed.
 */
using UnityEngine;
using System.Collections;


public class PanoramaticViewScroll : MonoBehaviour 
{
	[SerializeField]
	bool	_DistantView;

	[SerializeField]
	private	float	_max = 1f;

	[SerializeField]
	private float	_min = 0.9f;

	[SerializeField]
	bool	_ScaleOnly;

	[SerializeField]
	bool	_isSelfCenter;

	bool	_init;
	
	MainCameraManager	_mainCameraManager;
	
	int	left_max;
	int	right_max;

	float maxsize;

	public float	limitR;
	public float	limitL;
	float	_center;

	[SerializeField]
	float	_size;

	public float	ScaleSize;

	public float PosX;

	float	_centerx;

	public Transform	_cube;
	
	IEnumerator Start()
	{
		while(!GameMain.InitLoadFlg)
		{
			yield return null;
		}
		
		_mainCameraManager = CommonFunc.GetMainCameraManager ();
		
		
	}

	void LateUpdate()
	{

		// Runs once, because _init is set even when the scene is missing from the master data; in
		// that case the limits are built from edges of 0.
		if( !_init && MasterDataCenter.getMasterArea != null && GameMain.InitLoadFlg)
		{

			string	keys = string.Empty;
			
			foreach(string k in MasterDataCenter.getMasterArea.Keys)
			{
				keys += k + ":";

			}

			string nm = Application.loadedLevelName;

			print("name [" + nm + "] keys[" + keys + "]");

			if( !string.IsNullOrEmpty( nm ) && MasterDataCenter.getMasterArea.ContainsKey(nm) )
			{
				MasterArea	data = MasterDataCenter.getMasterArea[nm];

				// Drops the first character of each edge value and parses the rest; a non-numeric
				// remainder throws FormatException.
				left_max	= int.Parse(data.LeftMaxArea.Substring(1));
				right_max 	= int.Parse(data.RightMaxArea.Substring(1));

			}else{
				Debug.LogError("Panoramaエラー：" + Application.loadedLevelName);
			}
			
			// Half the edge span in steps of 294, e.g. left 1 and right 3 give (3 - 1) * 294 * 0.5
			// = 294.
			maxsize = (-left_max + right_max) * 294;
			maxsize = left_max == right_max ? 0 : (maxsize) * 0.5f;
			


			// Limits are divided into camera units by the ratio, e.g. right_max 3 gives 1610 /
			// ratio; the left limit adds 73 instead of 140 and is negated.
			limitR = (right_max*294f + 588f + 140f)  / CommonConst.CameraPixelToNGUIRatio;

			limitL = (left_max*294f + 588f + 73f) / CommonConst.CameraPixelToNGUIRatio ;
			limitL *= -1f;

		
			if(!_isSelfCenter){
				_center	= maxsize;// center
			}
			else
			{
				_center = 0f;
			}

			_centerx = this.transform.localPosition.x;

			_init = true;



		}
		
		
		if(GameMain.InitLoadFlg)
		{
		
			//遠景
			if(_DistantView)
			{


				// Zoom is capped at LimitScale and then mapped from 0.7..2 onto 0..1 with
				// clamping, so a zoom of 1.35 gives param 0.5 and, with the default range, a layer
				// scale of 0.95.
				float currentScale = Mathf.Min( _mainCameraManager.CameraScale, _mainCameraManager.LimitScale );

				float param = Mathf.InverseLerp( 0.7f, 2f, currentScale );
				float distantParam = Mathf.Lerp( _min, _max, param );
				
				gameObject.transform.localScale = Vector3.one * distantParam;


				//左右移動計算＞＞
				if(!_ScaleOnly)
				{
					int	s = 1;//移動方向
					
					float	moveParam = 0;
					
					//動きを開始するカメラの位置
					float	centerPos = (int)_center != 0 ?  _center / CommonConst.CameraPixelToNGUIRatio : 0f;
					
					float xOffset = _mainCameraManager.CameraWidth * 0.5f;

					if( currentScale > 1 )
					{
						float cp = Mathf.InverseLerp(1f, 2f, currentScale );
						
						float	sp = Mathf.Lerp(0f, 588f, cp );
						
						// Above zoom 1 the half-width margin shrinks by up to 588 / 768, e.g. a
						// zoom of 1.5 gives sp 294 and subtracts about 0.383.
						xOffset = _mainCameraManager.CameraWidth * 0.5f - (sp / 768f);
					}


					//左右どちらに最大移動するか
					if(_mainCameraManager.CameraPositionNGUI.x > _center)
					{
						//移動比率
						moveParam = Mathf.InverseLerp(centerPos, limitR - xOffset ,_mainCameraManager.CameraPosition.x);
					}
					else
					{
						//移動比率
						moveParam = Mathf.InverseLerp(centerPos, limitL + xOffset ,_mainCameraManager.CameraPosition.x);
						s = -1;
					}

					float	groundScale = _size * distantParam;
					
					ScaleSize = groundScale;

					//設定したスケールで不足する横幅
					float moveHalfWidth = ( groundScale - _mainCameraManager.CameraWidth * CommonConst.CameraPixelToNGUIRatio ) * 0.5f;
					
					//移動値取得
					float x = Mathf.Lerp(0, moveHalfWidth, moveParam);
					
					//移動
					if(_isSelfCenter)
					{
						// Self-centered layers slide up to 588 from their starting x and return
						// before PosX is updated.
						gameObject.transform.localPosition = new Vector3(
						Mathf.Lerp(_centerx, _centerx + (588f * s ), moveParam), 
						gameObject.transform.localPosition.y ,
						gameObject.transform.localPosition.z);
						return;
					}
					else
					{
						
						// The layer stays anchored to the camera and lags by x, which grows from 0
						// at the center to half the layer's excess width at the limit.
						gameObject.transform.localPosition = new Vector3(
							_mainCameraManager.CameraPositionNGUI.x  - x * s,
							gameObject.transform.localPosition.y ,
							gameObject.transform.localPosition.z);
					}

					PosX = x;
				}
				
			}else{
				//追従座標専用
				transform.localPosition = new Vector3(-_mainCameraManager.CameraPositionNGUI.x * 0.5f
				                                      , transform.localPosition.y
				                                      , transform.localPosition.z
				                                      ) ;
			}

		}
	}


	

}
