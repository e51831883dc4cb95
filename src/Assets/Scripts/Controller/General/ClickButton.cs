/*
 * Forwards a click either as a message to target or, when target and method are not both set, to
 * callback with param, and can then destroy itself.
 */
using UnityEngine;
using System;

/// <summary>
/// ボタンがクリックされた時に指定オブジェクトに指定メソッドを投げるだけのスクリプト
/// </summary>
public class ClickButton : MonoBehaviour
{
	// クリックのメソッドを実行するオブジェクト
	public GameObject target;

	// 実行メソッドのメソッド名
	public string method = "";

	// 引数
	public string param = "";

	//指定オブジェクトを削除して終了
	public bool clickDestroyFlg;

	// コールバック
	public Action<string> callback;

	/// <summary>
	/// ボタンがクリックされた時に指定したオブジェクトに指定したメソッドを呼び出す
	/// </summary>
	void OnClickEvent()
	{
		if(target != null && method != "") {
			// SendMessage passes no argument, so param reaches only the callback.
			target.SendMessage (method, SendMessageOptions.DontRequireReceiver);
		} else if (callback != null) {
			callback(param);
		}

		if(clickDestroyFlg){
			Destroy(gameObject);
		}
	}
}
