/*
 * Forwards animation events to the EffectWishBottle set by SetEffectWishBottle, which must be
 * called before either event fires.
 */
using UnityEngine;

/// <summary>
/// 願いのビンのアニメーション通知受け取り
/// </summary>
public class WishBottleAnimeNotification : MonoBehaviour {

	EffectWishBottle _bottle;

	public void SetEffectWishBottle(EffectWishBottle effect)
	{
		_bottle = effect;
	}


	public void StartMove()
	{
		_bottle.MoveNotification();
	}

	public void OpenLetter()
	{
		_bottle.OpenLetterNotification();
	}
}
