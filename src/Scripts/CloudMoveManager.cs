/*
 * Fills the scene with cloud sprites and scrolls them sideways, wrapping any cloud that passes the
 * left bound back beyond the right bound. The cloud set comes from the player's time of day and
 * weather. SetupNewCloud waits for game loading, ground creation, environment setup and the area
 * change, then builds either repeating strips or randomly scattered clouds. Each clone's name is
 * the index of its Clouds entry, and FixedUpdate parses that name to look up its speed. LateUpdate
 * keeps the whole layer following the camera's x position. CloudReception destroys every clone and
 * runs setup again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 雲の管理クラス
/// </summary>
public class CloudMoveManager : MonoBehaviour {

    private const int CLOUD_SCALE = 1;

	[Header("昼")]
	[SerializeField]
	private Cloudss _daytimeSunny;
	[SerializeField]
	private Cloudss _daytimeRainy;
	[SerializeField]
	private Cloudss _daytimeStorm;
	[Header("夜")]
	[SerializeField]
	private Cloudss _nightSunny;
	[SerializeField]
	private Cloudss _nightRainy;
	[SerializeField]
	private Cloudss _nightStorm;

	[SerializeField]
	private GameObject _cloudBack;

	/// <summary>
	/// 地面の奥行き方向の位置をセット
	/// </summary>
	[SerializeField]
	private float _CloudLine;

	/// <summary>
	/// Built in Awake in sunny, rainy, storm order. They are indexed by the weather enum's integer
	/// value, which must fall within 0–2.
	/// </summary>
	private Cloudss[] _daytime;
	private Cloudss[] _nighttime;
    private Cloudss _nowCloud;

    //所有雲のリスト
    private List<GameObject> clouds = new List<GameObject>();

    private MainCameraManager mainCameraManager;
    private GroundManager groundManager;

    private static Dictionary<string, int> pb;

	private BgCloud lastBgCloud;

    /// <summary>
    /// One entry is picked per non-repeating cloud by areaNum. That index runs from 0 to 14 for the
    /// listed scenes.
    /// </summary>
    private Color32[] timeColorTableDayTime = new Color32[]
    {
        new Color32(255,255,255,255),
        new Color32(191,217,252,255),
        new Color32(167,216,224,255),
        new Color32(191,217,252,255),
        new Color32(173,204,234,255),
        new Color32(227,232,235,255),
        new Color32(173,204,234,255),
        new Color32(194,226,255,255),
        new Color32(227,232,235,255),
        new Color32(194,226,255,255),
        new Color32(173,204,234,255),
        new Color32(227,232,235,255),
        new Color32(173,204,234,255),
        new Color32(255,255,255,255),
        new Color32(177,199,205,255),
        new Color32(227,232,235,255)
    };
    private Color32[] timeColorTableNight = new Color32[]
    {
        new Color32(255,255,255,255),
        new Color32(110,128,157,255),
        new Color32(78,113,122,255),
        new Color32(110,128,157,255),
        new Color32(158,171,214,255),
        new Color32(113,123,140,255),
        new Color32(158,171,214,255),
        new Color32(127,158,197,255),
        new Color32(113,123,140,255),
        new Color32(127,158,197,255),
        new Color32(158,161,214,255),
        new Color32(113,123,140,255),
        new Color32(158,161,214,255),
        new Color32(144,156,178,255),
        new Color32(128,138,146,255),
        new Color32(144,156,178,255)
    };

	private CommonClass.Size cloudSize;

	/// <summary>
	/// 雲オブジェクトの左右の座標のMaxとMin
	/// </summary>
	private int limitRight;
    /// <summary>
    /// Clouds whose x drops below limitLeft jump to limitRight + 1176.
    /// </summary>
    private int limitLeft;

    private void Awake(){
		_daytime = new Cloudss[] { _daytimeSunny, _daytimeRainy, _daytimeStorm };
		_nighttime = new Cloudss[] { _nightSunny, _nightRainy, _nightStorm };
    }

    private void Start(){
        // The "FirstPlay" scene skips the loading waits and scatters the sunny daytime clouds at
        // once.
        if (Application.loadedLevelName != "FirstPlay")
        {
            StartCoroutine(SetupNewCloud());
        }
        else
        {
            //最小値取得
            limitLeft = -5000;
    
            int num = 0;
    
            _nowCloud = _daytimeSunny;
    
            mainCameraManager = CommonFunc.GetMainCameraManager();
    
            foreach (Clouds cloud in _nowCloud._Cloud)
            {
                for (int i = 0; i < 10; i++)
                {
                    int x = Random.Range(-576, 576);
                    float y = Random.Range(-300f, 500f);
    
                    GameObject ci = Instantiate(cloud._CloudObject);
                    ci.transform.SetParent(this.gameObject.transform);
                    ci.transform.localScale = new Vector3(Random.Range(0.5f, 0.7f), Random.Range(0.5f, 0.7f));
                    // Ten clouds per entry, spaced 1176 apart from limitLeft. For example, i = 3
                    // with x = 100 gives -5000 + 100 + 3528 = -1372.
                    ci.transform.localPosition = new Vector3( limitLeft + x + 1176 * i, _CloudLine + y, 0.0f);
    
                    // num never changes, so every clone here is named "0" and scrolls at
                    // _Cloud[0]'s speed.
                    ci.name = num.ToString();
                    ci.SetActive(true);
                    clouds.Add(ci);
                }
    
                // This is set on every pass of the loop, but the value is always 2000.
                limitRight = 2000;
            }
        }
    }

	private IEnumerator SetupNewCloud()
	{
        // The four waits run in order, and each one polls once a frame until its flag turns true.
        while (GameMain.InitLoadFlg == false)
        {
            yield return null;
        }

        groundManager = CommonFunc.GetSceneGroundManager();
        mainCameraManager = CommonFunc.GetMainCameraManager();

        while (groundManager.isCreated == false)
        {
            yield return null;
        }

        while (SingletonMonoBehaviour<EnvironmentEffectManager>.Instance.isInitialize == false)
        {
            yield return null;
        }

        while (CommonFunc.GetSceneRootTran().GetComponent<SceneBase>().isAreaChange == false)
        {
            yield return null;
        }

		CommonConst.DayTime _time = PlayerDataCenter.DayTime;
		CommonConst.Weather _wether = PlayerDataCenter.Weather;

        Color32 color2 = new Color32(255, 255, 255, 255);
        // A sunny sky hides the backdrop. Any other weather shows it and, at night, also darkens
        // the repeating strips through color2.
        if (_wether == CommonConst.Weather.SUNNY)
        {
            _cloudBack.SetActive(false);
        }
        else
        {
            MainCameraManager cameraManager = CommonFunc.GetMainCameraManager();
            float scale = CommonFunc.GetSceneRootTran().transform.localScale.x;     //ngui拡大率率
            // Sized to twice the camera's view divided by the root scale, so it covers the view in
            // NGUI units.
            _cloudBack.GetComponent<UISprite>().SetDimensions((int)(cameraManager.CameraWidth / scale) * 2, (int)(cameraManager.CameraHeight / scale) * 2);
            _cloudBack.SetActive(true);

            if (_time == CommonConst.DayTime.MORNING)
            {
                _cloudBack.GetComponent<UISprite>().color = new Color32(195, 204, 215, 255);
            }
            else
            {
                _cloudBack.GetComponent<UISprite>().color = new Color32(57, 84, 121, 255);
                color2 = new Color32(74, 105, 143, 255);
            }
        }
		// Any daytime value other than MORNING picks the night set.
		_nowCloud = (_time == CommonConst.DayTime.MORNING ? _daytime[(int)_wether] : _nighttime[(int)_wether]);

    	int areaNum = 0;
    	switch (Application.loadedLevelName)
    	{
    	case "AreaHome"  : areaNum = 0;  break;
    	case "AreaForest": areaNum = 3;  break;
    	case "AreaTown"  : areaNum = 6;  break;
    	case "AreaBeach" : areaNum = 9;  break;
    	case "AreaMine"  : areaNum = 12; break;
    	}
    	// Sunny always uses entry 0. Otherwise the area offset is added, e.g. AreaTown (6) with a
    	// weather value of 2 gives 8. Unlisted scenes use offset 0.
    	areaNum = _wether == CommonConst.Weather.SUNNY ? 0 : (int)_wether + areaNum;

		// Extends the left bound by 1176 past the ground's left limit.
		limitLeft  = this.groundManager.GetFieldGroundLimitPositionX(-1) - 1176;
		limitRight = this.groundManager.GetFieldGroundLimitPositionX( 1);

    	if (Application.loadedLevelName == "AreaRemains")
    	{
    		// AreaRemains gets an extra 588 on the right.
    		limitRight += 588;
    	}

		int nameCount = 0;
        float length = 0f;
		foreach(Clouds cloud in _nowCloud._Cloud)
		{
            if (cloud._isLoop)
            {
                //ループする雲の場合
                int windowSize = (int)(3.2f * CommonConst.CameraPixelToNGUIRatio);
                // The strip height is set on the prefab itself, so every clone made from it
                // inherits this value.
                cloud._CloudObject.GetComponent<UISprite>().height = windowSize;
                
                // _shorten trims the step between tiles so that neighbouring tiles overlap.
                float width = cloud._CloudObject.GetComponent<UIWidget>().width - cloud._shorten;
                
                // Tiles from limitLeft until the span plus one width is covered. With limitLeft
                // -3000, limitRight 3000 and width 1000, tiles sit at -3000, -2000 … 3000, which
                // makes seven.
                while (limitRight - limitLeft + width > length)
                {

                    GameObject ci = Instantiate(cloud._CloudObject);
                    ci.transform.SetParent(this.gameObject.transform);
                    ci.transform.localPosition = new Vector3(limitLeft + length, 0, -150);
                    ci.transform.localScale = Vector3.one;
                    ci.GetComponent<UISprite>().color = color2;

                    ci.name = nameCount.ToString();
                    ci.SetActive(true);

                    length += width;
                    clouds.Add(ci);
                }
    
                // Moves the wrap point one tile further left, and later entries in this loop also
                // see the changed limitLeft.
                limitLeft -= (int)width;
            }
            else
            {
                //ループしない雲とサイズ指定がある場合
                int limt = (int)Mathf.Abs(limitLeft / 294f);
                // The count grows with the distance of limitLeft from zero. For example, limitLeft
                // -5880 gives 20 clouds spaced 1176 apart, each shifted up to 576 either way.
                for (int i = 0; i < limt; i++)
                {
                    int x = Random.Range(-576, 576);
                    float y = Random.Range(-500f, 1700f);

                    GameObject ci = Instantiate(cloud._CloudObject);
                    ci.transform.SetParent(this.gameObject.transform);
                    ci.transform.localScale = new Vector3(Random.Range(0.5f, 1f), Random.Range(0.5f, 1f));
                    ci.transform.localPosition = new Vector3( limitLeft + x + 1176 * i, _CloudLine + y, -150.0f);
                    ci.GetComponent<UISprite>().color = (_time == CommonConst.DayTime.MORNING ? timeColorTableDayTime : timeColorTableNight)[areaNum];

                    ci.name = nameCount.ToString();
                    ci.SetActive(true);
                    clouds.Add(ci);
                }
            }
            // Each Clouds entry takes a new index whatever its branch, so clone names keep
            // matching _Cloud positions.
            nameCount++;
            // The prefab is deactivated after cloning, but the clones were already activated
            // above.
            cloud._CloudObject.SetActive(false);
		}
        // Widens the wrap margin by another 588.
        limitLeft -= 588;
	}

    private void FixedUpdate()
    {
        if (GameMain.InitLoadFlg == true || Application.loadedLevelName == "FirstPlay")
        {
            clouds.ForEach(b => {
                if (b != null)
                {
                    // Speed is scaled by 1000 per fixed step, so the default 0.001 moves a cloud 1
                    // unit left each step.
                    b.transform.localPosition = new Vector3(b.transform.localPosition.x + -_nowCloud._Cloud[int.Parse(b.name)]._speed * 1000, b.transform.localPosition.y, b.transform.localPosition.z);
                }
            });

            clouds.ForEach(b => {
                if (b.transform.localPosition.x < limitLeft && b != null)
                {
                    // Wrapped clouds keep their y and z values. Only x jumps to beyond the right
                    // bound.
                    b.transform.localPosition = new Vector3(limitRight + 1176, b.transform.localPosition.y, b.transform.localPosition.z);
                }
            });
        }

    }

    private void LateUpdate(){
        //ゲームシーンの時だけ
        if (SingletonMonoBehaviour<GameMain>.Instance.getStep() == GameMain.GameStep.Game || SingletonMonoBehaviour<GameMain>.Instance.getStep() == GameMain.GameStep.FirstPlay){
			float camX = mainCameraManager.CameraPositionNGUI.x;
            if (CommonFunc.gameState != CommonFunc.GameState.EVENT) {
				// Outside EVENT state, x is held at least 1 unit inside the camera's limits. In
				// EVENT state it follows the camera freely.
				camX = Mathf.Clamp(mainCameraManager.CameraPositionNGUI.x, mainCameraManager.limitLX + 1, mainCameraManager.limitRX - 1);
			}
    		Vector3 newPos = new Vector3(camX, this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z);
    		this.gameObject.transform.localPosition = newPos;
			if (_cloudBack != null)
			{
				_cloudBack.transform.localPosition = new Vector3(newPos.x, mainCameraManager.CameraPositionNGUI.y, 100);
				// The backdrop follows the camera's y and scale as well, at z 100.
				_cloudBack.transform.localScale = Vector3.one * mainCameraManager.CameraScale;
			}
		}
    }

    /// <summary>
    /// 雲を作り直す
    /// </summary>
    public void CloudReception()
    {
        // These scenes keep their clouds. SetupNewCloud would wait on managers that these scenes
        // may not provide.
        if (Application.loadedLevelName == "MysteryMap" || Application.loadedLevelName == "FirstPlay")
        {
            return;
        }
        foreach (var obj in clouds)
        {
            Destroy(obj);
        }
        clouds.Clear();

        // Clears the current set; SetupNewCloud picks it again once its waits pass.
        _nowCloud = null;

        StartCoroutine(SetupNewCloud());
    }

    [System.Serializable]
    private class Clouds
    {
        public GameObject _CloudObject;
        public bool _isLoop;
        /// <summary>
        /// Subtracted from the sprite width to get the step between repeating tiles.
        /// </summary>
        public float _shorten;
        private Color _color;
        /// <summary>
        /// Units per fixed step before the ×1000 scale in FixedUpdate.
        /// </summary>
        public float _speed = 0.001f;
    }

    [System.Serializable]
    private class Cloudss
    {
        public List<Clouds> _Cloud;
    }

}
