/*
 * Animates one wave mesh on an 8-second cycle. Start adds fade keys to the curve and waits until
 * EnvironmentEffectManager reports it is initialised, then tints the material by day time and
 * weather. LateUpdate advances the shared cycle counter. Objects whose name contains "sea" scroll
 * the main texture horizontally, while all others drive the shader's "_Alpha" property from the
 * curve. Objects named with "wave_02" start half a cycle ahead, so their fade runs out of phase
 * with the rest.
 */
using UnityEngine;
using System.Collections;

public class BeachWaveController : MonoBehaviour {

    /// <summary>
    /// Start adds its keys to whatever keys this serialized curve already holds.
    /// </summary>
    [SerializeField]
	private AnimationCurve _curve;
	private MeshRenderer _mesh;
    private float _alpha;
    /// <summary>
    /// Seconds into the 8-second cycle; LateUpdate wraps it back by 8 once it passes 8.
    /// </summary>
    private float _counter;
    private float _v;

    /// <summary>
    /// Indexed by (int)weather, so there is one tint per weather value for the first four values.
    /// </summary>
    [SerializeField]
    private readonly Color32[] _DaytimeColor = { new Color32( 0xFF , 0xFF , 0xFF , 0xFF),
                                                new Color32( 0xC3 , 0xDB , 0xE9 , 0xFF),
                                                new Color32( 0xC5 , 0xD8 , 0xE4 , 0xFF),
                                                new Color32( 0xC3 , 0xDB , 0xE9 , 0xFF)   };
    [SerializeField]
    private readonly Color32[] _NightColor = {  new Color32( 0xC5 , 0xD8 , 0xE4 , 0xFF),
                                                new Color32( 0xAF , 0xCB , 0xE6 , 0xFF),
                                                new Color32( 0xAF , 0xCB , 0xE6 , 0xFF),
                                                new Color32( 0xAF , 0xCB , 0xE6 , 0xFF)   };


	private IEnumerator Start()
    {
		_mesh = this.GetComponent<MeshRenderer>();
		_alpha = 1.0f;
        _v = 0.0f;

		// The curve starts at 0, reaches 1 at 1.33 s, is keyed at 1 again at 2.67 s and falls back
		// to 0 at 8 s, matching the counter's wrap length.
		_curve.AddKey( 0f , 0f);
		_curve.AddKey( 1.3333334f , 1f);
		_curve.AddKey( 2.6666667f, 1f);
        _curve.AddKey( 8f , 0f);



        // スライド減算用
        if (this.name.Contains("wave_02"))
        {
            // Four seconds is half of the 8-second cycle, so this wave's fade is opposite to the
            // others.
            _counter += 4.0f;
        }
        _curve.preWrapMode = WrapMode.Loop;

        // 初期化が終了したら処理する
        while (SingletonMonoBehaviour<EnvironmentEffectManager>.Instance.isInitialize == false)
        {
            yield return null;
        }

        // 波の場合は色をつける
        CommonConst.Weather weather = PlayerDataCenter.Weather;
        CommonConst.DayTime time = PlayerDataCenter.DayTime;

        // Day times other than DAYTIME and NIGHT keep the material's existing colour.
        switch (time)
        {
            case CommonConst.DayTime.DAYTIME:
                _mesh.material.color = _DaytimeColor[(int)weather];
                break;
            case CommonConst.DayTime.NIGHT:
                _mesh.material.color = _NightColor[(int)weather];
                break;
        }
	}

	private void LateUpdate()
    {
		_counter += Time.deltaTime;
		// Example: a counter of 7.9 plus a 0.2-second frame gives 8.1, which wraps to 0.1.
		if(_counter > 8.0f)
		{
			_counter -= 8.0f;
		}

        if (this.name.Contains("sea"))
        {
            // Example: a counter of 4 gives n = 0.5, so the offset is 0.25; over one full cycle
            // the texture slides from 0 to 0.5.
            float n = Mathf.InverseLerp(0.0f, 8.0f, _counter);
            _v = Mathf.Lerp(0.0f, 0.5f, n);
            _mesh.material.SetTextureOffset("_MainTex", new Vector2(_v, 0f));
        }
        else
        {
            // Example: a counter of 1.3333334 lands on a key and gives an alpha of 1.
            _alpha = _curve.Evaluate(_counter);
            _mesh.material.SetFloat("_Alpha", _alpha);
        }

	}

}
