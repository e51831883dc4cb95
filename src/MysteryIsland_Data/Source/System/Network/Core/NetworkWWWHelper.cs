/*
 * Tracks one WWW download from a coroutine. Request counts an attempt and yields frame by frame
 * until the download finishes or the accumulated Time.deltaTime reaches timeOutTime; it then sets
 * IsDone. IsDone also turns true on timeout, so callers must check IsTimeOut. Reset clears both
 * flags but not the attempt count.
 */
using UnityEngine;
using System.Collections;

public class NetworkWWWHelper
{

	private bool timeOut;//　タイムアウトかどうか
	private bool isDone;
	
	private	int	tryCount;
	private	int	tryCountMax;
	
	public int	sequence;//URLシーケンス

	public NetworkWWWHelper()
	{
		Reset ();
		tryCount = 0;
		tryCountMax = 3;
	}
	
	public bool IsTimeOut
	{
		get{
			return timeOut;
		}
	}
	
	public bool IsTrialError
	{
		get{
			// With the default maximum of 3, the fourth Request call makes this true.
			return tryCount > tryCountMax;	
		}
	}
	
	public int TryCount
	{
		get{
				return tryCount;
		}
	}
	
	public bool IsDone
	{
		get{
			return isDone;
		}
	}

	public void SetTryCountMax(int max){
		tryCountMax = max;
	}
	
	public void Reset(){
		isDone = false;
		timeOut = false;
	}
	
	public IEnumerator Request(WWW www, float timeOutTime=15f)
	{
		isDone = false;
		float timer = 0f;
		timeOut = false;
				
		tryCount ++;
		
		while( !www.isDone )
		{
			if(timer < timeOutTime)
			{
				yield return null;
			}else{
				Debug.LogWarning("Request TimeOut");
				timeOut = true;
				break;
			}
			timer += Time.deltaTime;
		}
		
		yield return null;
		
		isDone = true;
	}
}
