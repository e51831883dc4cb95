/*
 * Manages one local notification. The ID returned by LocalNotificationManager is kept in
 * PlayerPrefs under prefName, with -1 meaning none is registered, and pushTime holds the due time
 * on the CommonFunc.GetNowTime scale. Callers feed candidate times through UpdatePushTime and then
 * call SavePushTime. SavePushTime either registers the notification for the remaining time or
 * cancels it.
 */
using UnityEngine;
using Debug = UnityEngine.Debug;

public class PushData {
	private LocalNotification.Type notificationType;
	private int pushKey;
	private int pushTime;
	private string prefName;
	private string param1;
	private string param2;
	private string param3;

	public PushData (LocalNotification.Type notificationType, string prefName) {
		this.notificationType = notificationType;
		this.pushKey = -1;
		this.pushTime = 0;
		this.prefName = prefName;
		
		if (PlayerPrefs.HasKey (prefName)) {
			pushKey = PlayerPrefs.GetInt (prefName);
		}
		this.param1 = string.Empty;
		this.param2 = string.Empty;
		this.param3 = string.Empty;
	}
	
	//プロパティ:pushKey
	public int PushKey {
		get {
			// Reads PlayerPrefs on every get, so the value reflects the stored ID rather than only
			// the cached field.
			pushKey = PlayerPrefs.GetInt (prefName);
			return pushKey;
		}
		set {
			pushKey = value;
			PlayerPrefs.SetInt (prefName, pushKey);
		}
	}

	public int PushTime
	{
		get {
			return pushTime;
		}
		set{
			pushTime = value;
		}
	}

	public string Param1
	{
		get {
			return param1;
		}
		set{
			param1 = value;
		}
	}

	public string Param2
	{
		get {
			return param2;
		}
		set{
			param2 = value;
		}
	}

	public string Param3
	{
		get {
			return param3;
		}
		set{
			param3 = value;
		}
	}

	public void UpdatePushTime(int time)
	{
		// A time of zero or less clears the pending time; otherwise the later time wins. For
		// example, pushTime 100 stays 100 after 80 and becomes 150 after 150.
		if (time <= 0) {
			pushTime = 0;
		} else if (time > pushTime) {
			// より遅い時を優先する
			pushTime = time;
		}
	}

	/// <summary>
	/// Pushの更新（開始要求等変更のあったタイミングでPush中の通知をキャンセルし、再登録します。） 
	/// </summary>
	public void SavePushTime()
	{
		//通知のタイプを見て、大元の通知設定が有効になってない場合は通知やめる
		switch(notificationType){
			
		case LocalNotification.Type.PLANT:
			if (PlayerDataCenter.CropGrowEndPush == 0) {
				Cancel();
				return;
			}
			break;

		case LocalNotification.Type.CRAFT:
			if (PlayerDataCenter.CraftEndPush == 0) {
				Cancel();
				return;
			}
			break;

		case LocalNotification.Type.BUILDING:
			if (PlayerDataCenter.BuildEndPush == 0) {
				Cancel();
				return;
			}
			break;

		case LocalNotification.Type.QUEST:
			if (PlayerDataCenter.QuestPush == 0) {
				Cancel();
				return;
			}
			break;

		case LocalNotification.Type.MARKET_STREET:
			if (PlayerDataCenter.MarketPush == 0) {
				Cancel();
				return;
			}
			break;
			
		}

		if (pushTime == 0) {
			//0秒のものはキャンセル
			Cancel();
			return;
		}

		//残り時間を算出して、残り時間が存在している場合、Push実行
		int sec = pushTime - CommonFunc.GetNowTime ();
		
		if (sec <= 0) {
			//0秒以下のものはキャンセル
			Cancel();
			return;
		}

		// Passes the current ID along with the remaining seconds and parameters, then stores the
		// ID the manager returns back into PlayerPrefs through PushKey.
		PushKey = LocalNotificationManager.Entry (notificationType, sec, PushKey, param1, param2, param3);

		Debug.Log(notificationType + " : " + CommonFunc.GetTimeString(sec) + "後:" + PushKey + "でローカル通知に報告" + param1 + " : " + param2 + " : " + param3);
	}

	/// <summary>
	/// 通知を取り消す
	/// </summary>
	public void Cancel()
	{
		// The guard reads the cached field, while the clear call uses PushKey, which rereads
		// PlayerPrefs. For BUILDING, the stored key is also deleted after being set to -1.
		if( this.pushKey != -1 ) {
			LocalNotificationManager.Clear(this.PushKey);
			Debug.LogWarning(notificationType+" : " + this.PushKey+"でローカル通知キャンセル");
			this.PushKey = -1;
			this.pushTime = 0;

			if (notificationType == LocalNotification.Type.BUILDING) {
				PlayerPrefs.DeleteKey(prefName); // IDを削除しておく
			}
		}
	}
}
