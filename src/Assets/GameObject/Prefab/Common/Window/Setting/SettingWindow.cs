/*
 * Runs the settings menu: sound toggles, a Facebook login toggle, the opening movie, achievements,
 * and buttons that open other setting windows or web pages. Most handlers first pass
 * CommonFunc.TouchEventCheck with an id and return early when it fails. Handlers that open another
 * window or web view create it through CommonFunc and then destroy this object, so this menu is
 * gone while the other one shows. The push and serial code windows create this menu again when
 * they close. The _interval flag guards the movie coroutine and is set on close.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 設定ウインドウ
/// </summary>
public class SettingWindowManager : WindowBase
{
	[SerializeField] public UISprite seBtnSprite;
	[SerializeField] public UISprite bgmBtnSprite;
	[SerializeField] public Transform facebookBtn;
	/// <summary>
	/// Debug entry; Start hides it in any build that is not a development build.
	/// </summary>
	[SerializeField] GameObject _Debug;
	/// <summary>
	/// True while the movie coroutine waits and from CloseWindow on; while true, PlayOpeningMovie
	/// does nothing.
	/// </summary>
	private bool _interval = false;	

	private void Start()
	{
		if(!UnityEngine.Debug.isDebugBuild)
		{
			_Debug.SetActive(false);
		}
		// The Facebook button shows the login state at open; later changes come only from the
		// login and logout callbacks.
		ChangeFacebookBtn(FacebookManager.Instance.IsLogin());
		ChangeSeBtn();
		ChangeBgmBtn();
	}
	/// <summary>
	/// SEボタンきりかえる
	/// </summary>
	private void ChangeSeBtn()
	{
		seBtnSprite.spriteName = "btt_bgm_" + PlayerDataCenter.Se;
	}
	/// <summary>
	/// BGMボタンきりかえる
	/// </summary>
	private void ChangeBgmBtn()
	{
		bgmBtnSprite.spriteName = "btt_se_" + PlayerDataCenter.Bgm;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	protected override void DoUpdate()
	{
	}
	/// <summary>
	/// SEボタンが押された時
	/// </summary>
	public void OnSeBtnClick()
	{
		if (!CommonFunc.TouchEventCheck("6010100206", true, true, true))
		{
			return;
		}
		// Flips between 0 and 1; any nonzero value becomes 0.
		if (PlayerDataCenter.Se == 0) {
			PlayerDataCenter.Se = 1;
		} else {
			PlayerDataCenter.Se = 0;
		}
		ChangeSeBtn ();
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok);
	}

	/// <summary>
	/// BGMボタンが押された時
	/// </summary>
	public void OnBgmBtnClick()
	{
		if (!CommonFunc.TouchEventCheck("6010100205", true, true, true))
		{
			return;
		}
		// Turning BGM on restarts the scene music through CommonFunc; turning it off stops both
		// the main and the sub BGM immediately.
		if (PlayerDataCenter.Bgm == 0) {
			PlayerDataCenter.Bgm = 1;
			//BGM再起動処理
			CommonFunc.PlaySceneBgm();
			
		} else {
			PlayerDataCenter.Bgm = 0;

			//音楽すぐに止める
			SoundManager.Instance.StopBGMImmediately();
			SoundManager.Instance.StopSubBGMImmediately();
		}

		ChangeBgmBtn();
	}


	public void GoDebug()
	{

	}

	/// <summary>
	/// フレンドコードボタン
	/// </summary>
	public void FriendCodeClick()
	{
		CommonFunc.CreateWindow("Prefabs/Common/Window/Setting/FriendCodeWindow", "FriendCodeWindow", SoundManager.SeName.WindowOpen, false);
		// This window is destroyed right after the friend code window is created; unlike most
		// handlers, this one has no TouchEventCheck and no sound.
		Destroy(gameObject);
	}
	
	/// <summary>
	/// シリアルボタン
	/// </summary>
	public void InputCodeClick()
	{
		CommonFunc.CreateWindow("Prefabs/Common/Window/Setting/InputCodeWindow", "InputCodeWindow", SoundManager.SeName.WindowOpen, false);
		Destroy(gameObject);
	}
	
	/// <summary>
	/// 島名前つぎ
	/// </summary>
	public void ChangeIslandNameClick()
	{
		if (!CommonFunc.TouchEventCheck("6010100201", true, true, true))
		{
			return;
		}
		CommonFunc.CreateWindow("Prefabs/Common/Window/Setting/ChangeIslandNameWindow", "ChangeIslandNameWindow", SoundManager.SeName.WindowOpen, false);
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok);
		Destroy(gameObject);
	}
	
	/// <summary>
	/// 引き継ぎボタン
	/// </summary>
	public void HandOffClick()
	{
		if (!CommonFunc.TouchEventCheck("6010100202", true, true, true))
		{
			return;
		}

		CommonFunc.CreateWindow("Prefabs/Common/Window/Setting/HandOffWindow", "HandOFfWindow", SoundManager.SeName.WindowOpen, false);
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok);

		Destroy(gameObject);
	}
	
	/// <summary>
	/// プッシュボタン
	/// </summary>
	public void PushBtnClick()
	{
		if (!CommonFunc.TouchEventCheck("6010100207", true, true, true))
		{
			return;
		}
		CommonFunc.CreateWindow("Prefabs/Common/Window/Setting/PushWindow", "PushWindow", SoundManager.SeName.WindowOpen, false);
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok);
		Destroy(gameObject);
	}
	
	/// <summary>
	/// ドットのボタン
	/// </summary>
	public void Help()
	{
		if (!CommonFunc.TouchEventCheck("6010100204", true, true, true))
		{
			return;
		}
		string url =NetworkManager.URLHelp;
		url += "?cid=" + WWW.EscapeURL(NetworkManager.ClientId);
		url += "&sid=" + WWW.EscapeURL(NetworkManager.GetServerId());
		url += "&epoch=" + NetworkManager.GetNetworkTimeSpecfiedSecond().ToString();
		url += "&f_orb=" + PlayerDataCenter.PlayerData.FreeOrb.ToString();
		url += "&p_orb=" + PlayerDataCenter.PlayerData.PayOrb.ToString();
		url += "&friend_code=" + WWW.EscapeURL(NetworkManager.GetFriendCode());
		Debug.Log("NetworkManager.URLHelp / URL : " + url);

		// BackWindow.SETTING is passed here, while the three legal pages pass BackWindow.None.
		CommonFunc.CreateWebViewWindow(LocalizeManager.LoadText("OPTIONINDEXTEXT_10_OptionButtonHelp"), url, WebViewWindowManager.BackWindow.SETTING);
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok);

		Destroy(gameObject);
	}
	
	/// <summary>
	/// きやくボタン
	/// </summary>
	public void Kiyaku()
	{
		Debug.Log("NetworkManager.URLTerms / URL : " + NetworkManager.URLTerms);
		// Opens the terms page in a web view with no TouchEventCheck and no sound.
		CommonFunc.CreateWebViewWindow("利用規約", NetworkManager.URLTerms, WebViewWindowManager.BackWindow.None);
		Destroy(gameObject);
	}
	
	/// <summary>
	/// しきんボタン
	/// </summary>
	public void Shikin()
	{
		Debug.Log("NetworkManager.URLSettlement / URL : " + NetworkManager.URLSettlement);
		CommonFunc.CreateWebViewWindow("資金決済法", NetworkManager.URLSettlement, WebViewWindowManager.BackWindow.None);
		Destroy(gameObject);
	}
	
	/// <summary>
	/// とくているボタン
	/// </summary>
	public void Tokutei()
	{
		Debug.Log("NetworkManager.URLLaw / URL : " + NetworkManager.URLLaw);
		CommonFunc.CreateWebViewWindow("特定商取引法", NetworkManager.URLLaw, WebViewWindowManager.BackWindow.None);
		Destroy(gameObject);
	}
	
	/// <summary>
	/// フェイスブックボタン
	/// </summary>
	public void FacebookBtnClick()
	{
		if (!CommonFunc.TouchEventCheck("6010100203", true, true, true))
		{
			return;
		}
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1.0f, 1.0f);
		if (FacebookManager.Instance.IsLogin())
		{
			// On logout the button changes only when the callback reports success; a failed logout
			// leaves it showing connected.
			FacebookManager.Instance.LogOut((b) =>
			{
				Debug.Log("++++++++++++++++++++++++++++++++++++++++++++++++");
				Debug.Log("FacebookManager.LogOut() : " + (b ? "Success" : "Failed"));
				Debug.Log("++++++++++++++++++++++++++++++++++++++++++++++++");
				if (b)
				{
					ChangeFacebookBtn(false);
				}
			});
		}
		else
		{
			// On login the button follows the result either way: true shows connected and false
			// shows disconnected.
			FacebookManager.Instance.LogIn((b) =>
			{
				Debug.Log("++++++++++++++++++++++++++++++++++++++++++++++++");
				Debug.Log("FacebookManager.Login() : " + (b ? "Success" : "Failed"));
				Debug.Log("++++++++++++++++++++++++++++++++++++++++++++++++");
				if (b)
				{
					ChangeFacebookBtn(true);
				}
				else
				{
					ChangeFacebookBtn(false);
				}
			});
		}
	}
	
	/// <summary>
	/// フェイスブックボタンきりかえる
	/// </summary>
	/// <param name="flg">If set to <c>true</c> flg.</param>
	public void ChangeFacebookBtn(bool flg)
	{
		// Needs a child named Label under facebookBtn. The green base sprite with the connected
		// text marks logged in, and the black sprite with the disconnect text marks logged out.
		if (flg)
		{
			facebookBtn.GetComponent<UISprite>().spriteName = "btt_L_base_gr";
			facebookBtn.FindChild("Label").GetComponent<UILabel>().text = LocalizeManager.LoadText("OPTIONINDEXTEXT_4_OptionButtonFBconnected");
		}
		else
		{
			facebookBtn.GetComponent<UISprite>().spriteName = "btt_L_base_bk";
			facebookBtn.FindChild("Label").GetComponent<UILabel>().text = LocalizeManager.LoadText("OPTIONINDEXTEXT_3_OptionButtonFBdisconnect");
		}
	}

	/// <summary>
	/// オープニングムービー再生
	/// </summary>
	public void PlayOpeningMovieClick()
	{
		// Skipped while a movie is already playing; PlayOpeningMovie adds its own _interval guard
		// against repeat presses during its delay.
		if (!MovieController._isPlaying)
		{
			StartCoroutine(PlayOpeningMovie());
		}
	}

	/// <summary>
	/// オープニングムービーボタンのコルーチン
	/// </summary>
	/// <returns>The opening movie.</returns>
	private IEnumerator PlayOpeningMovie()
	{
		if (!_interval) 
		{
			// Obstruction is switched on for the delay and off at the end, and the game state is
			// EVENT only during the 0.7 s wait.
			CommonFunc.Obstruction(true, true);
			_interval = true;
			CommonFunc.gameState = CommonFunc.GameState.EVENT;
			SoundManager.Instance.PlaySe(SoundManager.SeName.Ok);
			yield return new WaitForSeconds(0.7f);  // 時間差スタート
			CommonFunc.gameState = CommonFunc.GameState.NORMAL;

			// OnPlayMovie runs as its own coroutine and is not awaited, so _interval and
			// Obstruction are released as soon as the movie starts, not when it ends.
			StartCoroutine(MovieController.OnPlayMovie(MovieController.MovieNames.OPENING, Color.black, FullScreenMovieControlMode.CancelOnInput));
			
			_interval = false;
			CommonFunc.Obstruction(false, true);
		}
	}

	/// <summary>
	/// 冒険のきろくボタンクリック
	/// </summary>
	public void RecordClick()
	{
		StartCoroutine (RecordExe ());
	}

	/// <summary>
	/// 冒険のきろくコルーチン
	/// </summary>
	private IEnumerator RecordExe()
	{
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok);
		// Same 0.7 s delay as the movie, placed after the confirmation sound and before the social
		// service is called.
		yield return new WaitForSeconds (0.7f);
		// When not logged in, LoginWithDispAchievement is called with true; otherwise the
		// achievements are shown directly.
		if (!PlatformSocialGameServiceManager.Instance.IsLogin ()) {
			//GooglePlayServicesされていない時はログイン
			PlatformSocialGameServiceManager.Instance.LoginWithDispAchievement (true);

		} else {
			//GooglePlayServicesされていた時はボタン画面起動、
			PlatformSocialGameServiceManager.Instance.ShowAchievements();
		}
	}

	/// <summary>
	/// ウィンドウを閉じる
	/// </summary>
	public override void CloseWindow()
	{
		// Setting _interval before closing keeps any later PlayOpeningMovie call from starting
		// during the close.
		_interval = true;
		base.CloseWindow();
	}
}
