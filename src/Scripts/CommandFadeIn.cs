/*
 * Fade-in talk command that holds the talk in Wait. It finishes at once if the talk scene change
 * flag is set; otherwise it finishes when a 0.5 second fade calls back. Finishing restores Command
 * status.
 */
using UnityEngine;

public class CommandFadeIn : Command {
	public static readonly string Id = typeof( CommandFadeIn ).Name.Replace( Tag, string.Empty );

	public GameObject fade;

  public override void Exec() {
    talk.Status = TalkManager.StatusType.Wait;
    
    if(CommonFunc.talkSceneChangeFlg)
    {
        OnFadeInComplete();
    }
    else
    {
      CommonFunc.FadeIn(OnFadeInComplete, null, 0.5f, true, default(Color), true);
  }
	}
	
	public void OnFadeInComplete(string param = "") {
    talk.Status = TalkManager.StatusType.Command;
    Finish();
	}
}
