/*
 * User add, save, load and name-change shapes. RequestObjectUserTarget and its save variant stand
 * outside the RequestObject hierarchy and have no MakeHash, so their hash and session_id must be
 * set directly; the response types wrap PlayerDataCore or common user data.
 */
using UnityEngine;

[System.Serializable]
public class RequestObjectUserAdd
{
	public string client_id;
	public string name;
	public PlayerDataCore data;
}

[System.Serializable]
public class RequestObjectUserTarget
{
	public string client_id;
	public string server_id;
	public string target_client_id;
	public string target_server_id;
	public string session_id;
	public string hash;
}

[System.Serializable]
public class RequestObjectUserSave : RequestObjectUserTarget
{
	public string name;
	public PlayerDataCore data;

	public void CopyTargetClientIdServerId()
	{
		// Copies the caller's own ids into the target fields; a null client_id or server_id throws
		// NullReferenceException from ToString.
		target_client_id = client_id.ToString ();
		target_server_id = server_id.ToString ();
	}
}

[System.Serializable]
public class ResponseObjectUserData : ResponseObjectData 
{
	public PlayerDataCore data;
}

[System.Serializable]
public class ResponseObjectUserLoadData : ResponseObjectUserCommonData
{
	public	PlayerDataCore	data;
}

[System.Serializable]
public class RequestObjectUserName : RequestObject
{
	public string name;
}

[System.Serializable]
public class ResponseObjectUserSave : ResponseObject
{
	public	ResponseObjectUserCommonData	data;
}

[System.Serializable]
public class ResponseObjectUserLoad : ResponseObject
{
	public	ResponseObjectUserLoadData	data;
}

[System.Serializable]
public class ResponseObjectTime : ResponseObject
{
	public ResponseObjectTimeNow data;
}

[System.Serializable]
public class ResponseObjectTimeNow
{
	public string now;
}
