/*
 * Quest clear shapes: the request sends the player's data with event and quest ids, and the
 * response returns an array of reward records.
 */
using UnityEngine;

/// コネクト用ソース

/*
[get]http://localhost/Pandora/quest/clear
*/
[System.Serializable]
public class RequestObjectNetworkQuestClear : RequestObject{
	public	PlayerDataCore	data;
	public	string	event_id;
	public	string	quest_id;
}

[System.Serializable]
public class ResponseObjectNetworkQuestClearData
{
	public string id;
	public string item_id;
	public string subject;	// クエスト報酬にして下さい
	public string message;
	public string status;	//0:未受取、1：受け取り済み、2（0,1も)有効期限切れ
	public string is_all; // アイテムを全員に渡す場合は1、渡さない場合は0
	public string expire_date_time;// 有効期限
	public string num;// アイテムの数
}

[System.Serializable]
public class ResponseObjectNetworkQuestClear : ResponseObject{
	
	/// <summary>
	/// Each entry carries its own item id, count and expiry as strings.
	/// </summary>
	public	ResponseObjectNetworkQuestClearData[]	data;
	
}
