using UnityEngine;

/// <summary>
/// プログレスバー
/// </summary>
public class ProgressBar : MonoBehaviour {

	/// <summary> 対象となるUISprite </summary>
	[SerializeField]
	private UISprite _progressSpriteLevel = null;

	/// <summary> バーの目標値 </summary>
	private float progressLevelMax = 0f;

	/// <summary> バーの現在値 </summary>
	private float progressLevelNow = 0f;

	/// <summary> レベルバーの現在の幅 </summary>
	private float DisplayLevelWidth
	{
		get
		{
			return progressLevelNow;
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>	
	private void Initialize ()
	{
		// The sprite's width at Awake is taken as the full bar. With width 400, SetRate(0.25)
		// gives 100.
		progressLevelMax = _progressSpriteLevel.width;
		progressLevelNow = 0;
	}

	/// <summary>
	/// バーの割合をセットする。 (0 ~ 1)
	/// </summary>
	/// <param name="set">Set.</param>
	public void SetRate (float set)
	{
		set = Mathf.Clamp01 (set);
		
		progressLevelNow = progressLevelMax * set;
	}

	/// <summary>
	/// Awake通過時にInitializeを実行させておく
	/// </summary>
	void Awake ()
	{
		Initialize ();
	}

	/// <summary>
	/// Update
	/// </summary>
	void Update ()
	{
		// The width is applied every frame, truncated to whole pixels.
		_progressSpriteLevel.width = (int)progressLevelNow;
	}
}
