/*
 * Plays a sound, shows an episode label and a title looked up by param[0] through the fader,
 * returns the event manager to Command status after two seconds, then after two more restores
 * scene music and finishes.
 */
using System.Collections;
using UnityEngine;
using System;
using System.Collections.Generic;

public class CommandShowTitle : EventCommand
{
	public static readonly string Id = typeof(CommandShowTitle).Name.Replace(Tag, string.Empty);

	public override void Exec()
	{
		eventManager.Status = EventManager.StatusType.Wait;

		StartCoroutine(ShowTitle());
	}
	
	public IEnumerator ShowTitle()
	{
		SoundManager.Instance.PlaySe(SoundManager.SeName.QuestTitle,1,1);

		FaderController fc = FaderController.GetFader();

		if(fc != null)
		{
			string id = param[0].Trim();

			Debug.Log("param : "+param[0]);

			Debug.Log("id : "+id);
			Debug.Log("MasterDataCenter.getMasterMeterText[1].Id : "+MasterDataCenter.getMasterMeterText["1"].Id);
			Debug.Log("MasterDataCenter.getMasterMeterText[1].Title : "+MasterDataCenter.getMasterMeterText["1"].Title);

			string title = MasterDataCenter.getMasterMeterText[id].Title;

			// Progress 0 gives "Episode-1"; literal backslash-n pairs in the master text become
			// real line breaks.
			fc.SetEventTitleCall("Episode-" + (PlayerDataCenter.PlayerData.MysteryProgress + 1), title.Replace("\\n","\n"));
		}
		
		yield return new WaitForSeconds(2.0f);

		eventManager.Status = EventManager.StatusType.Command;
		
		yield return new WaitForSeconds(2.0f);

		CommonFunc.PlaySceneBgm();

		Finish();
	}
}
