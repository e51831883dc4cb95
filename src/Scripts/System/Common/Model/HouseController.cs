/*
 * Opens the collecting window on the character page with "1" when a tap passes TouchEventCheck for
 * this system id.
 */
using UnityEngine;

public class HouseController : MonoBehaviour
{
	private const string EXCLAMATION_SYSTEM_ID = "6010200011";
	void Awake()
	{
	}
	/// <summary>
	/// タッチ処理
	/// </summary>
	void OnClickEvent()
	{
		//誘導判定
		if( !CommonFunc.TouchEventCheck( HouseController.EXCLAMATION_SYSTEM_ID ) ){
			return;
		}

		CommonFunc.CreateCollectingWindow( CollectingWindowManager.PageKind.CHARA, "1" );
	}
}
