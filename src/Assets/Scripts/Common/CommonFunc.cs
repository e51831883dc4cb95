/*
 * A static hub shared by scenes and windows: it holds the global play state (gameState,
 * islandKind, the current tutorial, the front window, the open balloon and the dragged object) and
 * helpers for fades and scene changes, windows under the UI Root, area coordinates, quests, items,
 * rewards, treasure, orb prices and market resets. Most helpers find scene objects by name on each
 * call and read or write PlayerDataCenter and MasterDataCenter directly. Quest flow runs through
 * UpdateQuest, which refills random slots, advances each resident's quest, starts any pending key
 * or mystery event and redraws the board. The delivery methods change player data first and start
 * their end event only once the state is NORMAL, no window is active and no event runs. FadeOut
 * keeps its cover across a load, and FadeIn collects callbacks until that cover is destroyed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// ゲーム全体で使う共通処理（シーン・ウインドウ・アイテム・クエスト・チュートリアルなど）
/// </summary>
public static class CommonFunc
{
	/// <summary>ゲームの操作状態</summary>
	public enum GameState
	{
		NORMAL,
		EVENT,						// イベント中
		EFFECT_OVERRAY,				// 演出中
		MOVE_ITEM,					// 配置物の移動中
		FISING,						// 釣り中
		EVENT_SCENE_CHANGE_WAIT,	// イベント中のシーン移動待ち
	}

	/// <summary>鍵クエスト・ミステリークエストの進行状態（セーブされる）</summary>
	public enum EventState
	{
		NONE,
		START_KEYQUEST_BEFORE_EVENT,	// 次のシーンで開始イベントを始める
		WAIT_KEYQUEST_BEFORE_EVENT,		// 開始イベント待ち
		KEYQUEST_BEFORE_EVENT,			// 開始イベント中
		WAIT_ORDER_KEYQUSET,			// 納品待ち
		WAIT_KEYQUEST_AFTER_EVENT,		// 納品済み、終了イベント待ち
		KEYQUEST_AFTER_EVENT,			// 終了イベント中
		FINISH_KEYQUEST_END_EVENT,		// 終了イベントの会話の終わり待ち
		WAIT_MYSTERY_QUEST,				// ミステリークエスト待ち
		WAIT_MYSTERY_CLEAR_END_EVENT,	// ミステリークエスト正解後
		WAIT_MYSTERY_FAILD_END_EVENT,	// ミステリークエスト失敗後
		MYSTERY_END_EVENT,				// ミステリークエスト終了イベント中
	}

	/// <summary>自分の島（islandKindと比べる）</summary>
	public static class IslandKind
	{
		public const CommonConst.IslandKind HOME = CommonConst.IslandKind.MY_ISLAND;
		public const CommonConst.IslandKind FIELD = CommonConst.IslandKind.MY_ISLAND;
	}

	public static class TargetIslandKind
	{
		public const CommonConst.IslandKind MY_ISLAND = CommonConst.IslandKind.MY_ISLAND;
	}

	/// <summary>セーブの種類（SavePlayerDataのeditType）</summary>
	public enum PlayerDataIndex
	{
		Event = 6,	// イベント進行の保存
	}

	#region 状態
	/// <summary>
	/// Read by the guards in TouchEventCheck, CheckAutoSave and WaitAndStartEvent. Set to EVENT by
	/// StartEvent, to MOVE_ITEM by SetMoveObjectUI and to EFFECT_OVERRAY by OpenTreasure.
	/// </summary>
	public static GameState gameState = GameState.NORMAL;
	/// <summary>
	/// Decides whether SceneChange loads a friend's island first, and which treasure table and
	/// saved drop point OpenTreasure and DropTreasure use.
	/// </summary>
	public static CommonConst.IslandKind islandKind = CommonConst.IslandKind.MY_ISLAND;
	/// <summary>
	/// The friend whose data SceneChange loads when islandKind is FRIEND_ISLAND; cleared when
	/// returning to the title.
	/// </summary>
	public static FriendData visitFriendData;

	/// <summary>
	/// Null when no tutorial runs. TouchEventCheck matches it against the steps of tutorial-only
	/// actions, and AddTutorialAction ends a tutorial only while it is set.
	/// </summary>
	public static string TutorialNo;
	/// <summary>チュートリアル終了に必要な行動数</summary>
	public static int TutorialActionCount = 1;
	/// <summary>
	/// Counts actions toward TutorialActionCount; StartTutorial and EndTutorial reset it to zero.
	/// </summary>
	public static int TutorialNowActionCount;

	/// <summary>一番前に開いているウインドウ（隠したウインドウ、終わった会話のウインドウは数えない）</summary>
	public static GameObject UIWindow { get { return uiWindow != null && uiWindow.activeSelf ? uiWindow : null; } set { uiWindow = value; } }
	static GameObject uiWindow;
	/// <summary>
	/// SetDragItem destroys the previous object when a different one replaces it.
	/// </summary>
	public static GameObject dragItem;
	public static GameObject actionObject;
	/// <summary>配置物を動かすUI（MoveObjUI）</summary>
	public static GameObject moveObjectUI;
	/// <summary>移動中の配置物</summary>
	public static GameObject moveObject { get { return moveObjectUI != null ? moveObjectUI.transform.parent.gameObject : null; } }
	/// <summary>開いている吹き出し（収穫・選択・待ち時間・工房）</summary>
	public static GameObject harvestBalloon;

	/// <summary>
	/// Set just before each load to the scene being left.
	/// </summary>
	public static string prevSceneName;
	/// <summary>
	/// True from the start of SceneChange until the new scene's fade-in ends.
	/// </summary>
	public static bool isLoad;
	/// <summary>
	/// OpenTreasure turns it off; CheckAutoSave reports "auto save off" while it is false.
	/// </summary>
	public static bool IsAutoSave = true;
	public static bool talkEventOnFlg;
	public static bool talkSceneChangeFlg;
	public static bool fadeWaitFlg;
	public static bool EventKeepFlg;
	public static bool view_image_movenow;
	public static int view_image_state;
	public static bool view_image_skip;
	public static string animationChar = string.Empty;
	public static string animationState = string.Empty;
	/// <summary>
	/// When set, TouchEventCheck with its state check refuses actions.
	/// </summary>
	public static bool _isLoading;
	public static bool _isPinch = true;
	public static bool _isObstruction;
	public static bool mysteryMeterMoveFlg;
	public static bool cameraLimitFlg;
	public static bool shakeScreenFlg;
	public static bool isWaitPeopleQuestAfterEvent;
	public static int poem_counter;
	public static int callback_count;
	public static int preSiloItemCount = -1;
	/// <summary>表示待ちの実績</summary>
	public static List<CommonConst.AchieveAction> waitAchieveReward = new List<CommonConst.AchieveAction>();

	/// <summary>
	/// Number of outstanding CreateLoading calls; the loading logo hides when it returns to zero.
	/// </summary>
	static int loadingCount;
	/// <summary>
	/// The frame currently shown by ChangeSceneSelectObject, so the next call can hide it.
	/// </summary>
	static GameObject selectFrame;
	#endregion

	#region シーン
	/// <summary>
	/// シーン移動：フェードアウトしてから読み込み、フェードインしてシーンのBGMを鳴らす。
	/// フレンドの島（islandKind）へは、その島のデータと伐採の依頼を読んでから移る
	/// </summary>
	public static void SceneChange(string sceneName)
	{
		// Set before the fade starts so the change is marked as running for its whole length.
		isLoad = true;
		// Duration 0.5, autoFadeIn true so the cover survives LoadLevel, black, and sound true so
		// the BGM stops before the load.
		FadeOut(s => {
			// The load is wrapped so it can run at once or after the friend's data arrives.
			Action load = () => {
				// Captured before LoadLevel replaces the loaded scene name.
				prevSceneName = Application.loadedLevelName;
				Application.LoadLevel(sceneName);
				// FadeIn finds the cover FadeOut kept alive and removes it once the new scene is
				// in.
				FadeIn(t => {
					isLoad = false;
					PlaySceneBgm();
					EventQuestManager eventQuest = (EventQuestManager)UnityEngine.Object.FindObjectOfType(typeof(EventQuestManager));
					if (eventQuest != null) {
						eventQuest.FadeInCompleate();	// シーンに入り終わったのでイベントクエストの演出を始めてよい
					}
					// A scene change made during an event only reports back to GameMain. Otherwise
					// quests are refreshed, but only when no event is running.
					if (gameState == GameState.EVENT_SCENE_CHANGE_WAIT) {
						GetGameMain().SendMessage("SceneChangeEnd", SendMessageOptions.DontRequireReceiver);
					} else if (!EventManager.IsEvent) {
						UpdateQuest();
					}
				});
			};
			// A friend island needs the friend's data and then their tree status, each loaded with
			// a callback, before the scene loads; the player's own island loads at once.
			if (islandKind == CommonConst.IslandKind.FRIEND_ISLAND) {
				FriendDataCenter.LoadFriendData(visitFriendData, b => FriendDataCenter.LoadTreeStatus(visitFriendData, c => load()));
			} else {
				load();
			}
		}, null, 0.5f, true, Color.black, true);
	}

	/// <summary>
	/// タイトルに戻る：遊んでいた状態を消してタイトルを読み込む
	/// </summary>
	public static void SceneChangeForTitleBack()
	{
		// Faders may be kept across loads, so they are destroyed first or the cover would stay
		// over the title.
		FaderController.DestroyAllFader();
		gameState = GameState.NORMAL;
		islandKind = CommonConst.IslandKind.MY_ISLAND;
		visitFriendData = null;
		TutorialNo = null;
		UIWindow = null;
		dragItem = null;
		actionObject = null;
		moveObjectUI = null;
		harvestBalloon = null;
		// Pending achievement notices are dropped so they do not show after the title.
		waitAchieveReward.Clear();
		isLoad = false;
		// The loading count restarts from zero, so the next CreateLoading is counted fresh.
		loadingCount = 0;
		prevSceneName = Application.loadedLevelName;
		Application.LoadLevel(CommonConst.SCENE_TITLE);
	}

	/// <summary>エリア名（MasterArea）</summary>
	public static string GetSceneName(string sceneName)
	{
		MasterArea area;
		// Falls back to the scene name itself when MasterArea has no row for it.
		return MasterDataCenter.getMasterArea.TryGetValue(sceneName, out area) ? area.Name : sceneName;
	}

	/// <summary>エリア番号（1から、SCENE_LISTの順）からシーン名</summary>
	public static string GetSceneStr(string areaId)
	{
		int no;
		// Area numbers count from 1, so "2" gives SCENE_LIST[1]; anything that is not a number in
		// range comes back unchanged.
		return int.TryParse(areaId, out no) && no >= 1 && no <= CommonConst.SCENE_LIST.Length ? CommonConst.SCENE_LIST[no - 1] : areaId;
	}

	public static void PlaySceneBgm()
	{
		SoundManager.BgmName bgm;
		// The BGM enum member must have the scene's name; a scene without a matching member leaves
		// the current BGM as it is.
		if (Enum.TryParse(Application.loadedLevelName, out bgm)) {
			SoundManager.Instance.PlayBGM(bgm);
		}
	}

	/// <summary>天気に合わせたBGM（晴れはシーンのBGM）</summary>
	public static void PlayBgm()
	{
		// NONE is treated like SUNNY and plays the scene's own BGM.
		if (PlayerDataCenter.Weather == CommonConst.Weather.SUNNY || PlayerDataCenter.Weather == CommonConst.Weather.NONE) {
			PlaySceneBgm();
		} else {
			PlaySubBgm();
		}
	}

	/// <summary>晴れ以外：BGMを止めて天気の音だけにする</summary>
	public static void PlaySubBgm()
	{
		SoundManager.Instance.StopBGM();
	}

	public static SoundManager GetSoundManager()
	{
		return SoundManager.Instance;
	}
	#endregion

	#region シーンのオブジェクト
	public static GameObject GetUIRoot()
	{
		// Looks for the object named "UI Root" first and only then searches for any UIRoot
		// component.
		GameObject root = GameObject.Find("UI Root");
		if (root == null)
		{
			// タイトルなど「UI Root」のないシーンはそのシーンのUIRoot
			UIRoot uiRoot = (UIRoot)UnityEngine.Object.FindObjectOfType(typeof(UIRoot));
			root = uiRoot != null ? uiRoot.gameObject : null;
		}
		return root;
	}

	public static UIController getUIController()
	{
		GameObject root = GetUIRoot();
		return root != null ? root.GetComponent<UIController>() : null;
	}

	/// <summary>シーンのルート（SceneBaseが付いている）</summary>
	public static Transform GetSceneRootTran()
	{
		// The first SceneBase found is taken as the root; null when the scene has none.
		SceneBase scene = UnityEngine.Object.FindObjectOfType(typeof(SceneBase)) as SceneBase;
		return scene != null ? scene.transform : null;
	}

	public static GameObject GetGameMain()
	{
		return GameObject.Find("GameMain");
	}

	public static GameObject GetMainCamera()
	{
		return GameObject.Find("MainCamera");
	}

	public static GameObject GetUICamera()
	{
		return GameObject.Find("UICamera");
	}

	public static MainCameraManager GetMainCameraManager()
	{
		GameObject camera = GetMainCamera();
		return camera != null ? camera.GetComponent<MainCameraManager>() : null;
	}

	public static GroundManager GetSceneGroundManager()
	{
		Transform root = GetSceneRootTran();
		return root != null ? root.GetComponentInChildren<GroundManager>() : null;
	}

	public static CloudMoveManager GetCloudMoveManager()
	{
		Transform root = GetSceneRootTran();
		return root != null ? root.GetComponentInChildren<CloudMoveManager>() : null;
	}

	/// <summary>
	/// 選択中の場所の枠を切り替える（前の枠は消す）
	/// </summary>
	public static void ChangeSceneSelectObject(GameObject frame, GameObject obj)
	{
		// The old frame is hidden when a different frame is chosen or obj is null. Passing the
		// same frame again with a non-null obj keeps it shown.
		if (selectFrame != null && (selectFrame != frame || obj == null)) {
			selectFrame.SetActive(false);
		}
		// A null obj clears the selection even when a frame is given.
		selectFrame = obj != null ? frame : null;
		if (selectFrame != null) {
			selectFrame.SetActive(true);
		}
	}

	/// <summary>
	/// 画面の操作を止める（UI Rootの手前に全画面のコライダーを置く）
	/// </summary>
	public static void Obstruction(bool isObstruction, bool isCollider)
	{
		// The flag is stored even when no collider is wanted or there is no UI Root.
		_isObstruction = isObstruction;
		GameObject root = GetUIRoot();
		if (!isCollider || root == null) {
			return;
		}
		Transform block = root.transform.FindChild("Obstruction");
		// At most one blocker named "Obstruction" exists: repeated true calls reuse it, and a
		// false call removes it.
		if (isObstruction && block == null) {
			GameObject obj = new GameObject("Obstruction");
			obj.layer = CommonConst.LAYER_UI;
			obj.transform.parent = root.transform;
			// A z of -1000 places it before the windows under the root so it catches every touch.
			obj.transform.localPosition = new Vector3(0f, 0f, -1000f);
			obj.transform.localScale = Vector3.one;
			// The collider is sized to the full screen.
			obj.AddComponent<BoxCollider>().size = new Vector3(CommonConst.FullScreenWidth, CommonConst.FullScreenHeight, 1f);
		} else if (!isObstruction && block != null) {
			UnityEngine.Object.Destroy(block.gameObject);
		}
	}

	/// <summary>
	/// 基準のアスペクト比より縦長の画面で拡大する率（負の値は4:3を基準）
	/// </summary>
	public static float GetScreenScale(float baseAspect)
	{
		// Any negative argument selects CommonConst.BaseCameraAspect.
		if (baseAspect < 0f) {
			baseAspect = CommonConst.BaseCameraAspect;
		}
		float aspect = (float)Screen.width / Screen.height;
		// The scale is never below 1. For example, with baseAspect 1.5 a 1024x768 screen (1.333)
		// gives 1.125, while a 1920x1080 screen (1.778) gives 0.84, which is clamped to 1.
		return Mathf.Max(1f, baseAspect / aspect);
	}

	public static Vector3 GetMainToUIPos(Vector3 pos)
	{
		// Converts through screen space. The screen point's z, its depth from the main camera, is
		// reused as depth for the UI camera.
		Vector3 screen = GetMainCamera().GetComponent<Camera>().WorldToScreenPoint(pos);
		return GetUICamera().GetComponent<Camera>().ScreenToWorldPoint(screen);
	}

	public static Vector3 GetUIToMainPos(Vector3 pos)
	{
		Vector3 screen = GetUICamera().GetComponent<Camera>().WorldToScreenPoint(pos);
		return GetMainCamera().GetComponent<Camera>().ScreenToWorldPoint(screen);
	}

	/// <summary>動かしている物にカメラを横に合わせる</summary>
	public static void MoveObjectFixCamera(Vector3 pos)
	{
		MainCameraManager manager = GetMainCameraManager();
		// Passes the horizontal gap between the object and the camera, so the camera manager moves
		// smoothly by that amount.
		manager.SetSmoothObjectCameraPositionX(pos.x - manager.transform.position.x);
	}

	public static void MoveObjectFixCameraXY(Vector3 pos, float diffY)
	{
		MainCameraManager manager = GetMainCameraManager();
		manager.SetSmoothObjectCameraPositionXY(pos.x - manager.transform.position.x, diffY);
	}

	/// <summary>
	/// UIの位置を画面の端から指定の幅だけ内側に収める
	/// </summary>
	public static void FixUILayout(GameObject obj, int left, int top, int right, int bottom)
	{
		// Clamps in the parent's local space around its centre. For example, left 650 keeps x at
		// least 650 inside the left edge.
		float halfWidth = CommonConst.FullScreenWidth / 2f;
		float halfHeight = CommonConst.FullScreenHeight / 2f;
		Vector3 pos = obj.transform.localPosition;
		pos.x = Mathf.Clamp(pos.x, -halfWidth + left, halfWidth - right);
		pos.y = Mathf.Clamp(pos.y, -halfHeight + bottom, halfHeight - top);
		obj.transform.localPosition = pos;
	}

	/// <summary>
	/// 置き物の位置（buildingの中心）
	/// </summary>
	public static Vector3 GetBuildingPosition(string areaName, int objSize)
	{
		// The ground y comes from the MasterArea row of the loaded scene, not from the area named
		// in the argument.
		float y = float.Parse(MasterDataCenter.getMasterArea[Application.loadedLevelName].GroundObjectPosY);
		// x = AreaIndex × AREA_PIXEL_SIZE − 147 + (size − 1) × 147, so each extra size unit shifts
		// the centre 147 to the right.
		return new Vector3(AreaIndex(areaName) * CommonConst.AREA_PIXEL_SIZE - 147f + (objSize - 1) * 147f, y, 0f);
	}

	/// <summary>
	/// 畑の位置（エリアに3区画）
	/// </summary>
	public static Vector3 GetGroundObjectPosition(string areaName, int partitionNo)
	{
		float y = float.Parse(MasterDataCenter.getMasterArea[Application.loadedLevelName].GroundPartitionPosY);
		// Partitions step 80 in x and −120 in y around partition 2. Partition 2 is at x offset 0
		// and y − 190, partition 1 at −80 and y − 70, partition 0 at −160 and y + 50.
		return new Vector3((AreaIndex(areaName) + 1) * CommonConst.AREA_PIXEL_SIZE - 147f + (partitionNo - 2) * 80f, y + 50f - 120f * partitionNo, 0f);
	}

	/// <summary>
	/// 装飾の位置（エリアに2区画、サイズ分の区画の中心）
	/// </summary>
	public static Vector3 GetDecrationPosition(string areaName, int partitionNo, int objSize)
	{
		float y = float.Parse(MasterDataCenter.getMasterArea[Application.loadedLevelName].GroundObjectPosY);
		// Slots are 147 wide with centres 73.5 in. For R01 (index 1), partition 0 size 1 gives
		// 73.5, partition 1 gives 220.5, and partition 0 size 2 gives 147, the middle of two
		// slots.
		return new Vector3((AreaIndex(areaName) - 1) * CommonConst.AREA_PIXEL_SIZE + 73.5f + 147f * partitionNo + 73.5f * (objSize - 1), y, 0f);
	}

	// R01を1、L01を0とするエリアの並び番号
	static int AreaIndex(string areaName)
	{
		// Expects one letter and two digits. R03 gives 3, L01 gives 0, L02 gives −1, so left areas
		// count down from zero.
		int no = int.Parse(areaName.Substring(1, 2));
		return areaName[0] == 'R' ? no : 1 - no;
	}

	public static string GetRightAreaName(string areaName)
	{
		int no = int.Parse(areaName.Substring(1, 2));
		// R02 gives R03, L03 gives L02, and L01 crosses to R01. The result is null when
		// CheckAreaName rejects it, that is, when it lies past the scene's right or left maximum.
		string name = areaName[0] == 'R' ? "R" + (no + 1).ToString("d2") : (no == 1 ? "R01" : "L" + (no - 1).ToString("d2"));
		return CheckAreaName(name) ? name : null;
	}

	public static string GetLeftAreaName(string areaName)
	{
		int no = int.Parse(areaName.Substring(1, 2));
		// The mirror of GetRightAreaName: R03 gives R02, R01 gives L01, and L02 gives L03.
		string name = areaName[0] == 'L' ? "L" + (no + 1).ToString("d2") : (no == 1 ? "L01" : "R" + (no - 1).ToString("d2"));
		return CheckAreaName(name) ? name : null;
	}

	/// <summary>
	/// 今のシーンにあるエリア名か（MasterAreaの左右の最大まで）
	/// </summary>
	public static bool CheckAreaName(string areaName)
	{
		MasterArea area;
		int no;
		// Requires exactly three characters, a numeric suffix of at least 1, and a MasterArea row
		// for the loaded scene.
		if (areaName == null || areaName.Length != 3 || !int.TryParse(areaName.Substring(1), out no) || no < 1
			|| !MasterDataCenter.getMasterArea.TryGetValue(Application.loadedLevelName, out area)) {
			return false;
		}
		if (areaName[0] == 'L') {
			// An L name passes when its number is within the number in LeftMaxArea; for example,
			// L02 passes when that number is 2 or more. A leading letter other than L or R always
			// fails.
			return no <= int.Parse(area.LeftMaxArea.Substring(1));
		}
		return areaName[0] == 'R' && no <= int.Parse(area.RightMaxArea.Substring(1));
	}
	#endregion

	#region フェード
	/// <summary>
	/// フェードアウト：画面を覆い、覆い終わったらoscを呼ぶ。autoFadeInならシーンを移っても覆いを残し、次のFadeInで外す
	/// </summary>
	public static void FadeOut(Action<string> osc, Action<string> fc = null, float speed = 0.5f, bool autoFadeIn = true, Color ac = default(Color), bool sound = true)
	{
		FaderController fader = FaderController.GetFader();
		// When the screen is already covered, no new fade is made and osc runs at once.
		if (fader != null && fader.IsFadeOut) {
			osc(string.Empty);
			return;
		}
		if (fader == null) {
			GameObject obj = UnityEngine.Object.Instantiate(ResourceManager.Load(CommonConst.EFFECT_FADE_OUT)) as GameObject;
			obj.name = FaderController.FaderName;
			fader = obj.GetComponent<FaderController>();
		}
		// Without this the cover would be destroyed by LoadLevel, and FadeIn in the next scene
		// would find nothing to remove.
		if (autoFadeIn) {
			UnityEngine.Object.DontDestroyOnLoad(fader.gameObject);
		}
		if (sound) {
			SoundManager.Instance.StopBGM();
		}
		// An unspecified colour is default(Color), so it falls back to black.
		fader.SetColor(ac == default(Color) ? Color.black : ac);
		fader.SetDuration(speed);
		fader.SetFadeOut();
		fader.SetOnFinishedDelegate(() => osc(string.Empty));
		fader.Play();
	}

	// 外している最中の覆いがなくなったら呼ぶもの
	static Action<string> fadeInEnd;

	/// <summary>
	/// フェードイン：覆いを外して消し、なくなったらoscを呼ぶ（覆いがなければすぐ、外している最中ならその終わりに、シーンが覆いを自分で消した時も呼ぶ）
	/// </summary>
	public static void FadeIn(Action<string> osc, Action<string> fc = null, float speed = 0.5f, bool autoFadeIn = true, Color ac = default(Color), bool sound = true)
	{
		FaderController fader = FaderController.GetFader();
		// With no cover, osc runs immediately.
		if (fader == null) {
			osc(string.Empty);
			return;
		}
		// Callbacks pile up while a fade-in runs; a second call during a running fade only adds
		// its callback and relies on the coroutine already waiting.
		fadeInEnd += osc;
		if (fader.IsFadeIn) {
			return;
		}
		fader.SetDuration(speed);
		fader.SetFadeIn();
		// The fader destroys itself at the end, and that destruction is what WaitFadeInEnd waits
		// for.
		fader.SetOnFinishedDelegate(() => UnityEngine.Object.Destroy(fader.gameObject));
		fader.Play();
		GetGameMain().GetComponent<GameMain>().StartCoroutine(WaitFadeInEnd(fader));
	}

	static IEnumerator WaitFadeInEnd(FaderController fader)
	{
		// Unity's null check turns true after Destroy, so this also ends if the scene destroys the
		// cover itself.
		while (fader != null) {
			yield return null;
		}
		// The list is copied and cleared before the call, so a callback that starts another FadeIn
		// registers on a fresh list instead of being cleared with the old one.
		Action<string> end = fadeInEnd;
		fadeInEnd = null;
		end(string.Empty);
	}
	#endregion

	#region ウインドウ
	/// <summary>
	/// ウインドウを開く。isCheckのとき同じ名前のウインドウが開いていればそれを返す
	/// </summary>
	public static GameObject CreateWindow(string path, string name, SoundManager.SeName se = SoundManager.SeName.WindowOpen, bool isCheck = true)
	{
		GameObject root = GetUIRoot();
		// Only direct children of the UI Root with that name count as already open.
		if (isCheck && root != null) {
			Transform open = root.transform.FindChild(name);
			if (open != null) {
				return open.gameObject;
			}
		}
		GameObject window = UnityEngine.Object.Instantiate(ResourceManager.Load(path)) as GameObject;
		window.name = name;
		// Without a UI Root the window stays at the top level of the scene.
		if (root != null) {
			window.transform.parent = root.transform;
		}
		window.transform.localPosition = Vector3.zero;
		window.transform.localScale = Vector3.one;
		SoundManager.Instance.PlaySe(se);
		// Each newly made window becomes the front window that WaitAndStartEvent waits on.
		UIWindow = window;
		return window;
	}

	public static void CreateBuyWindow(CommonConst.BuyKind buyKind)
	{
		BuyWindowManager manager = CreateWindow(CommonConst.PREFAB_BUY_WINDOW, buyKind == CommonConst.BuyKind.ORB ? "OrbWindow" : "BuyWindow", SoundManager.SeName.WindowOpen, false).GetComponent<BuyWindowManager>();	// 購入ウィンドウから別の購入ウィンドウ（オーブ）を開くことがある
		manager.SetData(buyKind);
		// Only the orb window goes on to a payment check.
		if (buyKind != CommonConst.BuyKind.ORB) {
			return;
		}
		// When payments are not possible a settings notice is shown; otherwise the age
		// confirmation is shown, passing whether the billing amount window should appear.
		if (!PurchaseManager.CanMakePayments()) {
			manager.ShowSettingAnounce();
		} else {
			manager.ShowAgeConfirm(PurchaseManager.IsDispBillingAmountWindow());
		}
	}

	/// <summary>
	/// 足りない物をオーブで埋めるウインドウ
	/// </summary>
	public static GameObject CreateNotifyWindow(string title, string detail, string btnText, List<string> itemIdList, List<int> itemCountList,
		CommonConst.BuyKind buyKind = CommonConst.BuyKind.ITEM, float factor = 1f, CommonConst.NotifyKind notifyKind = CommonConst.NotifyKind.MATERIAL)
	{
		// isCheck is false, so each call opens a new notify window even if one is already open.
		GameObject window = CreateWindow(CommonConst.PREFAB_COMMON_NOTIFY_WINDOW, "NotifyWindow", SoundManager.SeName.WindowOpen, false);
		window.GetComponent<CommonNotifyWindowManager>().SetData(title, detail, btnText, itemIdList, itemCountList, buyKind, factor, notifyKind);
		return window;
	}

	public static void CreateCommonWarningWindow(string title, string detail, string btnText)
	{
		CommonWarningWindow window = CreateWindow(CommonConst.PREFAB_COMMONC_WARNING_WINDOW, "WarningWindow").GetComponent<CommonWarningWindow>();
		window.SetData(title, detail, btnText);
		window.ShowOkBtn(true);
	}

	/// <summary>倉庫（isStorage）・貯蔵庫がいっぱいのウインドウ</summary>
	public static void CreateStorageFullWindow(bool isStorage = true)
	{
		StorageFullWindow window = CreateWindow(CommonConst.PREFAB_STORAGE_FULL_WINDOW, "StorageFullWindow").GetComponent<StorageFullWindow>();
		if (isStorage) {
			window.SetData(LocalizeManager.LoadText("STORAGETEXT_0"), LocalizeManager.LoadText("STORAGETEXT_8"), LocalizeManager.LoadText("STORAGETEXT_5"), true);
		} else {
			window.SetData(LocalizeManager.LoadText("GRANARYTEXT_0_GranaryTitle"), LocalizeManager.LoadText("GRANARYTEXT_1_GranaryButton"), LocalizeManager.LoadText("GRANARYTEXT_3_GranaryExtendButton"), false);
		}
	}

	public static GameObject CreateExtendWindow(ExtendWindowManager.WindowType type)
	{
		GameObject window = CreateWindow(CommonConst.PREFAB_EXTEND_WINDOW, "ExtendWindow");
		window.GetComponent<ExtendWindowManager>().SetData(type);
		return window;
	}

	/// <summary>貯蔵庫（isMenuなら倉庫のページも並べる）</summary>
	public static void CreateSiloWindow(bool isMenu = false)
	{
		// In the page array, false means silo and true means storage; the menu version shows the
		// silo first, then storage.
		CreateStorageScrollWindow(isMenu ? new bool[] { false, true } : new bool[] { false });
	}

	public static void CreateStorageWindow()
	{
		CreateStorageScrollWindow(new bool[] { true });
	}

	// 共通スクロールウインドウに倉庫・貯蔵庫のページを並べる
	static void CreateStorageScrollWindow(bool[] pages)
	{
		Transform scrollView = CreateScrollWindow();
		for (int i = 0; i < pages.Length; i++) {
			GameObject page = CreatePage(scrollView, CommonConst.PREFAB_COMMON_STORAGE_WINDOW, pages[i] ? "StorageWindow" : "SiloWindow",
				pages[i] ? CommonConst.PREFAB_STORAGE_WINDOW : CommonConst.PREFAB_SILO_WINDOW);
			CommonStorageWindowManager manager = page.GetComponent<CommonStorageWindowManager>();
			manager.SetWindow(pages[i]);
			// Menu paging shows only when there is more than one page, as page i + 1 of the total.
			manager.ShowMenuUI(pages.Length > 1, i + 1, pages.Length);
		}
		scrollView.GetComponent<UIGrid>().Reposition();
	}

	/// <summary>
	/// 鍵クエスト（isMenuなら他のクエストのページも並べ、納品はできない）
	/// </summary>
	public static void CreateKeyQuestWindow(bool isMenu = false, bool isSe = true)
	{
		CreateQuestWindow(0, null, isMenu, isSe);
	}

	public static void CreatePeopleQuestWindow(string charaId, bool isMenu = false, bool isSe = true)
	{
		CreateQuestWindow(1, charaId, isMenu, isSe);
	}

	public static void CreateRandomQuestWindow(bool isMenu)
	{
		// The random quest window never plays the open sound itself.
		CreateQuestWindow(2, null, isMenu, false);
	}

	// 共通スクロールウインドウにクエストのページを並べる（0:鍵 1:住人 2:随時）
	static void CreateQuestWindow(int kind, string charaId, bool isMenu, bool isSe)
	{
		// The three arrays are indexed by kind: 0 key, 1 resident, 2 random.
		string[] names = { "KeyQuestWindow", "PeopleQuestWindow", "RandomQuestWindow" };
		string[] prefabs = { CommonConst.PREFAB_KEY_QUEST_WINDOW, CommonConst.PREFAB_PEOPLE_QUEST_WINDOW, CommonConst.PREFAB_RANDOM_QUEST_WINDOW };
		string[] systems = { CommonConstSystem.SYSTEM_KEY_QUEST, CommonConstSystem.SYSTEM_PEOPLE_QUEST, CommonConstSystem.SYSTEM_RANDOM_QUEST };
		List<int> kinds = new List<int>();
		for (int i = 0; i < names.Length; i++) {
			// The requested kind is always included, even if locked; the others appear only in
			// menu mode and only when released. For example, a menu opened on random with only the
			// key quests released gives kinds [0, 2], with random as page 2 of 2.
			if (i == kind || (isMenu && SystemOpenCheckSystem(systems[i]))) {
				kinds.Add(i);
			}
		}
		if (isSe) {
			SoundManager.Instance.PlaySe(SoundManager.SeName.WindowOpen);
		}
		Transform scrollView = CreateScrollWindow();
		GameObject center = null;
		for (int i = 0; i < kinds.Count; i++) {
			GameObject page = CreatePage(scrollView, CommonConst.PREFAB_COMMON_WINDOW, names[kinds[i]], prefabs[kinds[i]]);
			CommonWindowManager manager = page.GetComponent<CommonWindowManager>();
			manager.SetWindowTitle(string.Empty);
			manager.ShowMenuUI(kinds.Count > 1, i + 1, kinds.Count);
			// CreatePage put the contents object at this path.
			Transform contents = page.transform.FindChild("Window/Contents");
			if (kinds[i] == 0) {
				contents.GetComponent<KeyQuestWindowManager>().SetMenuFlg(isMenu);
			} else if (kinds[i] == 1) {
				PeopleQuestWindowManager people = contents.GetComponent<PeopleQuestWindowManager>();
				people.SetMenuFlg(isMenu);
				// Only the resident page can open on a given character's quest.
				if (!string.IsNullOrEmpty(charaId)) {
					people.ShowCharQuest(charaId);
				}
			} else {
				contents.GetComponent<RandomQuestWindowManager>().SetMenuFlg(isMenu);
			}
			if (kinds[i] == kind) {
				center = page;
			}
		}
		scrollView.GetComponent<UIGrid>().Reposition();
		// The requested kind is always in the list, so center is set to its page.
		scrollView.GetComponent<UICenterOnChild>().CenterOn(center.transform);
	}

	// 共通スクロールウインドウ（ページを並べるScroll Viewを返す）
	static Transform CreateScrollWindow()
	{
		// No sound and no duplicate check; callers play their own sound if they want one.
		GameObject window = CreateWindow(CommonConst.PREFAB_COMMON_SCROLL_WINDOW, "CommonScrollWindow", SoundManager.SeName.None, false);
		return window.transform.FindChild("Scroll View");
	}

	// ページの枠を作り、中身のプレハブをWindow/Contentsに入れる
	static GameObject CreatePage(Transform scrollView, string pagePath, string pageName, string contentsPath)
	{
		GameObject page = UnityEngine.Object.Instantiate(ResourceManager.Load(pagePath)) as GameObject;
		page.name = pageName;
		page.transform.parent = scrollView;
		page.transform.localScale = Vector3.one;
		// The page frame and its contents are two prefabs; the contents go under the frame's
		// "Window" child.
		GameObject contents = UnityEngine.Object.Instantiate(ResourceManager.Load(contentsPath)) as GameObject;
		contents.name = "Contents";
		contents.transform.parent = page.transform.FindChild("Window");
		contents.transform.localPosition = Vector3.zero;
		contents.transform.localScale = Vector3.one;
		return page;
	}

	/// <summary>
	/// 工房のウインドウ（工房の吹き出しとして開く）
	/// </summary>
	public static void CreateWorkWindow(string workShopId, GameObject building)
	{
		GameObject window = CreateWindow(CommonConst.PREFAB_WORK_WINDOW, "WorkWindow");
		// Placed at the building's screen point, then kept 650 inside the left and right edges.
		window.transform.position = GetMainToUIPos(building.transform.position);
		FixUILayout(window, 650, 0, 650, 0);
		window.GetComponent<WorkWindowManager>().LoadWorkShopData(workShopId);
		// Registering it as the balloon closes any other open balloon.
		ChangeBalloon(window);
	}

	/// <summary>
	/// 会話ウインドウ（UI RootのTalkWindow）で会話を再生する。isBgなら背景を暗くする
	/// </summary>
	public static void CreateTalkWindow(string talkId, bool isBg)
	{
		// Reuses a TalkWindow already under the root, even an inactive one, and creates one only
		// if none exists.
		Transform talk = GetUIRoot().transform.FindChild("TalkWindow");
		GameObject window = talk != null ? talk.gameObject : CreateWindow(CommonConst.PREFAB_TALK_WINDOW, "TalkWindow", SoundManager.SeName.None);
		window.SetActive(true);
		window.transform.FindChild("BgCommon").gameObject.SetActive(isBg);
		// Set here because CreateWindow only sets the front window for new windows, not for a
		// reused one.
		UIWindow = window;
		window.GetComponent<TalkManager>().LoadTalkData(talkId);
	}

	public static void CreateCollectingWindow(CollectingWindowManager.PageKind pageKind, string param)
	{
		CreateWindow(CommonConst.PREFAB_COLLECTING_WINDOW, "CollectingWindow").GetComponent<CollectingWindowManager>().SetPage(pageKind, param);
	}

	public static void CreateWebViewWindow(string title, string url, WebViewWindowManager.BackWindow backWindow)
	{
		CreateWindow(CommonConst.PREFAB_WEB_VIEW_WINDOW, "WebViewWindow").GetComponent<WebViewWindowManager>().SetData(title, url, backWindow);
	}

	/// <summary>
	/// アイテムの説明（isName:名前 isDetail:説明）を対象の上に出す
	/// </summary>
	public static GameObject CreateToolTip(Transform target, string itemId, bool isName, bool isDetail)
	{
		GameObject toolTip = UnityEngine.Object.Instantiate(ResourceManager.Load(CommonConst.PREFAB_ITEM_TOOLTIP)) as GameObject;
		toolTip.name = "ItemToolTip";
		toolTip.transform.parent = GetUIRoot().transform;
		toolTip.transform.localScale = Vector3.one;
		// Placed 0.2 world units above the target.
		toolTip.transform.position = target.position + new Vector3(0f, 0.2f, 0f);
		MasterItemText text = MasterDataCenter.getMasterItemText[itemId];
		toolTip.transform.FindChild("Name").GetComponent<UILabel>().text = text.Name;
		toolTip.transform.FindChild("Name").gameObject.SetActive(isName);
		// Literal backslash-n pairs in the master text become real line breaks.
		toolTip.transform.FindChild("Detail").GetComponent<UILabel>().text = text.Detail.Replace("\\n", "\n");
		toolTip.transform.FindChild("Detail").gameObject.SetActive(isDetail);
		return toolTip;
	}

	/// <summary>
	/// 読み込み中の表示（UI RootのloadingLogo）。isResetで数え直す
	/// </summary>
	public static void CreateLoading(bool isReset)
	{
		// Calls stack. Two calls followed by one DeleteLoading(false) leave the count at 1 and the
		// logo shown; isReset restarts the count at 1.
		loadingCount = isReset ? 1 : loadingCount + 1;
		SetLoadingLogo(true);
	}

	/// <summary>isAllなら重ねた分をすべて消す</summary>
	public static void DeleteLoading(bool isAll)
	{
		// The count never goes below zero; isAll hides the logo however many calls are stacked.
		loadingCount = isAll ? 0 : Mathf.Max(0, loadingCount - 1);
		if (loadingCount == 0) {
			SetLoadingLogo(false);
		}
	}

	static void SetLoadingLogo(bool isShow)
	{
		GameObject root = GetUIRoot();
		Transform logo = root != null ? root.transform.FindChild("loadingLogo") : null;
		if (logo != null) {
			logo.gameObject.SetActive(isShow);
		}
	}

	/// <summary>
	/// 開いているメニュー（メニュー・ショップ）を閉じる。閉じたらtrue
	/// </summary>
	public static bool CloseUIMenu()
	{
		UIController ui = getUIController();
		if (ui == null) {
			return false;
		}
		// Recorded before closing, so the result tells whether anything was open on entry.
		bool isClose = ui.menuOpenFlg || ui.shopMenuOpenFlg;
		if (ui.menuOpenFlg) {
			ui.MenuClose();
		}
		if (ui.shopMenuOpenFlg) {
			ui.ShopMenuClose();
		}
		return isClose;
	}

	public static void UpdateUI()
	{
		UIController ui = getUIController();
		if (ui != null) {
			ui.UpdateUI();
		}
	}
	#endregion

	#region 時間
	/// <summary>サーバー時刻（秒）</summary>
	public static int GetNowTime()
	{
		return NetworkManager.GetNetworkTimeSpecfiedSecond();
	}

	/// <summary>残り時間 h:mm:ss</summary>
	public static string GetTimeString(int second)
	{
		second = Mathf.Max(0, second);
		// Hours do not wrap: 3725 gives "1:02:05", 90000 gives "25:00:00", and a negative value
		// gives "0:00:00".
		return string.Format("{0}:{1:d2}:{2:d2}", second / 3600, second / 60 % 60, second % 60);
	}

	/// <summary>残り時間（1日以上は日数つき）</summary>
	public static string GetTimeDayString(int second)
	{
		second = Mathf.Max(0, second);
		// From 86400 seconds up, whole days lead: 90061 gives "1日 1:01:01".
		return second >= 86400 ? (second / 86400) + "日 " + GetTimeString(second % 86400) : GetTimeString(second);
	}

	/// <summary>すべての工房の製作が終わる時刻（なければ0）</summary>
	public static int CalcCraftEndTime()
	{
		int endTime = 0;
		foreach (WorkShopData workShop in PlayerDataCenter.getWorkShopList.Values) {
			// Items in a queue run one after another from CreateTime: CreateTime 1000 with items
			// of 60 and 120 gives 1180.
			int time = workShop.CreateTime;
			foreach (string itemId in workShop.CreateItemList) {
				time += int.Parse(MasterDataCenter.getMasterItem[itemId].Time);
			}
			// Workshops with an empty queue are skipped; the result is the latest end across the
			// rest.
			if (workShop.CreateItemList.Count > 0) {
				endTime = Mathf.Max(endTime, time);
			}
		}
		return endTime;
	}

	/// <summary>ホームの作物がすべて育つ時刻（なければ0）</summary>
	public static int CalcCropGrowEndTime()
	{
		int endTime = 0;
		foreach (AreaData area in PlayerDataCenter.StageData(CommonConst.SCENE_HOME).GetAreaDataList().Values) {
			for (int i = 0; i < CommonConst.GROUND_COUNT; i++) {
				Ground ground = area.GetGround(i);
				// Only FIELD grounds with a crop count; each ends at GrowStartTime plus the crop's
				// Time.
				if (ground.GroundType == CommonConst.GroundType.FIELD && !string.IsNullOrEmpty(ground.CropId)) {
					endTime = Mathf.Max(endTime, ground.GrowStartTime + int.Parse(MasterDataCenter.getMasterItem[ground.CropId].Time));
				}
			}
		}
		return endTime;
	}
	#endregion

	#region 機能解放・チュートリアル
	/// <summary>
	/// 機能が解放されているか（MasterFunctionReleaseFunctionReleaseCondition、条件のない機能は未解放）
	/// </summary>
	public static bool SystemOpenCheckSystem(string functionId)
	{
		// A function with no release row counts as locked.
		MasterFunctionReleaseFunctionReleaseCondition c;
		return MasterDataCenter.getMasterFunctionReleaseFunctionReleaseCondition.TryGetValue(functionId, out c)
			&& IsReleased(c.Level, c.MysteryProgress, c.CharId, c.ResidentFriendLv, c.ResidentQuest);
	}

	/// <summary>
	/// アイテムが解放されているか（MasterFunctionReleaseItemCondition、条件のないアイテムは解放済み）
	/// </summary>
	public static bool SystemOpenCheckItem(string itemId)
	{
		MasterFunctionReleaseItemCondition c;
		// Unlike functions, an item with no release row counts as released.
		return !MasterDataCenter.getMasterFunctionReleaseItemCondition.TryGetValue(itemId, out c)
			|| IsReleased(c.Level, c.MysteryProgress, c.CharId, c.ResidentFriendLv, c.ResidentQuest);
	}

	// レベル、物語の進行、住人の仲良し度と住人クエストの進行が条件を満たすか
	static bool IsReleased(string level, string mysteryProgress, string charId, string friendLv, string residentQuest)
	{
		PlayerData player = PlayerDataCenter.PlayerData;
		// ToInt turns an empty or non-numeric condition into 0, so that condition always passes.
		if (player.Lv < ToInt(level) || player.MysteryProgress < ToInt(mysteryProgress)) {
			return false;
		}
		NpcData npc;
		// An empty or "0" charId skips the friend check. A character missing from NpcList fails
		// it.
		if (!string.IsNullOrEmpty(charId) && charId != "0" && (!PlayerDataCenter.NpcList.TryGetValue(charId, out npc) || npc.Hart < ToInt(friendLv))) {
			return false;
		}
		if (string.IsNullOrEmpty(residentQuest) || residentQuest == "0") {
			return true;
		}
		// Characters 4–5 of the resident quest id name the character, and the rest from index 6 is
		// the PeopleQuestProgress required.
		return PlayerDataCenter.NpcList.TryGetValue("Char" + residentQuest.Substring(4, 2), out npc) && npc.PeopleQuestProgress >= ToInt(residentQuest.Substring(6));
	}

	static int ToInt(string s)
	{
		int value;
		return int.TryParse(s, out value) ? value : 0;
	}

	/// <summary>チュートリアル中だけ触れる操作（CommonConstSystem.SYSTEM_WORKSHOP_WINDOW・SYSTEM_HOUSE_CLICK）と、それを教える手順</summary>
	static readonly Dictionary<string, string[]> TutorialActions = new Dictionary<string, string[]> {
		{ CommonConstSystem.SYSTEM_WORKSHOP_WINDOW, new[] { CommonConstSystem.TUTORIAL_BUILD_OPEN, CommonConstSystem.TUTORIAL_CRAFTING, CommonConstSystem.TUTORIAL_CRAFTING_SHORT_CUT, CommonConstSystem.TUTORIAL_COOKING } },
		{ CommonConstSystem.SYSTEM_HOUSE_CLICK, new[] { CommonConstSystem.TUTORIAL_BUILD_HOUSE } },
	};

	/// <summary>
	/// 機能に触ってよいか：解放済み（チュートリアルの操作はその手順の最中）で、isEventCheckならイベント中でなく、isStateCheckなら演出・移動・読み込み中でない。isSeなら断る時に音
	/// </summary>
	public static bool TouchEventCheck(string functionId, bool isEventCheck = false, bool isStateCheck = false, bool isSe = false)
	{
		string[] steps;
		// Tutorial-only actions are allowed only while the current tutorial step is in their list,
		// so a null TutorialNo refuses them; any other action needs its release condition. Then an
		// event blocks when isEventCheck is set, and loading, effects or moving block when
		// isStateCheck is set.
		bool isOk = (TutorialActions.TryGetValue(functionId, out steps) ? Array.IndexOf(steps, TutorialNo) >= 0 : SystemOpenCheckSystem(functionId))
			&& !(isEventCheck && gameState == GameState.EVENT)
			&& !(isStateCheck && (_isLoading || gameState == GameState.EFFECT_OVERRAY || gameState == GameState.MOVE_ITEM));
		// The beep plays only when the action is refused.
		if (!isOk && isSe) {
			SoundManager.Instance.PlaySe(SoundManager.SeName.BEEP);
		}
		return isOk;
	}

	/// <summary>
	/// チュートリアル開始（MasterTutorialにあるものは説明のウインドウを出す）
	/// </summary>
	public static void StartTutorial(string tutorialNo)
	{
		TutorialNo = tutorialNo;
		// 種まきは空いている畑すべてに植えるまで（次の手順は育っている畑すべてを見る）
		Transform root = GetSceneRootTran();
		// Three empty fields give a count of 3, and no empty fields still give 1; every other
		// tutorial needs one action.
		TutorialActionCount = tutorialNo == CommonConstSystem.TUTORIAL_PLANT_SEED && root != null
			? Mathf.Max(1, root.GetComponentsInChildren<FieldRidgeManager>().Count(f => f.CropManager == null)) : 1;
		TutorialNowActionCount = 0;
		// The explanation window opens only for tutorials with a MasterTutorial row.
		if (MasterDataCenter.getMasterTutorial.ContainsKey(tutorialNo)) {
			CreateWindow(CommonConst.PREFAB_TUTORIAL_WINDOW, "TutorialWindow").GetComponent<TutorialWindowManager>().SetTutorial(tutorialNo);
		}
	}

	/// <summary>
	/// チュートリアル終了（チュートリアルのイベントを先に進める）
	/// </summary>
	public static void EndTutorial()
	{
		GameObject gameMain = GetGameMain();
		CommandTutorial command = gameMain != null ? gameMain.GetComponent<CommandTutorial>() : null;
		// The tutorial event moves on only when GameMain has a CommandTutorial.
		if (command != null) {
			command.EndTutorial();
		}
		TutorialNo = null;
		TutorialNowActionCount = 0;
	}

	/// <summary>
	/// チュートリアルの行動を数え、必要な数に達したら終了してtrue
	/// </summary>
	public static bool AddTutorialAction(int count)
	{
		// The count rises even with no tutorial, but only a running tutorial can end. With a count
		// of 3, three calls of 1 return false, false, then true, and EndTutorial resets the count.
		TutorialNowActionCount += count;
		if (TutorialNo == null || TutorialNowActionCount < TutorialActionCount) {
			return false;
		}
		EndTutorial();
		return true;
	}

	/// <summary>
	/// 手（指差し）を対象の子に出す。isUIならUIレイヤー
	/// </summary>
	public static GameObject CreateHand(Transform parent, Vector3 pos, bool isUI = true)
	{
		return CreateMark(CommonConst.PREFAB_HAND, "Hand", parent, pos, isUI);
	}

	/// <summary>
	/// 手や波紋などの目印を対象の子に出す。isUIならUIレイヤー
	/// </summary>
	static GameObject CreateMark(string path, string name, Transform parent, Vector3 pos, bool isUI)
	{
		GameObject mark = UnityEngine.Object.Instantiate(ResourceManager.Load(path)) as GameObject;
		mark.name = name;
		mark.layer = isUI ? CommonConst.LAYER_UI : CommonConst.LAYER_DEFAULT;
		mark.transform.parent = parent;
		mark.transform.localPosition = pos;
		mark.transform.localScale = Vector3.one;
		return mark;
	}
	#endregion

	#region イベント・キャラクター
	/// <summary>
	/// イベント開始（GameMainのEventManager）
	/// </summary>
	public static void StartEvent(string eventId)
	{
		// The state turns EVENT before anything else, so guards block input while the event loads;
		// the id is saved and the UI is hidden first.
		gameState = GameState.EVENT;
		PlayerDataCenter.PlayerData.NowEventId = eventId;
		GetUIRoot().SendMessage("ShowUI", false, SendMessageOptions.DontRequireReceiver);
		GetGameMain().GetComponent<EventManager>().LoadEventData(eventId);
	}

	/// <summary>イベント用のキャラクター置き場を作る</summary>
	public static void CreateEventCharactorObject()
	{
		GameObject obj = new GameObject("EventCharactor");
		// The holder sits at the origin of the scene root so event characters use scene
		// coordinates.
		obj.transform.parent = GetSceneRootTran();
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
	}

	/// <summary>イベントにキャラクターを出す</summary>
	public static void ShowEventChara(string charaId, Vector3 pos)
	{
		Transform eventChara = GetSceneRootTran().FindChild("EventCharactor");
		// The holder is created on first use.
		if (eventChara == null) {
			CreateEventCharactorObject();
			eventChara = GetSceneRootTran().FindChild("EventCharactor");
		}
		CreateChara(eventChara, charaId, pos);
	}

	/// <summary>
	/// 今のエリアの住人をMasterCharaPositionのとおりに出す（イベントのResetSettingsとエリアの開始から）
	/// </summary>
	public static void SetAreaChara()
	{
        StageData thisStageData = PlayerDataCenter.StageData(Application.loadedLevelName);
        Dictionary<string, NpcData> npcList = PlayerDataCenter.NpcList;
        Dictionary<string, AreaData> areaList = PlayerDataCenter.StageData(Application.loadedLevelName).GetAreaDataList();

        // The open-area names lose their letter: "R03" gives 3, "L02" gives 2.
        int rNum = int.Parse(thisStageData.RightOpenArea.Replace("R", string.Empty));
        int lNum = int.Parse(thisStageData.LeftOpenArea.Replace("L", string.Empty));
        const int areaW = 294;
        const int areaH = 200;
        // The random range spans the opened width. r = 3 gives RHouse 294 × 3 + 294 = 1176, and l
        // = 2 gives LHouse −588 + 94 = −494.
        int RHouse = areaW * rNum + areaW; //定位置
        int LHouse = (areaW * -1) * lNum + areaW - areaH; //定位置
        Transform buildings = CommonFunc.GetSceneRootTran().gameObject.transform.FindChild("Building");

        foreach (string npcId in npcList.Keys)
        {
            // キャラクター表示の解放条件を満たしているかをチェック
            int systemIndex = int.Parse(npcId.Replace("Char", string.Empty)) - 1;
            // "Char05" maps to index 4 of SYSTEM_CHAR_LIST; characters past the list's end, or not
            // released, are skipped.
            if (systemIndex >= CommonConstSystem.SYSTEM_CHAR_LIST.Length || !(CommonFunc.SystemOpenCheckSystem(CommonConstSystem.SYSTEM_CHAR_LIST[systemIndex])))
            {
                continue;
            }

            // マスタにキャラクターがいなかったら表示しないので、チェックを行う
            if (!MasterDataCenter.getMasterCharaPosition.ContainsKey(npcId))
            {
                continue;
            }

            // The position row is chosen by the current MysteryProgress.
            MasterCharaPosition mcp = MasterDataCenter.getMasterCharaPosition[npcId][PlayerDataCenter.PlayerData.MysteryProgress];

            // 準要人として配置される場合は一時的に上書き
            if (PlayerDataCenter.PlayerData.EventStatus == CommonFunc.EventState.KEYQUEST_BEFORE_EVENT)
            {
                mcp.secondary = true;
            }
            Debug.Log(mcp.meter_id + " " + mcp.area_id + " " + npcId + "\n" + mcp.secondary);

            //エリアが今の現在配置されているエリアかどうかをチェック
            if (mcp.area_id == Application.loadedLevelName)
            {
                // Only characters whose row names the loaded scene are placed.
                MasterCharaActionPattern actPtn = MasterDataCenter.getMasterCharaActionPattern[mcp.action_pattern];
                int xRand = 0; //X座標
                int xPlace = 0; //建物座標
                mcp.offset = 0;
                // point_type1 1 places the character inside the area, near their house when they
                // have one.
                if (mcp.point_type1 == 1) //エリア内の場合
                {
                    if (npcList[npcId].IsHouse) //キャラを配置する建物があるかどうかをチェック
                    {
                        // Looks for the area holding this character's house and reads that
                        // building's x under "Building".
                        foreach (string areaId in areaList.Keys)
                        {
                            if (npcList[npcId].HouseId == areaList[areaId].BuildingId) //建物IDとエリアデータの建物IDがあっているかチェック
                            {
                                // それぞれの建物の座標を取得する
                                string PrefabName = MasterDataCenter.getMasterBuilding[npcList[npcId].HouseId].PrefabName;
                                xPlace = (int)buildings.FindChild(PrefabName).localPosition.x;

                                // A negative pos_x1 means anywhere in the opened width.
                                // Random.Range with ints excludes the maximum, so x runs from
                                // LHouse to RHouse − 1.
                                if (Mathf.Sign(mcp.pos_x1) == -1) //マイナス座標をもっていた場合ランダムな配置
                                {
                                    xRand = UnityEngine.Random.Range(LHouse, RHouse);
                                }
                                else//正常に配置
                                {
                                    mcp.offset = xPlace;
                                    // Otherwise x is within pos_x1 of the house. pos_x1 100 with
                                    // the house at 500 gives 400 to 599, and offset records the
                                    // house x.
                                    xRand = UnityEngine.Random.Range(((-mcp.pos_x1) + xPlace), (mcp.pos_x1 + xPlace));
                                }
                            }
                        }
                    }
                    else if (mcp.point_type2 == 2)//#AL7の建物はひとつなので絶対座標
                    {
                        // point_type2 2 without a house uses pos_x2 as an absolute x.
                        xRand = mcp.pos_x2;
                    }
                    else //なにか入っていたら
                    {
                        Debug.LogWarning("MasterCharaPosition " + npcList[npcId].NpcId);
                        xRand = 0;
                    }
                }
                else if (mcp.point_type1 == 2) //エリア外の場合
                {
                    // point_type1 2, outside the area, uses pos_x1 itself as x.
                    xRand = mcp.pos_x1;
                }
                // Only x is chosen here; y and z come from the character's saved position.
                CommonFunc.ShowChara(npcId, new Vector3(xRand, npcList[npcId].Pos.y, npcList[npcId].Pos.z), actPtn, mcp);
            }
        }
	}

	/// <summary>
	/// エリアに住人を出す（呼ぶ側が前の住人を消してから作り直す）
	/// </summary>
	public static void ShowChara(string charaId, Vector3 pos, MasterCharaActionPattern action, MasterCharaPosition charaPos)
	{
		// Characters go under the scene root's "Charactor".
		NpcBase npcBase = CreateChara(GetSceneRootTran().FindChild("Charactor"), charaId, pos).GetComponent<NpcBase>();
		npcBase.SetMasters(action, charaPos);
		// The balloon is set right away so the new character shows its quest state.
		ShowCharaBalloon(npcBase);
	}

	static GameObject CreateChara(Transform parent, string charaId, Vector3 pos)
	{
		// The prefab path and the object name both use the character id. ShowCharaBalloon(string)
		// finds the object by that name, and the NpcBase overload reads it back as the NpcList
		// key.
		GameObject obj = UnityEngine.Object.Instantiate(ResourceManager.Load("Prefabs/Charactor/" + charaId)) as GameObject;
		obj.name = charaId;
		obj.transform.parent = parent;
		obj.transform.localPosition = pos;
		obj.transform.localScale = Vector3.one;
		return obj;
	}

	/// <summary>
	/// 住人イベントのキャラクターを住人の家の前に出す
	/// </summary>
	public static void SetEventCharaNearHouse(string charaNo)
	{
		string charaId = "Char" + charaNo;
		NpcData npc = PlayerDataCenter.NpcList[charaId];
		Transform house = GetSceneRootTran().FindChild("Building/" + MasterDataCenter.getMasterBuilding[npc.HouseId].PrefabName);
		// Placed 150 right of the house and −100 in z; the character's saved position is used when
		// the house object is missing.
		Vector3 pos = house != null ? house.localPosition + new Vector3(150f, 0f, -100f) : npc.Pos;
		if (GetSceneRootTran().FindChild("EventCharactor") == null) {
			CreateEventCharactorObject();
		}
		ShowEventChara(charaId, pos);
	}

	/// <summary>
	/// 住人の吹き出しをクエストの状態に合わせる
	/// </summary>
	public static void ShowCharaBalloon(string charaId)
	{
		Transform root = GetSceneRootTran();
		Transform chara = root != null ? root.FindChild("Charactor/" + charaId) : null;
		if (chara != null) {
			ShowCharaBalloon(chara.GetComponent<NpcBase>());
		}
	}

	static void ShowCharaBalloon(NpcBase npcBase)
	{
		string charaId = npcBase.name;
		NpcData npc;
		if (!PlayerDataCenter.NpcList.TryGetValue(charaId, out npc)) {
			return;
		}
		PlayerData player = PlayerDataCenter.PlayerData;
		// A key quest comes first. When this character gives it (characters 4–5 of KeyQuest) and
		// it waits to start or to be delivered, its balloon replaces any resident quest balloon.
		if (!string.IsNullOrEmpty(player.KeyQuest) && "Char" + player.KeyQuest.Substring(4, 2) == charaId
			&& (player.EventStatus == EventState.WAIT_KEYQUEST_BEFORE_EVENT || player.EventStatus == EventState.WAIT_ORDER_KEYQUSET)) {
			if (player.EventStatus == EventState.WAIT_KEYQUEST_BEFORE_EVENT) {
				npcBase.ShowCharaBalloon(CharactorBalloon.CharaBalloonType.EXCRA, CharactorBalloon.EventType.EVENT_KEY_QUEST);
			} else {
				// While delivery is awaited, the balloon is CHECK when every item is held and NOTE
				// otherwise.
				MasterKeyQuest q = MasterDataCenter.getMasterKeyQuest[player.KeyQuest];
				npcBase.ShowCharaBalloon(HasItems(QuestItems(q.SubId1, q.Num1, q.SubId2, q.Num2, q.SubId3, q.Num3, q.SubId4, q.Num4, q.SubId5, q.Num5, q.SubId6, q.Num6))
					? CharactorBalloon.CharaBalloonType.CHECK : CharactorBalloon.CharaBalloonType.NOTE, CharactorBalloon.EventType.SHOW_KEY_QUEST);
			}
		} else if (npc.PeopleQuestState == NpcData.QuestStatus.BEFORE_EVENT) {
			npcBase.ShowCharaBalloon(CharactorBalloon.CharaBalloonType.EXCRA, CharactorBalloon.EventType.EVENT_PEOPLE_QUEST);
		} else if ((npc.PeopleQuestState == NpcData.QuestStatus.WAIT_ORDER || npc.PeopleQuestState == NpcData.QuestStatus.WAIT_DELIVERY) && MasterDataCenter.getMasterResidentQuest.ContainsKey(npc.PeopleQuestId ?? string.Empty)) {
			MasterResidentQuest q = MasterDataCenter.getMasterResidentQuest[npc.PeopleQuestId];
			npcBase.ShowCharaBalloon(HasItems(QuestItems(q.SubId1, q.Num1, q.SubId2, q.Num2, q.SubId3, q.Num3, q.SubId4, q.Num4, q.SubId5, q.Num5, q.SubId6, q.Num6))
				? CharactorBalloon.CharaBalloonType.CHECK : CharactorBalloon.CharaBalloonType.NOTE, CharactorBalloon.EventType.SHOW_PEOPLE_QUEST);
		} else {
			// Any other state removes the balloon.
			npcBase.DestroyBalloon();
		}
	}

	/// <summary>飛空艇を手に入れた状態にする</summary>
	public static void SetAirShip()
	{
		PlayerDataCenter.PlayerData.AirShip = 1;
		Transform airship = GetSceneRootTran().FindChild("Building/Airship");
		if (airship != null) {
			airship.gameObject.SetActive(true);
		}
	}

	/// <summary>オートセーブしてよいか（だめな時は理由）</summary>
	public static bool CheckAutoSave(out string message)
	{
		// The first reason that applies wins, in this order: off, event, tutorial, then the
		// state's name. An empty message means saving is allowed.
		message = !IsAutoSave ? "auto save off" : EventManager.IsEvent ? "event" : TutorialNo != null ? "tutorial" : gameState != GameState.NORMAL ? gameState.ToString() : string.Empty;
		return message == string.Empty;
	}
	#endregion

	#region 鍵クエスト
	/// <summary>
	/// 鍵クエストの開始イベントを始める
	/// </summary>
	public static void KeyQuestStartEventStart(string eventId, bool isChara = false)
	{
		PlayerData player = PlayerDataCenter.PlayerData;
		// The status changes before the balloon is redrawn. KEYQUEST_BEFORE_EVENT is not a waiting
		// state, so the giver's key-quest balloon goes away.
		player.EventStatus = EventState.KEYQUEST_BEFORE_EVENT;
		if (!isChara) {
			ShowCharaBalloon("Char" + player.KeyQuest.Substring(4, 2));
		}
		StartEvent(eventId);
	}

	/// <summary>
	/// 鍵クエストを受けられる状態にする（掲示板と住人に！）
	/// </summary>
	public static void StartKeyQuestEventStart()
	{
		PlayerData player = PlayerDataCenter.PlayerData;
		player.EventStatus = EventState.WAIT_KEYQUEST_BEFORE_EVENT;
		// Stores the start event id so the pending event is known while the player goes to start
		// it.
		player.NowEventId = MasterDataCenter.getMasterKeyQuest[player.KeyQuest].StartEventId;
		SetKeyQuestNpcState(NpcData.QuestStatus.BEFORE_EVENT);
		UpdateQuest();
	}

	/// <summary>
	/// 開始イベントが終わったので納品待ちにする
	/// </summary>
	public static void StartKeyQuestEventEnd()
	{
		PlayerData player = PlayerDataCenter.PlayerData;
		player.EventStatus = EventState.WAIT_ORDER_KEYQUSET;
		SetKeyQuestNpcState(NpcData.QuestStatus.WAIT_DELIVERY);
		UpdateQuest();
	}

	// 鍵クエストを出している住人のクエスト状態
	static void SetKeyQuestNpcState(NpcData.QuestStatus status)
	{
		string keyQuest = PlayerDataCenter.PlayerData.KeyQuest;
		NpcData npc;
		// The giver is "Char" plus characters 4–5 of the key quest id; nothing happens when there
		// is no key quest or no such character.
		if (!string.IsNullOrEmpty(keyQuest) && PlayerDataCenter.NpcList.TryGetValue("Char" + keyQuest.Substring(4, 2), out npc)) {
			npc.KeyQuestState = status;
		}
	}

	/// <summary>
	/// 鍵クエストが終わったので物語を進め（ミステリーメーターを動かす）、次の鍵クエストを出す。受けられるのは終了イベントの会話の後（CommandTalkEnd）
	/// </summary>
	public static void EndKeyQuestEventEnd()
	{
		PlayerData player = PlayerDataCenter.PlayerData;
		SetKeyQuestNpcState(NpcData.QuestStatus.NONE);
		// Progress rises before ReleaseBundle, so it releases the bundles for the new progress
		// value.
		player.MysteryProgress++;
		player.EventStatus = EventState.FINISH_KEYQUEST_END_EVENT;
		// The mystery meter animation runs once this flag is set.
		mysteryMeterMoveFlg = true;
		ReleaseBundle(player.MysteryProgress);
		UpdateQuest();
	}

	// 物語の進行で解放される鍵クエストと随時クエストを出す（MasterFunctionReleaseBundle…）
	static void ReleaseBundle(int mysteryProgress)
	{
		foreach (MasterFunctionReleaseBundleCondition condition in MasterDataCenter.getMasterFunctionReleaseBundleCondition.Values) {
			MasterFunctionReleaseBundleInFuncIdList list;
			// The progress is compared as text: 3 matches "3" but not "03".
			if (condition.MysteryProgress != mysteryProgress.ToString() || !MasterDataCenter.getMasterFunctionReleaseBundleInFuncIdList.TryGetValue(condition.BundleId, out list)) {
				continue;
			}
			foreach (string id in list.FunctionReleaseIdListData) {
				// Each key quest id overwrites PlayerData.KeyQuest, so when a bundle holds
				// several, the last one stays.
				if (id.StartsWith(CommonConst.ID_KEY_QUEST)) {
					AddKeyQuest(id);
				} else if (id.StartsWith(CommonConst.ID_RANDOM_QUEST_BUNDLE)) {
					// Only quests whose giver has a house are added, each as false (not yet
					// cleared). Existing entries are left as they are, so cleared quests stay
					// cleared.
					Dictionary<string, bool> quests = PlayerDataCenter.RandomQuestData ?? new Dictionary<string, bool>();
					foreach (MasterRandomQuest quest in MasterDataCenter.getMasterRandomQuest.Values) {
						NpcData npc;
						if (quest.BundleId == id && !quests.ContainsKey(quest.QuestId)
							&& PlayerDataCenter.NpcList.TryGetValue("Char" + quest.QuestId.Substring(4, 2), out npc) && npc.IsHouse) {
							quests.Add(quest.QuestId, false);
						}
					}
					PlayerDataCenter.RandomQuestData = quests;
				}
			}
		}
	}

	public static void AddKeyQuest(string keyQuestId)
	{
		PlayerDataCenter.PlayerData.KeyQuest = keyQuestId;
	}

	/// <summary>
	/// 鍵クエストの納品：アイテムがそろっていれば渡して報酬を受け取り、終了イベントを待つ
	/// </summary>
	public static void KeyQuestDelivery(string keyQuestId)
	{
		MasterKeyQuest q = MasterDataCenter.getMasterKeyQuest[keyQuestId];
		// RemoveItems checks the whole list before taking anything, so a shortfall changes nothing
		// and returns.
		if (!RemoveItems(QuestItems(q.SubId1, q.Num1, q.SubId2, q.Num2, q.SubId3, q.Num3, q.SubId4, q.Num4, q.SubId5, q.Num5, q.SubId6, q.Num6))) {
			return;
		}
		PlayerData player = PlayerDataCenter.PlayerData;
		player.AddGold(q.BoostGold);
		player.AddFreeOrb(int.Parse(q.Orb));
		AddExp(q.BoostExp, false);
		AddAchieve(CommonConst.AchieveAction.KEY_QUEST_CLEAR);
		// The end event now waits; onStart below moves the status to KEYQUEST_AFTER_EVENT just
		// before the event starts.
		player.EventStatus = EventState.WAIT_KEYQUEST_AFTER_EVENT;

		// With the window open, the rewards fly from its labels and the window closes; otherwise
		// the level-up check runs directly.
		KeyQuestWindowManager window = GetUIRoot().GetComponentInChildren<KeyQuestWindowManager>();
		if (window != null) {
			CreateEffectQuestClearPayment(window.transform.FindChild("Payment/TextCoin").position, EffectQuestClearPayment.Kind.GOLD, q.BoostGold, window.goldCurve, null, false);
			CreateEffectQuestClearPayment(window.transform.FindChild("Payment/TextExp").position, EffectQuestClearPayment.Kind.EXP, q.BoostExp, window.expCurve, null, false, true);
			CreateEffectQuestClearPayment(window.transform.FindChild("Payment/TextOrb").position, EffectQuestClearPayment.Kind.ORB, int.Parse(q.Orb), window.orbCurve, null, false, true);
			window.transform.parent.parent.GetComponent<CommonWindowManager>().CloseWindowNoSe();
		} else {
			LvUpCheck();
		}
		UpdateUI();
		// The event waits for the reward effects and the closing window to finish.
		StartQuestEventAfterEffect(q.EndEventId, () => PlayerDataCenter.PlayerData.EventStatus = EventState.KEYQUEST_AFTER_EVENT);
	}

	// 報酬の演出が終わってから（通常の状態に戻ってから）イベントを始める
	static void StartQuestEventAfterEffect(string eventId, Action onStart)
	{
		GetGameMain().GetComponent<GameMain>().StartCoroutine(WaitAndStartEvent(eventId, onStart));
	}

	static IEnumerator WaitAndStartEvent(string eventId, Action onStart)
	{
		// do-while always waits at least one frame, then waits until the state is NORMAL, no
		// window is active and no event runs.
		do {
			yield return null;
		} while (gameState != GameState.NORMAL || UIWindow != null || EventManager.IsEvent);
		onStart();
		StartEvent(eventId);
	}
	#endregion

	#region 住人クエスト・随時クエスト
	/// <summary>
	/// 住人クエストの納品：アイテムを渡して報酬を受け取り、終了イベントを待つ
	/// </summary>
	public static void PeopleQuestDelivery(string questId)
	{
		MasterResidentQuest q = MasterDataCenter.getMasterResidentQuest[questId];
		if (!RemoveItems(QuestItems(q.SubId1, q.Num1, q.SubId2, q.Num2, q.SubId3, q.Num3, q.SubId4, q.Num4, q.SubId5, q.Num5, q.SubId6, q.Num6))) {
			return;
		}
		// The resident is "Char" plus characters 4–5 of the quest id.
		NpcData npc = PlayerDataCenter.NpcList["Char" + questId.Substring(4, 2)];
		PlayerDataCenter.PlayerData.AddGold(q.BoostGold);
		AddExp(q.BoostExp, false);
		// Pieces are added without checking storage space.
		AddItem(CommonConst.ITEM_PIECE, int.Parse(q.Piece), false);
		AddAchieve(CommonConst.AchieveAction.PEOPLE_QUEST_CLEAR);
		npc.PeopleQuestProgress++;
		npc.PeopleQuestState = NpcData.QuestStatus.END_EVENT;
		// While this is true, UpdatePeopleQuest gives no resident a new quest.
		isWaitPeopleQuestAfterEvent = true;

		PeopleQuestWindowManager window = GetUIRoot().GetComponentInChildren<PeopleQuestWindowManager>();
		if (window != null) {
			CreateEffectQuestClearPayment(window.transform.FindChild("Payment/TextCoin").position, EffectQuestClearPayment.Kind.GOLD, q.BoostGold, window.goldCurve, null, false);
			CreateEffectQuestClearPayment(window.transform.FindChild("Payment/TextExp").position, EffectQuestClearPayment.Kind.EXP, q.BoostExp, window.expCurve, null, false, true);
			window.transform.parent.parent.GetComponent<CommonWindowManager>().CloseWindowNoSe();
		} else {
			LvUpCheck();
		}
		UpdateUI();
		StartQuestEventAfterEffect(q.EndEventId, () => { });
	}

	/// <summary>
	/// 住人の次のクエストを出す（解放されていれば）と吹き出しの更新
	/// </summary>
	public static void UpdatePeopleQuest(string charaId)
	{
		NpcData npc = PlayerDataCenter.NpcList[charaId];
		// A new quest is offered only to a resident with a house whose quest is NONE or END_EVENT,
		// and never while an after-event is pending.
		if (npc.IsHouse && (npc.PeopleQuestState == NpcData.QuestStatus.NONE || npc.PeopleQuestState == NpcData.QuestStatus.END_EVENT) && !isWaitPeopleQuestAfterEvent) {
			// The next id is the prefix, the character number and progress + 1 in four digits;
			// progress 2 for Char05 gives ID_PEOPLE_QUEST + "05" + "0003".
			string questId = CommonConst.ID_PEOPLE_QUEST + charaId.Replace("Char", string.Empty) + (npc.PeopleQuestProgress + 1).ToString("d4");
			// The quest must exist in the master and pass its own release condition.
			if (MasterDataCenter.getMasterResidentQuest.ContainsKey(questId) && SystemOpenCheckSystem(questId)) {
				npc.PeopleQuestId = questId;
				npc.PeopleQuestState = NpcData.QuestStatus.BEFORE_EVENT;
			}
		}
		ShowCharaBalloon(charaId);
	}

	/// <summary>
	/// 住人のクエストと、出るのに必要な仲良し度（少ない順）
	/// </summary>
	public static List<KeyValuePair<string, int>> GetPeopleQuestShowList(string charaId)
	{
		string prefix = CommonConst.ID_PEOPLE_QUEST + charaId.Replace("Char", string.Empty);
		List<KeyValuePair<string, int>> list = new List<KeyValuePair<string, int>>();
		foreach (string questId in MasterDataCenter.getMasterResidentQuest.Keys) {
			MasterFunctionReleaseFunctionReleaseCondition c;
			// Only the resident's quests that have a release row are listed, each with its
			// required friend level.
			if (questId.StartsWith(prefix) && MasterDataCenter.getMasterFunctionReleaseFunctionReleaseCondition.TryGetValue(questId, out c)) {
				list.Add(new KeyValuePair<string, int>(questId, ToInt(c.ResidentFriendLv)));
			}
		}
		// Sorted by friend level, then by ordinal id when levels are equal.
		list.Sort((a, b) => a.Value != b.Value ? a.Value - b.Value : string.CompareOrdinal(a.Key, b.Key));
		return list;
	}

	/// <summary>
	/// 随時クエストの空き枠（と待ち時間の過ぎた枠）に、受けられるクエストを入れる
	/// </summary>
	public static void AddRandomQuest()
	{
		Dictionary<string, bool> quests = PlayerDataCenter.RandomQuestData;
		// Null means no random-quest bundle has been released yet.
		if (quests == null) {
			return;
		}
		List<RandomQuestStatus> status = PlayerDataCenter.RandomQuestStatus;
		int now = GetNowTime();
		foreach (RandomQuestStatus slot in status) {
			// A slot leaves cool time only after strictly more than RANDOM_QUEST_COOL_TIME
			// seconds.
			if (slot.QuestStatus == CommonConst.QuestStatus.COOL_TIME && now - slot.WaitStartTime > CommonConst.RANDOM_QUEST_COOL_TIME) {
				slot.CoolTimeEnd();
			}
		}
		Dictionary<string, int> candidates = new Dictionary<string, int>();
		foreach (string questId in quests.Keys) {
			// Candidates are uncleared quests that are not already in a slot and exist in the
			// master, each weighted by Rate but at least 1.
			if (!quests[questId] && !status.Exists(s => s.QuestId == questId) && MasterDataCenter.getMasterRandomQuest.ContainsKey(questId)) {
				candidates.Add(questId, Mathf.Max(1, ToInt(MasterDataCenter.getMasterRandomQuest[questId].Rate)));
			}
		}
		foreach (RandomQuestStatus slot in status) {
			// Only empty slots are filled, each with a different quest. Three empty slots with two
			// candidates leave the third slot empty.
			if (slot.QuestStatus != CommonConst.QuestStatus.NONE || candidates.Count == 0) {
				continue;
			}
			// Every weight is at least 1, so the draw always returns one id.
			string questId = SelectDropItem(candidates, 1)[0];
			candidates.Remove(questId);
			slot.QuestId = questId;
		}
	}

	/// <summary>
	/// クエストの状態を進めて表示（随時・住人・鍵クエスト、掲示板）を更新する
	/// </summary>
	public static void UpdateQuest()
	{
		// Random slots are refreshed first, then every resident's quest, then key-quest events,
		// then the board.
		AddRandomQuest();
		foreach (string charaId in PlayerDataCenter.NpcList.Keys) {
			UpdatePeopleQuest(charaId);
		}
		PlayerData player = PlayerDataCenter.PlayerData;
		// Key and mystery events start only when no event is running and GameMain is present.
		if (!string.IsNullOrEmpty(player.KeyQuest) && !EventManager.IsEvent && GetGameMain() != null) {
			MasterKeyQuest q = MasterDataCenter.getMasterKeyQuest[player.KeyQuest];
			if (player.EventStatus == EventState.START_KEYQUEST_BEFORE_EVENT) {
				KeyQuestStartEventStart(q.StartEventId);
			} else if (player.EventStatus == EventState.WAIT_KEYQUEST_AFTER_EVENT) {
				// The status moves on before StartEvent, so the same event is not started again by
				// a later UpdateQuest.
				player.EventStatus = EventState.KEYQUEST_AFTER_EVENT;
				StartEvent(q.EndEventId);
			} else if (player.EventStatus == EventState.WAIT_MYSTERY_CLEAR_END_EVENT || player.EventStatus == EventState.WAIT_MYSTERY_FAILD_END_EVENT) {
				// ミステリークエストのミニゲームから戻った：正解・不正解のイベント（CommandMysteryEventEnd）
				MasterMysteryQuest m = MasterDataCenter.getMasterMysteryQuest[q.MysteryquestId];
				// Returning from the mystery minigame picks the success or failure event from the
				// stored result.
				string eventId = player.EventStatus == EventState.WAIT_MYSTERY_CLEAR_END_EVENT ? m.SuccessEventId : m.FailEventId;
				player.EventStatus = EventState.MYSTERY_END_EVENT;
				StartEvent(eventId);
			}
		}
		GameObject board = GameObject.Find("QuestBoard");
		if (board != null) {
			QuestBoardController controller = board.GetComponent<QuestBoardController>();
			controller.UpdateKeyQuestBord();
			controller.UpdatePeopleQuestBoard();
			controller.UpdateRandomQuestBoard();
		}
	}

	/// <summary>
	/// 納品するアイテムが手元にそろっているか
	/// </summary>
	public static bool CheckDeliveryCrop(GameObject window, List<string> itemIdList, List<int> itemCountList)
	{
		// The two lists are read in parallel; empty lists count as held.
		for (int i = 0; i < itemIdList.Count; i++) {
			if (PlayerDataCenter.PlayerItemData.GetItemCount(itemIdList[i]) < itemCountList[i]) {
				return false;
			}
		}
		return true;
	}

	// クエストの納品物（IDとNumの組、"0"まで）
	static List<KeyValuePair<string, int>> QuestItems(params string[] idNums)
	{
		List<KeyValuePair<string, int>> items = new List<KeyValuePair<string, int>>();
		// Reads id and count pairs and stops at the first id "0": ("A", "2", "B", "1", "0", …)
		// gives A × 2 and B × 1.
		for (int i = 0; i < idNums.Length && idNums[i] != "0"; i += 2) {
			items.Add(new KeyValuePair<string, int>(idNums[i], int.Parse(idNums[i + 1])));
		}
		return items;
	}

	static bool HasItems(List<KeyValuePair<string, int>> items)
	{
		// An empty list counts as held.
		return items.All(item => PlayerDataCenter.PlayerItemData.GetItemCount(item.Key) >= item.Value);
	}

	// 全部そろっていれば渡す
	static bool RemoveItems(List<KeyValuePair<string, int>> items)
	{
		if (!HasItems(items)) {
			return false;
		}
		foreach (KeyValuePair<string, int> item in items) {
			RemoveItem(item.Key, item.Value);
		}
		return true;
	}
	#endregion

	#region アイテム
	/// <summary>
	/// アイテムを加える。isCheckなら倉庫（貯蔵庫）の空きを超える時は加えずfalse
	/// </summary>
	public static bool AddItem(string itemId, int count, bool isCheck = true)
	{
		PlayerItemData itemData = PlayerDataCenter.PlayerItemData;
		if (isCheck) {
			// Crops count against the silo and everything else against storage. With the silo at
			// 48 of 50, adding 3 returns false and adds nothing.
			bool isSilo = MasterDataCenter.getMasterItem[itemId].Kind == ((int)CommonConst.ItemKind.CROP).ToString();
			if (isSilo ? itemData.GetSiloItemCount() + count > itemData.SiloMax : itemData.GetStorageItemCount() + count > itemData.StorageMax) {
				return false;
			}
		}
		itemData.AddItem(itemId, count);
		return true;
	}

	public static bool RemoveItem(string itemId, int count)
	{
		return PlayerDataCenter.PlayerItemData.RemoveItem(itemId, count);
	}

	/// <summary>
	/// 重み（rate）で抽選してcount個選ぶ
	/// </summary>
	public static List<string> SelectDropItem(Dictionary<string, int> rateList, int count)
	{
		List<string> result = new List<string>();
		// An empty or all-zero table returns an empty list.
		int total = rateList.Values.Sum();
		for (int i = 0; i < count && total > 0; i++) {
			// Walks the running total. With weights A = 1 and B = 3, a roll of 0 picks A and 1 to
			// 3 pick B. Nothing is removed between draws, so a key can be drawn more than once.
			int rand = UnityEngine.Random.Range(0, total);
			foreach (KeyValuePair<string, int> item in rateList) {
				rand -= item.Value;
				if (rand < 0) {
					result.Add(item.Key);
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// レアアイテムが出るか（アイテムのRareDropRate%、ブースト込み）。出れば珍味からHitRateで選ぶ
	/// </summary>
	public static string RareDropCheck(string itemId)
	{
		float rate;
		// Needs the rare-drop system released and a numeric RareDropRate. A rate of 5 with a boost
		// scale of 2 succeeds when the roll is below 10.
		if (!SystemOpenCheckSystem(CommonConstSystem.SYSTEM_RARE_DROP) || !float.TryParse(MasterDataCenter.getMasterItem[itemId].RareDropRate, out rate)
			|| UnityEngine.Random.Range(0f, 100f) >= rate * GetBoostScale(NetworkEventManager.NetworkBoostType.HarvestRareDrop)) {
			return null;
		}
		Dictionary<string, int> rares = new Dictionary<string, int>();
		foreach (MasterItem item in MasterDataCenter.getMasterItem.Values) {
			// Rare items need to be released and to have a positive HitRate.
			if (item.Kind == ((int)CommonConst.ItemKind.RARE).ToString() && SystemOpenCheckItem(item.ItemId) && ToInt(item.HitRate) > 0) {
				rares.Add(item.ItemId, ToInt(item.HitRate));
			}
		}
		List<string> drop = SelectDropItem(rares, 1);
		return drop.Count > 0 ? drop[0] : null;
	}

	/// <summary>
	/// 配達の品を見える状態にする（工房の前に出す）
	/// </summary>
	public static void WorkItemDrop(string itemId, string workShopId, int index)
	{
		foreach (WorkShopBase workShop in GetSceneRootTran().GetComponentsInChildren<WorkShopBase>()) {
			if (workShop.WorkShopId == workShopId) {
				// Every workshop with a matching id gets the item in its DropWorkItemArea.
				workShop.transform.FindChild("DropWorkItemArea").GetComponent<DropItemSpace>().AddItem(workShopId, itemId);
			}
		}
	}

	/// <summary>
	/// ショップの新着数を数え直してNEW表示を更新する
	/// </summary>
	public static void ShopNewCheck()
	{
		ShopData shop = PlayerDataCenter.ShopData;
		PlayerData player = PlayerDataCenter.PlayerData;
		foreach (KeyValuePair<string, List<MasterShop>> tab in MasterDataCenter.getMasterShop) {
			// Counts items not yet shown whose progress and level requirements are met.
			int count = tab.Value.Count(item => !shop.GetShopShowEndFlg(item.ItemId) && player.MysteryProgress >= int.Parse(item.MysteryProgress) && player.Lv >= int.Parse(item.Lv));
			// Only tabs with new items are written; tabs where none count keep their earlier
			// count.
			if (count > 0) {
				shop.SetShopTabNewCount(int.Parse(tab.Key), count);
			}
		}
		UIController ui = getUIController();
		if (ui != null) {
			ui.ShowNewItemLabel();
		}
	}

	/// <summary>アイコンのスプライト（アイテムIDならアイテムのアイコン名）</summary>
	public static void SetItemTexture(UISprite sprite, string itemId)
	{
		MasterItem item;
		// An id that is not an item is used directly as the sprite name.
		sprite.spriteName = MasterDataCenter.getMasterItem.TryGetValue(itemId, out item) ? item.IconName : itemId;
	}
	#endregion

	#region 経験値・報酬
	/// <summary>経験値を加える（isBoostならブースト倍率をかける）</summary>
	public static void AddExp(int exp, bool isBoost = true)
	{
		if (isBoost) {
			// Rounded up: 15 with a scale of 1.5 gives 23.
			exp = Mathf.CeilToInt(exp * GetBoostScale(NetworkEventManager.NetworkBoostType.QuestExp));
		}
		PlayerDataCenter.PlayerData.AddExp(exp);
		UpdateUI();
	}

	/// <summary>
	/// 表示が追いついていないレベルアップがあればレベルアップウインドウ（報酬はMasterLevelUp）を開く。なければ報酬の演出の後の処理（イベントクエストのクリア）
	/// </summary>
	public static void LvUpCheck()
	{
		GameObject root = GetUIRoot();
		// Opens the level-up window only if none is open yet; when one is open, nothing happens
		// here.
		if (PlayerDataCenter.PlayerData.LvUpFlg && root != null && root.transform.FindChild("LvUpWindow") == null) {
			CreateWindow(CommonConst.PREFAB_LVUP_WINDOW, "LvUpWindow", SoundManager.SeName.None);
		} else if (!PlayerDataCenter.PlayerData.LvUpFlg) {
			EventQuestManager eventQuest = (EventQuestManager)UnityEngine.Object.FindObjectOfType(typeof(EventQuestManager));
			if (eventQuest != null) {
				eventQuest.AfetrEvent();
			}
		}
	}

	/// <summary>
	/// 実績の回数を加え、段階（condition1〜3）を越えたら表示待ちに入れて知らせる
	/// </summary>
	public static void AddAchieve(CommonConst.AchieveAction action, int count = 1)
	{
		// The achievement id is the enum's numeric value as text.
		string id = ((int)action).ToString();
		AchieveData data = PlayerDataCenter.GetAchieveData(id);
		MasterAchievement master;
		if (data == null || !MasterDataCenter.getMasterAchievement.TryGetValue(id, out master)) {
			return;
		}
		int prev = data.Count;
		data.AddAchieveCount(count);
		foreach (string condition in new string[] { master.Condition1, master.Condition2, master.Condition3 }) {
			// Only the first threshold crossed is queued. With thresholds 10, 50 and 100, going
			// from 8 to 13 crosses 10, and a jump from 8 to 60 still queues one notice.
			if (prev < int.Parse(condition) && data.Count >= int.Parse(condition)) {
				data.NewFlg = true;
				waitAchieveReward.Add(action);
				UIController ui = getUIController();
				if (ui != null) {
					ui.ShowAchive();
				}
				break;
			}
		}
	}

	/// <summary>
	/// 住人の仲良し度を加え、ゲージで見せる
	/// </summary>
	public static void AddFriendPoint(string charaId, int point)
	{
		NpcData npc = PlayerDataCenter.NpcList[charaId];
		int prev = npc.Hart;
		npc.AddHart(point);
		int charaNo = int.Parse(charaId.Replace("Char", string.Empty));
		// Characters 1 to 14 also count toward their own friend achievement, by the points added.
		if (charaNo >= 1 && charaNo <= 14) {
			AddAchieve(CommonConst.AchieveAction.FRIEND_CHAR01 + (charaNo - 1), point);
		}
		// The gauge's end is the first quest friend level above the old value. With levels 0, 10
		// and 30 and an old value of 12, it fills from 12/30 to the new value/30. With no level
		// above, it ends at old + 1.
		int next = prev + 1;
		foreach (KeyValuePair<string, int> quest in GetPeopleQuestShowList(charaId)) {
			if (quest.Value > prev) {
				next = quest.Value;
				break;
			}
		}
		UIController ui = getUIController();
		if (ui != null) {
			ui.ShowFriendHeart(charaId, (float)prev / next, (float)npc.Hart / next);
		}
		// More friend points may unlock the next resident quest.
		UpdatePeopleQuest(charaId);
	}

	/// <summary>
	/// プレゼントを届いた品に加える
	/// </summary>
	public static void AddPresent(CommonConst.PresentKind kind, string itemId, int count, string title, string detail)
	{
		List<PresentData> list = NetworkManager.GetPresentList();
		if (list == null) {
			return;
		}
		// The new id is the largest existing id plus one; an empty list gives 1, and ids that are
		// not numbers count as 0.
		int id = 1 + list.Select(p => ToInt(p.id)).DefaultIfEmpty(0).Max();
		list.Add(new PresentData(id.ToString(), kind, itemId, count, title, detail, string.Empty));
	}
	#endregion

	#region 宝箱
	/// <summary>
	/// 宝箱を開ける：今の島の宝箱から抽選して受け取り、開ける演出を出す
	/// </summary>
	public static void OpenTreasure()
	{
		bool isMyIsland = islandKind == CommonConst.IslandKind.MY_ISLAND;
		// The table is chosen by island kind.
		MasterTreasure treasure = GetTreasureItem((int)(isMyIsland ? CommonConst.TreasureNo.MY_ISLAND_NORMAL : CommonConst.TreasureNo.FRIEND_ISLAND_NORMAL));
		CommonConst.PresentKind kind = (CommonConst.PresentKind)int.Parse(treasure.ItemKind);
		int count = int.Parse(treasure.Count);
		if (kind == CommonConst.PresentKind.GOLD) {
			PlayerDataCenter.PlayerData.AddGold(count);
		} else if (kind == CommonConst.PresentKind.ORB) {
			PlayerDataCenter.PlayerData.AddFreeOrb(count);
		} else if (kind == CommonConst.PresentKind.DECORATION) {
			PlayerDataCenter.ShopData.AddStok(treasure.ItemId, count);
		} else {
			// Pieces use the piece item id; items are added without checking space.
			AddItem(kind == CommonConst.PresentKind.PIECE ? CommonConst.ITEM_PIECE : treasure.ItemId, count, false);
		}
		if (isMyIsland) {
			PlayerDataCenter.TreasureData.GetMyIslandTreasure();
		} else {
			PlayerDataCenter.TreasureData.GetFriendIslandTreasure();
		}
		// Autosave is turned off and the effect state blocks input while the opening effect is the
		// front window.
		IsAutoSave = false;
		gameState = GameState.EFFECT_OVERRAY;
		GameObject effect = UnityEngine.Object.Instantiate(ResourceManager.Load(CommonConst.EFFECT_TREASURE_OPEN)) as GameObject;
		effect.name = "TreasureOpen";
		effect.transform.parent = GetUIRoot().transform;
		effect.transform.localScale = Vector3.one;
		UIWindow = effect;
		effect.GetComponent<TreasureOpen>().SetData(kind, treasure.ItemId, count);
	}

	/// <summary>宝箱の中身を抽選する（rateの重み）</summary>
	public static MasterTreasure GetTreasureItem(int treasureNo)
	{
		List<MasterTreasure> list = MasterDataCenter.getMasterTreasure[treasureNo.ToString()];
		Dictionary<string, int> rates = new Dictionary<string, int>();
		for (int i = 0; i < list.Count; i++) {
			// The keys are row indexes as text. Rates 0 and 5 always give row 1.
			rates.Add(i.ToString(), ToInt(list[i].Rate));
		}
		return list[int.Parse(SelectDropItem(rates, 1)[0])];
	}

	/// <summary>
	/// 宝箱を落とす場所を抽選して覚える（isForceなら次に落ちる時刻を待たない）
	/// </summary>
	public static void CreateDropTreasureData(bool isMyIsland, bool isForce)
	{
		TreasureData data = PlayerDataCenter.TreasureData;
		string next = isMyIsland ? data.NextMyIslandTreasureDropTime : data.NextFriendIslandTreasureDropTime;
		// A null time means no drop has been scheduled yet, so one is chosen now.
		if (!isForce && next != null && NetworkManager.GetNetworkDateTime() < NetworkCommon.ParseDate(next)) {
			return;
		}
		// 場所のないシーン（デバッグ画面など）では場所のある島のエリアから選ぶ
		string area = Application.loadedLevelName;
		List<MasterTreasureDropPoint> points;
		// A scene without drop points picks a random scene from SCENE_LIST that has some; with
		// none at all, nothing is stored.
		if (!MasterDataCenter.getMasterTreasureDropPoint.TryGetValue(area, out points) || points.Count == 0) {
			string[] areas = CommonConst.SCENE_LIST.Where(a => MasterDataCenter.getMasterTreasureDropPoint.ContainsKey(a) && MasterDataCenter.getMasterTreasureDropPoint[a].Count > 0).ToArray();
			if (areas.Length == 0) {
				return;
			}
			area = areas[UnityEngine.Random.Range(0, areas.Length)];
			points = MasterDataCenter.getMasterTreasureDropPoint[area];
		}
		MasterTreasureDropPoint point = points[UnityEngine.Random.Range(0, points.Count)];
		Vector3 pos = new Vector3(float.Parse(point.X), float.Parse(point.Y), 0f);
		if (isMyIsland) {
			data.SetMyIslandTreasureData(area, pos);
		} else {
			data.SetFriendIslandTreasureData(area, pos);
		}
	}

	/// <summary>
	/// 覚えた宝箱をシーンに置く
	/// </summary>
	public static void DropTreasure(string sceneName)
	{
		TreasureData data = PlayerDataCenter.TreasureData;
		bool isMyIsland = islandKind == CommonConst.IslandKind.MY_ISLAND;
		string area = isMyIsland ? data.MyIslandTreasureDropAreaName : data.FriendIslandTreasureDropAreaName;
		TreasureData.TreasureType type = isMyIsland ? data.MyIslandTreasureType : data.FriendIslandTreasureType;
		// The chest is placed only if a drop is pending for this very scene, which must also be
		// the loaded one, and no chest is already under GroundObject.
		if (type != TreasureData.TreasureType.DROP || area != sceneName || sceneName != Application.loadedLevelName || GetSceneRootTran().FindChild("GroundObject/Treasure") != null) {
			return;
		}
		GameObject treasure = UnityEngine.Object.Instantiate(ResourceManager.Load(CommonConst.PREFAB_TREASURE)) as GameObject;
		treasure.name = "Treasure";
		treasure.transform.parent = GetSceneRootTran().FindChild("GroundObject");
		treasure.transform.localScale = Vector3.one;
		treasure.transform.localPosition = isMyIsland ? data.MyIslandTreasureDropAreaPos : data.FriendIslandTreasureDropAreaPos;
	}
	#endregion

	#region オーブ・ブースト
	/// <summary>足りない物1個分のオーブ（素材はMaterialOrb、依頼はOrderOrb）</summary>
	public static int CalcOrbToBuyItem(string itemId, CommonConst.NotifyKind notifyKind)
	{
		MasterItem item = MasterDataCenter.getMasterItem[itemId];
		// Quest shortfalls use OrderOrb and everything else MaterialOrb; a missing value gives 0.
		return ToInt(notifyKind == CommonConst.NotifyKind.QUEST ? item.OrderOrb : item.MaterialOrb);
	}

	/// <summary>
	/// 足りないゴールドのオーブ（MasterBuyGoldの一番目の率 × factor、切り上げ）
	/// </summary>
	public static int CalcOrbToFillGold(int gold, float factor = 1f)
	{
		if (gold <= 0) {
			return 0;
		}
		MasterBuyGold rate = MasterDataCenter.getMasterBuyGold.Values.First();
		// With a rate of 100 gold per 1 orb, 250 gold gives 2.5, rounded up to 3. A factor of 0 or
		// less counts as 1.
		return Mathf.CeilToInt(gold * (factor > 0f ? factor : 1f) * float.Parse(rate.Orb) / float.Parse(rate.Gold));
	}

	public static int CalcOrbShortCutTimeForItem(float timeRemain, string itemId)
	{
		return CalcOrbShortCutTime(timeRemain, ToFactor(MasterDataCenter.getMasterItem[itemId].TimeOrbFactor));
	}

	public static int CalcOrbShortCutTimeForTree(float timeRemain, string treeId)
	{
		return CalcOrbShortCutTime(timeRemain, ToFactor(MasterDataCenter.getMasterTree[treeId].TimeOrbFactor));
	}

	public static int CalcOrbShortCutTimeForBuilding(float timeRemain, string buildingId)
	{
		return CalcOrbShortCutTime(timeRemain, ToFactor(MasterDataCenter.getMasterBuilding[buildingId].TimeOrbFactor));
	}

	public static int CalcOrbShortCutTimeForGroundAction(float timeRemain, string id, float factor)
	{
		return CalcOrbShortCutTime(timeRemain, factor);
	}

	public static int CalcOrbShortCutTimeForMysteryQuest(float timeRemain, float factor)
	{
		return CalcOrbShortCutTime(timeRemain, factor);
	}

	/// <summary>
	/// 残り時間を短縮するオーブ：MasterTableTimeOrbで残り時間以上の最初の行のオーブ × factor（切り上げ）
	/// </summary>
	static int CalcOrbShortCutTime(float timeRemain, float factor)
	{
		List<MasterTableTimeOrb> table = MasterDataCenter.MasterTableTimeOrbList;
		if (timeRemain <= 0f || table.Count == 0) {
			return 0;
		}
		// Takes the first row whose TimeInt reaches the remaining time, or the last row when none
		// does. With rows of 60 s → 1 and 300 s → 3, 120 s at factor 1.5 gives 4.5, rounded up to
		// 5.
		MasterTableTimeOrb row = table.Find(r => r.TimeInt >= timeRemain) ?? table[table.Count - 1];
		return Mathf.CeilToInt(int.Parse(row.Orb) * factor);
	}

	static float ToFactor(string s)
	{
		float factor;
		// A missing or non-numeric factor counts as 1.
		return float.TryParse(s, out factor) ? factor : 1f;
	}

	public static float GetBoostScale(NetworkEventManager.NetworkBoostType type)
	{
		return NetworkEventManager.GetNetworkBoostScale(type);
	}

	public static bool IsNetworkBoost()
	{
		return NetworkEventManager.IsNetworkBoost();
	}

	public static bool IsNetworkBoost(NetworkEventManager.NetworkBoostType type)
	{
		return NetworkEventManager.IsNetworkBoost(type);
	}

	/// <summary>ブースト中はブーストの色、そうでなければ指定の色のタグ</summary>
	public static string GetBoostFontColorNGUITag(NetworkEventManager.NetworkBoostType type, string defaultTag = "")
	{
		// The default tag is used only when no boost of that type is active.
		return IsNetworkBoost(type) ? CommonConst.COLOR_BOOST : defaultTag;
	}
	#endregion

	#region エフェクト・吹き出し
	/// <summary>
	/// 経験値の星を出して経験値ゲージへ飛ばす（isBoostならブースト倍率）
	/// </summary>
	public static void CreateExpStar(GameObject obj, int exp, bool isBoost)
	{
		GameObject star = UnityEngine.Object.Instantiate(ResourceManager.Load(CommonConst.PREFAB_EXP_STAR)) as GameObject;
		star.name = "ExpStar";
		star.transform.parent = GetUIRoot().transform;
		// The star starts at the object's position converted into UI space.
		star.transform.position = GetMainToUIPos(obj.transform.position);
		star.transform.localScale = Vector3.one;
		ExpStarObject expStar = star.GetComponent<ExpStarObject>();
		expStar.SetData(exp, CommonConst.MoveUIObjectKind.EXP, isBoost);
		expStar.MoveExp();
	}

	/// <summary>
	/// 手に入れたアイテムを倉庫ゲージへ飛ばす演出
	/// </summary>
	public static void CreateEffectItem(GameObject obj, string itemId, int count, bool isRare = false, bool isDelayMove = false)
	{
		GameObject item = UnityEngine.Object.Instantiate(ResourceManager.Load(CommonConst.PREFAB_EFFECT_ITEM)) as GameObject;
		item.name = "EffectItem";
		item.transform.parent = GetUIRoot().transform;
		item.transform.position = GetMainToUIPos(obj.transform.position);
		item.transform.localScale = Vector3.one;
		EffectItem effect = item.GetComponent<EffectItem>();
		// The flag passed is true for every item that is not a crop.
		effect.SetItem(itemId, count, MasterDataCenter.getMasterItem[itemId].Kind != ((int)CommonConst.ItemKind.CROP).ToString(), isDelayMove);
		// The item flies toward the object named "ItemMovePoint".
		effect.Move(GameObject.Find("ItemMovePoint").transform.position, isRare);
	}

	/// <summary>波紋（タップを促す）</summary>
	public static void CreateRipple(Transform parent, Vector3 pos, bool isUI = true)
	{
		CreateMark(CommonConst.EFFECT_RIPPLE, "EffectRipple", parent, pos, isUI);
	}

	/// <summary>
	/// 報酬を画面上の表示へ飛ばす演出（ゴールドはクエストクリアの演出も出す）
	/// </summary>
	public static void CreateEffectQuestClearPayment(Vector3 pos, EffectQuestClearPayment.Kind kind, int count, GameObject curve, string charaId, bool isEventQuest,
		bool isNotQuestClear = false, string name = "EffectQuestClearPayment", string itemId = null)
	{
		GameObject obj = UnityEngine.Object.Instantiate(ResourceManager.Load(CommonConst.PREFAB_EFFECT_QUEST_CLEAR_PAYMENT)) as GameObject;
		obj.name = name;
		obj.transform.parent = GetUIRoot().transform;
		obj.transform.position = pos;
		obj.transform.localScale = Vector3.one;
		EffectQuestClearPayment effect = obj.GetComponent<EffectQuestClearPayment>();
		effect.SetData(kind, count, curve, charaId, isEventQuest, isNotQuestClear, itemId);
		effect.Move();
	}

	/// <summary>
	/// 残り時間のゲージを対象の上に吹き出しとして出す
	/// </summary>
	public static WaitTimeGauge CreateWaitTimeGauge(Transform target, Vector3 pos)
	{
		GameObject obj = UnityEngine.Object.Instantiate(ResourceManager.Load(CommonConst.PREFAB_WAIT_TIME_GAUGE)) as GameObject;
		obj.name = "WaitTimeGauge";
		// Parenting to the target first turns the offset into the target's space; the world point
		// is then converted and the gauge moved under the UI Root.
		obj.transform.parent = target;
		obj.transform.localPosition = pos;
		Vector3 uiPos = GetMainToUIPos(obj.transform.position);
		obj.transform.parent = GetUIRoot().transform;
		obj.transform.position = uiPos;
		obj.transform.localScale = Vector3.one;
		WaitTimeGauge gauge = obj.GetComponent<WaitTimeGauge>();
		// Kept 200 from the top and bottom, with side margins taken from the gauge.
		FixUILayout(obj, (int)gauge.leftWidth, 200, (int)gauge.rightWidth, 200);
		// Replaces any open balloon.
		ChangeBalloon(obj);
		return gauge;
	}

	/// <summary>
	/// 収穫の吹き出し（道具を引き出す）を対象の上に出す
	/// </summary>
	public static void ShowHarvestBalloon(GameObject obj, Vector3 pos, bool itemFlg, string itemId, int count, bool showCountText, bool leftFlg)
	{
		GameObject balloon = UnityEngine.Object.Instantiate(ResourceManager.Load(CommonConst.PREFAB_HARVEST_BALLOON)) as GameObject;
		balloon.name = "HarvestBalloon";
		// Same path as the wait gauge: offset in the target's space, converted to UI space, then
		// kept 300 from the sides and top and 200 from the bottom.
		balloon.transform.parent = obj.transform;
		balloon.transform.localPosition = pos;
		Vector3 uiPos = GetMainToUIPos(balloon.transform.position);
		balloon.transform.parent = GetUIRoot().transform;
		balloon.transform.position = uiPos;
		balloon.transform.localScale = Vector3.one;
		FixUILayout(balloon, 300, 300, 300, 200);
		balloon.GetComponent<HarvestBalloon>().SetTool(itemFlg, itemId, count, showCountText, leftFlg);
		ChangeBalloon(balloon);
	}

	/// <summary>
	/// 開いている吹き出しを閉じて新しい吹き出しにする（nullなら閉じるだけ）
	/// </summary>
	public static void ChangeBalloon(GameObject balloon)
	{
		// Passing the current balloon again does not destroy it; null only closes the open one.
		if (harvestBalloon != null && harvestBalloon != balloon) {
			UnityEngine.Object.Destroy(harvestBalloon);
		}
		harvestBalloon = balloon;
	}

	/// <summary>
	/// ドラッグ中の物を替える（前のドラッグ用の物は消す）
	/// </summary>
	public static void SetDragItem(GameObject obj)
	{
		// Passing the current object again keeps it alive.
		if (dragItem != null && dragItem != obj) {
			UnityEngine.Object.Destroy(dragItem);
		}
		dragItem = obj;
	}

	/// <summary>
	/// 配置物に移動のUIを付けて移動中にする
	/// </summary>
	public static MoveObject SetMoveObjectUI(GameObject obj, Action onFinishMovement = null)
	{
		// MOVE_ITEM makes TouchEventCheck with its state check refuse other actions while moving.
		gameState = GameState.MOVE_ITEM;
		GameObject ui = UnityEngine.Object.Instantiate(ResourceManager.Load(CommonConst.PREFAB_MOVE_OBJ_UI)) as GameObject;
		ui.name = "MoveObjUI";
		ui.transform.parent = obj.transform;
		ui.transform.localPosition = Vector3.zero;
		ui.transform.localScale = Vector3.one;
		// The UI is a child of the moved object, which is how moveObject finds that object.
		moveObjectUI = ui;
		MoveObject moveObj = obj.GetComponent<MoveObject>() ?? obj.AddComponent<MoveObject>();
		moveObj.onFinishMovement = onFinishMovement;
		// The moved object also becomes the drag item, destroying any previous drag object.
		SetDragItem(obj);
		return moveObj;
	}

	/// <summary>移動中の配置物の名前か</summary>
	public static bool IsMoveObject(string name)
	{
		return name == "MoveCrop" || name == "MoveBuilding" || name == "MoveDecoration";
	}
	#endregion

	#region マーケット
	/// <summary>
	/// 日が変わっていたらマーケットの品を入れ替える（次の入れ替えは翌日0時）
	/// </summary>
	public static void ResetMarketItem()
	{
		MarketData market = PlayerDataCenter.GetMarketData();
		DateTime now = NetworkManager.GetNetworkDateTime();
		// A null reset time means the market resets now.
		if (market.NextMarketResetTime != null && now < NetworkCommon.ParseDate(market.NextMarketResetTime)) {
			return;
		}
		// ResetMarketData clears the reset time, so the new time is written after it.
		ResetMarketData();
		// The next reset is midnight at the start of the following server day; a check at 15:30
		// schedules 00:00 the next day.
		market.NextMarketResetTime = now.Date.AddDays(1).ToString(NetworkCommon.DateTimeFormat);
	}

	/// <summary>マーケットの品をすべて空にする</summary>
	public static void ResetMarketData()
	{
		List<MarketStoreData> store = PlayerDataCenter.GetMarketStoreData();
		for (int i = 0; i < store.Count; i++) {
			// Each slot is replaced with an empty one, and the number of slots stays the same.
			store[i] = new MarketStoreData();
		}
		PlayerDataCenter.GetMarketData().NextMarketResetTime = null;
	}

	/// <summary>開催中のマーケットのイベント（サーバーのイベントでマスターにあるもの）</summary>
	public static List<string> GetMarketStoreEvent()
	{
		// A null list from the server counts as no events; ids missing from the master are
		// dropped.
		List<string> events = NetworkEventManager.Instance.GetNetworkMarketOpening() ?? new List<string>();
		return events.FindAll(id => MasterDataCenter.getMasterMarketStoreEvent.ContainsKey(id));
	}

	/// <summary>開催中のマイショップのイベント</summary>
	public static List<string> GetMarketStreetEvent()
	{
		List<string> events = NetworkEventManager.Instance.GetNetworkMyShopOpening() ?? new List<string>();
		return events.FindAll(id => MasterDataCenter.getMasterMarketStreetEvent.ContainsKey(id));
	}
	#endregion

	#region その他
	/// <summary>端末名（iOSの機種名はMasteriOSDevicesList）</summary>
	public static string GetDeviceModelName()
	{
		MasteriOSDevicesList device;
		// Devices missing from the list keep their raw model string.
		return MasterDataCenter.getMasteriOSDevicesList.TryGetValue(SystemInfo.deviceModel, out device) ? device.ModelName : SystemInfo.deviceModel;
	}

	/// <summary>
	/// まだ見せていないお知らせがあればお知らせウインドウを開く（見せた日時はPlayerPrefs）
	/// </summary>
	public static void ShowNews()
	{
		List<NewsData> news = NetworkManager.GetNewsList();
		string shown = PlayerPrefs.HasKey(CommonConst.PREFS_KEY_SHOW_NEWS_TIME) ? PlayerPrefs.GetString(CommonConst.PREFS_KEY_SHOW_NEWS_TIME) : string.Empty;
		// Delivery dates are compared as text against the last one shown. Max of an empty string
		// sequence is null, so nothing newer means no window.
		string newest = news == null ? null : news.Select(n => n.DeliveryDate).Where(d => string.CompareOrdinal(d, shown) > 0).Max();
		if (newest != null) {
			// The newest date is saved before opening, so the same news opens the window only
			// once.
			PlayerPrefs.SetString(CommonConst.PREFS_KEY_SHOW_NEWS_TIME, newest);
			CreateWindow(CommonConst.PREFAB_NEWS_WINDOW, "NewsWindow");
		}
	}
	#endregion
}
