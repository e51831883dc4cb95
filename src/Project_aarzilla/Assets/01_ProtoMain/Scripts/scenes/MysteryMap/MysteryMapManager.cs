/*
 * Runs the mystery map scene. Awake reads the map, cloud and object master tables and the player's
 * progress. It builds one numbered point per map entry, coloured as cleared, current or not yet
 * reached, covers uncleared steps with clouds and loads the map strip under the camera; Update
 * then loads neighbouring strips as the camera moves and turns taps on points into tooltips. When
 * CommonFunc.mysteryMeterMoveFlg is set, the map is built one step behind, ShowClearAnimation
 * plays the advance, and OnBackScene sets the event state and leaves for an area scene. Friend
 * icons come from a friend list fetched after login, grouped by progress and cached in
 * PlayerDataCenter, so Start can redraw them without a fetch for 1800 seconds.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using UnityEngine;
using MasterDataTable;

/// <summary>
/// ミステリーメーターのメイン
/// </summary>
public class MysteryMapManager : SceneBase
{

	/// <summary>
	/// Seconds since the last friend-list fetch after which Start shows the reload button instead
	/// of redrawing the cached list; 1800 seconds is half an hour.
	/// </summary>
	private const int FRIEND_RELOAAD_TIME_SECCOND = 1800;

	// タップで開く詳細
	[Header("エピソード詳細")]
	public GameObject mysteryToolTipSmall;  		// ツールチップ小
	/// <summary>
	/// The Large tooltips open for cleared points and the Small ones only for the next point to
	/// play; the Friend variants replace them when a parentFriendList group exists for that point.
	/// </summary>
	public GameObject mysteryToolTipLarge;  		// ツールチップ大
	public GameObject mysteryToolTipSmallFriend;  	// ツールチップ小
	public GameObject mysteryToolTipLargeFriend;  	// ツールチップ大

	// マスの数字
	[Header("数字")]
	public Sprite[] numberTextureListS;		// 小さい物
	/// <summary>
	/// Indexed by digit value, so each array needs entries 0 to 9; the L set is used for points
	/// whose master entry is a partition.
	/// </summary>
	public Sprite[] numberTextureListL;		// 大きい物

	// マスの色
	[Header("マス")]
	public Sprite[] pointColorS;	// 小さい物
	/// <summary>
	/// Index 0 marks a cleared point, 1 the current point and 2 a point not yet reached; index 2 is
	/// also used for the current point while the event waits on a key or mystery quest.
	/// </summary>
	public Sprite[] pointColorL;	// 大きい物

	// 花のエフェクト
	[Header("エフェクト(小)")]
	public GameObject clearEffectS;	// 小(クリア)
	/// <summary>
	/// The loop effect sits on the current point; ShowClearAnimation replaces it once with the
	/// clear effect.
	/// </summary>
	public GameObject loopEffectS;	// 小(ループ)
	[Header("エフェクト(大)")]
	public GameObject clearEffectL;	// 大(クリア)
	public GameObject loopEffectL;	// 大(ループ)

	/// <summary>
	/// Clouds are created under CloudBase and named cloud_NNN; each is cloned from cld_1, cld_2 or
	/// cld_3, chosen by the cloud's Type field.
	/// </summary>
	[Header("雲")]
	public GameObject CloudBase;
	public GameObject cld_1;
	public GameObject cld_2;
	public GameObject cld_3;

	/// <summary>
	/// Template cloned once per shown friend, both beside points in setFriendList and inside
	/// tooltips in setFriend.
	/// </summary>
	[SerializeField]
	public GameObject friendIcon;

	/// <summary>
	/// Map strips, indexed the same way as isSetTexture; each needs a child named map carrying a
	/// UITexture, which LoadAsyncTextureCoroutine fills.
	/// </summary>
	public GameObject[] MapList;

	/// <summary>
	/// One flag per strip, set when its load starts, so each strip is requested at most once; the
	/// array length of 12 also bounds the strip index.
	/// </summary>
	bool[] isSetTexture = new bool[12];

	/// <summary>カメラ移動用</summary>
	private GameObject mainCamera;

	// ミステリーメーターの位置オブジェクト
	[SerializeField]
	public GameObject backButton;
	[SerializeField]
	public GameObject basePointS;
	[SerializeField]
	public GameObject basePointL;
	[SerializeField]
	public GameObject basePoint;
	[SerializeField]
	public GameObject mapObject;
	[SerializeField]
	public GameObject objectPrefub;
	public GameObject facebookBtn;
	public GameObject playerFBicon;
	[SerializeField]
	private GameObject friendReloadBtn;

	/// <summary>プレイヤー情報</summary>
	private PlayerData playerData;

	/// <summary>クエスト進捗</summary>
	private int playerProgress;

	/// <summary>ツールチップのフラグ</summary>
	private bool isToolTip;

	/// <summary>フレンドアイコン情報</summary>
	private List<GameObject> friendIconGameObject;

	/// <summary>ミーターマスター</summary>
	private Dictionary<String, MasterMMap> masterMeterList;

	/// <summary>雲マスター</summary>
	private Dictionary<String, MasterMMapcld> masterCloudList;

	/// <summary>camera移動</summary>
	private MysteryMapCameraController mmcc;


	/// <summary>地図のスケール</summary>
	float mapscaleToCamera = 2.666f;
	/// <summary>ピクセル→距離</summary>
	float scaleToCamera = 0.001302f;
	/// <summary>ファイル名格納</summary>
	string MapFilePath = "Texture/MysteryMap/map_half/map_";

	/// <summary>
	/// Duelモードの終了
	/// </summary>
	private bool isClose = false;

	private bool debugClickFlg = false;

	// ゲーム初期化#####################################################################################
	protected override void DoAwake()
	{
		// These SceneBase hooks only log; the scene is set up in Unity's own Awake and Start
		// below.
		Debug.Log("DoAwake");
	}

	// ゲーム初期化
	protected override void DoStart()
	{
		Debug.Log("DoStart");

	}

	// ゲーム初期化
	protected override void DoUpdate()
	{
		Debug.Log("DoUpdate");


	}

	/// <summary>
	/// Start runs after Awake, so the Point_NNN objects that setFriendList looks up by name already
	/// exist.
	/// </summary>
	void Start()
	{
		CommonFunc.FadeIn(
			(string s) =>
			{

			}

			, null);
		// The component's isDragFlf lets Update ignore a mouse-up that ends a camera drag.
		mmcc = gameObject.GetComponent<MysteryMapCameraController>();
		friendReloadBtn.SetActive(false);

		ChangeFacebookBtn(FacebookManager.Instance.IsLogin());

		if (FacebookManager.Instance.IsLogin())
		{
			// Elapsed seconds since the last fetch. For example, now 10000 and last fetch 8000
			// gives 2000, which is above 1800, so only the reload button is shown and cached icons
			// are not drawn.
			int l_Time = NetworkManager.GetNetworkTimeSpecfiedSecond();
			l_Time -= PlayerDataCenter.MysteryMapFriendListGetTime;

			if (l_Time > FRIEND_RELOAAD_TIME_SECCOND)
			{
				Debug.Log("Get Friend List");
				friendReloadBtn.SetActive(true);
			}
			else
			{
				// The list is fresh enough, so icons are drawn from the cached progress-to-friends
				// dictionary with no network call.
				setFriendList(PlayerDataCenter.MysteryMapFriendDataDictionary);
				friendReloadBtn.SetActive(false);
			}
		}
		// During the clear animation the button stays hidden even when the list is stale.
		if (CommonFunc.mysteryMeterMoveFlg == true)
		{
			friendReloadBtn.SetActive(false);
		}
	}

	/// <summary>
	/// Order matters here. Tables and progress are read first because setCloud and the point loop
	/// both compare against playerProgress, and the point loop moves the camera before the first
	/// strip is chosen from its x.
	/// </summary>
	void Awake()
	{

		Debug.Log("Awake");

		mainCamera = GameObject.Find("MainCamera");

		mainCamera.GetComponent<Camera>().orthographicSize = 1f;


		// マスターデーターを取得
		masterMeterList = MasterDataCenter.getMasterMMap;
		masterCloudList = MasterDataCenter.getMasterMMapcld;

		// プレイヤーデータを取得
		playerData = PlayerDataCenter.PlayerData;
		// playerProgress counts cleared points; the point whose zero-based index equals it is the
		// current one.
		playerProgress = playerData.MysteryProgress;



		// With a pending clear, the map is built one step behind the saved progress, so
		// ShowClearAnimation can play the advance and add the step back.
		if (CommonFunc.mysteryMeterMoveFlg == true)
		{
			playerProgress--;
		}

		Debug.Log(playerProgress);


		friendIconGameObject = new List<GameObject>();
		setCloud();


		// ミステリーメーターの数だけループ
		int p_MeterSize = masterMeterList.Count;
		// An entry keyed "-1" is not a point, so it is left out of the count; points are keyed "1"
		// to N.
		if (masterMeterList.ContainsKey("-1"))
		{
			p_MeterSize--;
		}


		for (int i = 0; i < p_MeterSize; i++)
		{


			// Keys must run without gaps from "1"; a missing key throws KeyNotFoundException.
			MasterMMap data = masterMeterList[(i + 1).ToString()];

			// 位置を調整する
			var point = Instantiate(isPartition(i + 1) ? basePointL : basePointS) as GameObject;
			point.transform.parent = this.basePoint.transform;

			// 座標変更
			point.transform.localPosition = new Vector3(int.Parse(data.PosX), -1 * int.Parse(data.PosY), 0);
			point.transform.localScale = new Vector3(2f, 2f, 1);

			// Id "7" gives Point_007; the raycast filter, ShowClearAnimation, setFriendList and
			// onPointClick all rely on this name.
			point.name = string.Format("Point_{0:D3}", int.Parse(data.Id));

			// ポイント上部に順番を配置する
			SetPointNumber(point, data);


			//ポイントの色を設定する
			if (isPartition(i + 1))
			{ //大きな数字
				// The zero-based i is passed so setPointColor can compare it with playerProgress
				// directly.
				setPointColor(point, i, pointColorL);


			}
			else
			{
				setPointColor(point, i, pointColorS);
			}

		}

		// The first strip comes from camera x: x 6.0 / 2.666 floors to 2, which loads map_03
		// (MapFilePath plus the 1-based number in two digits). The index is then clamped to 0..11.
		int posIndex = Mathf.FloorToInt(mainCamera.transform.position.x / mapscaleToCamera);
		if (posIndex < 0) { posIndex = 0; }
		if (posIndex >= isSetTexture.Length) { posIndex = isSetTexture.Length - 1; }
		isSetTexture[posIndex] = true;

		GameObject map_l = MapList[posIndex].transform.FindChild("map").gameObject;
		StartCoroutine(LoadAsyncTextureCoroutine(MapFilePath + string.Format("{0:D2}", posIndex + 1), map_l));



		// 詳細を閉じる
		isToolTip = false;

		setMapObject();

		// In move mode, navigation is hidden and the scene plays the clear animation, then leaves
		// on its own.
		if (CommonFunc.mysteryMeterMoveFlg == true)
		{
			backButton.SetActive(false);
			facebookBtn.SetActive(false);
			friendReloadBtn.SetActive(false);
			StartCoroutine(ShowClearAnimation());
		}
	}
	/// <summary>
	/// Runs only in move mode. It waits 2.5 s, drifts the just-cleared step's cloud right by 2.2
	/// over 6 s while fading it out in 2 s, then restores playerProgress. It then swaps the point's
	/// loop effect for the clear effect, moves icon and camera to the next point and finally calls
	/// OnBackScene.
	/// </summary>
	private IEnumerator ShowClearAnimation()
	{
		yield return new WaitForSeconds(2.5f);
		float movetime = 6f;
		// playerProgress is still one behind here, so playerProgress + 1 is the saved progress,
		// matching setCloud's naming by KeyquestId.
		string cloudName = string.Format("cloud_{0:D3}", playerProgress + 1);
		Transform cloudObj = CloudBase.transform.FindChild(cloudName);
		if (cloudObj != null)
		{
			foreach (Transform child in CloudBase.transform)
			{
				if (cloudName.Equals(child.name) == true)
				{
					Hashtable parameters = new Hashtable();
					parameters.Add("x", 2.2f);
					parameters.Add("time", movetime);
					iTween.MoveBy(child.gameObject, parameters);
					TweenAlpha.Begin(child.gameObject, 2.0f, 0.0f);
				}
			}
			SoundManager.Instance.PlaySe(SoundManager.SeName.DecPiece, 1.0f, 1.0f);
			// The full 6 s wait happens only when such a cloud exists.
			yield return new WaitForSeconds(movetime);
		}



		// Back to the saved value; read as a 1-based name, it is the point just cleared.
		playerProgress++;
		GameObject point = basePoint.transform.FindChild(string.Format("Point_{0:D3}", playerProgress)).gameObject;
		GameObject effectParent = point.transform.FindChild("effect").gameObject;
		// The point's loop effect is removed so only the clear effect remains.
		foreach (Transform child in effectParent.transform)
		{
			Destroy(child.gameObject);
		}

		GameObject openFlowerEffect = Instantiate(isPartition(playerProgress) ? clearEffectL : clearEffectS) as GameObject;
		openFlowerEffect.transform.parent = effectParent.transform;
		openFlowerEffect.transform.localPosition = Vector3.zero;
		openFlowerEffect.transform.localScale = new Vector3(2f, 2f, 1);

		SoundManager.Instance.PlaySe(SoundManager.SeName.MysteryMoveEnd, 1.0f, 1.0f);

		yield return new WaitForSeconds(0.4f);
		// After 0.4 s the sprite switches to the cleared colour, index 0.
		point.GetComponent<UISprite>().spriteName = isPartition(playerProgress) ? pointColorL[0].name : pointColorS[0].name;

		yield return new WaitForSeconds(1.0f);
		// The move happens only when a next point exists; on the last point the scene just waits 1
		// s.
		if (masterMeterList.ContainsKey((playerProgress + 1).ToString()) == true)
		{
			point = basePoint.transform.FindChild(string.Format("Point_{0:D3}", playerProgress + 1)).gameObject;

			// Icon and camera take half the cloud time, 3 s.
			movetime /= 2f;
			Hashtable parameters = new Hashtable();
			parameters.Add("x", point.transform.localPosition.x * scaleToCamera);
			// The icon sits 100 above the point, capped at 600 by iconPosition. scaleToCamera
			// turns point units into world units: 2048 × 0.001302 ≈ 2.666, one strip width.
			parameters.Add("y", iconPosition(point.transform.localPosition.y + 100f) * scaleToCamera);
			parameters.Add("time", movetime);
			iTween.MoveTo(playerFBicon, parameters);

			Hashtable cameraparameters = new Hashtable();
			cameraparameters.Add("x", point.transform.localPosition.x * scaleToCamera);
			cameraparameters.Add("time", movetime);
			iTween.MoveTo(mainCamera, cameraparameters);

			yield return new WaitForSeconds(movetime);


			GameObject openEffect = Instantiate(isPartition(playerProgress + 1) ? loopEffectL : loopEffectS) as GameObject;
			openEffect.transform.parent = point.transform.FindChild("effect");
			openEffect.transform.localPosition = Vector3.zero;
			openEffect.transform.localScale = new Vector3(2f, 2f, 1);

			SoundManager.Instance.PlaySe(SoundManager.SeName.MysteryMoveEnd, 1.0f, 1.0f);
			yield return new WaitForSeconds(1.5f);
		}
		else
		{
			yield return new WaitForSeconds(1.0f);
		}

		StartCoroutine(OnBackScene());
	}
	/// <summary>
	/// posIndex is zero-based. With playerProgress 3, indices 0 to 2 get colour 0, index 3 is the
	/// current point and index 4 onward get colour 2. The current point also gets the loop effect,
	/// the player icon above it and the camera centred on its x.
	/// </summary>
	private void setPointColor(GameObject point, int posIndex, Sprite[] pointColor)
	{

		if (posIndex < playerProgress)
		{
			point.GetComponent<UISprite>().spriteName = pointColor[0].name;
		}
		else if (posIndex == playerProgress)
		{


			if (playerData.EventStatus == CommonFunc.EventState.WAIT_KEYQUEST_BEFORE_EVENT ||
				playerData.EventStatus == CommonFunc.EventState.WAIT_MYSTERY_QUEST)
			{
				point.GetComponent<UISprite>().spriteName = pointColor[2].name;
			}
			else
			{
				point.GetComponent<UISprite>().spriteName = pointColor[1].name;
			}

			// エフェクトをセットする
			setLoopEffect(point, posIndex);

			// プレイヤーアイコンを移動する
			playerFBicon.transform.localScale = Vector3.one * 0.8f;
			playerFBicon.transform.localPosition = new Vector3(point.transform.localPosition.x, iconPosition(point.transform.localPosition.y + 100f), 0);

			// The added UIPanel gives the icon its own draw order.
			UIPanel l_Panel = playerFBicon.AddComponent<UIPanel>();
			l_Panel.renderQueue = UIPanel.RenderQueue.StartAt;
			l_Panel.sortingOrder = 2;
			playerFBicon.GetComponent<FriendListIcon>().SetDataForPlayer(PlayerDataCenter.FacebookIcon);
			MasterMMap data = masterMeterList[(posIndex + 1).ToString()];
			// Camera x comes from master PosX through scaleToCamera; Awake later picks the first
			// map strip from this position.
			mainCamera.transform.SetPositionX(float.Parse(data.PosX) * scaleToCamera);

		}
		else
		{
			point.GetComponent<UISprite>().spriteName = pointColor[2].name;
		}

		int p_MeterSize = masterMeterList.Count;
		if (masterMeterList.ContainsKey("-1"))
		{
			p_MeterSize--;
		}

		// When every point is cleared, no index equals playerProgress. The camera and a full-size
		// icon are then placed on the last point, keyed by playerProgress itself, with PosY
		// negated as in Awake.
		if (playerProgress == p_MeterSize)
		{
			MasterMMap data = masterMeterList[playerProgress.ToString()];
			mainCamera.transform.SetPositionX(float.Parse(data.PosX) * scaleToCamera);
			playerFBicon.transform.localScale = Vector3.one;
			playerFBicon.transform.localPosition = new Vector3(float.Parse(data.PosX), iconPosition((-1 * float.Parse(data.PosY)) + 100f), 0);

			UIPanel l_Panel = playerFBicon.AddComponent<UIPanel>();
			l_Panel.renderQueue = UIPanel.RenderQueue.StartAt;
			l_Panel.startingRenderQueue = 5000;
			l_Panel.sortingOrder = 1;

			playerFBicon.GetComponent<FriendListIcon>().SetDataForPlayer(PlayerDataCenter.FacebookIcon);
		}
	}

	private void setLoopEffect(GameObject point, int pos)
	{
		// エフェクトをセットする
		GameObject effectParent = point.transform.FindChild("effect").gameObject;
		// pos is zero-based, while isPartition expects the 1-based id.
		GameObject effect = isPartition(pos + 1) ? loopEffectL : loopEffectS;
		GameObject walk = Instantiate(effect) as GameObject;
		walk.transform.parent = effectParent.transform;
		walk.transform.localPosition = Vector3.zero;
		walk.transform.localScale = new Vector3(2f, 2f, 1);
	}

	/// <summary>
	/// Shows the id with one, two or three digit sprites. For example, 7 shows only no_2; 42 shows
	/// no_2 as 4 at x -48 and no_3 as 2 at x 48; 123 gives tmp 12, so no_1 shows 1, no_2 shows 2
	/// and no_3 shows 3.
	/// </summary>
	private void SetPointNumber(GameObject point, MasterMMap pos)
	{
		// 数字セット
		Transform number = point.transform.FindChild("number");
		GameObject no1 = number.FindChild("no_1").gameObject;
		GameObject no2 = number.FindChild("no_2").gameObject;
		GameObject no3 = number.FindChild("no_3").gameObject;

		int num = int.Parse(pos.Id);
		Sprite[] texture = isPartition(num) ? numberTextureListL : numberTextureListS;

		// 999個まで夢を見させる
		if (num < 10)
		{
			no1.SetActive(false);
			no2.SetActive(true);
			no3.SetActive(false);

			no2.GetComponent<UISprite>().spriteName = texture[num].name;
		}
		else if (num < 100)
		{
			no1.SetActive(false);
			no2.SetActive(true);
			no3.SetActive(true);

			no2.transform.localPosition = new Vector3(-48, 0, 0);
			no3.transform.localPosition = new Vector3(48, 0, 0);
			no2.GetComponent<UISprite>().spriteName = texture[(num / 10)].name;
			no3.GetComponent<UISprite>().spriteName = texture[num % 10].name;

		}
		else
		{
			no1.SetActive(true);
			no2.SetActive(true);
			no3.SetActive(true);

			no3.GetComponent<UISprite>().spriteName = texture[num % 10].name;

			int tmp = (num / 10);
			no2.GetComponent<UISprite>().spriteName = texture[tmp % 10].name;
			no1.GetComponent<UISprite>().spriteName = texture[tmp / 10].name;

		}
	}

	/// <summary>
	/// 倍率が大きいかどうか
	/// </summary>
	private bool isPartition(int posIndex)
	{
		// Takes the 1-based id; the entry is large when Partition is "1".
		MasterMMap data = masterMeterList[posIndex.ToString()];
		return data.Partition.Equals("1");
	}

	// UPDATE
	void Update()
	{

		// Androidの戻るボタン
		if (Input.GetKeyUp(KeyCode.Escape) && CommonFunc.mysteryMeterMoveFlg != true)
		{
			// Android back key, ignored while the clear animation runs.
			this.OnBackBtnClick();
		}


		// クリックしたら
		if (isToolTip && Input.GetMouseButtonUp(0))
		{

			// ツールチップ非表示
			HideQuestDetail();

		}
		else
		{
			// The mouse-up that closes a tooltip is not raycast, so opening another point needs a
			// second tap; mouse-ups that end a camera drag are ignored.
			if (!isToolTip && Input.GetMouseButtonUp(0) && !mmcc.isDragFlf)
			{
				RaycastHit hit;
				hit = new RaycastHit();
				//Rayを作成
				Ray ray = mainCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);

				//Rayを投射し、何かのColliderに当たったらtrue
				if (Physics.Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity))
				{
					Debug.Log("ray:" + hit.collider.name);
					//hitにオブジェクトの情報を返す。pColliderにColliderの情報。pPointに座標の情報が入ってくる
					if (hit.collider != null)
					{
						// Only colliders whose name contains Point_ count as point taps.
						if (hit.collider.name.IndexOf("Point_") != -1)
						{//マスをクリック
							onPointClick(hit.collider.gameObject);
						}
					}
				}
			}
		}

		// Every frame, the strips next to the camera are checked and loaded if needed.
		LoadMapTexture();
	}
	/// <summary>
	/// Creates a cloud for every entry whose key quest is not yet cleared, reading keys "1" to
	/// Count. For example, playerProgress 5 skips KeyquestId 5 and creates KeyquestId 6 as
	/// cloud_006.
	/// </summary>
	private void setCloud()
	{
		for (int i = 0; i < masterCloudList.Count; i++)
		{
			MasterMMapcld p_Data = masterCloudList[(i + 1).ToString()];
			if (int.Parse(p_Data.KeyquestId) <= playerProgress)
			{
				continue;
			}

			GameObject p_Cloud = null;
			if (p_Data.Type.Equals("1"))
			{
				p_Cloud = Instantiate(cld_1) as GameObject;
			}
			else if (p_Data.Type.Equals("2"))
			{
				p_Cloud = Instantiate(cld_2) as GameObject;
			}
			else
			{
				// Any Type other than "1" or "2" uses cld_3.
				p_Cloud = Instantiate(cld_3) as GameObject;
			}
			p_Cloud.transform.parent = CloudBase.transform;
			p_Cloud.transform.localPosition = new Vector3(int.Parse(p_Data.PosX), -1 * int.Parse(p_Data.PosY), 0);
			p_Cloud.transform.localScale = Vector3.one;
			p_Cloud.name = string.Format("cloud_{0:D3}", int.Parse(p_Data.KeyquestId));

		}
	}

	/// <summary>
	/// Places one decoration per map object entry, named obj_NNN from its Id, and uses that name as
	/// the sprite name.
	/// </summary>
	private void setMapObject()
	{
		Dictionary<String, MasterMMapObj> masterMMapObjList = MasterDataCenter.getMasterMMapObj;

		foreach (MasterMMapObj data in masterMMapObjList.Values)
		{

			//汎用オブジェクトの追加
			GameObject objBase = Instantiate(objectPrefub) as GameObject;
			objBase.transform.parent = mapObject.transform;
			objBase.transform.localScale = Vector3.one;
			objBase.transform.localPosition = new Vector3(int.Parse(data.PosX), -1 * int.Parse(data.PosY), 0);
			objBase.name = string.Format("obj_{0:D3}", int.Parse(data.Id));

			UISprite p_Sprite = objBase.transform.GetComponent<UISprite>();
			if (p_Sprite != null)
			{
				p_Sprite.spriteName = objBase.name;
				p_Sprite.MakePixelPerfect();
				// Doubled after MakePixelPerfect to match the 2× scale given to the points.
				p_Sprite.width *= 2;
				p_Sprite.height *= 2;

				// Ids below 100 get depth 4.
				if (int.Parse(data.Id) < 100)
				{
					p_Sprite.depth = 4;
				}
			}
		}
	}

	/// <summary>
	/// Starts loads for the strips right and left of the camera's strip. For example, camera x 6.0
	/// is strip 2, so strips 3 and 1 are checked. The right index is bounded by the array length
	/// and the left by 0.
	/// </summary>
	private void LoadMapTexture()
	{
		int posIndex = Mathf.FloorToInt(mainCamera.transform.position.x / mapscaleToCamera);
		posIndex++;
		if (posIndex < isSetTexture.Length)
		{
			if (!isSetTexture[posIndex])
			{
				isSetTexture[posIndex] = true;
				GameObject map_l = MapList[posIndex].transform.FindChild("map").gameObject;
				StartCoroutine(LoadAsyncTextureCoroutine(MapFilePath + string.Format("{0:D2}", posIndex + 1), map_l));
			}
		}

		posIndex = Mathf.FloorToInt(mainCamera.transform.position.x / mapscaleToCamera) - 1;
		if (posIndex >= 0)
		{
			if (!isSetTexture[posIndex])
			{
				isSetTexture[posIndex] = true;
				GameObject map_l = MapList[posIndex].transform.FindChild("map").gameObject;
				StartCoroutine(LoadAsyncTextureCoroutine(MapFilePath + string.Format("{0:D2}", posIndex + 1), map_l));
			}
		}
	}

	// テクスチャロードコルーチン
	public IEnumerator LoadAsyncTextureCoroutine(string filePath, GameObject map_l)
	{
		// ResourceManager.Load runs synchronously in the coroutine's first step.
		Texture tex = ResourceManager.Load(filePath) as Texture;

		// The map child is shown before use and hidden again when nothing was loaded.
		map_l.SetActive(true);

		UITexture mapTex = map_l.GetComponent<UITexture>();
		if (tex == null)
		{
			map_l.SetActive(false);
			yield return 0;
		}

		mapTex.mainTexture = tex;

		yield return 0;
	}

	/// <summary>
	///  戻るボタン
	/// </summary>
	public void OnBackBtnClick()
	{
		// isClose makes the back action run once, so repeated presses do not request two scene
		// changes.
		if (this.isClose)
			return;

		this.isClose = true;

		// SE再生
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1.0f, 1.0f);

		// エリア情報を保存
		List<string> sceneNameList = new List<string>(new string[] { "AreaHome", "AreaForest", "AreaTown", "AreaMine", "AreaBeach", "AreaRemains" });
		// Returns to the previous scene only if it is one of these six area scenes; otherwise it
		// goes to AreaHome.
		if (sceneNameList.Contains(CommonFunc.prevSceneName))
		{
			CommonFunc.SceneChange(CommonFunc.prevSceneName);
		}
		else
		{
			CommonFunc.SceneChange("AreaHome");
		}
	}

	/// <summary>
	/// Callback for GetFavoriteFriendList. On success it draws icons, records the fetch time that
	/// Start compares against 1800 s and hides the reload button; on failure nothing changes.
	/// </summary>
	public void FavoriteLoadEnd(bool successFlg, FriendData[] data)
	{
		Debug.Log("FavoriteLoadEnd");

		if (successFlg == true)
		{
			Debug.Log("FavoriteLoadEnd : 2");

			// 切替フレンドアイコンを作成する
			StartCoroutine(CreateFriendIcon(data));

			PlayerDataCenter.MysteryMapFriendListGetTime = NetworkManager.GetNetworkTimeSpecfiedSecond();

			// ボタンを消す
			friendReloadBtn.SetActive(false);
		}

	}

	/// <summary>
	/// Groups friends by the point where their icons go: progress plus 1, unless already at the
	/// point count. For example, with 20 points, progress 5 goes to Point_006 and progress 20 stays
	/// at Point_020. The grouping replaces the cache in PlayerDataCenter before drawing.
	/// </summary>
	private IEnumerator CreateFriendIcon(FriendData[] data)
	{
		Debug.Log("CreateFriendIcon : " + data.Length);

		// フレンドのミステリークエスト進捗別に格納
		Dictionary<int, List<FriendData>> friendProgressData = new Dictionary<int, List<FriendData>>();




		for (int i = 0; i < data.Length; i++)
		{
			int progress = data[i].MysteryProgress;

			// 次の進捗で表示を行うように+1する(最大は足さない)
			if (progress < masterMeterList.Count - (masterMeterList.ContainsKey("-1") ? 1 : 0))
			{
				progress += 1;
			}

			Debug.Log("CreateFriendIcon : i > " + i + " / progress > " + progress);
			if (friendProgressData.ContainsKey(progress) == true)
			{
				friendProgressData[progress].Add(data[i]);
			}
			else
			{
				List<FriendData> l_FriendDataList = new List<FriendData>();
				l_FriendDataList.Add(data[i]);
				friendProgressData.Add(progress, l_FriendDataList);
			}
		}
		PlayerDataCenter.MysteryMapFriendDataDictionary = friendProgressData;

		setFriendList(PlayerDataCenter.MysteryMapFriendDataDictionary);

		yield return null;
	}

	/// <summary>
	/// Creates one parent per key, named parentFriendList_N, placed at the point's world position
	/// and then shifted 110 right and 120 down; onPointClick and removeFriend find groups by that
	/// name.
	/// </summary>
	private void setFriendList(Dictionary<int, List<FriendData>> friendData)
	{
		foreach (int numPos in friendData.Keys)
		{
			List<FriendData> l_Friend = friendData[numPos];
			int l_FriendNum = l_Friend.Count;
			// At most 8 icons are shown per point; the same cap applies in setFriend.
			if (l_FriendNum > 8)
			{
				l_FriendNum = 8;
			}

			Transform l_Point = basePoint.transform.FindChild(string.Format("Point_{0:D3}", numPos));
			GameObject parent = new GameObject("RotateFriendIconParent" + numPos);
			parent.transform.parent = this.transform;
			parent.transform.localScale = Vector3.one;
			parent.name = "parentFriendList_" + numPos;
			parent.transform.position = l_Point.position;
			parent.transform.AddLocalPositionY(-120f);
			parent.transform.AddLocalPositionX(110f);

			for (int i = 0; i < l_FriendNum; i++)
			{
				GameObject l_FriendIconObject = Instantiate(friendIcon) as GameObject;
				l_FriendIconObject.transform.parent = parent.transform;
				l_FriendIconObject.transform.localScale = Vector3.one * 0.5f;
				// Icons sit 128 apart in a row, so i = 3 is at x 384.
				l_FriendIconObject.transform.localPosition = new Vector3(i * 128, 0, 0);
				UIPanel l_Panel = l_FriendIconObject.AddComponent<UIPanel>();
				l_Panel.renderQueue = UIPanel.RenderQueue.StartAt;
				// Each later icon gets a render queue 10 higher (3000, 3010, 3020), so it draws
				// over the one before.
				l_Panel.startingRenderQueue = 3000 + (i * 10);
				l_Panel.sortingOrder = 1;

				l_FriendIconObject.GetComponent<FriendListIcon>().SetData(l_Friend[i]);
				l_FriendIconObject.GetComponent<FriendListIcon>().MMapFriendFromat();
				foreach (Transform child in l_FriendIconObject.transform)
				{
					child.gameObject.layer = 17;
				}
			}
		}
	}

	/// <summary>
	/// 選択した場所を保存して戻る
	/// </summary>
	private IEnumerator OnBackScene()
	{
		// Clears the move flag so the next visit builds the map normally.
		CommonFunc.mysteryMeterMoveFlg = false;

		string l_NowKeyQuestId = PlayerDataCenter.PlayerData.KeyQuest;
		// If the current key quest carries a mystery quest id other than the two excluded values,
		// the event moves to WAIT_MYSTERY_QUEST, cooldown and failure count are reset and the
		// event data is saved. If the system-open check fails, it falls back to NONE instead.
		// Otherwise the event waits for the key quest and nothing is saved here.
		if (!String.IsNullOrEmpty(l_NowKeyQuestId) &&
			MasterDataCenter.getMasterKeyQuest[l_NowKeyQuestId].MysteryquestId != "0" &&
			MasterDataCenter.getMasterKeyQuest[l_NowKeyQuestId].MysteryquestId != "1060000001")
		{
			//ミステリーが確定した際は挑戦可能かどうか判定
			if (!CommonFunc.SystemOpenCheckSystem("6010200045"))
			{
				Debug.LogError("ミステリークエスト機能解放条件を満たしていません。6010200045");
				PlayerDataCenter.PlayerData.EventStatus = CommonFunc.EventState.NONE;
			}
			else
			{
				// 状態を指示確認に設定する
				PlayerDataCenter.PlayerData.EventStatus = CommonFunc.EventState.WAIT_MYSTERY_QUEST;
				PlayerDataCenter.PlayerData.MysteryQuestEndCoolTime = 0;
				PlayerDataCenter.PlayerData.MysteryQuestFaildCount = 0;
				PlayerDataCenter.SavePlayerData((int)CommonFunc.PlayerDataIndex.Event, success =>
				{
					Debug.Log("RequestUserSave : " + (success ? "Success" : "Failed"));
				});
			}
		}
		else
		{
			// 状態を指示確認に設定する
			PlayerDataCenter.PlayerData.EventStatus = CommonFunc.EventState.WAIT_KEYQUEST_BEFORE_EVENT;
		}

		List<string> sceneNameList = new List<string>(new string[] { "AreaHome", "AreaForest", "AreaTown", "AreaMine", "AreaBeach", "AreaRemains" });

		// At saved progress 14 on this scene, the scene change waits for the tutorial present
		// request and happens only if it succeeds.
		if (Application.loadedLevelName == "MysteryMap" && PlayerDataCenter.PlayerData.MysteryProgress == 14)
		{
			// チュートリアルプレゼント受け取り通信
			PlayerDataCenter.SendRequestTutorialPresent((bool f) =>
			{
				if (f)
				{
					NetworkManager.UpdatePresentList(null);

					// エリア情報を保存
					if (sceneNameList.Contains(CommonFunc.prevSceneName))
					{
						CommonFunc.SceneChange(CommonFunc.prevSceneName);
					}
					else
					{
						CommonFunc.SceneChange("AreaHome");
					}
				}
			});
		}
		else
		{
			// エリア情報を保存
			if (sceneNameList.Contains(CommonFunc.prevSceneName))
			{
				CommonFunc.SceneChange(CommonFunc.prevSceneName);
			}
			else
			{
				CommonFunc.SceneChange("AreaHome");
			}
		}

		// The 0.8 s wait comes after the scene change is requested.
		yield return new WaitForSeconds(0.8f);
	}

	/// <summary>
	/// マスをクリックした時の処理
	/// </summary>
	public void onPointClick(GameObject sender)
	{
		Debug.Log("onPointClick:" + sender.name);

		// ゲーム上はオフになるように見えるが、データを見るとオンになるようにリサイクルされているので
		if (CommonFunc.mysteryMeterMoveFlg == true)
		{
			// While the clear animation runs, point taps do nothing.
			return;
		}

		// Point_012 parses to 12.
		int questNo = int.Parse(sender.name.Replace("Point_", string.Empty));
		Debug.Log("questNo:" + questNo);


		// 進行状況が達している
		if (playerProgress >= questNo)
		{
			// ツールチップにテキスト情報を当てはめる
			MasterMeterText qText = MasterDataCenter.getMasterMeterText[questNo.ToString()];

			// Cleared points (questNo ≤ playerProgress) open the large tooltip with Title and
			// Memory; the friend variant is used when setFriendList made a group for that point.
			if (transform.FindChild("parentFriendList_" + questNo) != null)
			{
				// フレンドがいるポイント（進捗達成済み）の場合
				mysteryToolTipLargeFriend.transform.FindChild("Title").GetComponent<UILabel>().text = qText.Title;
				mysteryToolTipLargeFriend.transform.FindChild("Detail").GetComponent<UILabel>().text = qText.Memory;
				setFriend(mysteryToolTipLargeFriend.transform.FindChild("Friend"), questNo);

				// activeをオンにして、ボタンが押せるようにする（アニメーションオフ）
				mysteryToolTipLargeFriend.SetActive(true);
			}
			else
			{
				// 通常(進捗達成済み)
				mysteryToolTipLarge.transform.FindChild("Title").GetComponent<UILabel>().text = qText.Title;
				mysteryToolTipLarge.transform.FindChild("Detail").GetComponent<UILabel>().text = qText.Memory;

				// activeをオンにして、ボタンが押せるようにする（アニメーションオフ）
				mysteryToolTipLarge.SetActive(true);
			}
			isToolTip = true;

			// SE再生
			SoundManager.Instance.PlaySe(SoundManager.SeName.TabChangeArrowPush, 1.0f, 1.0f);
			Debug.Log("title1:" + qText.Title);
		}
		else
		{

			// 現在の進捗ポイントかどうか

			if (playerData.MysteryProgress + 1 == questNo && playerData.EventStatus == CommonFunc.EventState.WAIT_ORDER_KEYQUSET)
			{
				// ツールチップにテキスト情報を当てはめる
				MasterMeterText qText = MasterDataCenter.getMasterMeterText[questNo.ToString()];

				// Only the next point after the saved progress, and only while the event waits for
				// the key quest order, opens the small tooltip; any other point plays the beep.
				if (transform.FindChild("parentFriendList_" + questNo) != null)
				{
					// フレンドがいるポイント（現在の進捗）の場合
					mysteryToolTipSmallFriend.transform.FindChild("Title").GetComponent<UILabel>().text = "Episode-" + (playerData.MysteryProgress + 1);
					mysteryToolTipSmallFriend.transform.FindChild("Detail").GetComponent<UILabel>().text = qText.Title;

					// Episode名は、「mysteryToolTipSmall」と同じ
					setFriend(mysteryToolTipSmallFriend.transform.FindChild("Friend"), questNo);

					int titleLength = qText.Title.Length;
					// The background width grows 54 per title character past 10, so a 14-character
					// title gives 656 + 4 × 54 = 872.
					if (titleLength > 10)
					{
						mysteryToolTipSmallFriend.transform.FindChild("Bg").GetComponent<UISprite>().width = 656 + ((titleLength - 10) * 54);
					}
					else
					{
						mysteryToolTipSmallFriend.transform.FindChild("Bg").GetComponent<UISprite>().width = 656;
					}

					SoundManager.Instance.PlaySe(SoundManager.SeName.TabChangeArrowPush, 1.0f, 1.0f);

					mysteryToolTipSmallFriend.SetActive(true);
				}
				else
				{
					mysteryToolTipSmall.transform.FindChild("Title").GetComponent<UILabel>().text = "Episode-" + (playerData.MysteryProgress + 1);
					mysteryToolTipSmall.transform.FindChild("Detail").GetComponent<UILabel>().text = qText.Title;

					// 横幅調整
					int titleLength = qText.Title.Length;
					Debug.Log("title1:" + qText.Title);
					if (titleLength > 10)
					{
						mysteryToolTipSmall.transform.FindChild("Bg").GetComponent<UISprite>().width = 656 + ((titleLength - 10) * 54);
					}
					else
					{
						mysteryToolTipSmall.transform.FindChild("Bg").GetComponent<UISprite>().width = 656;
					}

					// activeをオンにして、ボタンが押せるようにする（アニメーションオフ）
					mysteryToolTipSmall.SetActive(true);

					SoundManager.Instance.PlaySe(SoundManager.SeName.TabChangeArrowPush, 1.0f, 1.0f);
				}
				isToolTip = true;


			}
			else
			{
				SoundManager.Instance.PlaySe(SoundManager.SeName.BEEP, 1.0f, 1.0f);
			}
		}
	}

	/// <summary>
	/// Fills a tooltip's Friend area with up to 8 icons in rows of four, at x = -515 + 335 × (i %
	/// 4) and y = -230 - 200 × (i / 4); for example, i = 5 gives x -180, y -430. Icons are kept in
	/// friendIconGameObject so HideQuestDetail can destroy them.
	/// </summary>
	private void setFriend(Transform friend, int numPos)
	{
		friend.transform.FindChild("Title").GetComponent<UILabel>().text = LocalizeManager.LoadText("MMAPTEXT_0_FriendListTop");

		// Indexing throws if the cache has no key numPos. Callers only come here when a
		// parentFriendList group exists for that point, and those groups are built from the same
		// keys.
		List<FriendData> l_FriendList = PlayerDataCenter.MysteryMapFriendDataDictionary[numPos];
		int l_FriendNum = l_FriendList.Count;
		if (l_FriendNum > 8)
		{
			l_FriendNum = 8;
		}
		for (int i = 0; i < l_FriendNum; i++)
		{
			GameObject l_FriendIconObject = Instantiate(friendIcon) as GameObject;
			l_FriendIconObject.transform.parent = friend;
			l_FriendIconObject.transform.localScale = Vector3.one * 0.6f;
			l_FriendIconObject.transform.localPosition = new Vector3(-(360 + 155) + (335 * (i % 4)), -(230) - (200 * (i / 4)), 0);
			friendIconGameObject.Add(l_FriendIconObject);

			l_FriendIconObject.GetComponent<FriendListIcon>().SetData(l_FriendList[i]);
			foreach (Transform child in l_FriendIconObject.transform)
			{
				child.gameObject.layer = 17;
			}
		}
	}

	/// <summary>
	/// フレンドの削除
	/// </summary>
	private void removeFriend()
	{
		// Destroys every parentFriendList group from 1 to the master entry count and empties the
		// cache, so later redraws find no friends.
		for (int i = 0; i < masterMeterList.Count; i++)
		{
			Transform l_Parent = transform.FindChild("parentFriendList_" + (i + 1));
			if (l_Parent != null)
			{
				Debug.Log("parent key:" + (i + 1));
				Destroy(l_Parent.gameObject);
			}
		}
		PlayerDataCenter.MysteryMapFriendDataDictionary = new Dictionary<int, List<FriendData>>();
	}

	/// <summary>
	/// ツールチップ非表示
	/// </summary>
	public void HideQuestDetail()
	{
		// 解除
		isToolTip = false;
		// Hides all four tooltips, whichever one was open.
		mysteryToolTipLarge.SetActive(false);
		mysteryToolTipSmall.SetActive(false);
		mysteryToolTipLargeFriend.SetActive(false);
		mysteryToolTipSmallFriend.SetActive(false);


		// 作られたフレンドアイコンがある場合（ミステリーはパラメータ追加のデータ取得無し）
		if (friendIconGameObject.Count > 0)
		{
			// Only tooltip icons made by setFriend are destroyed; the groups beside the points
			// stay. Unused assets are unloaded only when icons were removed.
			foreach (GameObject friendObject in friendIconGameObject)
			{
				Destroy(friendObject);
			}
			friendIconGameObject.Clear();
			Resources.UnloadUnusedAssets();	//ゲームオブジェクト自体を消しても、読み込んでるリソースは読み込まれたままなので、強制でメモリ開放
		}
	}


	/// <summary>
	/// Facebook接続ボタンClick
	/// </summary>
	public void FacebookBtnClick()
	{
		// Does nothing until the system-open check passes; otherwise it toggles the login.
		Debug.Log("FacebookBtnClick()");

		//施設開放条件を満たしていない
		if (!CommonFunc.SystemOpenCheckSystem("6010100203"))
		{
			return;
		}

		// 接続しているか
		if (FacebookManager.Instance.IsLogin())
		{
			FacebookManager.Instance.LogOut(
				(bool b) =>
				{

					Debug.Log("++++++++++++++++++++++++++++++++++++++++++++++++");
					Debug.Log("FacebookManager.LogOut() : " + (b ? "Success" : "Failed"));
					Debug.Log("++++++++++++++++++++++++++++++++++++++++++++++++");

					// After a successful logout, the button, player icon and all friend groups are
					// reset.
					if (b)
					{
						ChangeFacebookBtn(false);
						playerFBicon.GetComponent<FriendListIcon>().SetDataForPlayer(null);
						removeFriend();
					}
				}
			);
		}
		else
		{
			FacebookManager.Instance.LogIn(
				(bool b) =>
				{
					Debug.Log("++++++++++++++++++++++++++++++++++++++++++++++++");
					Debug.Log("FacebookManager.Login() : " + (b ? "Success" : "Failed"));
					Debug.Log("++++++++++++++++++++++++++++++++++++++++++++++++");

					// After a successful login, the friend list is fetched and drawn through
					// FavoriteLoadEnd; the player icon is refreshed whatever the result.
					if (b)
					{
						ChangeFacebookBtn(true);

						FriendDataCenter.GetFavoriteFriendList(0, 0, (isRecieved, favoriteData) =>
						{
							FavoriteLoadEnd(isRecieved, favoriteData);
						});
					}
					else
					{
						ChangeFacebookBtn(false);
					}
					// プレイヤーのfacebook情報とフレンド
					playerFBicon.GetComponent<FriendListIcon>().SetDataForPlayer(PlayerDataCenter.FacebookIcon);

				}
			);
		}
	}

	/// <summary>
	/// facebook情報
	/// </summary>
	public void ChangeFacebookBtn(bool flg)
	{
		// Only the button's sprite and localized label change.
		if (flg)
		{

			facebookBtn.GetComponent<UISprite>().spriteName = "btt_L_base_gr";
			facebookBtn.transform.FindChild("Label").GetComponent<UILabel>().text = LocalizeManager.LoadText("OPTIONINDEXTEXT_4_OptionButtonFBconnected");

		}
		else
		{
			facebookBtn.GetComponent<UISprite>().spriteName = "btt_L_base_bk";
			facebookBtn.transform.FindChild("Label").GetComponent<UILabel>().text = LocalizeManager.LoadText("OPTIONINDEXTEXT_3_OptionButtonFBdisconnect");
		}
	}

	private float iconPosition(float y)
	{
		// Clamps only from above: a point at y 550 gives 550 + 100 = 650, which is returned as
		// 600, while lower values pass through.
		if (y > 600)
		{
			return 600;
		}
		return y;
	}



	/// <summary>
	/// フレンド再読み込みボタン
	/// </summary>
	public void FriendReload()
	{
		// Reloads only when logged in; it calls LogIn again and, on success, fetches the list as
		// after a fresh login.
		if (!FacebookManager.Instance.IsLogin())
		{ // 未ログイン
			return;
		}

		{	// フレンドの再読込

			Debug.Log("Reload Friend List");

			FacebookManager.Instance.LogIn(
				(bool bo) =>
				{
					Debug.Log("++++++++++++++++++++++++++++++++++++++++++++++++");
					Debug.Log("FacebookManager.Login() : " + (bo ? "Success" : "Failed"));
					Debug.Log("++++++++++++++++++++++++++++++++++++++++++++++++");

					if (bo)
					{
						FriendDataCenter.GetFavoriteFriendList(0, 0, (isRecieved, favoriteData) =>
						{
							FavoriteLoadEnd(isRecieved, favoriteData);
						});
					}
				}
			);

		}
	}
}
