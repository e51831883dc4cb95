/*
 * Present list and receive shapes. The list response returns present records with string fields,
 * and the receive request sends an array of present ids together with the player's data.
 */
using UnityEngine;


[System.Serializable]
public class RequestPresentListData
{
	public string id;//プレゼントID
	public string item_id;//アイテムID
	public string subject;//件名
	public string message;//本文
	public string status;//0:未受取、1：受け取り済み、2（0,1も)有効期限切れ
	public string is_all;//	全員に渡すプレゼントかどうか
	public string expire_date_time;//	有効期限
	public string present_type;//	プレゼント:1（デフォルト)、希少:2、一般:3（おまけ）、レア:4（レアクルーはクルーvitのみとなっております）
	public string type;//	アイテムの種類。kind_table_tのkind
	public string created_at;//生成時	
	public string updated_at;
	public string num;//	アイテムの数
}

[System.Serializable]
public class ResponsePresentList : ResponseObject
{
	public RequestPresentListData[] data;
}

[System.Serializable]
public class RequestObjectPresentReceive : RequestObject
{
	
	public string[] present_id;
	public PlayerDataCore data;
	
	/// <summary>
	/// Sets the ids and data but leaves hash unset, so MakeHash must be called after construction,
	/// once session_id is in place.
	/// </summary>
	public RequestObjectPresentReceive(string[] ids, string cid, string sid, string sesid, PlayerDataCore data)
	{
		client_id = cid;
		server_id = sid;
		session_id = sesid;
		
		present_id = ids;
		this.data = data;
	}
}

[System.Serializable]
public class RequestObjectPresentTutorial : RequestObject
{
	public PlayerDataCore data;
}
