/*
 * Friend request and response shapes. The request constructors only copy their arguments: fc is
 * the friend client id or the friend code, and the rest are the caller's own client, server and
 * session ids.
 */
using UnityEngine;


[System.Serializable]
public class RequestObjectFriendCommon : RequestObject
{
	public string	friend_client_id;
	public string	friend_server_id;

	/// <summary>
	/// MakeHash is not called here, so hash stays null until the caller computes it after
	/// construction.
	/// </summary>
	public RequestObjectFriendCommon(string fc, string fs, string cid, string sid, string sesid)
	{
		client_id = cid;
		server_id = sid;
		session_id = sesid;

		friend_client_id = fc;
		friend_server_id = fs;

	}
}

[System.Serializable]
public class RequestObjectFriendSearch : RequestObject
{
	public string friend_code;

	public RequestObjectFriendSearch(string fc, string cid, string sid, string sesid)
	{
		client_id = cid;
		server_id = sid;
		session_id = sesid;
		
		friend_code = fc;
		
	}

}

[System.Serializable]
public class ResponseObjectFriendList : ResponseObject
{
	public ResponseObjectUserCommonData[] data;
}

[System.Serializable]
public class ResponseObjectFriendAdd : ResponseObject
{
	public string created_at;// 2014-06-17 17:47:52
	public ResponseObjectUserCommonData user;
	public ResponseObjectUserCommonData friend;
}

[System.Serializable]
public class RequestObjectUserSearch : RequestObject
{
	public string friend_code;
	
	/// <summary>
	/// Same shape and constructor as RequestObjectFriendSearch, and this one also leaves the hash
	/// uncomputed.
	/// </summary>
	public RequestObjectUserSearch(string fc, string cid, string sid, string sesid)
	{
		client_id = cid;
		server_id = sid;
		session_id = sesid;
		
		friend_code = fc;
		
	}
	
}

[System.Serializable]
public class ResponseObjectFriendSearch : ResponseObject
{
	public string created_at;// 2014-06-17 17:47:52
	public ResponseObjectUserCommonData data;
}
