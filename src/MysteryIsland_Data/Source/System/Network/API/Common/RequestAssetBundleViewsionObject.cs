/*
 * Asset bundle version lookup: the request adds an integer os to the session request, and the
 * response returns an array of version records.
 */
using UnityEngine;

[System.Serializable]
public class RequestAssetBundleViewsionObject:RequestObject{
	public	int	os;
}

[System.Serializable]
public class ResponseAssetBundleVersionData
{
	public string id;
	public string name; 
	public string path;
	public string version;
	public string created_at;
	public string updated_at;
}

[System.Serializable]
public class ResponseAssetBundleVersionObject : ResponseObject{
	
	public ResponseAssetBundleVersionData[] data;
}
