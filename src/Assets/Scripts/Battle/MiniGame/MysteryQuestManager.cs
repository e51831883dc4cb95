/*
 * Runs a quest made of one or more mini-games as a state machine, where setting mysteryQuestStatus
 * also performs that state's effects. Awake starts the music, resolves the quest ID and its
 * colon-separated list of mini-game IDs, detects event mode, and sets up the first mini-game;
 * Start then enters START_ANIM. Answer buttons trigger ClearBtnClick or FaildBtnClick, which are
 * accepted only in PLAYER_WAIT. Each animation state schedules AnimEnd after two seconds, which
 * moves on to the next mini-game, the final result, a retry, or leaving the scene. A mouse release
 * on the final result enters CLEAR_END, which updates player data outside event mode and then
 * calls BackScene.
 */
using UnityEngine;

public class MysteryQuestManager : MonoBehaviour {
	/// <summary>
	/// BACK_SCENE has no case in the setter; AnimEnd uses it only as a passing value on failure.
	/// </summary>
	public enum MysteryQuestStatus {

		WAIT,					//init待ち
		START_ANIM,				//スタートアニメ
		PLAYER_WAIT,			//プレイヤー待機
		FAILD_ANIM,				//失敗アニメ
		CLEAR_ANIM,				//クリアアニメ
		SHOW_RESULT,			//リザルト表示
		CLEAR_END,				//終了処理（共通処理）
		BACK_SCENE,				//シーン戻る
	}
	
	/// <summary>
	/// Only index 0 is used, and it must carry a MiniGame1Manager.
	/// </summary>
	public GameObject[] miniGameObjList;
	public GameObject effectStart;
	public GameObject effectClear;
	public GameObject effectFaild;
	
	private string mysteryQuestId;
	/// <summary>
	/// Mini-game IDs in play order. nowMiniGameCount indexes this list and also counts how many
	/// mini-games have been cleared.
	/// </summary>
	private string[] miniGameIdList;
	private int nowMiniGameCount;
	/// <summary>
	/// Set when the game main object has a CommandMysteryQuest component. Event runs skip all
	/// player-data changes and the save.
	/// </summary>
	private bool isEventFlg;	//イベントか
	
