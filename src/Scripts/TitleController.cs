/*
 * Controls the title screen. It sets up the backgrounds and version label on Awake and lets a tap
 * skip the logo animation while GameMain waits in LogoWait. Logo end, whether skipped or played
 * through, notifies GameMain, starts a platform login when already authed, and clears notification
 * badges. It also manages one reusable loading tip window, a two-background crossfade, and the
 * cache-clear and debug-reset buttons.
 */
using UnityEngine;
using System.Collections;

public class TitleController : MonoBehaviour
{
  [SerializeField]
  private GameObject _Logo;
  [SerializeField]
  private GameObject _Title;
  [SerializeField]
  private GameObject _white;
  [SerializeField]
  private GameObject _clearUser;
  [SerializeField]
  private UILabel _versionText;
  [SerializeField]
  private GameObject _bg1;
  [SerializeField]
  private GameObject _bg2;
  
  /// <summary>
  /// At most one loading window exists at a time; CreateLoading reuses it, and DeleteLoading clears
  /// it.
  /// </summary>
  private TipMessageWindow tipWindow;

  /// <summary>
  /// DidClickStart reports whether this is non-zero.
  /// </summary>
  private int startFlag = 0; 
  //========================================================================================================================================
  //
  //　シーンインスタンスの取得
  //
  //========================================================================================================================================
  public static TitleController GetTitleController(){
    // Looks the controller up by the root object's name and returns null if that object is absent.
    GameObject ui_root_title = GameObject.Find("UI Root Title");
    if(ui_root_title == null){
        return null;
    }

    return ui_root_title.GetComponent<TitleController>();
  }

  public void PlayBgm()
  {
    CommonFunc.PlaySceneBgm();
  }

  //========================================================================================================================================
  //
  //　初期化
  //
  //========================================================================================================================================
  private void Awake() 
  {
    Debug.Log("=== TitleController Awake ===");

    // Outside debug builds the clear-user object is destroyed, so only debug builds show it.
    if (!Debug.isDebugBuild)
    {
      Destroy(this._clearUser);
    }
    _bg1.SetActive(true);
    _bg2.SetActive(false);
    // The label reads "Ver" followed by Version.version.
    _versionText.text = "Ver" + Version.version;
  }

  public void CreateLoading(string title)
  {
    // An existing window just gets the new title, so repeated calls never stack windows.
    if(this.tipWindow != null){
      this.tipWindow.SetTitle(title);
      return ;
    }
    GameObject instance = Instantiate( ResourceManager.Load("Prefabs/Common/Window/TipMessageWindow") ) as GameObject;

    // If the prefab fails to instantiate, the call returns without a window, and later rate
    // updates are ignored.
    if(instance == null){
      return ;
    }

    instance.transform.SetParent(this.gameObject.transform);
    instance.transform.localPosition = new Vector3(0,0,0 );
    instance.transform.localScale = Vector3.one;

    this.tipWindow = instance.GetComponent<TipMessageWindow>();
    this.tipWindow.SetTitle(title);
  }

  public void SetLoadingRate(float rate)
  {
    // Progress updates are ignored while no loading window exists.
    if(this.tipWindow == null){
      return ;
    }
    this.tipWindow.updateProgress(rate);
  }

  public void DeleteLoading()
  {
    if(this.tipWindow != null){
        Destroy(this.tipWindow.gameObject);
    }
    // The reference is cleared even when no window existed, so the next CreateLoading builds a
    // fresh one.
    this.tipWindow = null;
  }

  //========================================================================================================================================
  //
  //　処理定義
  //
  //========================================================================================================================================
  private void Update() 
  {
    //初期化待ち
   if(Input.touchCount > 0 || Input.GetMouseButtonDown(0)){
        // A tap skips the logo only while the logo is showing and GameMain is in LogoWait.
        if(this._Logo.activeSelf && CommonFunc.GetGameMain().GetComponent<GameMain>().getStep() == GameMain.GameStep.LogoWait) {

          Debug.Log("Log Skip");
          // Stops the logo animation so that it cannot call AnimationEnd again after the skip.
          GetComponent<Animation>().Stop();

          _Logo.SetActive(false);
          _Title.SetActive(true);

          // Calls the same end handler the animation would, so a skipped and a finished logo lead
          // to the same state.
          AnimationEnd();
        }
    }
  }


