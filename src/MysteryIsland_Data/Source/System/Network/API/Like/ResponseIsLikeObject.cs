/*
 * Like status response whose payload holds a single boolean is_like.
 */
using UnityEngine;

[System.Serializable]
public class ResponseIsLikeObjectData
{
	public bool	is_like;
}

[System.Serializable]
public class ResponseIsLikeObject : ResponseObject
{
	
	public ResponseIsLikeObjectData  data;
	
}
