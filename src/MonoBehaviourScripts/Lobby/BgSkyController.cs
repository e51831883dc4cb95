/*
 * Singleton that keeps the lobby sky sprite following the camera, moves the moon with the camera,
 * and spawns fading lightning sprites during storms. Update runs only after main init and outside
 * the FirstPlay scene. While the weather is a lightning storm, Update adds frame time and rolls a
 * lightning chance each time the chosen interval passes. SetBg picks the sky sprite, moon
 * visibility and tint from the time of day, weather and scene, and clears leftover lightning when
 * the storm ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BgSkyController : SingletonMonoBehaviour<BgSkyController> 
{
	private MainCameraManager mainCameraManager;

	[SerializeField]
	private UISprite skySprite;
	[SerializeField]
	private GameObject _moonObject;
	[SerializeField]
	private GameObject _Lightning;

	/// <summary>
	/// Holds spawned lightning copies. Each stroke destroys the head of the queue when it finishes
	/// fading, and deleteThunder empties it at once.
	/// </summary>
	private Queue<GameObject> _ThunderQueue = new Queue<GameObject>();
	private UISprite _thunderSprite;

	/// <summary>
	/// Chosen once per Awake, from 0 to 2. Type 1 and type 2 strokes each spawn one delayed
	/// follow-up stroke.
	/// </summary>
	private int ThunderType;

	[SerializeField][Range(0, 100)][Tooltip("抽選時、雷発生確率 百分率")]
	private int _probabillity = 50;
	
	private Vector3 _moonFirstPos;

	//落雷使用
	private GameObject amagumoObject;
	private float _timer;
	private float _Frequency = 1.0f;

	/// <summary>
	/// Sixteen tints indexed by the offsetWeather value computed in SetBg; the night table uses the
	/// same indexing.
	/// </summary>
	private Color32[] timeColorTableDayTime = {
		new Color32(255, 255, 255,  255),
		new Color32(191, 217, 252,  255),
		new Color32(167, 216, 224,  255),
		new Color32(191, 217, 252,  255),
		new Color32(173, 204, 234,  255),
		new Color32(227, 232, 235,  255),
		new Color32(173, 204, 234,  255),
		new Color32(194, 226, 255,  255),
		new Color32(227, 232, 235,  255),
		new Color32(194, 226, 255,  255),
		new Color32(173, 204, 234,  255),
		new Color32(227, 232, 235,  255),
		new Color32(173, 204, 234,  255),
		new Color32(227, 232, 235,  255),
		new Color32(177, 199, 205,  255),
		new Color32(227, 232, 235,  255),
	};

	private Color32[] timeColorTableNight = {
		new Color32(255, 255, 255,  255),
		new Color32(110, 128, 157,  255),
		new Color32( 78, 113, 122,  255),
		new Color32(110, 128, 157,  255),
		new Color32(158, 171, 214,  255),
		new Color32(113, 123, 140,  255),
		new Color32(158, 171, 214,  255),
		new Color32(127, 158, 197,  255),
		new Color32(113, 123, 140,  255),
		new Color32(127, 158, 197,  255),
		new Color32(158, 171, 214,  255),
		new Color32(113, 123, 140,  255),
		new Color32(158, 171, 214,  255),
		new Color32(144, 156, 178,  255),
		new Color32(128, 138, 146,  255),
		new Color32(144, 156, 178,  255),
	};

	private void Awake()
	{
		GameObject camera = GameObject.Find("MainCamera");
		if (camera != null)
		{
			mainCameraManager = camera.GetComponent<MainCameraManager >();
		}
		float[] frequencyArray = {3.0f, 4.0f, 5.0f};
		// The time between lightning chance rolls is picked from this array once per Awake.
		_Frequency = frequencyArray[Random.Range(0, frequencyArray.Length - 1)];
		ThunderType = Random.Range(0,3);
	}

	private void Start()
	{
		UpdateFromCameraGeometory();

		if(_moonObject != null)
		{
			_moonFirstPos = _moonObject.transform.localPosition;
		}
		if(_Lightning != null)
		{
			if(!_Lightning.activeSelf)
			{
				_Lightning.SetActive(true);
			}
			_thunderSprite = _Lightning.GetComponent<UISprite>();
			// The template stays active but fully transparent, so it never shows itself and serves
			// only as the source for Instantiate.
			_thunderSprite.color = new Color(1.0F, 1.0F,1.0F, 0.0F);
		}
		
	}

	private void Update()
	{
		if(!GameMain.InitLoadFlg){
			return;
		}

		if(Application.loadedLevelName == "FirstPlay"){
			return ;
		}

		if(CommonConst.Weather.LIGHTNING_STORM == PlayerDataCenter.Weather)
		{
			Thunder();
		}
	}
	
	private void LateUpdate()
	{
		if((_moonObject != null) && _moonObject.activeSelf)
		{
			// Keeps the moon at its initial offset from the camera's NGUI x. Its y is fixed, and z
			// drops to 0 through the two-argument Vector3.
			_moonObject.transform.localPosition = new Vector3(mainCameraManager.CameraPositionNGUI.x + _moonFirstPos.x, _moonFirstPos.y);
		}
		UpdateFromCameraGeometory();
	}
	
	private void UpdateFromCameraGeometory()
	{
		// The 300 z offset is added after converting the camera position to NGUI units.
		gameObject.transform.localPosition = (mainCameraManager.CameraPosition * CommonConst.CameraPixelToNGUIRatio) + new Vector3(0.0f, 0.0f, 300.0f);
	}
	
	// 通常の雷.
	private void Thunder()
	{
		_timer += Time.deltaTime;

		if(_timer >= _Frequency)
		{
			int percentage = UnityEngine.Random.Range(0, 100);
			// percentage is 0 to 99, so this passes for _probabillity of the 100 values. With the
			// default of 50, the values 50 to 99 strike, which is a 50% chance.
			if(percentage >= 100 - _probabillity)
			{
				StartCoroutine(LightningStroke(ThunderType));
			}
			
			// The timer resets whether or not lightning struck, so one roll happens per interval.
			_timer = 0;
		}
	}
	
	// 雷の描画
	private IEnumerator LightningStroke(int type, float delay = 0.0f)
	{
		yield return new WaitForSeconds(delay);
		
		int rand = UnityEngine.Random.Range(0, 100);
		SoundManager.Instance.PlaySe(rand % 2 == 0 ? SoundManager.SeName.Lightning_1 : SoundManager.SeName.Lightning_2, 1f);
		SoundManager.Instance.PlaySe(SoundManager.SeName.Tunder, 1f);
		float sp = UnityEngine.Random.Range(-100f, 100f);
		float x = UnityEngine.Random.Range(-1100f, 1100f) + sp;
		// The upper bound of the height grows with the camera's y position.
		float y = UnityEngine.Random.Range(700f, 1600f + mainCameraManager.CameraPosition.y);
		float scale = UnityEngine.Random.Range(1f, 2f);
		
		GameObject temp_Thunder = UnityEngine.Object.Instantiate(_Lightning) as GameObject;
		// Strokes are parented to the cloud move manager rather than the sky, so they are placed
		// in that object's space.
		temp_Thunder.transform.SetParent(CommonFunc.GetCloudMoveManager().transform);
		temp_Thunder.transform.localScale = new Vector3(scale, scale, scale);
		temp_Thunder.transform.localPosition = new Vector3(x, y, -110.0f);
		UISprite sprite = temp_Thunder.GetComponent<UISprite>();
		_ThunderQueue.Enqueue(temp_Thunder);
		
		if(UnityEngine.Random.Range(0, 2) == 1)
		{
			sprite.flip = UIBasicSprite.Flip.Horizontally;
		}
		else
		{
			sprite.flip = UIBasicSprite.Flip.Nothing;
		}
		
		float Thunder_alpha = 1.0f;
		sprite.color = new Color(1.0F, 1.0F,1.0F, Thunder_alpha);
		
		int _kind = UnityEngine.Random.Range(1, 4);
		sprite.name = "Thunder" + _kind;
		sprite.spriteName = "thunder" + _kind;
		
		if(type == 1)
		{
			// Follow-ups are always type 0, so they never spawn further strokes.
			StartCoroutine(LightningStroke(0, 0.3f));//残光タイプの雷
		}
		else if(type == 2)
		{
			StartCoroutine(LightningStroke(0, 1.0f));//四方八方タイプの雷
		}
		while(sprite.alpha > 0)
		{
			sprite.color = new Color(1.0f, 1.0f, 1.0f, Thunder_alpha);
			// The alpha drops 0.015 per frame, so a stroke fades in about 67 frames before it is
			// destroyed.
			Thunder_alpha -= 0.015f;
			yield return null;
		}
		UnityEngine.Object.Destroy(_ThunderQueue.Dequeue());
	}

	private void deleteThunder()
	{
		foreach (var thunder in _ThunderQueue)
		{
			UnityEngine.Object.DestroyImmediate(thunder);
		}

		_ThunderQueue.Clear();
	}

	public void SetBg(CommonConst.DayTime t, CommonConst.Weather w)
	{
		//背景変更
		string skyName = string.Format("{0}_sora_{1}", "A",
			w == CommonConst.Weather.SUNNY ? (t == CommonConst.DayTime.DAYTIME ? "a" : "b") : "c");

		//主人公の部屋の場合は背景はスルー
		if(Application.loadedLevelName == "MysteryMap")
		{
			return;
		}
		// This method writes to the singleton Instance, not to this, for all sky changes.
		// deleteThunder below acts on this object's own queue.
		SingletonMonoBehaviour<BgSkyController>.Instance.skySprite.spriteName = skyName;
		if(SingletonMonoBehaviour<BgSkyController>.Instance._moonObject != null)
		{
			SingletonMonoBehaviour<BgSkyController>.Instance._moonObject.SetActive((w == CommonConst.Weather.SUNNY) && (t == CommonConst.DayTime.NIGHT));
		}

		if(w != CommonConst.Weather.LIGHTNING_STORM)
		{
			deleteThunder();
		}

		int typeOffset = 0;
		if(Application.loadedLevelName == "AreaForest")
		{
			typeOffset = 3;
		}
		else if(Application.loadedLevelName == "AreaTown")
		{
			typeOffset = 6;
		}

		int offsetWeather = 0;
		if(typeOffset == 0)
		{
			offsetWeather = (int)w;
		}
		else
		{
			// Example, if (int)w is 2: in the forest (2+3)%4 is 1, so the index is 2+3-3 = 2; in
			// the town (2+6)%4 is 0, so the index is 0.
			offsetWeather = ((int)w + typeOffset) % 4 == 0 ? 0 : (int)w + typeOffset - 3;
		}
		
		switch(t)
		{
		case CommonConst.DayTime.DAYTIME:
			SingletonMonoBehaviour<BgSkyController>.Instance.skySprite.color = SingletonMonoBehaviour<BgSkyController>.Instance.timeColorTableDayTime[offsetWeather];
			break;
		case CommonConst.DayTime.NIGHT:
			SingletonMonoBehaviour<BgSkyController>.Instance.skySprite.color = SingletonMonoBehaviour<BgSkyController>.Instance.timeColorTableNight[offsetWeather];
			break;
		}
		
		// 3倍に広げる.
		MainCameraManager mainCamera = CommonFunc.GetMainCameraManager();		
		float scale = CommonFunc.GetSceneRootTran().transform.localScale.x;
		// The sky is sized to three times the camera's width and height, after dividing by the
		// scene root's x scale.
		SingletonMonoBehaviour<BgSkyController>.Instance.skySprite.SetDimensions((int)(mainCamera.CameraWidth/scale)*3, (int)(mainCamera.CameraHeight/scale)*3);
	}
}