  //========================================================================================================================================
  //
  //　アニメーション終了のコールバック
  //
  //========================================================================================================================================
  public void AnimationEnd(string param = "")
  {
    Debug.Log("Logo Animation End " + param);
    // Tells GameMain the logo has ended, letting its step machine move on.
    CommonFunc.GetGameMain().GetComponent<GameMain>().LogoNotification();

    // Login runs only for a user already authed with the platform game service.
    if (PlatformSocialGameServiceManager.Instance.IsAuthed())
    {
      PlatformSocialGameServiceManager.Instance.Login();
	  }

    LocalNotificationManager.BadgeClear();
  }


  //========================================================================================================================================
  //
  //　白抜け演出
  //
  //========================================================================================================================================
  public void WhiteOut()
  {
    // Hides the white overlay used for the white-out effect.
    _white.SetActive(false);
  }


  //========================================================================================================================================
  //
  //　背景切り替え
  //
  //========================================================================================================================================
  public void BGChange()
  {
    // Shows the second background before the fade, while its alpha is still 0 and it cannot yet be
    // seen.
    _bg2.SetActive(true);
    StartCoroutine(changeBackGround());
  }

  IEnumerator changeBackGround()
  {
    UISprite sprite1 = _bg1.GetComponent<UISprite>();
    UISprite sprite2 = _bg2.GetComponent<UISprite>();

    float diff = 0.05f;
    float alpha1 = 1f;
    float alpha2 = 0f;

    // Each frame moves bg1 down and bg2 up by 0.05 in alpha (for example 1/0, then 0.95/0.05). The
    // loop tests the colour set on the previous frame, so it ends about twenty frames later, once
    // bg1's alpha reaches zero.
    while (sprite1.color.a > 0)
    {
      sprite1.color = new Color( 1f, 1f, 1f, alpha1);
      sprite2.color = new Color( 1f, 1f, 1f, alpha2);
      alpha1 -= diff;
      alpha2 += diff;
      yield return null;
    }
  }


  //========================================================================================================================================
  //
  //　キャッシュ削除
  //
  //========================================================================================================================================
  public void onClickCacheClear()
  {
    // Puts GameMain and the resource manager into waiting before the cache-clear window opens.
    SingletonMonoBehaviour<GameMain>.Instance.WaitStep(true);
    SingletonMonoBehaviour<ResourceManager>.Instance.AssetBundleLoadWait(true);
    CommonFunc.CreateWindow("Prefabs/Common/Window/CacheClearWindow", "CacheClearWindow", SoundManager.SeName.WindowOpen);
  }
  //========================================================================================================================================
  //
  //　スタートボタンを押す
  //
  //========================================================================================================================================
  public void OnClickStart()
  {
    Debug.Log("OnClickStart");

    // Only plays the click sound; startFlag is not changed here.
    SoundManager.Instance.PlaySe(SoundManager.SeName.StartClick, 1.0f, 1.0f);
  }

  public void OnClickStartDebug()
  {
    Debug.Log("OnClickStartDebug");

    SoundManager.Instance.PlaySe(SoundManager.SeName.StartClick, 1.0f, 1.0f);
  }
  //========================================================================================================================================
  //
  //　スタートボタンを押した判定
  //
  //========================================================================================================================================
  public bool DidClickStart()
  {
    // Non-zero startFlag counts as a start click.
    return startFlag != 0;
  }
  //========================================================================================================================================
  //
  //　デバッグ初期化ボタンを押す
  //
  //========================================================================================================================================
  public void OnClickClearDebug()
  {
    Debug.Log("OnClickClearDebug");

    // Clears network PlayerPrefs and Unity's asset cache, then resets and quits the game.
    NetworkManager.ClearPlayerPrefsNetwork();

    Caching.CleanCache();
    GameMain.ResetAndQuitGame(this);
  }

}
