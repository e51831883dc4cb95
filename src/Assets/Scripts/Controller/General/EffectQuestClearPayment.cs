/*
 * Plays the reward flight of a quest clear: an icon with a particle trail travels along a Bezier
 * curve from its spawn point to the matching UI counter. SetData picks the icon, the color
 * material, the target and the particle renderers, and it moves the curve's second point onto the
 * target. Move then starts the flight, and Update follows the curve, scales and fades the icon,
 * and finally calls MoveEnd. For gold, EffectEnd also runs partway through and spawns the quest
 * clear window. After MoveEnd, the particles fade out until the object is destroyed two seconds
 * later.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class EffectQuestClearPayment : MonoBehaviour {

	public enum EffectColorKind : int {
		YELLOW,
		PINK,
		ORANGE,
		GREEN,
		BLUE
	}

	public enum Kind : int {
		ORB,
		GOLD,
		EXP,
		HEART,
		PIECE,
		ITME,
	}

	public UISprite itemIcon;

	public GameObject normalParticle;

	/// <summary>
	/// レインボー演出（エフェクト本体がシャトルだからレインボー演出自身とは違う）
	/// </summary>
	public GameObject rainbowparticle;
	public Material[] kiraMaterialList;		// きら演出用
	private Material[] rainbowMaterial;

	// 座標を動かすパーティクル
	public GameObject normalEffect;

	/// <summary>
	/// 動かすパーティクルが持つRenderer
	/// </summary>
	private List<ParticleSystemRenderer> particleRenderer;

	// パーティクル演出終了時
	bool effectEndFlg = false;

	bool startFlg = false;
	Action callBack = null;

	Transform tran;
	Kind effectKind;
	int count;
	string itemId;

	private bool isEventQuest = false;

	GameObject curve;

	BezierPoint bp1;
	BezierPoint bp2;
	
	// 開始位置 終了位置 制御点
	public Bezier myBezier;

	private float t;

	private float moveTime = 1.0f;

	Vector3 moveToPos = Vector3.zero;

	bool _isNotQuestClear = false;

	/// <summary>
	/// The icons are indexed by Kind, from ORB through PIECE. ITME has no entry, so it relies on an
	/// item id.
	/// </summary>
	private readonly string[] itemTextureList = {"ic_orb", "ic_gold", "ic_lv", "ic_heart", "ic_piece"}; 

	private CommonFunc.GameState prevState;

	public void SetCallBack(Action callBack){
		this.callBack = callBack;
	}

	/// <summary>
	/// 演出の開始
	/// </summary>
	/// <param name="effectKind">獲得アイテム</param>
	/// <param name="count">個数</param>
	/// <param name="curve">カーブを描くのに必要な制御点</param>
	/// <param name="charaId"></param>
	/// <param name="isEventQuest">イベントクエストか.</param>
	/// <param name="_isNotQuestClear">クエストクリア演出じゃない時用</param>
	/// <param name="_ItemID">クエストアイテム獲得演出用.</param>
	public void SetData(Kind effectKind, int count, GameObject curve, string charaId = null, bool isEventQuest = false, bool _isNotQuestClear = false,string _ItemID = null) {
		// SetData must run before Move and Update, since it creates the renderer list and finds
		// the curve points they use.
		particleRenderer = new List<ParticleSystemRenderer>();

		this.isEventQuest = isEventQuest;
		this.effectKind = effectKind;
		this.curve = curve;
		this.count = count;

		this._isNotQuestClear = _isNotQuestClear;

		moveTime = 1.0f;

		if (string.IsNullOrEmpty (_ItemID)) {
			CommonFunc.SetItemTexture (itemIcon, itemTextureList [(int)effectKind]);
		} else {
			CommonFunc.SetItemTexture (itemIcon, _ItemID);
		}

		EffectColorKind color = EffectColorKind.YELLOW;
		switch (effectKind) {
		case Kind.ORB:					// オーブ
			color = EffectColorKind.BLUE;
			moveToPos = CommonFunc.GetUIRoot().transform.FindChild("Anchor_TopRight/GameObject/Orb/Orb").position;
			particleRenderer.Add(normalParticle.GetComponent<ParticleSystemRenderer>());
			normalParticle.SetActive(true);
			break;
		case Kind.GOLD:					// ゴールド
			color = EffectColorKind.YELLOW;
			moveToPos = CommonFunc.GetUIRoot().transform.FindChild("Anchor_TopRight/GameObject/Gold/Gold").position;
			particleRenderer.Add(normalParticle.GetComponent<ParticleSystemRenderer>());
			normalParticle.SetActive(true);
			break;
		case Kind.EXP:					// 経験値
			color = EffectColorKind.ORANGE;
			moveToPos = CommonFunc.GetUIRoot().transform.FindChild("Anchor_TopCenter/ExpGauge/StarMovePoint").position;
			particleRenderer.Add(normalParticle.GetComponent<ParticleSystemRenderer>());
			// Experience saves the current game state and switches to the effect overlay, which
			// makes ButtonScale ignore presses. EffectEnd restores the saved state.
			this.prevState = CommonFunc.gameState;
			CommonFunc.gameState = CommonFunc.GameState.EFFECT_OVERRAY;
			normalParticle.SetActive(true);
			break;
		case Kind.HEART:				// 信頼度
			color = EffectColorKind.PINK;
			moveToPos = CommonFunc.GetUIRoot().transform.FindChild("Anchor_TopRight/Heart/MovePoint").position;
			particleRenderer.Add(normalParticle.GetComponent<ParticleSystemRenderer>());
			normalParticle.SetActive(true);
			break;
		case Kind.PIECE:				// かけら
			moveToPos = CommonFunc.GetUIRoot().transform.FindChild("Anchor_TopCenter/StorageGauge/SiloIcon").position;
			CommonFunc.SetItemTexture(itemIcon, "2025002901");
			this.itemId = "2025002901";
			normalParticle.SetActive(false);
			rainbowparticle.SetActive(true);
			particleRenderer.Add(rainbowparticle.GetComponent<ParticleSystemRenderer>());

			// Pieces collect the renderer of the rainbow particle and of each direct child, so all
			// of them get the render queue and stop looping at the end.
			foreach(Transform childEffect in rainbowparticle.transform)
			{
				particleRenderer.Add(childEffect.GetComponent<ParticleSystemRenderer>());
			}

			break;

		case Kind.ITME:
			moveToPos = CommonFunc.GetUIRoot().transform.FindChild("Anchor_TopCenter/StorageGauge/SiloIcon").position;
			CommonFunc.SetItemTexture(itemIcon, _ItemID);
			this.itemId = _ItemID;
			normalParticle.SetActive(false);
			rainbowparticle.SetActive(true);
			break;
		}

		// Without an item id, the first renderer gets the sparkle material for the chosen color,
		// indexed by EffectColorKind. For example, GOLD uses index 0, which is YELLOW.
		if (string.IsNullOrEmpty (_ItemID)) {
			particleRenderer [0].material = kiraMaterialList [(int)color];
		}

		// 外でこの演出使う場合があるので前倒し
		curve.transform.parent = CommonFunc.GetUIRoot().transform;

		// 移動用のカーブを作成
		bp1 = curve.transform.FindChild("Point 0").GetComponent<BezierPoint>();
		// The curve was just moved under the UI root, away from this object, so MoveEnd destroys
		// it separately. Point 1 is then placed on the target position.
		bp2 = curve.transform.FindChild("Point 1").GetComponent<BezierPoint>();
		curve.transform.FindChild("Point 1").position = moveToPos;
	}

	/// <summary>
	/// 移動開始
	/// </summary>
	public void Move()
	{
		tran = transform;

		Vector3 start = transform.position;
		Vector3 end;
		Vector3 amendment;
		if (effectKind == Kind.GOLD) {
			amendment = new Vector3 (start.x - 1.5f, start.y - 1.5f);
			end = new Vector3 (moveToPos.x - 1f, moveToPos.y);
		} else if (effectKind == Kind.HEART) {
			amendment = new Vector3(start.x - 1f, start.y);
			end = new Vector3(moveToPos.x - 1f, moveToPos.y - 0.5f);
		} else {
			amendment = new Vector3 (start.x - 1f, start.y);
			end = new Vector3 (moveToPos.x - 1f, moveToPos.y - 1f);
		}
		
		// 移動用のカーブを作成
		myBezier = new Bezier(start, amendment, end, moveToPos);

		MoveStart();
	}

	private void MoveStart() {
		startFlg = true;
		// A render queue of 9500 draws the particles after normally queued geometry.
		for(int i = 0, len_i = particleRenderer.Count; i < len_i; i++)
			particleRenderer[i].GetComponent<Renderer>().material.renderQueue = 9500;
	}

	void Update() {
		if(startFlg) {
			// 移動開始
			Vector3 pos = BezierCurve.GetPoint(bp1, bp2, t / moveTime);
			// The path comes from the two BezierPoints on the curve object.
			transform.position = pos;

			// This uses the same pacing as the item effect: 0.45 per second, or 0.6 inside the
			// middle window, about 2 s in all for a moveTime of 1.
			t += Time.deltaTime * 0.45f;

			// moveTimeによって対象の座標の到達が遅くなったり早くなったりするので調整を入れる
			if(0.3 * moveTime <= t && t <= 0.7 * moveTime) {
				t += Time.deltaTime * 0.15f;
			}

			// 最初だけイージングをかける
			if(tran.localScale.x <= 1) {
				// Scale starts at 0.5 and reaches 1 at t = 0.25. After 0.75 of moveTime, the
				// shrink below overrides it.
				float scale = (t * 2) + 0.5f;

				if(scale > 1.0f) {
					scale = 1.0f;
				}
				tran.localScale = new Vector3(scale, scale, scale);
			}

			// 最終地点に近づくほどエフェクト透明度を透明に
			if(t > 0.5f * moveTime && effectKind != Kind.PIECE) {
				// Piece particles are not tinted during the flight.
				for(int i = 0, len = particleRenderer.Count; i < len; i++)
					particleRenderer[i].material.SetColor("_TintColor",new Vector4(1,1,1,1-t));
			}

			// 最終地点に近いほどエフェクトを縮小
			if(t > 0.75f * moveTime) {
				float scale = 1.0f - ((t / moveTime - 0.75f) * 4);
				tran.localScale = new Vector3(scale, scale, scale);
			}


			if(t > 1.0f * moveTime) {
				startFlg = false;
				MoveEnd();
			}

			// For gold, the quest clear window is started once t passes 0.6, before arrival.
			// effectEndFlg limits this to a single call.
			if(t > 0.6f && !effectEndFlg && effectKind == Kind.GOLD) {
				effectEndFlg = true;
				EffectEnd();
			}
		} else {
			// After MoveEnd hides Panel/Item, t keeps rising at 2 per second, and the particles'
			// start alpha follows 2 - t. It reaches 0 about half a second after arrival.
			if(!this.gameObject.transform.FindChild("Panel/Item").gameObject.activeSelf)
			{
				t += Time.deltaTime * 2;
				float alpha = 1.0f - (t - 1.0f);
				for(int i = 0, len = particleRenderer.Count; i < len; i++)
				{
					ParticleSystem ps = particleRenderer[i].GetComponent<ParticleSystem>();
					ps.startColor = new Vector4(ps.startColor.r, ps.startColor.g, ps.startColor.b, alpha);
				}
			}
		}
	}

	public void EffectEnd()
	{
		// prevState is only saved by SetData for EXP.
		CommonFunc.gameState = prevState;

		// クエストクリア演出じゃない時はクエストクリアしない
		if( !_isNotQuestClear ){

			SoundManager.Instance.PlaySe(SoundManager.SeName.QuestClear);

			// For event quests, the clear window's callback is the event quest manager's callback.
			// Otherwise it is the level-up check.
			GameObject obj = Instantiate(ResourceManager.Load("Prefabs/Effect/EffectQuestClear")) as GameObject;
			obj.name = "EffectWindow";

			if(isEventQuest)
			{
				obj.GetComponent<EffectQuestClearManager>().callback = SingletonMonoBehaviour<EventQuestManager>.Instance.callbackQuest;
			}
			else
			{
				obj.GetComponent<EffectQuestClearManager>().callback = CommonFunc.LvUpCheck;
			}
		}
	}

	public void MoveEnd()
	{
		// Turning off looping lets the existing particles finish instead of respawning while the
		// object lingers.
		for(int i = 0, len_i = particleRenderer.Count; i < len_i; i++)
			particleRenderer[i].GetComponent<ParticleSystem>().loop = false;

		if ( CommonFunc.GetUIRoot().transform.FindChild("LvUpWindow") == null) {
			SoundManager.Instance.PlaySe(SoundManager.SeName.GetExp);
		}
		// 配置数を初期化
		CommonFunc.preSiloItemCount = -1;

		// コールバックがセットされてたらコールバック処理を実行
		if(callBack != null) {
			callBack();
		}

		// 経験値だったら更新する
		if (effectKind == Kind.EXP) {
			CommonFunc.UpdateUI();
		}


		// The curve and this object are kept for 2 s, so the trail can fade in the else branch of
		// Update.
		Destroy(curve, 2.0f);
		this.gameObject.transform.FindChild("Panel/Item").gameObject.SetActive(false);
		Destroy(gameObject, 2.0f);
	}

	public int Count {
		get {
			return this.count;
		}
	}

	public string ItemId {
		get {
			return this.itemId;
		}
	}
}
