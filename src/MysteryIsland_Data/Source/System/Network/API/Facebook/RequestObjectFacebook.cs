/*
 * Facebook link request that sends the user's and the friends' Facebook ids and is answered with
 * common user data.
 */
using UnityEngine;


[System.Serializable]
public class RequestObjectFacebook : RequestObject
{
	public string facebook_id;
	public string[] friend_facebook_id;
	
}

[System.Serializable]
public class ResponseObjectFacebook : ResponseObject
{
	public ResponseObjectUserCommonData data;
}
