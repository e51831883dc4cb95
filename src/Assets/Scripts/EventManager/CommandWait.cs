/*
 * Pauses the event for the number of seconds in param[0], then returns the event manager to
 * Command and finishes.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Command wait.
/// </summary>
public class CommandWait : EventCommand
{
	public static readonly string Id = typeof(CommandWait).Name.Replace(Tag, string.Empty);

	#region 初期化
	public override void Exec()
	{
		// 処理を停止
		float waitTime = float.Parse(param[0]);

		eventManager.Status = EventManager.StatusType.Wait;
		
		StartCoroutine(Wait (waitTime));
	}

    public IEnumerator Wait(float time)
	{
		yield return new WaitForSeconds(time);

		eventManager.Status = EventManager.StatusType.Command;

		Finish();
    }      
	#endregion	
}
