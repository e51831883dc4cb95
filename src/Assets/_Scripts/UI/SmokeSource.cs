/*
 * Spawns smoke puffs on an animated object in time with its animations. Start builds a hidden
 * EffectSmoke template as a child and takes the target animation's length as the loop period.
 * Update counts play time while the target animation or select plays, and it clones the template
 * at each _smokePopTime entry. Objects whose name contains home_01_ play idle once, then pop one
 * puff and restart idle each time it ends.
 */
using UnityEngine;

public class SmokeSource : MonoBehaviour {


	public enum TargetAnimation
	{
		idle,
		select,
		making,
	}

	bool _enableSmoke;

	[SerializeField]
	private TargetAnimation _targetAnimation;

	[SerializeField]
	private Color _smokeColor = Color.white;

	[SerializeField]
	private Vector3 _smokeSourcePosition = new Vector3();

	/// <summary>
	/// Seconds of the target animation; the pop schedule starts over each time this much time
	/// passes, except during select.
	/// </summary>
	private float _timeAnimationLoop;

	[SerializeField]
	private float _smokeScale;

	//煙のポップタイム
	[SerializeField]
	private float[] _smokePopTime;

	Animation smokeAnimation;
	float animationInterval;
	float smokeAnimationLength;

	//煙情報
	int smokePopTimeArrayLength;  //煙のポップ数
	float animationPlayTime;  //アニメーションの再生時間
	int indexSmokePopNow;  //どのポップタイミングか

	bool _homeSmoke;
	GameObject refSmoke;

	// Use this for initialization
	void Start () {
		//ロード
		refSmoke = Instantiate(ResourceManager.Load("Prefabs/Effect/EffectSmoke")) as GameObject;
		refSmoke.transform.parent = gameObject.transform;
		refSmoke.transform.localPosition = Vector3.zero;
		refSmoke.transform.localScale = Vector3.one * 100;
		// The template stays inactive; only the clones made by PopSmoke are shown.
		refSmoke.SetActive(false);


		//ポップタイム計算
		smokePopTimeArrayLength = _smokePopTime.Length;

		indexSmokePopNow = 0;
		animationPlayTime = 0.0f;

		//家の煙かどうか
		if (name.Contains("home_01_"))
			_homeSmoke = true;

		// アニメーションは一回再生（ターゲットモードアニメ前提のため一時処理）
		if (_homeSmoke)
			GetComponent<Animation>()["idle"].wrapMode = WrapMode.Once;

		_timeAnimationLoop = GetComponent<Animation>()["idle"].length;
		if (_targetAnimation == TargetAnimation.making)
			_timeAnimationLoop = GetComponent<Animation>()["making"].length;

		if (_targetAnimation == TargetAnimation.select)
			_timeAnimationLoop = GetComponent<Animation>()["select"].length; 
	}

	void PopSmoke()
	{
		//煙のエフェクト生成
		GameObject smoke = Instantiate(refSmoke, Vector3.zero, Quaternion.identity) as GameObject;
		smoke.SetActive(true);
		smoke.transform.parent = this.transform;
		smoke.transform.localPosition = _smokeSourcePosition;
		// Clone scale is the template's 100 times _smokeScale, and each clone is destroyed after
		// one length of its own smoke clip.
		smoke.transform.localScale = Vector3.one * 100 * _smokeScale;

		SmokeBase smokeBase = smoke.GetComponent<SmokeBase>();
		smokeBase.SetColor(_smokeColor);
		Destroy(smoke, smokeBase.GetClipLength());
	}

	void Awake()
	{
	}
	
	// Update is called once per frame
	void Update () {
		//煙のエフェクト設定
		//≪家≫
		if (_targetAnimation == TargetAnimation.idle && GetComponent<Animation>().IsPlaying("idle") ||
				GetComponent<Animation>().IsPlaying("select") ||
				(_targetAnimation == TargetAnimation.making && GetComponent<Animation>().IsPlaying("making")))
		{
			//ポップ処理
			//≪家は即ポップ終了するため永久ポップ≫
			if (_homeSmoke)
			{
				//煙が出続けるのは家だけなので勝手にreturn
				return;
			}

			animationInterval+=Time.deltaTime;
			//ループ
			if (animationInterval > _timeAnimationLoop && !GetComponent<Animation>().IsPlaying("select"))
			{
				animationInterval = 0.0f;

				indexSmokePopNow = 0;
				animationPlayTime = 0.0f;
			}


			if (GetComponent<Animation>().isPlaying)
			{
				animationPlayTime += Time.deltaTime;

				//ポップタイム/30と再生時間を比較
				if(indexSmokePopNow < smokePopTimeArrayLength && _smokePopTime[indexSmokePopNow] / 30.0f < animationPlayTime)
				{
					//indexをインクリメント
					++indexSmokePopNow;

					// 煙表示
					PopSmoke();
				}
			}
		}
		//待機アニメ以外
		else
		{
			//初期化
			animationInterval = 0.0f;

			indexSmokePopNow = 0;
			animationPlayTime = 0.0f;

			if(_homeSmoke)
			{
				PopSmoke();

				GetComponent<Animation>().Play("idle");
			}
		}
	}
	
}
