/*
 * Static helpers shared by network code: header-key building, date parsing, version and account
 * checks, support-code formatting, and a single network error window. The two
 * CallNetworkErrorWindow overloads share _messageWindowObject and isMessageWindowShow as a
 * one-window guard. Each clears the loading display, refuses when a window exists, then
 * instantiates the prefab under a UI root and stores it. CleanMessageWindowObject destroys that
 * window and resets both fields, and must run before another window can open.
 */
using UnityEngine;
using System;
using CommonClass;

using nDebug;

public class NetworkCommon
{
	#region PublicMethods

	/// <summary>
	/// ヘッダーキー生成メソッド
	/// </summary>
	/// <returns>
	/// キー
	/// </returns>
	/// <param name='s'>
	/// Key type.
	/// </param>
	public static string CreateHeaderKey (string s)
	{
		// For example, s = id gives PROJ_MI_ID; s must not be null.
		return HTTP_HEADER_HEADER + s.ToUpper ();
	}
	#endregion
	
	#region PublicMethods
	/// <summary>
	/// メッセージウィンドウゲームオブジェクトメンバーの初期化
	/// </summary>
	public static void CleanMessageWindowObject ()
	{
		// Destroying the window and resetting both guard fields lets the next
		// CallNetworkErrorWindow proceed; DeleteLoading runs even when no window exists.
		if (_messageWindowObject != null) {
			UnityEngine.Object.Destroy (_messageWindowObject);
		}
		_messageWindowObject = null;
		isMessageWindowShow = false;

		CommonFunc.DeleteLoading(false);
	}
	#endregion

	#region static PublicMethods
	/// <summary>
	/// 日付文字列の解析
	/// </summary>
	public static DateTime ParseDate (string date)
	{
		// Debug builds log a parse failure and return the default DateTime (DateTime.MinValue);
		// other builds let the FormatException or ArgumentNullException reach the caller.
		DateTime dt = new DateTime ();
		if (Debug.isDebugBuild) {
			try {
				dt = DateTime.ParseExact (date, DateTimeFormat, null, System.Globalization.DateTimeStyles.None);
			} catch (Exception e) {
				String dstr = string.Format("ParseDate {0} Failed : {1}", date, e.ToString());
				Debug.LogError(dstr);
				MysteryConsole.LogError(dstr);
			}
		} else {
			dt = DateTime.ParseExact (date, DateTimeFormat, null, System.Globalization.DateTimeStyles.None);
		}
		return dt;
	}
	
	/// <summary>
	/// ネットワーク通信メッセージウィンドウ呼び出し
	/// </summary>
	/// <param name="_onClickRetry"></param>
	/// <param name="_onClickToTitle"></param>
	/// <param name="title"></param>
	/// <param name="message"></param>
	public static GameObject CallNetworkErrorWindow (
			System.Action 	_onClickRetry,
			System.Action 	_onClickToTitle,
			string title = null,
			string message = null
		)
	{
		CommonFunc.DeleteLoading(false);
		// Returns null, with no window, when one is already shown; callers must handle that.
		if (_messageWindowObject != null) {
			Debug.Log ("Message Window already used");
			return null;
		}
		if (isMessageWindowShow) {
			return null;
		}		
		isMessageWindowShow = true;
		GameObject msg							= UnityEngine.Object.Instantiate(ResourceManager.Load("Prefabs/Common/Window/NetworkMessageWindow")) as GameObject;
		if (CommonFunc.UIWindow == null) {
			// CommonFunc.UIWindow is claimed only if nothing holds it yet.
			CommonFunc.UIWindow					= msg;
		}
		Vector3 scale 							= Vector3.one * CommonFunc.GetScreenScale(1.6382252f);
		msg.transform.parent 					= CommonFunc.GetUIRoot().transform;
		msg.transform.localScale 				= scale;
		NetworkMessageWindow component			= msg.GetComponent<NetworkMessageWindow>();
		if (message != null) {
			component.SetDetailMessage (message);
		}
		component.SetOnClickDelegate (_onClickRetry, _onClickToTitle);
		_messageWindowObject 					= msg;
		return msg;
	}

