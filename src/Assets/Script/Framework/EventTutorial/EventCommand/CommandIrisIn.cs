/*
 * Plays a character-shaped iris-in transition. Exec hides the UI, deactivates the main Charactor
 * root and makes sure an EventCharactor root exists. It removes the named character's speech
 * balloon and instantiates CharHoleIn with a <name>_hole sprite. The manager is held in Wait
 * status while the scale and alpha tweens play, and any fader and leftover IrisOut object are
 * cleared at once. IrisInAnimation destroys the hole and finishes the command after 1.5 seconds.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// アイリスインコマンド
/// </summary>
public class CommandIrisIn : EventCommand
{
	public static readonly string Id = typeof(CommandIrisIn).Name.Replace(Tag, string.Empty);

	private GameObject charHole;
	
	/// <summary>
	/// <param name="0">キャラクター名</param>
	/// </summary>
	public override void Exec()
	{
		// UI関係を非表示にする
		CommonFunc.GetUIRoot().SendMessage("ShowUI", false, SendMessageOptions.DontRequireReceiver);

		// 専用のキャラレイヤがなかったらつくる。
		GameObject maincharRoot = CommonFunc.GetSceneRootTran().FindChild("Charactor").gameObject;
		maincharRoot.SetActive(false);

		if (CommonFunc.GetSceneRootTran().FindChild("EventCharactor") == null) {
			CommonFunc.CreateEventCharactorObject();
		}


		// 吹き出し破棄
		Transform ballon = CommonFunc.GetSceneRootTran().FindChild("Charactor/" + param[0] + "/charaBallon");
		if (ballon != null){
			Destroy(ballon.gameObject);
		}

		eventManager.Status = EventManager.StatusType.Wait;

		// アイリスイン生成
		charHole = Instantiate(ResourceManager.Load("Prefabs/Effect/CharHoleIn")) as GameObject;
		charHole.SetActive(false);
		// charパスマスク適応
		charHole.transform.FindChild("Animation/GameObject/Char").GetComponent<UISprite>().spriteName = param[0].ToLower() + "_hole";
		charHole.SetActive(true);

		// カバー不要
		charHole.transform.FindChild("Cover").gameObject.SetActive(false);

		// アニメーション再生
		charHole.transform.FindChild("Animation").GetComponent<TweenScale>().PlayForward();
		charHole.GetComponent<TweenAlpha>().PlayForward();

		StartCoroutine(IrisInAnimation());

		FaderController.FinishFaderImmediately();

		// 演出で作ったアイリスアウトをすぐに消す
		GameObject iris_out = GameObject.Find("IrisOut");
		if(iris_out != null){
			Destroy(iris_out);
		}
	}

	public IEnumerator IrisInAnimation()
	{
		SoundManager.Instance.PlaySe(SoundManager.SeName.IrisIn , 1.0f , 1.0f );
		yield return new WaitForSeconds(0.5f);
		// The two waits add up to 1.5 seconds from the start of the coroutine before the hole is
		// removed.
		yield return new WaitForSeconds(1f);

		Destroy(charHole);
		eventManager.Status = EventManager.StatusType.Command;
		Finish();
	}
}
