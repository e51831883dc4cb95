/*
 * Schedules and cancels Android local notifications through a Java plugin object. Entry picks a
 * localized title and a random message for a notification type, filling in character and item
 * names from master data where the type needs them. It passes the result to Add, which forwards it
 * to the plugin's sendNotification. Clear and ClearAll cancel through the same plugin; whichever
 * method runs first creates it, and all of them then share it through the static plugin field.
 */
using UnityEngine;

public class LocalNotificationManager : SingletonMonoBehaviour<LocalNotificationManager> {
	/// <summary>
	/// Each count must equal the length of its message array, since Random.Range(0, count) picks an
	/// index into it.
	/// </summary>
	const int PLANT_MESSAGE_TYPE_NUM = 4;				// 畑 メッセージ個数
	const int CRAFT_MESSAGE_TYPE_NUM = 4;				// クラフト メッセージ個数
	const int QUEST_MESSAGE_TYPE_NUM = 3;				// クエスト メッセージ個数
	const int MARKET_STREET_MESSAGE_TYPE_NUM = 3;		// 商店街 メッセージ個数
	const int BUILDING_MESSAGE_TYPE_NUM = 3;			// 研究 メッセージ個数

	/// <summary>
	/// Base that Entry adds to param3 for market street keys.
	/// </summary>
	const int MARKET_STREET_TOP = 4000;					// 商店街通知ID先頭

	const int FIXED_NOTIFICATION_KEY = 1;				// 登録時に使用する通知ID

	static string[] PlantMessageList						
		= new string[PLANT_MESSAGE_TYPE_NUM] {
			"NOTIFICATIONTEXT_1_NotificationTextFarming",
			"NOTIFICATIONTEXT_2_NotificationTextFarming",
			"NOTIFICATIONTEXT_3_NotificationTextFarming",
			"NOTIFICATIONTEXT_4_NotificationTextFarming"
	};
	static string[] CraftMessageList
		= new string[CRAFT_MESSAGE_TYPE_NUM] {
			"NOTIFICATIONTEXT_5_NotificationTextProcessing",
			"NOTIFICATIONTEXT_6_NotificationTextProcessing",
			"NOTIFICATIONTEXT_7_NotificationTextProcessing",
			"NOTIFICATIONTEXT_8_NotificationTextProcessing"
	};
	static string[] QuestMessageList
		= new string[QUEST_MESSAGE_TYPE_NUM] {
			"NOTIFICATIONTEXT_9_NotificationTextQuest",
			"NOTIFICATIONTEXT_10_NotificationTextQuest",
			"NOTIFICATIONTEXT_11_NotificationTextQuest"
	};
	static string[] MarketStreetMessageList
		= new string[MARKET_STREET_MESSAGE_TYPE_NUM] {
			"NOTIFICATIONTEXT_12_NotificationTextMarketSell",
			"NOTIFICATIONTEXT_13_NotificationTextMarketSell",
			"NOTIFICATIONTEXT_14_NotificationTextMarketSell"
	};
	static string[] BuildingMessageList
		= new string[BUILDING_MESSAGE_TYPE_NUM] {
			"NOTIFICATIONTEXT_15_NotificationTextBuilding",
			"NOTIFICATIONTEXT_16_NotificationTextBuilding",
			"NOTIFICATIONTEXT_17_NotificationTextBuilding"
	};

	const string ANDROID_PLUGIN_NAME = "jp.co.galrira.localnotification.Localnotification";
	static AndroidJavaObject plugin = null;

