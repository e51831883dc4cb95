/*
 * Cut-down and shrine request and response shapes. Requests extend the session-hashed
 * RequestObject with area and stage ids and the player's data, and the target variant adds another
 * user's ids. Responses wrap single records or arrays of them.
 */
using UnityEngine;


[System.Serializable]
public class RequestObjectRequestCutDown : RequestObject
{
	public string area_id;
	public string stage_id;

	public PlayerDataCore data;
	
}

[System.Serializable]
public class ResponseObjectRequestCutDown : ResponseObject
{
	public string id; // cutdown_request_id
	public string request_user_id;
	public string cut_down_user_id;
	public string area_id;
	public string created_at;
	public string updated_at;
	public string stage_id;
	public string is_cut_down;
	public	string	facebook_icon;
	public	string	deleted;

	public	ResponseObjectUserCommonData	cutDownUser;
	
}

[System.Serializable]
public class ResponseObjectCutDownList : ResponseObject
{
	
	public ResponseObjectRequestCutDown[] data;
	
}



[System.Serializable]
public class RequestObjectCutdownTarget : RequestObjectRequestCutDown
{
	public	string	target_client_id;
	public	string	target_server_id;
}

[System.Serializable]
public class ShrineData{
	public	string	id; 
	public 	string	crumb; 
}

[System.Serializable]
public class ShrineObjectData : ResponseObject{
	public ShrineData[]  data;
	
}

[System.Serializable]
public class ResponseObjectShrineExecData
{
	public	string	id;
	public	string	item_id;
	public	string	subject;
	public	string	message;
	public	string	num;
	public 	string	rate;
	public 	string	created_at;
	public	string	updated_at;
	public	string	remain_wish;
	public 	string	kind;
	
	public System.DateTime Created_at{
		get{
			// Parses created_at on every read; a null value throws ArgumentNullException and an
			// unrecognised format throws FormatException.
			return System.DateTime.Parse(created_at);
		}
	}
}

[System.Serializable]
public class ResponseObjectShrineExecObject : ResponseObject
{

	public ResponseObjectShrineExecData  data;

}

[System.Serializable]
public class RequestObjectShrineExec : RequestObject
{
	/// <summary>
	/// Unlike most fields here, wish is sent as an integer.
	/// </summary>
	public  int  wish;
	public PlayerDataCore data;
}