	/// <summary>
	/// Because the field is static, it is shared by every instance and keeps its value across scene
	/// loads until Awake sets it back to WAIT.
	/// </summary>
	private static MysteryQuestStatus _mysteryQuestStatus = MysteryQuestStatus.WAIT;
	public MysteryQuestStatus mysteryQuestStatus {
		get{
			return _mysteryQuestStatus;
		}
		set{
			// The value is stored before the switch runs. This lets nested sets, such as
			// SHOW_RESULT switching to PLAYER_WAIT, leave the inner value as the final one.
			_mysteryQuestStatus = value;
			switch(value){
			case MysteryQuestStatus.PLAYER_WAIT:
				effectStart.SetActive(false);
				break;
				
			case MysteryQuestStatus.START_ANIM:
				SoundManager.Instance.PlaySe(SoundManager.SeName.TokiyomiStart, 1f, 1f); 
				effectStart.SetActive(true);
				// AnimEnd is called by name two seconds later and decides the next state from the
				// current one.
				Invoke("AnimEnd", 2f);
				break;
				
			case MysteryQuestStatus.CLEAR_ANIM:
				SoundManager.Instance.PlaySe(SoundManager.SeName.TokiyomiCorrect, 1f, 1f); 
				// Counted at clear time so it already points at the next mini-game. For example,
				// with three IDs, the third clear makes it 3, which equals Length, so SHOW_RESULT
				// shows the final result.
				nowMiniGameCount++;
				effectClear.SetActive(true);
				Invoke("AnimEnd", 2f);
				miniGameObjList[0].GetComponent<MiniGame1Manager>().Clear();
				break;
				
			case MysteryQuestStatus.FAILD_ANIM:
				effectFaild.SetActive(true);
				Invoke("AnimEnd", 2f);
				SoundManager.Instance.PlaySe(SoundManager.SeName.TokiyomiFailed, 1f, 1f); 
				if(!isEventFlg){
					// Outside event mode, a failure records a pending event status on the player
					// data.
					PlayerDataCenter.PlayerData.EventStatus = CommonFunc.EventState.WAIT_MYSTERY_FAILD_END_EVENT;
				}
				miniGameObjList[0].GetComponent<MiniGame1Manager>().Faild();
				break;
				
			case MysteryQuestStatus.SHOW_RESULT:
				effectClear.SetActive(false);

				// PLAYER_WAIT is set before InitMiniGame, which loads the entry at the
				// already-advanced nowMiniGameCount.
				if(nowMiniGameCount != miniGameIdList.Length)	{	//終了か
					mysteryQuestStatus = MysteryQuestStatus.PLAYER_WAIT;
					InitMiniGame();
				}else	{
					//BGMを止める
					CommonFunc.GetGameMain().GetComponent<SoundBgm>().StopImmediately();
					SoundManager.Instance.PlaySe(SoundManager.SeName.TokiyomiClear, 1f, 1f);
					miniGameObjList[0].GetComponent<MiniGame1Manager>().ShowResult();
				}
				break;
				
			case MysteryQuestStatus.CLEAR_END:
				if(isEventFlg){
					BackScene();
				}else{
					// A clear resets the cooldown and the failure count, the opposite of the
					// int.MaxValue cooldown set on failure in AnimEnd.
					PlayerDataCenter.PlayerData.MysteryQuestEndCoolTime = 0;
					PlayerDataCenter.PlayerData.MysteryQuestFaildCount = 0;
					PlayerDataCenter.PlayerData.EventStatus = CommonFunc.EventState.WAIT_MYSTERY_CLEAR_END_EVENT;
					BackScene();
				}
				break;
			}
		}
	}
	
	
	/// <summary>
	/// アニメの終了時間
	/// </summary> 
	void AnimEnd(){
		// Called only through the two-second Invoke calls in the setter; it chains each animation
		// state to the state that follows it.
		if(mysteryQuestStatus == MysteryQuestStatus.START_ANIM){
			mysteryQuestStatus = MysteryQuestStatus.PLAYER_WAIT;
		}else if(mysteryQuestStatus == MysteryQuestStatus.CLEAR_ANIM){
			mysteryQuestStatus = MysteryQuestStatus.SHOW_RESULT;
		}else if(mysteryQuestStatus == MysteryQuestStatus.FAILD_ANIM){
			// In event mode, BACK_SCENE is replaced at once by PLAYER_WAIT, so the player can
			// answer again with the hint button shown. Otherwise the cooldown is maxed out and the
			// scene is left.
			mysteryQuestStatus = MysteryQuestStatus.BACK_SCENE;
			
			if(isEventFlg){
				effectFaild.SetActive(false);
				miniGameObjList[0].GetComponent<MiniGame1Manager>().hintBtn.SetActive(true);
				mysteryQuestStatus = MysteryQuestStatus.PLAYER_WAIT;
			}else{
				PlayerDataCenter.PlayerData.MysteryQuestEndCoolTime = int.MaxValue;
				BackScene();
			}
		}
	}
	
	/// <summary>
	/// Unity runs Awake before Start, so the quest data and the first mini-game are ready before
	/// START_ANIM begins.
	/// </summary>
	void Awake () {

		SoundBgm bgm = CommonFunc.GetGameMain().GetComponent<SoundBgm>();
		AudioClip clip = CommonFunc.GetSoundManager().getBgmAudioClip(SoundManager.BgmName.MysteryQuest);
		bgm.Play(clip);
		
		mysteryQuestStatus = MysteryQuestStatus.WAIT;
		nowMiniGameCount = 0;
		
		mysteryQuestId = MasterDataCenter.getMasterKeyQuest[PlayerDataCenter.PlayerData.KeyQuest].MysteryquestId;
		// A key-quest entry of "0" has no quest of its own, so this fixed ID is used instead.
		if(mysteryQuestId == "0"){
			mysteryQuestId = "1060000001";
		}
		
		string minigameBudleId = MasterDataCenter.getMasterMysteryQuest[mysteryQuestId].MinigameBundleId;
		// The bundle lists mini-game IDs separated by ':', e.g. "A:B:C" gives three mini-games
		// played in that order.
		miniGameIdList = MasterDataCenter.getMasterMiniGameBundle[minigameBudleId].MiniGameId.Split(new char[] {':'});
		
		CommonFunc.GetSoundManager().StopSeAll();
		
		if( CommonFunc.GetGameMain().GetComponent<CommandMysteryQuest>() != null ){
			isEventFlg = true;
		}
		
		InitMiniGame();
	}
	
