/*
 * Applies the player's current day-time and weather to the scene. SetupEnvironment reads both from
 * PlayerDataCenter and calls SetEffectTime, which tints the main camera from the colour tables and
 * spawns or removes one shared weather-effect prefab. It then sets the sky background and moves
 * the clouds when the weather changed. On devices without image-effect support, Update instead
 * recolours an EnviromentMask sprite in Area scenes. Debug builds show the device clock and can
 * seed time and weather from master tables.
 */
using UnityEngine;
using System.Collections;
using System;

public class EnvironmentEffectManager : SingletonMonoBehaviour<EnvironmentEffectManager>
{
    #region 色テーブル
    /// <summary>
    /// Indexed by (int)w in SetEffectTime, so the four rows must follow the Weather enum's numeric
    /// order.
    /// </summary>
    Color32[] timeColorTableDayTime =
    {
        new Color32(255,255,255,255),//晴れ
        new Color32(208,221,229,255),//曇り
        new Color32(178,183,185,255),//雨
        new Color32(208,221,229,255),//雷雨
    };
    /// <summary>
    /// Night counterpart of the daytime table, indexed the same way.
    /// </summary>
    Color32[] timeColorTableNight =
    {
        new Color32(194,218,245,255),//晴れ
        new Color32(174,201,233,255),//曇り
        new Color32(150,180,212,255),//雨
        new Color32(174,201,233,255),//雷雨
    };
    #endregion
    /// <summary>
    /// The one weather-effect instance shared across SetEffectTime calls; non-null means the rain
    /// or storm effect is present.
    /// </summary>
    GameObject _effectWeaherObject;
    CE_WeatherEffect _weatherEffect;
    bool _init;
    CommonConst.Weather w = CommonConst.Weather.SUNNY;
    CommonConst.DayTime t = CommonConst.DayTime.DAYTIME;
    /// <summary>
    /// Last applied weather and time; Update compares against these so the mask is repainted only
    /// on change.
    /// </summary>
    CommonConst.Weather prevWeather = CommonConst.Weather.SUNNY;
    CommonConst.DayTime prevTime = CommonConst.DayTime.DAYTIME;

    //デバッグ用のタイマー。端末時刻を表示する
    [SerializeField]
    bool _isUse_Master_of_TimeWeather = false;
    float _time = 0;
    string now;

    //初期化完了フラグ
    public bool isInitialize { get { return _init; } }

    //マスターデータを使用するフラグ
    public bool IsUseMaster { get { return _isUse_Master_of_TimeWeather; } }

    /// <summary>
    /// Without the debug master option, initialization is done at once; otherwise isInitialize
    /// stays false until the coroutine finishes.
    /// </summary>
    void Start()
    {
        //デバック専用機能
        if (Debug.isDebugBuild && _isUse_Master_of_TimeWeather)
        {
            StartCoroutine(awakeTimeWether());
        }
        else
        {
            _init = true;
        }
    }

    //TimeWetherの初期化
    IEnumerator awakeTimeWether()
    {
        // Polls each frame until GameMain.InitLoadFlg is set, before reading master tables and
        // player data below.
        while (!GameMain.InitLoadFlg)
        {
            yield return null;
        }

        System.DateTime serverTime = NetworkManager.GetNetworkDateTime();
        DayOfWeek dow = serverTime.DayOfWeek;

        // Splits the day into four six-hour slots. Integer division runs before the cast, so hour
        // 14 gives 2 and hour 23 gives 3.
        int daytime = Mathf.FloorToInt((float)(serverTime.Hour / 6));

        // チュートリアル中は固定される
        if (CommonFunc.SystemOpenCheckSystem("6010000020"))
        {
            // Time table is 2D [weekday, slot] and weather table is jagged [weekday][slot], with
            // Sunday as weekday 0.
            PlayerDataCenter.DayTime = MasterDataCenter.getMasterTime[(int)dow, daytime];
        }
        if (CommonFunc.SystemOpenCheckSystem("6010000021"))
        {
            PlayerDataCenter.Weather = MasterDataCenter.getMasterWeather[(int)dow][daytime];
        }

        // Seeding prev equal to current means Update repaints only when time, weather or scene
        // name differs.
        prevWeather = w = PlayerDataCenter.Weather;
        prevTime = t = PlayerDataCenter.DayTime;
        _init = true;
    }

