/*
 * Runs an event from a talk script. With the talk held in Wait, it loads the event named by
 * param[0], hides its own GameObject, then restores Command status and finishes.
 */
using UnityEngine;

public class CommandCallEvent : Command {
	public static readonly string Id = typeof( CommandCallEvent ).Name.Replace( Tag, string.Empty );

  public override void Exec() {

    talk.Status = TalkManager.StatusType.Wait;

    var event_id = param[ 0 ];
    CommonFunc.GetGameMain().GetComponent<EventManager>().LoadEventData(event_id);
    gameObject.SetActive( false );

    talk.Status = TalkManager.StatusType.Command;
    Finish();
  }
}
