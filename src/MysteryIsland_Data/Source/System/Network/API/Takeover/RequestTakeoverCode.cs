/*
 * Takeover code shapes: the request sends a code, and the response returns its id, code and limit
 * time.
 */
using UnityEngine;
[System.Serializable]
public class RequestTakeover : RequestObject {
	public string code;
}

[System.Serializable]
public class ResponseTakeOverCode : ResponseObject{
	
	public ResponseTakeOverCodeData data;
	
}

[System.Serializable]
public class ResponseTakeOverCodeData{
	public string id;
	public string code;
	public string limit_date_time;
}