    /// <summary>
    /// デバッグ用のタイマー表示
    /// </summary>
    void Update()
    {
        if (Debug.isDebugBuild)
        {
            _time = _time + Time.deltaTime;
            //1秒ごとに更新
            if (_time >= 1.0f)
            {
                now = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                _time = 0;
            }
        }

        w = PlayerDataCenter.Weather;
        t = PlayerDataCenter.DayTime;

        // Fallback for devices without image effects, only in scenes whose name contains "Area": a
        // black overlay's alpha darkens the view.
        if (!SystemInfo.supportsImageEffects && Application.loadedLevelName.IndexOf("Area") >= 0)
        {
            if (prevTime != t || prevWeather != w || (Application.loadedLevelName != CommonFunc.prevSceneName))
            {
                GameObject uiRoot = CommonFunc.GetUIRoot();
                if (uiRoot != null)
                {
                    GameObject obj = uiRoot.transform.FindChild("EnviromentMask").gameObject;
                    UISprite spr = obj.GetComponent<UISprite>();

                    switch (t)
                    {
                        case CommonConst.DayTime.DAYTIME:
                            // Alpha rises with worse weather: sunny 0, rainy or cloudy 35,
                            // anything else 73 (night: 36, 52, 74).
                            Color32 c = (w == CommonConst.Weather.SUNNY) ? new Color32(0, 0, 0, 0) :
                                        ((w == CommonConst.Weather.RAINY || w == CommonConst.Weather.CLOUDY) ? new Color32(0, 0, 0, 35) : new Color32(0, 0, 0, 73));
                            spr.color = c;
                            break;

                        case CommonConst.DayTime.NIGHT:
                            c = (w == CommonConst.Weather.SUNNY) ? new Color32(0, 0, 0, 36) :
                                                        ((w == CommonConst.Weather.RAINY || w == CommonConst.Weather.CLOUDY) ? new Color32(0, 0, 0, 52) : new Color32(0, 0, 0, 74));
                            spr.color = c;
                            break;
                    }
                }
                // Stored even when no UI root was found, so that time/weather pair is not retried
                // unless the scene-name check still differs.
                prevWeather = w;
                prevTime = t;
            }
        }
    }


    void OnGUI()
    {
        if (Debug.isDebugBuild)
        {
            GUI.Label(new Rect(Screen.width * 0.65f, Screen.height * 0.001f, 150, 20), now);
        }
    }
    void CreateCameraEffectWeatherEffect()
    {

    }

    /// <summary>
    /// The default NONE skips the cloud transition; a given previous weather triggers
    /// CloudReception only when it differs from the current weather.
    /// </summary>
    public static void SetupEnvironment(CommonConst.Weather _prevWeather = CommonConst.Weather.NONE)
    {
        CommonConst.DayTime t = PlayerDataCenter.DayTime;
        CommonConst.Weather w = PlayerDataCenter.Weather;

        // ミステリー以外は天気を使用する
        if (Application.loadedLevelName != "MysteryMap")
        {
            SetEffectTime(t, w);
        }
        else
        {
            SetEffectTime(CommonConst.DayTime.DAYTIME, CommonConst.Weather.SUNNY);
        }

        Transform root = CommonFunc.GetSceneRootTran();
        // Scenes other than FirstPlay also get their SceneBase background colour.
        if (root != null && Application.loadedLevelName != "FirstPlay")
        {
            root.GetComponent<SceneBase>().SetBackGroundColor();
        }
        BgSkyController.Instance.SetBg(t, w);

        if (_prevWeather != CommonConst.Weather.NONE && _prevWeather != w)
        {
            CloudMoveManager cm = CommonFunc.GetCloudMoveManager();
            if (cm != null)
            {
                cm.CloudReception();
            }
        }
    }

    /// <summary>
    /// Uses the singleton Instance for the tables and effect object, so the manager must exist
    /// before this static call. Day-times other than DAYTIME and NIGHT leave the camera tint
    /// unchanged.
    /// </summary>
    public static void SetEffectTime(CommonConst.DayTime t, CommonConst.Weather w)
    {
        MainCameraManager mcm = CommonFunc.GetMainCameraManager();

        switch (t)
        {
            case CommonConst.DayTime.DAYTIME:
                mcm.ChangeWeatherEffect(Instance.timeColorTableDayTime[(int)w]);
                break;

            case CommonConst.DayTime.NIGHT:
                mcm.ChangeWeatherEffect(Instance.timeColorTableNight[(int)w]);
                break;
        }

        switch (w)
        {
            // Sunny and cloudy destroy the effect. Rainy and storm create the same prefab only
            // when none exists, so repeated calls never stack instances.
            case CommonConst.Weather.SUNNY:
            case CommonConst.Weather.CLOUDY:
                if (Instance._effectWeaherObject != null)
                {
                    GameObject.Destroy(Instance._effectWeaherObject);
                    Instance._effectWeaherObject = null;
                }
                break;

            case CommonConst.Weather.RAINY:
                if (Instance._effectWeaherObject == null)
                {
                    Instance._effectWeaherObject = GameObject.Instantiate(ResourceManager.Load("Prefabs/Effect/EffectWeather")) as GameObject;
                    Instance._effectWeaherObject.transform.localPosition = Vector3.zero;
                    Instance._effectWeaherObject.transform.localScale = Vector3.one;
                }
                break;

            case CommonConst.Weather.LIGHTNING_STORM:
                if (Instance._effectWeaherObject == null)
                {
                    Instance._effectWeaherObject = GameObject.Instantiate(ResourceManager.Load("Prefabs/Effect/EffectWeather")) as GameObject;
                    Instance._effectWeaherObject.transform.localPosition = Vector3.zero;
                    Instance._effectWeaherObject.transform.localScale = Vector3.one;
                }
                break;
        }
    }

    //タイムワェザー情報クラス
    private struct TimeWether
    {
        public CommonConst.DayTime _t;
        public CommonConst.Weather _w;

        /// <summary>
        /// Pairs one day-time with one weather value.
        /// </summary>
        public TimeWether(CommonConst.DayTime t, CommonConst.Weather w)
        {
            _t = t;
            _w = w;
        }
    }
}
