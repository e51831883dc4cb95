/*
 * Plays one smoke puff and fades it out near the end of its animation. Awake stops the animation,
 * and Start restarts it from the beginning. While it plays, Update lowers the material's _Alpha
 * once "Take 001" passes the normalized fade start.
 */
using UnityEngine;

public class SmokeBase : MonoBehaviour {
	//アニメーション説明：演出全体20f 移動10f フェードアウトが16-20f
	//移動とフェードアウトは同時に行われているが移動開始から再生率50%後程度にフェードアウトがスタートする。
	//そのためアニメーション再生率が目標値の場合にフェードアウトがスタートする。

	[SerializeField]
	Animation _animation;

	[SerializeField]
	GameObject _smokeObject;

	float _fadeOutTimeNormalized;
	int fadeStart;

	bool fadeOut;
	Material material;

	void Awake()
	{
		//フェードスタート時刻の正規化 (20*0.8)/20=0.8
		fadeStart = (int)(_animation.clip.length*0.2f);
        _fadeOutTimeNormalized = fadeStart / GetClipLength();
		// The fade always begins at 80% of the clip.
		_fadeOutTimeNormalized = 0.8f;

		material = _smokeObject.GetComponent<MeshRenderer>().material;
		material.SetFloat("_Alpha", 1.0f);

		_animation.Stop();
	}

	void Start()
	{
		Play();
	}

	//エフェクトの色の設定
	public void SetColor(Color col)
	{
		material.SetColor("_Color", col);
	}

	//演出の再生
    public void Play()
    {
		_animation.Rewind();
		_animation.Play();
    }

	public float GetClipLength()
	{
		return _animation.clip.length;
	}

	void Update()
	{
		if (_animation.isPlaying)
		{
			//正規化された再生率がフェードスタート値より大きければフェードスタートする
			if (!fadeOut)
			{
				if (_animation["Take 001"].normalizedTime > _fadeOutTimeNormalized)
					fadeOut = true;
			}

			//フェードアウト
			if (fadeOut)
			{
				// Alpha falls linearly over the rest of the clip: at normalized time 0.9,
				// (0.9-0.8)/(1-0.8)=0.5, so alpha is 0.5.
				float parcent = (_animation["Take 001"].normalizedTime - _fadeOutTimeNormalized) / (1.0f - _fadeOutTimeNormalized);
				material.SetFloat("_Alpha", 1.0f - parcent);
			}
		}
	}

	void OnDestroy()
	{
		// Renderer.material returns a per-object copy, so it is destroyed here along with this
		// object.
		Destroy(material);
	}
}
