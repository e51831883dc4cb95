/*
 * Plays the flight of a gained item icon to a screen position. SetItem fills the label and icon,
 * and SetCallBack stores an action to run at the end. Move hides the object, builds a Bezier path
 * and schedules MoveStart after the delay. MoveStart shows the normal or rare effect and collects
 * its renderers. Update then moves the icon along the path, fading and shrinking it, until MoveEnd
 * plays a sound, runs the callback and destroys the object.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// アイテムを入手した時の演出を作成するクラス
/// </summary>
public class EffectItem : MonoBehaviour {

	// 獲得したアイテム数
	public UILabel countText;

	// アイテムのアイコン
	public UISprite itemIcon;

	// エフェクト ＿ 通常
	public GameObject normalEffect;

	// エフェクト ＿ レアリティが金のエフェクト
	public GameObject rareItemEffect;

	// レアリティよりのエフェクトを出すか
	private bool rareFlg = false;

	private int count;

	private string itemId;

	// この演出を終わったか
	private bool moveEndFlg = false;

	// 演出の移動開始フラグ
	private bool startFlg;

	private Action callBack;

	private Transform tran;

	/// <summary>
	/// エフェクト本体が持つレンダラー
	/// </summary>
	private List<Renderer> effectRendererList;

	// 開始位置 終了位置 制御点
	public Bezier myBezier;

	/// <summary>
	/// 演出開始からの時間
	/// </summary>
	private float t;

	/// <summary>
	/// 移動にかける時間
	/// </summary>
	private float moveTime = 1.0f;

	/// <summary>
	/// 演出の終了時にコールバックする処理をセットする
	/// </summary>
	/// <param name="callBack">終了時に呼ばれるコールバック</param>
	public void SetCallBack(Action callBack){
		this.callBack = callBack;
	}

	/// <summary>
	/// 演出に使うアイテムをセットします
	/// </summary>
	/// <param name="itemId">アイテムの種類</param>
	/// <param name="count">アイテムの数</param>
	/// <param name="storageFlg">各値の文字列を大きな文字で更新するか</param>
	/// <param name="moveDelayFlg">連続してこの演出を使う場合に遅延させてきれいに見えるか</param>
	public void SetItem(string itemId, int count, bool storageFlg, bool moveDelayFlg = false) {
		this.count = count;
		this.itemId = itemId;

		moveTime = 1f;
		moveDelayFlg = false;

		// 遅延させるか
		if(moveDelayFlg) {
			int effectCount = 0;
			foreach(Transform effectTran in CommonFunc.GetUIRoot().transform) {
				if(effectTran.name == "EffectItem") {
					effectCount++;
				}
			}

			moveTime += (0.3f * (effectCount - 1));
		}

		// 数をセット
		countText.text = count.ToString();

		// アイコンセット
		CommonFunc.SetItemTexture(itemIcon, itemId);
	}

	/// <summary>
	/// 引数の場所へ移動する
	/// </summary>
	/// <param name="moveToPos">移動させる場所</param>
	/// <param name="rareFlg">レアリティよりのエフェクトを出すか</param>
	/// <param name="delay">実施時の遅延時間</param>
	public void Move(Vector3 moveToPos, bool rareFlg = false, float delay = 0) {
		// tran is cached here because Update scales it near the end of the path.
		tran = transform;

		this.rareFlg = rareFlg;

		// 移動前にレンダラーをセットすると描画されてしまうので一旦消す
		gameObject.SetActive(false);

		Invoke("MoveStart", delay);

		Vector3 start = transform.position;
		Vector3 end;
		Vector3 amendment;
		// Rare items offset the intermediate points by 1 instead of 0.5, which gives a wider
		// curve.
		if (!rareFlg) {
			amendment = new Vector3(start.x + 0.5f, start.y + 0.5f);
			end = new Vector3(moveToPos.x + 0.5f, moveToPos.y - 0.5f);
		} else {
			amendment = new Vector3(start.x + 1f, start.y + 1f);
			end = new Vector3(moveToPos.x + 1f, moveToPos.y - 1f);
		}

		// 移動用のカーブを作成
		myBezier = new Bezier(start, amendment, end, moveToPos);
	}

	/// <summary>
	/// 遅延して移動を開始させるためのメソッド
	/// </summary>
	void MoveStart() {

		gameObject.SetActive(true);

		// レアリティに合わせてエフェクトを変更
		effectRendererList = new List<Renderer>();
		GameObject effect = null;
		if (rareFlg) {
			effect = rareItemEffect;
			rareItemEffect.SetActive(true);
		} else {
			effect = normalEffect;
			normalEffect.SetActive(true);
		}
		startFlg = true;

		// Only the chosen effect object and its direct children are collected, so only they are
		// faded by Update.
		effectRendererList.Add(effect.GetComponent<Renderer>());

		foreach(Transform child in effect.transform)
			effectRendererList.Add(child.GetComponent<Renderer>());

	}

	void Update() {
		if(startFlg) {
			// 移動開始
			Vector3 pos = myBezier.GetPointAtTime(t / moveTime);
			transform.position = pos;

			// t / moveTime is the position on the curve, from 0 to 1. t grows by 0.45 per second,
			// or by 0.6 inside the middle window. With a moveTime of 1: 0 to 0.3 takes about 0.67
			// s, 0.3 to 0.7 another 0.67 s, and 0.7 to 1 another 0.67 s, about 2 s in all.
			t += Time.deltaTime * 0.45f;

			// moveTimeによって対象の座標の到達が遅くなったり早くなったりするので調整を入れる
			if(0.3 * moveTime <= t && t <= 0.7 * moveTime) {
				t += Time.deltaTime * 0.15f;
			}

			// 最終地点に近づくほどエフェクト透明度を透明に
			if(t > 0.5f * moveTime) {
				// The tint alpha is 1 - t, so with a moveTime of 1 it falls from 0.5 to 0 over the
				// second half of the path.
				for(int i = 0, len = effectRendererList.Count; i < len; i++)
					effectRendererList[i].material.SetColor("_TintColor",new Vector4(1,1,1,1-t));
			}

			// 最終地点に近いほどエフェクトを縮小
			if(t > 0.75f * moveTime) {
				// Scale falls linearly from 1 at 0.75 of moveTime to 0 at the end. For example, t
				// / moveTime of 0.875 gives a scale of 0.5.
				float scale = 1.0f - ((t / moveTime - 0.75f) * 4);
				tran.localScale = new Vector3(scale, scale, scale);
			}


			if(t > 1.0f * moveTime) {
				startFlg = false;
				MoveEnd();
			}
		}
	}

	public void MoveEnd() {
		// 移動終了
		if (CommonFunc.GetUIRoot().transform.FindChild("LvUpWindow") == null) {
			// The sound is skipped while a level-up window is open.
			SoundManager.Instance.PlaySe(SoundManager.SeName.GetExp);
		}
		moveEndFlg = true;

		// 配置数を初期化
		CommonFunc.preSiloItemCount = -1;

		// コールバック処理があればコールバックする
		if(callBack != null) {
			callBack();
		}

		Destroy(gameObject);
	}

	void OnDestroy() {
		if(moveEndFlg == false) {

		}
	}

	/// <summary>
	/// 演出に使うアイテムの個数
	/// </summary>
	public int Count {
		get {
			return this.count;
		}
	}

	/// <summary>
	/// 演出に使うアイテムのID
	/// </summary>
	public string ItemId {
		get {
			return this.itemId;
		}
	}
}
