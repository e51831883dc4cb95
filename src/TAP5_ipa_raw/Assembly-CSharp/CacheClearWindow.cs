/*
 * Clears Unity's asset-bundle cache on request and offers cancel or back-to-title exits. The clear
 * button starts a coroutine that waits for the cache system and resets the resource manager's
 * bundle loading. It then deletes cached data until none remains and finally swaps the choice
 * panel for a message.
 */
using UnityEngine;
using System.Collections;

public class CacheClearWindow : WindowBase
{
	[SerializeField]
	private GameObject	_Selection;
	[SerializeField]
	private GameObject	_Message;

	private void Start()
	{
		_Selection.SetActive(true);
		_Message.SetActive(false);
	}

	/// <summary>
	/// キャッシュクリアボタン
	/// </summary>
	public void onClickCacheClear()
	{
		StartCoroutine(CleanCache());
	}

	/// <summary>
	/// キャンセルボタン
	/// </summary>
	public void onClickCancel()
	{
		// ステップのWaitを解除
		GameMain.Instance.WaitStep(false);

		// アセットバンドルのWaitを解除
		ResourceManager.Instance.AssetBundleLoadWait(false);

		// ウィンドウを閉じる
		CloseWindow();
	}

	/// <summary>
	/// タイトルへ戻るボタン
	/// </summary>
	public void onClickToTitle()
	{
		// タイトルへ戻す
		GameMain.ResetAndGotoGameStart("CacheClear");

		// アセットバンドルのWaitを解除
		ResourceManager.Instance.AssetBundleLoadWait(false);

		CloseWindow();
	}

	private IEnumerator CleanCache()
	{
		while(!Caching.ready)
		{
			//キャッシュシステムの準備が整うまで待つ
			yield return null;
		}

		//リソースマネージャのかかえるキャッシュを消去する
		ResourceManager.Instance.ResetAssetBundleLoading();

		// Cleaning is retried once per frame until occupied space is zero, so the message only
		// appears once the cache reports empty.
		while(Caching.spaceOccupied > 0)
		{
			//キャッシュを消すコマンドを実行してみる
			Caching.CleanCache();

			//次のフレームを待つ
			yield return null;
		}

		//選択肢を非表示にしてメッセージを表示する
		_Selection.SetActive(false);
		_Message.SetActive(true);
	}

	override protected void DoUpdate()
	{
	}
}