	/// <summary>
	/// Same guard as the overload above, but the window is filled from a message type and error
	/// code instead of free text, and a missing UI root is tolerated.
	/// </summary>
	public static GameObject CallNetworkErrorWindow(
		System.Action	_onClickRetry,
		System.Action	_onClickToTitle,
		NetworkMessageWindow.NetworkMessageType type,
		int 	_errorCode = 1
		)
	{
		CommonFunc.DeleteLoading(false);
		if(_messageWindowObject != null) {
			Debug.Log ("Message Window already used");
			return null;
		}
		if(isMessageWindowShow) {
			return null;
		}
		isMessageWindowShow 					= true;

		GameObject msg							= UnityEngine.Object.Instantiate(ResourceManager.Load("Prefabs/Common/Window/NetworkMessageWindow")) as GameObject;
		Vector3 scale 							= Vector3.one * CommonFunc.GetScreenScale(1.6382252f);
		if(CommonFunc.UIWindow == null) {
			CommonFunc.UIWindow					= msg;	
		}
		GameObject empty = CommonFunc.GetUIRoot();
		// Without a UI root, the window goes under a TempUIRoot object, created once with a
		// 2048×1536 constrained UIRoot and found by name on later calls.
		if(empty != null) {
			msg.transform.parent				= empty.transform;
		} else {
			GameObject tempUIRoot = GameObject.Find("TempUIRoot");
			if(tempUIRoot == null) {
				GameObject newUIRoot			= new GameObject("TempUIRoot");
				UIRoot uiroot					= newUIRoot.AddComponent<UIRoot>();
				uiroot.scalingStyle				= UIRoot.Scaling.ConstrainedOnMobiles;
				uiroot.manualWidth				= 2048;
				uiroot.manualHeight				= 1536;
				uiroot.fitWidth					= true;
				msg.transform.parent			= newUIRoot.transform;
			} else {
				msg.transform.parent			= tempUIRoot.transform;
			}
		}
		msg.transform.localScale				= scale;
		NetworkMessageWindow component			= msg.GetComponent<NetworkMessageWindow>();
		component.SetData						(type, null, null, _errorCode);
		component.SetOnClickDelegate			(_onClickRetry, _onClickToTitle);
		_messageWindowObject					= msg;
		return msg;
	}
	
	/// <summary>
	/// アカウントが取り消された時のみtrue
	/// </summary>
	/// <returns><c>true</c>, if account check was araned, <c>false</c> otherwise.</returns>
	/// <param name="code">Code.</param>
	public static bool AccountCheck(int code)
	{
		// Only codes -5 and -23 count; every other code, including 0, returns false.
		return code == -5 || code == -23;
	}

	/// <summary>
	/// アプリのバージョンをの強弱をつけたい時に利用（現在なし）
	/// </summary>
	public enum AppVersionCompareType : int{
		Less = 0, // 小さい時
	}
	
	/// <summary>
	/// アップデートチェックメソッド
	/// </summary>
	/// <returns>
	/// true = アプリケーションアップデート
	/// false = アップデートなし
	/// </returns>
	/// <param name='comp'>
	/// Compare type.
	/// </param>
	/// <param name="serverVersion">
	/// Server version.
	/// </param>
	public static bool CheckUpdateApp(AppVersionCompareType comp, string serverVersion)
	{
		bool ret = false;

		int iServerVersion = 0;
		Debug.Log("Check Version. server=" + serverVersion + " client=" + Version.internalversion);
		
		// An unparsable server version returns true, so the caller treats it as an update being
		// required.
		if(!int.TryParse(serverVersion, out iServerVersion)) {
			Debug.LogError("InternalVersion Parse Error. server=" + serverVersion + " client=" + Version.internalversion);
			return true;
		}

		switch(comp) {
			case AppVersionCompareType.Less:
				// An update is needed only when the client is older: server 120 with client 118
				// gives true, and equal versions give false; any other comp value returns false.
				ret = (Version.internalversion < iServerVersion);
				break;
			default:
				break;
		}
		
		
		return ret;
	}

	public enum NetworkOtoiawaseErrorType : int 
	{
		UserHikitsugi = 0,
		Kakin = 1,
		NR = 2,
	}

	public static string CreateOtoiawaseErrorCode(NetworkOtoiawaseErrorType t, int typeCode, int serverErrorCode) 
	{
		return CreateOtoiawaseErrorCode(t, typeCode, serverErrorCode.ToString());
	}
	
	/// <summary>
	/// Indexed by NetworkOtoiawaseErrorType: UserHikitsugi maps to HK and Kakin to AP.
	/// </summary>
	private static readonly string[] NetworkOtoiawaseErrorHeader = {
		"HK","AP"
	};
	
	public static string CreateOtoiawaseErrorCode(NetworkOtoiawaseErrorType t, int typeCode, string serverErrorCode) 
	{
		string errorCode = string.Empty;
		try {
			string header = NetworkOtoiawaseErrorHeader[(int)t];
			// For example, Kakin, typeCode 7 and server code 403 give AP007(403); NR (2) is past
			// the two headers, so it takes the catch and gives EE002(-1).
			errorCode = string.Format("{0}{1:000}({2})", header, typeCode, serverErrorCode);
		} catch(Exception e) {
			errorCode = string.Format("EE{0:000}(-1)", (int)t);
			Debug.LogException(e);
		}
		return errorCode;
	}
	#endregion

	#region ConstMember
	/// <summary>
	/// メッセージウィンドウオブジェクト
	/// </summary>
	static GameObject _messageWindowObject								= null;
	
	/// <summary>
	/// 日付フォーマット
	/// </summary>
	public static string 			DateTimeFormat						= "yyyy/MM/dd-HH:mm:ss";
	
	/// <summary>
	/// Messageウィンドウを表示しているかどうか
	/// </summary>
	public static bool				isMessageWindowShow					= false;
	#endregion

	#region Const
	/// <summary>
	/// HttpHeaderのへっだー部分
	/// </summary>
	public static string			HTTP_HEADER_HEADER					= "PROJ_MI_";

	#endregion
}
