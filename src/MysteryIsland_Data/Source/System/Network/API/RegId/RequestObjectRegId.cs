/*
 * Device token registration: the request and the response each carry one device_token string.
 */
using UnityEngine;

[System.Serializable]
public class RequestObjectRegIdData : RequestObject
{
	public string device_token;
}

[System.Serializable]
public class ResponceObjectRegIdData : ResponseObject
{
	public	string	device_token;
}
