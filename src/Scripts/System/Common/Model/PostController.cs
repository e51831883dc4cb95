/*
 * Shows presentObj while any presents exist and opens the present window on tap. UpdatePost exits
 * if the system is not open and waits each frame until the present list is loaded.
 */
using UnityEngine;
using System.Collections;

public class PostController : MonoBehaviour
{
	private const string EXCLAMATION_SYSTEM_ID = "6010000028";
	public GameObject presentObj;

	private const string NO_NEWS_SPRITE = "A_post_0";
	private const string NEWS_SPRITE = "A_post_1";

	public void Start()
	{
		StartCoroutine( UpdatePost() );
	}
	public IEnumerator UpdatePost()
	{
		//開放チェックがなければ終了
		if( !CommonFunc.SystemOpenCheckSystem( PostController.EXCLAMATION_SYSTEM_ID ) ){
			yield break;
		}
		//アイテムデータがロードされていなければ待機
		while( PlayerDataCenter.GetPresentList() == null ){
			yield return null;
		}
		//アイテム有無チェック
		while( true ){
			if( PlayerDataCenter.GetPresentList().Count > 0 ){
				presentObj.SetActive( true );
			}else{
				presentObj.SetActive( false );
			}
			yield return null;
		}

	}
	/// <summary>
	/// タッチ処理
	/// </summary>
	public void OnClickEvent()
	{
		//誘導判定
		if( !CommonFunc.TouchEventCheck( PostController.EXCLAMATION_SYSTEM_ID ) ){
			return;
		}
		CommonFunc.CreateWindow( "Prefabs/Common/Window/PresentWIndow", "PresentWindow", SoundManager.SeName.WindowOpen, false );
	}
}
