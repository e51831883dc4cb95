/*
 * Builds the beach scene's extra visuals on top of its base class. DoAwake places SeaWave prefab
 * instances under the child named "Wave", one for each entry in the position table, each at scale
 * 100 by 100. It then makes sure that child has a RenderQueueChange and calls RestRenderQ on it,
 * and DoUpdate repeats that call on every update. DoStart reads the player's day time and weather
 * once. It tints every UISprite below the _objects and _objects2 roots from the colour tables,
 * using the weather value as the table index.
 */
using UnityEngine;

/// <summary>
/// Beach controller. ビーチのsceneクラスに記述されていないがなにか処理するための箱
/// </summary>
public class BeachController : SceneBase {

    /// <summary>
    /// Local positions of the wave instances inside "Wave"; its length decides how many waves
    /// DoAwake creates, seven here.
    /// </summary>
    private UnityEngine.Vector3[] _wavepositions;

	/// <summary>
	/// Sprites under these roots are tinted from DaytimeBeachColor at index (int)weather + 3 for
	/// both day and night.
	/// </summary>
	[SerializeField]
    System.Collections.Generic.List<GameObject> _objects2;

    /// <summary>
    /// Set only when a "Wave" child exists; while it is null, DoUpdate skips the render queue
    /// reset.
    /// </summary>
    private RenderQueueChange renderQueue;

    /// <summary>
    /// Eight tints. _objects reads index (int)weather and _objects2 reads (int)weather + 3, so a
    /// weather value of 2 gives index 2 for the first group and index 5 for the second.
    /// </summary>
    private readonly Color32[] DaytimeBeachColor = { new Color32(0xFF , 0xFF , 0xFF , 0xFF),
                                                    new Color32(0xA2 , 0xB5 , 0xC0 , 0xFF),
                                                    new Color32(0xA2 , 0xB5 , 0xC0 , 0xFF),
                                                    new Color32(0xA2 , 0xB5 , 0xC0 , 0xFF),
                                                    new Color32(0xFF , 0xFF , 0xFF , 0xFF),
                                                    new Color32(0xC3 , 0xDB , 0xE9 , 0xFF),
                                                    new Color32(0xC5 , 0xD8 , 0xE4 , 0xFF),
                                                    new Color32(0xC3 , 0xDB , 0xE9 , 0xFF)        }; // 昼

    /// <summary>
    /// Read only for _objects at night, at index (int)weather.
    /// </summary>
    private readonly Color32[] NightBeachColor = { new Color32(0xA2 , 0xB5 , 0xC0 , 0xFF),
                                                  new Color32(0xB1 , 0xCA , 0xD8 , 0xFF),
                                                  new Color32(0x8E , 0xAC , 0xB9 , 0xFF),
                                                  new Color32(0xB1 , 0xCA , 0xD8 , 0xFF),
                                                  new Color32(0xC5 , 0xD8 , 0xE4 , 0xFF),
                                                  new Color32(0xAF , 0xCB , 0xE6 , 0xFF),
                                                  new Color32(0xAF , 0xCB , 0xE6 , 0xFF),
                                                  new Color32(0xAF , 0xCB , 0xE6 , 0xFF)        }; // 夜

    /// <summary>
    /// Awake this instance.
    /// </summary>
    protected override void DoAwake()
    {
        // 波オブジェクトを発生させる
        _wavepositions = new Vector3[]{
            new Vector3(-4435f, -351f, 0f),
            new Vector3(-3050f, -351f, 0f),
            new Vector3(-1482f, -351f, 0f),
            new Vector3(0f, -351f, 0f),
            new Vector3(1322f, -312f, 0f),
            new Vector3(2901f, -351f, 0f),
            new Vector3(4170f, -305f, 0f),
        };

        // 波作成
        Transform prarent = this.transform.FindChild("Wave");

        for (int i = 0, n = _wavepositions.Length; i < n; ++i)
        {
            // Each pass loads and instantiates a fresh prefab copy, so every wave is an
            // independent object under the same parent.
            GameObject wave = Instantiate(ResourceManager.Load("Prefabs/Effect/SeaWave")) as GameObject;
            wave.transform.SetParent(prarent);
            wave.transform.localPosition = _wavepositions[i];
            wave.transform.localScale = new Vector3(100, 100, 1);
        }

        // 波レンダキュー変更
        if (prarent != null)
        {
            // An existing RenderQueueChange on the parent is reused rather than a second one being
            // added; in both branches RestRenderQ runs once here.
            renderQueue = prarent.transform.gameObject.GetComponent<RenderQueueChange>();
            if (renderQueue == null)
            {
                renderQueue = prarent.gameObject.AddComponent<RenderQueueChange>();
                renderQueue.RestRenderQ();
            }
            else
            {
                renderQueue.RestRenderQ();
            }
        }
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    protected override void DoStart()
    {
        CommonConst.DayTime time = PlayerDataCenter.DayTime;
        CommonConst.Weather weather = PlayerDataCenter.Weather;

        _objects.ForEach(o =>
        {
            UISprite[] sprites = o.GetComponentsInChildren<UISprite>();
            foreach (UISprite sprite in sprites)
            {
                // Day times other than DAYTIME and NIGHT match no case and leave the sprite
                // colours unchanged.
                switch (time)
                {
                    case CommonConst.DayTime.DAYTIME:
                        sprite.color = DaytimeBeachColor[(int)weather];
                        break;
                    case CommonConst.DayTime.NIGHT:
                        sprite.color = NightBeachColor[(int)weather];
                        break;
                }
            }
        });

        _objects2.ForEach(o =>
        {
            UISprite[] sprites = o.GetComponentsInChildren<UISprite>();
            foreach (UISprite sprite in sprites)
            {
                switch (time)
                {
                    case CommonConst.DayTime.DAYTIME:
                        sprite.color = DaytimeBeachColor[(int)weather + 3];
                        break;
                    case CommonConst.DayTime.NIGHT:
                        sprite.color = DaytimeBeachColor[(int)weather + 3];
                        break;
                }
            }
        });
    }

    /// <summary>
    /// Updates this instance.
    /// </summary>
    protected override void DoUpdate()
    {
        // The reset is applied again on every update, not only once in DoAwake.
        if (renderQueue != null)
        {
            renderQueue.RestRenderQ();
        }
    }
}
