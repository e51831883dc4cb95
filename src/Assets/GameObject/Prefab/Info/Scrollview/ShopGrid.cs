/*
 * Tints this object's sprite light grey (0.8 per channel) in any scene other than AreaHome, and
 * white in AreaHome.
 */
using UnityEngine;



/// <summary>
/// ショップ取引画面のタブ
/// </summary>
public class ShopWindowAtctive : MonoBehaviour
{

	private void Awake()
	{
		if (Application.loadedLevelName != "AreaHome")
		{
			GetComponent<UISprite>().color = new Vector4(0.8f, 0.8f, 0.8f, 1.0f);
		}else{
			GetComponent<UISprite>().color = Color.white;
		}
	}
}
