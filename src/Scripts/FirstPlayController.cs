/*
 * Drives the first-play sequence as a per-frame state machine. Update acts on the current GameStep
 * and then moves to a wait step; callbacks from the terms window, the poem prefab and PrologueEnd
 * set the next step. Accepted terms lead to four poems and then the prologue event; the prologue's
 * end hands control back to GameMain. Declined terms reset to the game start. A replaceable tap
 * callback receives screen clicks, and a separate flag tracks a user-registration request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FirstPlayController : SingletonMonoBehaviour<FirstPlayController> {


  //定数
  private const string PATH_PREFAB_POEM = "Prefabs/StartUp/PoemObject";

  /// <summary>
  /// Steps are read in Update; a step with no case there leaves Update idle until something else
  /// changes _step.
  /// </summary>
  private enum GameStep {
    Init,
    PoemLoad,
    Poem,
    PlayOpeningMovie,
    PlayOpeningMovieWait,
    UserPolicy,
    UserPolicyWait,
    CreateUserInput,
    CreateUser,
    CreateUserWait,
    UserAdd,
    UserAddWait,
    Prologue,
    PrologueWait,
    ReturnTitle,
    ReturnTitleWait,
    FadeWait
  }

  //変数
  private GameStep _step;

  [SerializeField]
  private GameObject _uiRootFirstPlay;

  /// <summary>
  /// Current poem instance; each PoemLoad replaces this reference with a new one.
  /// </summary>
  GameObject poemObject;

  /// <summary>
  /// Action run on a screen tap; null means taps do nothing.
  /// </summary>
  System.Action _onClickScreen = null;

  /// <summary>
  /// True while a user-add request is in flight, including while a retry is pending; UserUpdate
  /// waits on it.
  /// </summary>
  private bool isCommunitacionUser;

  private void GameStepTo(GameStep _s){
    _step = _s;
  }

  private bool IsGameStep(GameStep _s){
    return _step == _s;
  }

  // タイトルに戻る
  private void GotoTitle() {
  }

  // 画面タップ
  private void SetOnClickScreen(System.Action f) {
      // Clears first so that only the latest handler is kept.
      ClearOnClickScreen();
      _onClickScreen = f;
  }
  private void ClearOnClickScreen() {
      _onClickScreen = null;
  }
  public void OnClickFirstPlayScene() {
      Debug.Log( "OnClickFirstPlayScene" );
      // Forwards the tap only when a handler is set.
      if( _onClickScreen != null ) _onClickScreen();
  }

  //========================================================================================================================================
  //
  //　初期化
  //
  //========================================================================================================================================
  private void Awake() {
    // Starts the machine at Init and fades in from the scene transition using a white fade with an
    // empty callback.
    _step = GameStep.Init;

    //シーン遷移フェードを解除
    CommonFunc.FadeIn( ( s ) => {
    }, null, 0.5f, true, Color.white, false );
  }

  //========================================================================================================================================
  //
  //　処理定義
  //
  //========================================================================================================================================
  private void Update() {
    // Wait cases are empty, so the machine stays in them until a callback changes _step.
    switch(_step){

      //==================================================================================================================================
      //
      //　シーン初期化
      //
      //==================================================================================================================================
      case GameStep.Init:
        // Init goes straight to the terms window.
        GameStepTo(GameStep.UserPolicy);

        // Init処理を抜ける前に画面タップコールバッククリアしておく
        ClearOnClickScreen();
        break;

      //==================================================================================================================================
      //
      //　ポエムロード
      //
      //==================================================================================================================================
      case GameStep.PoemLoad:
        // The counter wraps at 4: a starting value of 0 shows poems 1 to 4, and a starting value
        // of 4 resets to 1 first.
        if (CommonFunc.poem_counter >= 4) {
          CommonFunc.poem_counter = 1;
        } else {
          CommonFunc.poem_counter++;
        }
        // Parents the prefab under the first-play UI root and resets its local scale and position.
        poemObject = Instantiate( ResourceManager.Load( PATH_PREFAB_POEM ) ) as GameObject;
        poemObject.transform.SetParent( _uiRootFirstPlay.transform );
        poemObject.transform.localScale = Vector3.one;
        poemObject.transform.localPosition = Vector3.zero;

        // When the poem ends, a counter below 4 loads the next poem; at 4 the title BGM starts and
        // the prologue follows.
        poemObject.GetComponent<PoemManager>().Ending = () => {
          if (CommonFunc.poem_counter < 4) {
            GameStepTo(GameStep.PoemLoad);
          } else {
            GameStepTo(GameStep.Prologue);
            SoundManager.Instance.PlayBGM(SoundManager.BgmName.Title);

            // 画面タップコールバック設定解除
            ClearOnClickScreen();
          }
        };
        // Poem has an empty case, so Update waits here until Ending fires.
        GameStepTo(GameStep.Poem);

        // Poem処理を抜ける前に画面タップコールバッククリアしておく
        ClearOnClickScreen();
        break;

      case GameStep.Poem:
        break;


      //==================================================================================================================================
      //
      //　利用規約
      //
      //==================================================================================================================================
      case GameStep.UserPolicy:
        // Opens the terms window without a sound.
        GameObject kiyaku = CommonFunc.CreateWindow("Prefabs/Common/Window/KiyakuWindow", "KiyakuWindow", SoundManager.SeName.None, false);//利用規約
        KiyakuWindowManager kiyakuManager = kiyaku.GetComponent<KiyakuWindowManager>();
        // True accepts the terms, removes the window and starts the poems; false resets to the
        // game start from this object.
        kiyakuManager.onClickCallback = (bool b) => {
          if(b){
            GameStepTo(GameStep.PoemLoad);
            Destroy(kiyaku);
          } else {
            // イベントシーンから直接タイトルに戻る
            GameMain.ResetAndGotoGameStart(this.gameObject);
          }
        };
        // Moves to the wait step at once, so the window is created only once.
        GameStepTo(GameStep.UserPolicyWait);
        break;

      case GameStep.UserPolicyWait:
        break;

      //==================================================================================================================================
      //
      //　プロローグ
      //
      //==================================================================================================================================
      case GameStep.Prologue:
        // Starts the prologue event; PrologueEnd moves the machine on afterwards.
        CommonFunc.StartEvent("3070100003");
        GameStepTo(GameStep.PrologueWait);
        break;

      case GameStep.PrologueWait:
        break;

      //==================================================================================================================================
      //
      //　タイトルへ戻る
      //
      //==================================================================================================================================
      case GameStep.ReturnTitle:
        // Tells GameMain the first-play scene is over, then idles in ReturnTitleWait.
        GameObject.Find( "GameMain" ).GetComponent<GameMain>().FirstPlayScenEnd();
        GameStepTo(GameStep.ReturnTitleWait);
        break;

      case GameStep.ReturnTitleWait:
        break;
    }
  }

  /// <summary>
  /// Called from outside when the prologue ends; the next Update then runs the ReturnTitle case.
  /// </summary>
  public void PrologueEnd() {
    GameStepTo(GameStep.ReturnTitle);
  }


  //========================================================================================================================================
  //
  //　シーン遷移前後に実行するコントローラの設定
  //
  //========================================================================================================================================
  private void FadeControlWithGameStep(bool fadeOut, GameStep toGameStep, GameStep returnGameStep, System.Action returnCallback = null){ //アウトならtrue
      // Sets toGameStep right away, then sets returnGameStep and runs the optional callback when
      // the fade completes. A fade-out takes 1 s and a fade-in 0.5 s.
      GameStepTo(toGameStep);

      if(fadeOut){
          CommonFunc.FadeOut( ( s ) => {
              GameStepTo( returnGameStep );
              if(returnCallback != null){returnCallback();}
          }, null, 1f, true, Color.white, false );
      } else {
          CommonFunc.FadeIn( ( s ) => {
              GameStepTo( returnGameStep );
              if(returnCallback != null){returnCallback();}
          }, null, 0.5f, true, Color.white, false );
      }
  }

  // ユーザー登録開始
  private void UserBegin(){
    // Raises the flag before sending the add request under the player's name.
    isCommunitacionUser = true;
    NetworkManager.RequestUserAdd(PlayerDataCenter.PlayerData.Name,onFinishUserAdd);
  }

  // ユーザー登録完了
  private void onFinishUserAdd(bool success, string str){
    Debug.Log("UserBegin onFinishUserAdd :" + success);
    MysteryConsole.Log("UserBegin onFinishUserAdd :" + success);
    Debug.Log("message:" + str);
    // Success clears the flag. Failure opens an error window: retry keeps the flag raised and
    // sends the request again, while the other choice clears it and returns to the title.
    if(success){
      isCommunitacionUser = false;
    } else {
      NetworkCommon.CallNetworkErrorWindow(
        ()=>{
          isCommunitacionUser = true;
          NetworkManager.RequestUserAdd(PlayerDataCenter.PlayerData.Name,onFinishUserAdd);
        },
        ()=>{
          isCommunitacionUser = false;
          NetworkManager.Instance.GoTitle();
        },
        "通信に失敗しました。",
        null
      );
    }
  }

  /// <summary>
  /// Coroutine that yields one frame at a time until the registration flag drops.
  /// </summary>
  private IEnumerator UserUpdate(){
    while(isCommunitacionUser){ yield return null; }
  }

  private void UserEnd(){}
}
