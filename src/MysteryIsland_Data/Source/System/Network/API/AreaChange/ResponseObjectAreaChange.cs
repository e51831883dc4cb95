/*
 * Area change response whose payload carries the weather and the current time as strings.
 */
using UnityEngine;

[System.Serializable]
public class ResponseObjectAreaChange : ResponseObject{
	
	public ResponseObjectAreaChangeData data;
}

[System.Serializable]
public class ResponseObjectAreaChangeData 
{
	public string weather;// 天気
	public string now; // 時間
}
