/*
 * Runs one fishing spot on the ground. It works out from the ground's grow start time whether a
 * fish has respawned, draws fish shadows, and plays the cast-to-catch sequence. A click opens the
 * lure balloon, and dropping an item onto the spot goes through DragItemHover to StartFishing.
 * Update then steps fishAnimationStatus through FISHING1, FISHING2, APPLOCH_ANIM, FISHING3 and
 * FISHING4, and sets isHit. A second click while isHit is set runs waitHit, which consumes the
 * item, draws a fish and its size, and awards it; ShowResultWindow then returns the shared
 * CommonFunc.gameState and actionObject to idle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FishingManager : GroundActionBase
{
	//使用するオーブID
	private string useItemId = null;

	//釣り受け付けフラグ
	private bool isFish = false;

	//釣り中フラグ
	private bool isFishingAnim = false;

	// 釣り中に魚はゲーム中常にいるのでインスペクタに登録
	[SerializeField]
	private GameObject fishObject = null;

	//ポイントID
	private string pointId = null;

	//波紋エフェクト
	private GameObject effectUki = null;

	//やってくるエフェクト
	private GameObject effectFishApproach = null;

	//かかったエフェクト
	private GameObject effectFishHit = null;

	//釣り中エフェクト
	private GameObject effectFishing = null;

	//魚待ちエフェクト
	private GameObject effectFishWait = null;

	//釣りが成功した場合に真
	private bool isHit;

	// 初期化フラグ
	private bool _isInit;

	// アニメーション間の時間
	private float animTime;

	//エフェクトfishApprochのLoopアニメーション用
	private List<MeshRenderer> applochAnimMeshList;

	//タイミングを分けるため持っておいて一つずつ処理する
	private FishAnimationState fishAnimationStatus = FishAnimationState.NONE;

	/// <summary>
	/// States of the per-frame sequence in Update; NONE means Update does no animation work.
	/// START_ANIM_WAIT delays the shadow animations, and the cast runs FISHING1, FISHING2,
	/// APPLOCH_ANIM, FISHING3, FISHING4, in that order rather than declaration order.
	/// </summary>
	private enum FishAnimationState
	{
		NONE,
		START_ANIM_WAIT,
		APPLOCH_ANIM,
		FISHING1,
		FISHING2,
		FISHING3,
		FISHING4,
	};

	//情報の受け取り
	public override void SetData(bool isActive, MasterAreaObject masterAreaObject)
	{
		
		// The base call runs first; pointId is kept for the master fishing lookup in waitHit and
		// for the analytics event.
		base.SetData(isActive, masterAreaObject);
		this.pointId = masterAreaObject.PointId;
		
		if (isActive)
		{
			// A fish is already present only when the elapsed time strictly exceeds spawnRate:
			// grow start 1000, now 1500 and spawnRate 400 give 500 > 400, so isFish is set; an
			// elapsed time of exactly 400 is not enough.
			spawnStartTime = ground.GrowStartTime;
			nowGrowTime = (CommonFunc.GetNowTime() - spawnStartTime);
			
			if (nowGrowTime > spawnRate)
			{
				isFish = true;
				
			}
		}
	}

	//スポーンエフェクトを表示するかどうか
	public void ShowActionEffect(bool flg)
	{
		
		// Switches between the fish view and the wait effect by child name.
		// "EffectFishWait(Clone)" is the name Instantiate gives the wait effect made in Start or
		// ShowResultWindow, so that child has to exist when this is called.
		if (flg)
		{
			
			this.fishObject.SetActive(true);
			this.SetFishShadow();
			this.transform.FindChild("ActiveObject").gameObject.SetActive(true);
			this.transform.FindChild("EffectFishWait(Clone)").gameObject.SetActive(false);
		}
		else
		{
			
			this.transform.FindChild("ActiveObject").gameObject.SetActive(false);
			this.transform.FindChild("EffectFishWait(Clone)").gameObject.SetActive(true);
		}
	}

	private void Start()
	{
		// With a fish ready and no fishing under way the shadows are built; in every other case
		// the fish is hidden and the wait effect shown. Setting renderQueue 6000 on each child's
		// own material makes it draw after the standard queues.
		if (isActive && isFish && !isFishingAnim)
		{
			SetFishShadow();
		}
		else
		{
			fishObject.SetActive(false);

			// 再生成された時は、釣りの様子を流さない
			effectFishWait = Instantiate(ResourceManager.Load("Prefabs/Effect/EffectFishWait")) as GameObject;
			effectFishWait.transform.SetParent(transform);
			effectFishWait.transform.localScale = Vector3.one;
			effectFishWait.transform.localPosition = Vector3.zero;
			foreach (Transform tran in effectFishWait.transform)
			{
				tran.GetComponent<Renderer>().material.renderQueue = 6000;
			}
		}
	}

	//魚の見た目の調整
	private void SetFishShadow()
	{
		// The _isInit guard builds shadows once per instance. Later calls from Update or
		// ShowActionEffect do nothing, so START_ANIM_WAIT is entered only the first time.
		if (!this._isInit)
		{
			//魚のアニメーションさせるゲームオブジェクトを取得
			GameObject fishLoopObj = this.fishObject.transform.FindChild("Fish").gameObject;

			//場所によって見た目を変える
			if (this.gameObject.name.IndexOf("Low") >= 0)
			{
				//下側に作る魚の影の設定

				//出現範囲
				float Hanto = 50f;

				//魚影を作成する数(2～3)
				int fishNum = Random.Range(2, 4);

				// On objects whose name contains "Low", 2 or 3 copies of the Fish child are made
				// (the int Random.Range excludes 4). Each copy gets a spot within ±50 local units,
				// a scale of 0.3 to 0.8 and a ±90 degree turn, and the original is hidden. Other
				// objects only rotate the single Fish.
				for (int i = 0; i < fishNum; i++)
				{
					//出現場所や大きさなどは確率で決定する
					float fScale = Random.Range(0.3f, 0.8f);
					float fPosX = Random.Range(-Hanto, Hanto);
					float fPosy = Random.Range(-Hanto, Hanto);
					float rot = 0.0f;

					// Values 51 to 99 pick 90 degrees and 0 to 50 pick -90, so 49 of the 100
					// values choose 90.
					if (Random.Range(0, 100) > 50)
					{
						rot = 90.0f;

					}
					else
					{
						rot = -90.0f;
					}

					//子オブジェクトとして魚影を作る
					GameObject childFish = (GameObject)GameObject.Instantiate(fishLoopObj);
					childFish.transform.SetParent(this.fishObject.transform);
					childFish.transform.localPosition = new Vector3(fPosX, fPosy);
					childFish.transform.localScale = new Vector3(fScale, fScale, fScale);
					childFish.transform.Rotate(0, 0, rot);
										
					// renderQueue is set on sharedMaterial, so it applies to every renderer
					// sharing that material and not only this copy.
					if (Application.loadedLevelName == "AreaForest")
					{
						// 草原
						childFish.GetComponentInChildren<Renderer>().sharedMaterial.renderQueue = 3043;
					}
					else
					{
						// 上記以外
						childFish.GetComponentInChildren<Renderer>().sharedMaterial.renderQueue = 6000;
					}
				}
				//元の魚はやめる
				fishLoopObj.SetActive(false);
			}
			else
			{
				//上側に作る魚の影の角度を指定
				float rot = 0.0f;

				if (Random.Range(0, 100) > 50)
				{
					rot = 90.0f;

				}
				else
				{
					rot = -90.0f;
				}

				fishLoopObj.transform.localRotation = Quaternion.Euler(0, 0, rot);
			}

			RenderQueueChange rq = this.GetComponent<RenderQueueChange>();
			if (rq != null)
			{
				rq.RestRenderQ();
			}
			this.isFishingAnim = false;
			// The int overload gives 0, 1 or 2 seconds, so shadows on different spots start
			// animating out of step.
			animTime = Random.Range(0, 3);
			this.fishAnimationStatus = FishAnimationState.START_ANIM_WAIT;
			this._isInit = true;
		}
	}

	//クリック時の挙動
	void OnClickEvent()
	{
		// Clicks that fail TouchEventCheck are ignored.
		if (!CommonFunc.TouchEventCheck("6010200020", true,true,true))
		{
			return;
		}

		// With a fish present and no catch playing, the outcome depends on the state: idle opens
		// the lure balloon; fishing with isHit set lands the catch; fishing before the hit
		// cancels.
		if (isActive && isFish && !isFishingAnim)
		{
			//魚がいたら確認

			//通常状態の時のみ
			if (CommonFunc.gameState != CommonFunc.GameState.FISING)
			{
				
				//所持数が上限を超える場合は失敗
				if(PlayerDataCenter.PlayerItemData.GetStorageItemCount()+1 <= PlayerDataCenter.PlayerItemData.StorageMax)
				{
				
					//おすための吹き出し
					CommonFunc.actionObject = this.gameObject;

					// Reached only when one more item fits: count 99 with StorageMax 100 passes
					// (100 <= 100), while count 100 goes to the storage-full window, which appears
					// only if no other UIWindow is open.
					SoundManager.Instance.PlaySe(SoundManager.SeName.ActionMenuOpen, 1, 1);
					GameObject selectObj = Instantiate(ResourceManager.Load("Prefabs/Common/UI/SelectItemBalloon")) as GameObject;
					SelectItemBalloon SIB = selectObj.GetComponent<SelectItemBalloon>();

					// actionObject was set just above, so DragItemHover accepts the following drop
					// on this spot.
					SIB.SetData(this.gameObject, 2, new Vector3(0, 20, -30));
					selectObj.name = "SelectLure";
				}else if(CommonFunc.UIWindow == null)
				{
					CommonFunc.CreateStorageFullWindow(true);
				}
				
			}
			//他の場所で釣り実行中の時は釣りが始まってるかどうかで違う挙動をとる
			else if (this.isHit)
			{
				// 釣りを開始して一定のところで見るとタッチできるので,その間アニメーションを止める
				fishAnimationStatus = FishAnimationState.NONE;

				//やってくるエフェクト削除
				if (effectUki != null)
				{
					Destroy(effectUki);
				}

				if (effectFishApproach != null)
				{
					Destroy(effectFishApproach);
				}

				if (effectFishHit != null)
				{
					Destroy(effectFishHit);
				}

				//最終採集日時を設定|スポーンまでの時間をセット
				int nt = CommonFunc.GetNowTime();
				// Setting both GrowStartTime and spawnStartTime to now, and clearing isFish,
				// restarts the respawn countdown that Update checks against spawnRate.
				ground.GrowStartTime = nt;
				spawnStartTime = nt;
				isFish = false;
				this.isFishingAnim = true;
				this.waitHit();
			}
			else if (!this.isHit)
			{
				//ゲージが残ってる状態でここに来るならば釣りをやめた
				FishingManager fishingPoint = CommonFunc.actionObject != null ? CommonFunc.actionObject.GetComponent<FishingManager>() : null;
				// Cancels the spot held in CommonFunc.actionObject when it carries a
				// FishingManager, and otherwise this spot.
				if (fishingPoint != null)
				{
					fishingPoint.ActionCancel();
				}
				else
				{
					this.ActionCancel();
				}
			}
		}
		else if(isActive&&!isFish&&!isFishingAnim){
			//魚がいない場合
			ShowWaitTimeGauge(new Vector3(-300, 200, -30));
		}
	}

	//釣りが完了したタイミングで実行される
	private void waitHit()
	{
		//エフェクト削除
		if (effectFishHit != null)
		{
			// Called from OnClickEvent with isHit set. Every step here runs in the same frame, up
			// to starting the result coroutine.
			Destroy(effectFishHit);
		}
		if (effectUki != null)
		{
			Destroy(effectUki);
		}
		if (effectFishApproach != null)
		{
			Destroy(effectFishApproach);
		}
		
		SoundManager.Instance.PlaySe(SoundManager.SeName.Harvest, 1, 1);
		
		//オーブ削除
		CommonFunc.RemoveItem(this.useItemId, 1);

		// 3つのドロップアイテムと対応するドロップ数を取得
		List<MasterFishing> fishList = MasterDataCenter.getMasterFishing[this.pointId];

		Dictionary<string, int> dropDictionay = new Dictionary<string, int>();

		// Only fish whose Weather column matches are candidates, with weather values of 2 and
		// above folded into 1: weather 3 matches rows with Weather "1". The used item id picks
		// which column gives the draw weight. Dictionary.Add throws if the same FishId appears in
		// two matching rows. An id outside the three cases adds nothing.
		for (int i = 0; i < fishList.Count; i++)
		{
			// 天気がWeatherの魚のみ抽選対象にする
			int wea = (int)PlayerDataCenter.Weather;
			if (wea >= 2)
			{
				//2以上の天気は1として扱う
				wea = 1;
			}

			if (int.Parse(fishList[i].Weather) == wea)
			{
				switch (this.useItemId)
				{
				case "2022065001":
					dropDictionay.Add(fishList[i].FishId, int.Parse(fishList[i].Item113));
					break;

				case "2022065002":
					dropDictionay.Add(fishList[i].FishId, int.Parse(fishList[i].Item114));
					break;

				case "2022065003":
					dropDictionay.Add(fishList[i].FishId, int.Parse(fishList[i].Item115));
					break;
				}
			}
		}

		//結果抽選
		List<string> dropResult = CommonFunc.SelectDropItem(dropDictionay, 1);

		//魚ゲット！
		// 抽選結果のアイテムを文字列型に変換
		string fishId = dropResult[0];
		// The drawn fish id keys the fish master; its ItemId is the item granted. For the sprite,
		// "fish" is removed from the id, so "fish12" gives "gfish_12".
		MasterFish master = MasterDataCenter.getMasterFish[fishId];
		string itemString = master.ItemId;

		//指定箇所にエフェクトを追加
		effectFishing = Instantiate(ResourceManager.Load("Prefabs/Effect/EffectFishing")) as GameObject;
		// 魚の画像の変更
		effectFishing.GetComponentInChildren<UISprite>().spriteName = string.Format("gfish_{0:00}", fishId.Replace("fish", string.Empty));
		effectFishing.transform.parent = transform;
		effectFishing.transform.localScale = Vector3.one;
		effectFishing.transform.localPosition = Vector3.zero;

		// スタンプ
		CommonConst.CollectingStamp beforeStamp = CommonConst.CollectingStamp.NONE;

		// すでに魚を図鑑に持っていたら
		if (PlayerDataCenter.CollectingFish(fishId) != null)
		{
			// 釣りのスタンプの状態を取得
			beforeStamp = PlayerDataCenter.CollectingFish(fishId).Stamp;
		}

		// 釣れる魚のサイズの設定
		Random.seed = Random.Range(-100, 100);
		// suc is 0 to 99 and is compared with the success rate of the stamp tier above the one
		// already owned.
		int suc = Random.Range(0, 100);

		int value = 0;

		// 今回のスタンプ
		CommonConst.CollectingStamp nowStamp = CommonConst.CollectingStamp.NONE;

		// どの値で抽選をするか
		switch (beforeStamp)
		{
		// With no stamp, suc <= bronze_success rolls a bronze-or-better size, and otherwise a size
		// below bronze. Example with bronze 30, silver 50 and bronze_success 20: suc 15 gives 30
		// to 48, because the int upper bound silver - 1 is excluded; suc 60 gives MinSize up to
		// 28.
		case CommonConst.CollectingStamp.NONE:
			{
				//None
				if (suc <= master.bronze_success)
				{
					value = Random.Range(master.bronze, master.silver - 1);
				}
				else
				{
					value = Random.Range(int.Parse(master.MinSize), master.bronze - 1);
				}
				break;
			}
		case CommonConst.CollectingStamp.BRONZE:
			{
				//銅
				if (suc <= master.silver_success)
				{
					value = Random.Range(master.silver, master.gold - 1);
				}
				else
				{
					value = Random.Range(int.Parse(master.MinSize), master.silver - 1);
				}
				break;
			}
		case CommonConst.CollectingStamp.SILVER:
			{
				//銀
				if (suc <= master.gold_success)
				{
					value = Random.Range(master.gold, int.Parse(master.MaxSize));
				}
				else
				{
					value = Random.Range(int.Parse(master.MinSize), master.gold - 1);
				}
				break;
			}
		// A gold holder rolls any size from MinSize to MaxSize - 1; an unlisted stamp value gets
		// exactly MinSize.
		case CommonConst.CollectingStamp.GOLD:
			{
				// 金
				value = Random.Range(int.Parse(master.MinSize), int.Parse(master.MaxSize));
				break;
			}
		default:
			value = int.Parse(master.MinSize);
			break;
		}

		// 経験値
		int exp = int.Parse(MasterDataCenter.getMasterItem[itemString].Exp);

		// 一定数よりも多い場合、スタンプを獲得する

		// 金
		if (value >= master.gold)
		{
			// The stamp comes from the size, checking the highest threshold first. With bronze 30,
			// silver 50 and gold 70, size 48 earns BRONZE and size 20 stays NONE.
			nowStamp = CommonConst.CollectingStamp.GOLD;
		}
		else if (value >= master.silver)
		{
			nowStamp = CommonConst.CollectingStamp.SILVER;
		}
		else if (value >= master.bronze)
		{
			nowStamp = CommonConst.CollectingStamp.BRONZE;
		}

		//アイテム追加
		if (CommonFunc.SystemOpenCheckItem(itemString))
		{
			// The item is added only when SystemOpenCheckItem allows it; otherwise an error is
			// logged, but the collection entry, stamp and achievements below still apply.
			CommonFunc.AddItem(itemString, 1, true);

		}
		else
		{
			Debug.LogError("ドロップするものがない");
		}

		// A first catch is registered before AddStamp so that CollectingFish returns an entry on
		// the next call.
		if (PlayerDataCenter.CollectingFish(fishId) == null)
		{
			// 初めて図鑑に登録した場合
			PlayerDataCenter.AddNewFish(fishId);
			CommonFunc.AddAchieve(CommonConst.AchieveAction.COLLECT_FISH, 1);
		}

		// 新たに取得したスタンプをセットする
		bool newStampFlg = PlayerDataCenter.CollectingFish(fishId).AddStamp(nowStamp);

		// 釣りの実績加算
		CommonFunc.AddAchieve(CommonConst.AchieveAction.FISHING, 1);
		// With isHit and isFishingAnim both cleared, and isFish cleared in OnClickEvent, Update
		// resumes the respawn countdown from the reset spawnStartTime.
		this.isHit = false;
		this.isFishingAnim = false;

		// 少し間を持ってから結果を表示
		StartCoroutine(ShowResultWindow(fishId, value, itemString, exp, nowStamp, newStampFlg));
		
		//分析用イベント
		string weathIvent = string.Empty;
		// Weather label for the analytics event; any other weather sends an empty string.
		switch(PlayerDataCenter.Weather){
		
		case CommonConst.Weather.SUNNY:
			weathIvent = "晴れ";
			break;
		case CommonConst.Weather.RAINY:
			weathIvent = "雨";
			break;
		case CommonConst.Weather.LIGHTNING_STORM:
			weathIvent = "雷雨";
			break;
		}
		SingletonMonoBehaviour<AnalysisManager>.Instance.SendEvent(AnalysisManager.EventType.FISHING, CommonFunc.GetSceneName(Application.loadedLevelName), pointId, weathIvent);
	}

	// 釣りの結果ウィンドウを表示
	IEnumerator ShowResultWindow(string fishId, int fishSize, string fishItemId, int exp, CommonConst.CollectingStamp nowFishStamp, bool newStampFlg)
	{
		// Restores the autosave that StartFishing turned off.
		CommonFunc.IsAutoSave = true;

		GameObject fishingResultWindow = CommonFunc.CreateWindow("Prefabs/Common/Window/FishingResultWindow", "FishingResultWindow", SoundManager.SeName.None, false);
		fishingResultWindow.GetComponent<FishingResultWindowManager>().SetData(fishId, fishSize, this.gameObject, fishItemId, exp, nowFishStamp, newStampFlg);

		// The window is created at once, but its background and body appear only after 0.2
		// seconds, while effectFishing is still showing. The effect is then destroyed and the
		// global state returned to NORMAL.
		yield return new WaitForSeconds(0.2f);

		fishingResultWindow.transform.FindChild("BgCommon").GetComponent<UISprite>().enabled = true;
		fishingResultWindow.transform.FindChild("Window").gameObject.SetActive(true);

		Destroy (this.effectFishing);

		CommonFunc.gameState = CommonFunc.GameState.NORMAL;
		CommonFunc.actionObject = null;

		//魚がいない感じのエフェクト
		effectFishWait = Instantiate(ResourceManager.Load("Prefabs/Effect/EffectFishWait")) as GameObject;
		effectFishWait.transform.SetParent(transform);
		effectFishWait.transform.localScale = Vector3.one;
		effectFishWait.transform.localPosition = Vector3.zero;
		foreach (Transform tran in effectFishWait.transform)
		{
			tran.GetComponent<Renderer>().material.renderQueue = 6000;
		}

		// The fish object stays visible for one more second, then stays hidden until Update
		// respawns it.
		yield return new WaitForSeconds(1f);

		this.fishObject.SetActive(false);
	}

	//更新
	public void Update()
	{
		//グローが終わってるのに魚がいない場合表示する
		if (isActive && !isFish && !isFishingAnim)
		{
			// The respawn check runs only while the spot is active, empty and idle, using the same
			// strict comparison as SetData. It shows the fish, removes the wait effect and calls
			// SetFishShadow.
			nowGrowTime = (CommonFunc.GetNowTime() - spawnStartTime);
			
			if (nowGrowTime > spawnRate)
			{
				isFish = true;
				this.fishObject.SetActive(true);
				Destroy(this.effectFishWait);
				this.SetFishShadow();
			}
		}

		// Exactly one state is handled per frame, and most states hand over to the next by
		// resetting animTime.
		switch(fishAnimationStatus)
		{
			case FishAnimationState.START_ANIM_WAIT:
				//数秒待たないとなんか対応がないのか知らんけどアニメーションしなる
				animTime -= Time.deltaTime;
				if (animTime < 0)
				{
					// GetComponentsInChildren returns an empty array rather than null when nothing
					// is found.
					Animation[] ani = fishObject.GetComponentsInChildren<Animation>();
					if (ani != null)
					{
						foreach (Animation anim in ani)
						{
							anim.Play();
						}
					}
					fishAnimationStatus = FishAnimationState.NONE;
				}
			break;

			case FishAnimationState.FISHING1:

				//出現直後に波紋エフェクトを流して一定時間後、魚演出に切り替える

				animTime -= Time.deltaTime;

				// FISHING1 waits the 0.3 seconds set by StartFishing and plays the start sound.
				// FISHING2 then waits 1.7 seconds.
				if (animTime < 0)
				{
					SoundManager.Instance.PlaySe(SoundManager.SeName.FishingStart1, 1f, 1f);
					animTime = 1.7f;
					fishAnimationStatus = FishAnimationState.FISHING2;
				}

			break;

			case FishAnimationState.FISHING2:
				animTime -= Time.deltaTime;
				if (animTime < 0)
				{
					// The approach effect appears only while this spot is still the active fishing
					// target; after a cancel the sequence stops here.
					if (CommonFunc.gameState == CommonFunc.GameState.FISING && CommonFunc.actionObject == this.gameObject)
					{
						//やってくるエフェクト表示開始
						this.effectFishApproach = Instantiate(ResourceManager.Load("Prefabs/Effect/EffectFishApproach")) as GameObject;
						effectFishApproach.transform.parent = transform;
						effectFishApproach.transform.localScale = Vector3.one;
						effectFishApproach.transform.localPosition = new Vector3(0f, -10f, 0f);
						effectFishApproach.transform.Rotate(0, 0, Random.Range(0f, 180f));
						//1秒かけてフェードインさせた後、釣れるまで1秒かけて消す
						//一度非表示にすることで　Stepごとパーツのなかにパーティクルのループアニメーションさせたものが紛れてるので一括で処理
						effectFishApproach.SetActive(false);
						// Renderer.material gives each renderer its own material instance, so
						// setting _Alpha to 0 on the five parts fades only this effect.
						applochAnimMeshList = new List<MeshRenderer>();
						applochAnimMeshList.Add(effectFishApproach.transform.FindChild("head").GetComponent<MeshRenderer>());
						applochAnimMeshList.Add(effectFishApproach.transform.FindChild("body_1").GetComponent<MeshRenderer>());
						applochAnimMeshList.Add(effectFishApproach.transform.FindChild("body_1/body_2").GetComponent<MeshRenderer>());
						applochAnimMeshList.Add(effectFishApproach.transform.FindChild("body_1/body_2/body_3").GetComponent<MeshRenderer>());
						applochAnimMeshList.Add(effectFishApproach.transform.FindChild("body_1/body_2/body_3/tail").GetComponent<MeshRenderer>());

						for (int i = 0; i < applochAnimMeshList.Count; i++)
						{
							applochAnimMeshList[i].material.SetFloat("_Alpha", 0f);
						}

						//一つにしたのでここで改めて
						effectFishApproach.SetActive(true);
						this.animTime = 1f;
						fishAnimationStatus = FishAnimationState.APPLOCH_ANIM;
					}
					else
					{
						//釣り中でなければ実行しない
						this.fishAnimationStatus = FishAnimationState.NONE;
					}
				}
			break;

			//やってくるエフェクト表示時の動き

			case FishAnimationState.APPLOCH_ANIM:
				// The timer counts up from 1 and alpha is animTime - 1, so the parts fade from 0
				// to 1 over one second: animTime 1.5 gives alpha 0.5. At 2 the state moves to
				// FISHING3 with one second on the timer.
				animTime += Time.deltaTime;
				if (animTime >= 1f)
				{
					for (int i = 0; i < applochAnimMeshList.Count; i++)
					{
						if (applochAnimMeshList[i] != null)
						{
							applochAnimMeshList[i].material.SetFloat("_Alpha", animTime - 1f);
						}
					}
				}
				if (animTime >= 2f)
				{
					this.animTime = 1f;
					fishAnimationStatus = FishAnimationState.FISHING3;
				}
				break;

			//波紋エフェクト表示終了と同時に釣れるエフェクトの表示
			case FishAnimationState.FISHING3:
				// After one second isHit is set, so the next click lands the fish. The float and
				// approach effects are removed, and any old hit effect is destroyed immediately so
				// the new one does not overlap it.
				animTime -= Time.deltaTime;
				if (animTime < 0)
				{
					//釣りが成功したので、フラグを立てて次々のステップで決定するエフェクトを表示する
					isHit = true;

						//やってくるエフェクト削除
						if (effectUki != null)
						{
							Destroy(effectUki);
						}

						if (effectFishApproach != null)
						{
							Destroy(effectFishApproach);
						}

					// 先に既存のエフェクトを削除しておく
					if (effectFishHit != null)
					{
						DestroyImmediate(effectFishHit);
					}
					effectFishHit = null;

					if (CommonFunc.gameState == CommonFunc.GameState.FISING && CommonFunc.actionObject == this.gameObject)
					{
						effectFishHit = Instantiate(ResourceManager.Load("Prefabs/Effect/EffectFishHit")) as GameObject;
						
						// PlayHitSound starts after one second and repeats every 0.3 seconds while
						// the hit effect exists.
						Invoke("PlayHitSound",1f);

						effectFishHit.transform.parent = transform;
						effectFishHit.transform.localScale = Vector3.one;
						effectFishHit.transform.localPosition = Vector3.zero;

						GameObject effbase = effectFishHit.transform.Find("Step1").gameObject;
						effbase.SetActive(true);
						//下につくパーティクルはrenderQueueを個別指定する必要がある
						foreach (Transform child in effbase.transform)
						{
							// Each child of Step1 carries either its own Renderer or one on its
							// first child.
							if (child.GetComponent<Renderer>() != null)
							{
								child.GetComponent<Renderer>().material.renderQueue = 6000;
							}
							else
							{
								child.GetChild(0).GetComponent<Renderer>().material.renderQueue = 6000;
							}
						}

						//前半パーツのアニメーションを一定時間流し、次のパーツのアニメーションに切り替える
						animTime = 0.5f;
						this.fishAnimationStatus = FishAnimationState.FISHING4;
					}
				}
				break;

			case FishAnimationState.FISHING4:
				animTime -= Time.deltaTime;
				if (animTime < 0)
				{
					// After 0.5 seconds Step1 is hidden and Step3 is shown, which ends the
					// sequence.
					GameObject effbase = this.effectFishHit.transform.Find("Step1").gameObject;
					if (effbase != null)
					{
						//前のパーツを削除する
						effbase.SetActive(false);
					}

					if (effectFishHit != null)
					{
						GameObject effkettei = effectFishHit.transform.FindChild("Step3").gameObject;
						if (effkettei != null)
						{
							//次のパーツを表示する
							effkettei.SetActive(true);
						}

						//以降のパーティクルもそうだがrenderQueueを個別で指定する必要がある
						foreach (Transform child in effkettei.transform)
						{
							child.GetComponent<Renderer>().material.renderQueue = 6000;
						}
					}
					fishAnimationStatus = FishAnimationState.NONE;
				}
				break;
			
		}
	}

	//釣りをスタート
	//釣竿のオーブIDがstirngで貰えるのでそれを保存して釣りをする
	//Hoverにて起動
	public void StartFishing(string itemId){
		// Hides the fish and marks this spot as the active fishing target. Autosave stays off
		// until ShowResultWindow or ActionCancel; the float effect is placed and the sequence
		// starts from FISHING1.
		SoundManager.Instance.PlaySe(SoundManager.SeName.FishingStart0, 1f, 1f);

		fishObject.SetActive(false);

		CommonFunc.actionObject = this.gameObject;
		CommonFunc.gameState = CommonFunc.GameState.FISING;
		
		//出現時のエフェクトを表示する
		effectUki = Instantiate(ResourceManager.Load("Prefabs/Effect/EffectUki")) as GameObject;
		effectUki.transform.parent = transform;
		effectUki.transform.localScale = Vector3.one;
		effectUki.transform.localPosition = Vector3.zero;
		foreach (Transform tran in effectUki.transform)
		{
			tran.GetComponent<Renderer>().material.renderQueue = 6000;
		}
		
		//選ばれた釣竿を保存し釣りを開始させる
		useItemId = itemId;
		CommonFunc.IsAutoSave = false;
		
		animTime = 0.3f;
		fishAnimationStatus = FishAnimationState.FISHING1;
	}

	//ドラッグが終了した際にitemを使うことを目的に使用される
	public void DragItemHover(GameObject hoverItem)
	{
		//もし、SelectItemのスクリプトがアタッチされていた場合はカーソルがドラッグアイテムをアクションボタンで離した瞬間に実行される
		if (hoverItem.GetComponent<SelectItem>() != null)
		{
			//他の実行が起こってない場合のみ実行させるようにする
			if (CommonFunc.actionObject == null || CommonFunc.actionObject == this.gameObject)
			{
				//処理対象が決まったのでフラグを初期化して新規で情報を持つ
				CommonFunc.actionObject = null;
				// actionObject and the drag item are cleared here; StartFishing sets actionObject
				// to this spot again.
				CommonFunc.SetDragItem(null);

				// This local hides the useItemId field, which is set only inside StartFishing.
				string useItemId = hoverItem.GetComponent<SelectItem>().ItemId;

				//ちゃんとアイテムがあるか確認
				if (PlayerDataCenter.PlayerItemData.GetItemCount(useItemId) > 0)
				{
					//釣りの処理を始める
					this.StartFishing(useItemId);
				}

				//アイテムがないためオーブ購入を促す
				else if (CommonFunc.UIWindow == null)
				{
					//オーブ購入画面を表示させる
					//指定されて出現場所に合わせて購入アイテムを固定する
					//アイコンで使われるUIの文言はプレハブに指定する
					string title = LocalizeManager.LoadText("FISHINGTEXT_1_FishingErrorTitle");
					string topText = LocalizeManager.LoadText("FISHINGTEXT_2_FishingErrorText");
					string useButtonText = LocalizeManager.LoadText("FISHINGTEXT_3_FishingUseOrbButton");
					// The purchase window gets StartFishing and this item id as its callback, so
					// fishing can begin with the same item from that window.
					GameObject commonWindow = CommonFunc.CreateNotifyWindow(title, topText, useButtonText, new List<string> { useItemId }, new List<int> { 1 }, CommonConst.BuyKind.ITEM, 0, CommonConst.NotifyKind.MATERIAL);
					CommonNotifyWindowManager manager = commonWindow.GetComponent<CommonNotifyWindowManager>();

					//他の場所から呼び出される場合は使用するオーブがわからないのでここで一緒に入力します
					manager.SetUseOrbCallBack(this.StartFishing, useItemId);
				}
			}
		}
	}

	//釣りを中断して元の状態に戻す
	public void ActionCancel()
	{
		// spawnStartTime is left as it was, so when the grow time has already passed, the next
		// Update sets isFish again and the fish returns at once.
		CommonFunc.IsAutoSave = true;
		isFish = false;
		fishAnimationStatus = FishAnimationState.NONE;

		//エフェクト削除

		if (effectUki != null)
		{
			Destroy(effectUki);
		}

		if (effectFishApproach != null)
		{
			Destroy(effectFishApproach);
		}

		if (effectFishHit != null)
		{
			Destroy(effectFishHit);
		}

		//魚表示
		this.fishObject.SetActive(true);

		//表示状態を釣り開始出来ない状態に戻す
		CommonFunc.actionObject = null;
		CommonFunc.gameState = CommonFunc.GameState.NORMAL;
	}

	public void PlayHitSound()
	{
		// Stops the repeating sound once the hit effect is gone, which Unity's equality treats as
		// null.
		if (effectFishHit == null)
		{
			return;
		}
		SoundManager.Instance.PlaySe(SoundManager.SeName.FishingEnd, 1, 1);

		Invoke("PlayHitSound",0.3f);
	}

}
