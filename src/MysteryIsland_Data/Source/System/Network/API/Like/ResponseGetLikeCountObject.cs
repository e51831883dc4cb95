/*
 * Like count response carrying a name, a like count and a favourite flag, all as strings.
 */
using UnityEngine;

[System.Serializable]
public class ResponseGetLikeCountData
{
	public string name;
	public string like_count;
	public string is_favorite;
	
}

[System.Serializable]
public class ResponseGetLikeCountObject : ResponseObject
{
	
	public  ResponseGetLikeCountData data;
	
}