	/// <summary>
	/// ミニゲームの初期化
	/// </summary>
	void InitMiniGame () {
		//1ミニゲーム
		MasterMiniGame masterMiniGame = MasterDataCenter.getMasterMiniGame[miniGameIdList[nowMiniGameCount]];
		// Only rule "1" is handled; for any other RuleId, nothing is activated.
		if(masterMiniGame.RuleId == "1"){	//ルール1
			miniGameObjList[0].SetActive(true);
			miniGameObjList[0].GetComponent<MiniGame1Manager>().Init(masterMiniGame, mysteryQuestId);
			
			//イベントなら戻るボタン消す
			if(isEventFlg){
				miniGameObjList[0].GetComponent<MiniGame1Manager>().backBtn.SetActive(false);
			}
		}
	}
	
	void Start(){
		// This plays the start sound and effect; two seconds later AnimEnd moves the state to
		// PLAYER_WAIT.
		mysteryQuestStatus = MysteryQuestStatus.START_ANIM;
		
		//フェーダー削除
		if(GameObject.Find("Fader") != null){
			Destroy(GameObject.Find("Fader"));
		}
	}
	
	void Update () {
		// Any mouse release counts. SHOW_RESULT lasts beyond the setter only on the final
		// mini-game, because otherwise the setter switches to PLAYER_WAIT at once.
		if(Input.GetMouseButtonUp(0) ){
			if(mysteryQuestStatus == MysteryQuestStatus.SHOW_RESULT){
				SoundManager.Instance.PlaySe(SoundManager.SeName.TabChangeArrowPush, 1f, 1f); 
				mysteryQuestStatus = MysteryQuestStatus.CLEAR_END;
			}
		}
	}

	/// <summary>
	/// 戻るボタンクリック
	/// </summary>
	public void BackBtnClick () {
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1f, 1f);

		// The abort confirmation window is placed under this object at unit scale and centred.
		GameObject abortObj = Instantiate(ResourceManager.Load("Prefabs/Common/Window/MiniGameAbortWindow")) as GameObject;
		abortObj.name = "MiniGameAbortWindow";
		abortObj.transform.parent = this.transform;
		abortObj.transform.localScale = Vector3.one;
		abortObj.transform.localPosition = Vector3.zero;
		SoundManager.Instance.PlaySe(SoundManager.SeName.WindowOpen, 1f, 1f);
		
	}
	
	/// <summary>
	/// 戻る
	/// </summary>
	public void Abort () {
		BackScene();
	}
	
	/// <summary>
	/// クリアボタンクリック
	/// </summary>
	public void ClearBtnClick () {
		
		// A press is ignored while more than one finger is touching.
		if(Input.touchCount > 1)
			return;
		
		// The state check means only the first answer counts; presses during the animations are
		// ignored.
		if(mysteryQuestStatus == MysteryQuestStatus.PLAYER_WAIT){
			SoundManager.Instance.PlaySe(SoundManager.SeName.TabChangeArrowPush, 1f, 1f); 
			mysteryQuestStatus = MysteryQuestStatus.CLEAR_ANIM;
		}
	}
	
	/// <summary>
	/// 失敗ボタンクリック
	/// </summary>
	public void FaildBtnClick () {
		
		if(Input.touchCount > 1)
			return;
		
		if(mysteryQuestStatus == MysteryQuestStatus.PLAYER_WAIT){
			SoundManager.Instance.PlaySe(SoundManager.SeName.TabChangeArrowPush, 1f, 1f); 
			mysteryQuestStatus = MysteryQuestStatus.FAILD_ANIM;
		}
	}
	
	
	/// <summary>
	/// シーンを戻る(グローバルと時読系のみセーブ）
	/// </summary>
	void BackScene(){
		
		// Event runs change scene straight away. Other runs save first and change scene in the
		// save callback, whether the save succeeded or failed.
		if(isEventFlg){
			CommonFunc.SceneChange(CommonFunc.prevSceneName);
		}else{
			PlayerDataCenter.SavePlayerData(PlayerDataCenter.SaveType.GLOBAL_AND_TOKIYOM, 
			                                new System.Action<bool>((bool b) => {
				Debug.Log("RequestUserSave : " + (b ? "Success" : "Failed"));
				
				CommonFunc.SceneChange(CommonFunc.prevSceneName);
			}));
		}
	}
}