	/// <summary>
	/// ローカル通知登録
	/// </summary>
	public static int Entry( LocalNotification.Type type, int seconds, int id = LocalNotification.NO_ID, string param1 = "", string param2 = "", string param3 = "" ) {
		Debug.Log("LocalNotificationManager::Entry() type : " + type + " / second : " + seconds + " / id : " + id + " / param1 : " + param1 + " / param2 : " + param2 );
		int notification_id = -1;
		int key = (int)type;
		bool isStart = true;

		string title = string.Empty;
		string message = string.Empty;

		MasterChara chara;
		string charaName = string.Empty;
		string itemName = string.Empty;

		// This starting index is replaced in every case that sends a notification.
		int index = Random.Range( 0,3 );

		// 指定IDの通知を削除
		if (0 < id)
		{
			// Only positive IDs are cleared here, so 0 and NO_ID (-1) skip it.
			Clear(id);	// クリア
		}

		// 共通タイトル
		title = LocalizeManager.LoadText("NOTIFICATIONTEXT_0_NotificationTitle");

		// メッセージタイプ別処理
		switch ( type ) {
			// 畑 
			case LocalNotification.Type.PLANT:
				// Random.Range with ints excludes the upper bound, so this yields 0 to 3, one
				// index per message.
				index = Random.Range( 0,PLANT_MESSAGE_TYPE_NUM);
				message = LocalizeManager.LoadText(PlantMessageList[index]);
				break;
			// 合成
			case LocalNotification.Type.CRAFT:
				index = Random.Range(0, CRAFT_MESSAGE_TYPE_NUM);
				message = LocalizeManager.LoadText(CraftMessageList[index]);
				break;
			// クエスト
			case LocalNotification.Type.QUEST:
				index = Random.Range( 0,QUEST_MESSAGE_TYPE_NUM );
				message = LocalizeManager.LoadText(QuestMessageList[index]);
				break;
			// 商店街
			case LocalNotification.Type.MARKET_STREET:
				// param1 is a character ID and param2 an item ID, both looked up in master data;
				// param3 must parse as an integer, or int.Parse throws.
				chara = MasterDataCenter.getMasterChara[param1];
				charaName = MasterDataCenter.getMasterCharaNameText[chara.Name].Name;
				itemName = MasterDataCenter.getMasterItemText[param2].Name;

				index = Random.Range( 0,MARKET_STREET_MESSAGE_TYPE_NUM );
				message = string.Format( LocalizeManager.LoadText( MarketStreetMessageList[index] ), charaName,itemName );
				// 表示固有番号は商店街番号＋個別番号
				key = MARKET_STREET_TOP + int.Parse( param3 );
				break;
			// 研究
			case LocalNotification.Type.BUILDING:
				itemName = MasterDataCenter.getMasterItemText[param1].Name;

				index = Random.Range( 0,BUILDING_MESSAGE_TYPE_NUM );
				message = string.Format( LocalizeManager.LoadText(BuildingMessageList[index]), itemName );
				// param1 is both the item looked up above and the numeric key, so it must be an
				// integer string.
				key = int.Parse(param1);
				break;
			// 無し
			default:
				// NONE and any unlisted type schedule nothing, and Entry returns -1.
				isStart = false;
				break;
		}
		
		if ( isStart ) {
			// The computed key only decides whether to send. A negative one logs an error and
			// returns -1; otherwise it is replaced by FIXED_NOTIFICATION_KEY, so every scheduled
			// notification uses ID 1. For example, market street 4000 + 5 = 4005 still sends as 1.
			if ( 0 > key ) {
				Debug.Log("<color=red>LocalNotification:Entry() ERROR!!</color>" );
			}
			else {
				key = FIXED_NOTIFICATION_KEY;
				notification_id = Add( title, message, seconds, key );
			}
		}
		return notification_id;
	}
	
	/// <summary>
	/// ローカル通知追加
	/// </summary>
	/// <param name="title">タイトル</param>
	/// <param name="message">メッセージ</param>
	/// <param name="seconds">通知時間</param>
	/// <param name="key">ローカル通知ID</param>
	/// <returns>制御ID</returns>
	public static int Add( string title, string message, int seconds, int key ) {
		Debug.Log("LocalNotificationManager::Add()");
		int notification_id = -1;

		// Created on first use and kept in the static field for Clear and ClearAll.
		if (plugin == null)
		{				
			plugin = new AndroidJavaObject(ANDROID_PLUGIN_NAME);
		}

		if (plugin != null)
	    {
			plugin.Call("sendNotification", title, message, (long)seconds, key);
		}
		else
		{
			Debug.Log("ERROR!! >> Plugin is Null");
		}

		// The key is returned whether or not the plugin call ran.
		notification_id = key;
		Debug.Log( "title(android only) : " + title + " / message : " + message + " / seconds : " + seconds + " / notification_id : " + notification_id );

		return notification_id;
	}

	/// <summary>
	/// ローカル通知クリア
	/// </summary>
	public static void Clear(int notification_id)
	{
		// Negative IDs such as NO_ID do nothing.
		if (notification_id >= 0)
		{
			Debug.Log("<color=blue>LocalNotificationManager::Clear() notification_id >> " + notification_id + "</color>");

			if (plugin == null)
			{
				plugin = new AndroidJavaObject(ANDROID_PLUGIN_NAME);
			}

			if (plugin != null)
			{
				plugin.Call("clearNotification", notification_id);
			}
			else
			{
				Debug.Log("ERROR!! >> Plugin is Null");
			}
		}
	}

	/// <summary>
	/// ローカル通知全クリア
	/// </summary>
	public static void ClearAll() {
		Debug.Log("LocalNotificationManager::ClearAll()");

		BadgeClear();
		// Cancels the fixed ID 1 that Entry uses before asking the plugin to cancel everything.
		Clear(1);

		if (plugin == null)
		{
			plugin = new AndroidJavaObject(ANDROID_PLUGIN_NAME);
		}

		if (plugin != null)
		{
			plugin.Call("clearNotificationAll");
		}
		else
		{
			Debug.Log("ERROR!! >> Plugin is Null");
		}
	}

	/// <summary>
	/// バッジクリア
	/// </summary>
	public static void BadgeClear() {
		// Only logs; no badge state is touched here.
		Debug.Log("LocalNotificationManager::BadgeClear()");
	}

}
