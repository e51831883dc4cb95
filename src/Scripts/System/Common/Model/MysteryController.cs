/*
 * Renames its object to "MysteryMeter" on Awake. A tap that passes TouchEventCheck plays the OK
 * sound and changes to the MysteryMap scene.
 */
using UnityEngine;

public class MysteryController : MonoBehaviour
{

	public void Awake()
	{
		this.name = "MysteryMeter";
	}
	/// <summary>
	/// タッチ処理
	/// </summary>
	public void OnClickEvent()
	{
		//誘導判定
		if( !CommonFunc.TouchEventCheck( "6010200008" ) ){
			return;
		}
		//SE再生
		SoundManager.Instance.PlaySe( SoundManager.SeName.Ok, 1, 1 );
		CommonFunc.SceneChange( "MysteryMap" );
	}
}
