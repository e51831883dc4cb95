/*
 * Gives a button press feedback. If the object or one of its children has an Animation with a
 * "select" clip, a press plays that clip and queues "idle". Otherwise iTween shrinks the target on
 * press and bounces it back on release. Presses come through OnPress or OnDownEvent, and Update
 * forces the release once mouse button 0 is up. isClick marks a press waiting for release, and
 * downFlg keeps each shrink or bounce from starting twice.
 */
using UnityEngine;

public class ButtonScale : MonoBehaviour
{
	public GameObject targetObject;

	bool downFlg;
	bool isClick;
	Vector3 baseScale;
	bool HasSelectAnimation { get { return targetObjectAnimation != null && targetObjectAnimation.GetClip("select") != null; } }
	Animation targetObjectAnimation;

	void Start()
	{
		// The base scale is read before targetObject falls back to this object, and it comes from
		// whichever transform will be scaled.
		baseScale = Vector3.one;
		if(targetObject == null) {
			baseScale = transform.localScale;
		} else {
			baseScale = targetObject.transform.localScale;	// 指定されているターゲットから基準となるサイズを決める
		}

		if(targetObject == null) {
			targetObject = gameObject;
		}

		downFlg = false;
		isClick = false;

		// 選択用のアニメーションの参照を取ってくる
		targetObjectAnimation = null;
		var ownerAnimation = gameObject.GetComponent<Animation>();
		if(ownerAnimation != null) {
			var clip = ownerAnimation.GetClip("select");
			if(clip != null) {
				targetObjectAnimation = ownerAnimation;
			}
		}
		if(targetObjectAnimation == null) {
			// 自分についていない場合は子供から探す
			var childAnimation = gameObject.GetComponentInChildren<Animation>();
			if(childAnimation != null) {
				var clip = childAnimation.GetClip("select");
				if(clip != null)
				{
					targetObjectAnimation = childAnimation;
				}
			}
		}
	}

	/// <summary>
	/// 選択用のアニメーションを再生します
	/// </summary>
	public void CallSelectAnimation()
	{
		TweenButton(true);
	}

	void Update()
	{
		// マウスボタンを離したら収縮時の処理に戻す
		if(!Input.GetMouseButton(0) && isClick)
		{
			TweenButton(false);
		}
	}

	public void OnPress(bool isPressed)
	{
		// Presses are ignored while an effect overlay runs or loading is underway.
		// EffectQuestClearPayment sets the overlay state for experience rewards.
		if(CommonFunc.gameState == CommonFunc.GameState.EFFECT_OVERRAY || CommonFunc._isLoading) { return; }

		if (!isClick){
			isClick = true;
			TweenButton(isPressed);
		} else if(isClick) {
			TweenButton(isPressed);
		}
	}

	// 押した後にタッチ座標が外れた時
	void ReleaseEvent()
	{
		if(isClick)
		{
			TweenButton(false);
		}
	}

	// ダウンした時
	void OnDownEvent()
	{
		isClick = true;
		TweenButton(true);
	}

	// コライダのクリックイベント
	void OnClickEvent()
	{
		if(isClick)
		{
			TweenButton(false);
		}
	}

	/// <summary>
	/// true means pressed and false means released. Example with a base scale of 2: a press tweens
	/// x and y to 1.7 over 0.15 s. A release goes to 2.1, then 1.9, then 2.0, each over 0.1 s,
	/// chained by the 0.1 and 0.2 s delays. Z is never scaled.
	/// </summary>
	void TweenButton(bool flg)
	{
		// クリックしている状態から戻す
		if(!flg)
		{
			isClick = false;
		}

		if(HasSelectAnimation) {
			if(flg) {
				targetObjectAnimation.Play("select");

				if(targetObjectAnimation.GetClip("idle") != null) {
					targetObjectAnimation.PlayQueued("idle", QueueMode.CompleteOthers);
				}
			}
		} else {
			// 重複防止
			if (downFlg != flg){
				downFlg = flg;

				if(flg) {
					// If this object carries an Animation component without a select clip, no
					// scale tween runs at all.
					if(GetComponent<Animation>() == null) {
						iTween.ScaleTo(targetObject, iTween.Hash("x", 0.85f * baseScale.x, "y", 0.85f * baseScale.y, "easeType", "easeInOutQuad", "time", 0.15f));
					}
				} else {
					if(GetComponent<Animation>() == null) {
						iTween.ScaleTo(targetObject, iTween.Hash("x", 1.05f * baseScale.x, "y", 1.05f * baseScale.y, "easeType", "easeOutQuad", "time", 0.1f));
						iTween.ScaleTo(targetObject, iTween.Hash("x", 0.95f * baseScale.x, "y", 0.95f * baseScale.y, "easeType", "easeInQuad", "time", 0.1f, "delay", 0.1f));
						iTween.ScaleTo(targetObject, iTween.Hash("x", 1f * baseScale.x, "y", 1f * baseScale.y, "easeType", "easeInQuad", "time", 0.1f, "delay", 0.2f));
					}
				}
			}
		}
	}
}
