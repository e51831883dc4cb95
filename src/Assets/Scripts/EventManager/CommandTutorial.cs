/*
 * Runs a tutorial step inside an event. Exec pauses the event manager, starts the tutorial named
 * by param[0], adjusts the UI and, for some tutorial numbers, starts a watcher coroutine. Each
 * watcher polls every half second and places or removes a pointing hand on the objects the player
 * should touch. EndTutorial restores event status and finishes once level-up, item and experience
 * effects are gone, and polls for them otherwise.
 */
using UnityEngine;
using System;
using System.Collections;


/// <summary>
/// チュートリアル
/// </summary>
public class CommandTutorial : EventCommand
{
    public static readonly string Id = typeof(CommandTutorial).Name.Replace(Tag, string.Empty);

	private GameObject eventBg;

	#region 初期化
	public override void Exec()
	{
		// The event manager stays in Wait until EndTutorial sets it back to Command.
		eventManager.Status = EventManager.StatusType.Wait;

		string tutorialNo = param[0];

		// The tutorial number checks below read CommonFunc.TutorialNo as it stands after this
		// call.
		CommonFunc.StartTutorial(tutorialNo);

		//カース対応
		if(CommonFunc.TutorialNo == "3015100300")
		{
			// For this tutorial number the talk window and the UI are hidden; every other number
			// shows the UI.
			CommonFunc.GetUIRoot().transform.FindChild("TalkWindow").gameObject.SetActive(false);
			CommonFunc.GetUIRoot().SendMessage("ShowUI", false,SendMessageOptions.DontRequireReceiver);
		}
		else
			CommonFunc.GetUIRoot().SendMessage("ShowUI", true,SendMessageOptions.DontRequireReceiver);
		
		// The event background is hidden during the tutorial and kept in eventBg so EndTutorial
		// can show it again.
		eventBg = CommonFunc.GetUIRoot().transform.FindChild("EventBg").gameObject;
		if(eventBg != null)
		{
			eventBg.SetActive(false);
		}
		
		CommonFunc.gameState = CommonFunc.GameState.NORMAL;
		
		if(CommonFunc.TutorialNo == "3015100012")
		{
			StartCoroutine(CheckFieldRidge());
		}

		if(CommonFunc.TutorialNo == "3015100000" || CommonFunc.TutorialNo == "3015100074")
		{
			StartCoroutine(CheckFieldRidgeEmpty());
		}

		if(CommonFunc.TutorialNo == "3015100011")
		{
			StartCoroutine(CheckFieldRidgeSeed());
		}
	}
	#endregion


	#region ハンド表示のチェック

	/// <summary>
	/// 収穫できる畑に移動を促す矢印のHandーを作成する
	/// </summary>
	public void StartLoggingAction(Transform targetTran)
	{
		StartCoroutine(LoggingAction(targetTran));
	}

	/// <summary>
	/// Loops every 0.5 s while a tutorial is active and the target exists; the hand shows only when
	/// no harvest balloon is open, nothing is dragged and the target's LoggingManager reports
	/// ready, and is removed otherwise.
	/// </summary>
	IEnumerator LoggingAction(Transform targetTran)
	{
		while(CommonFunc.TutorialNo != null && targetTran != null)
		{
			if(CommonFunc.GetUIRoot().transform.FindChild("HarvestBalloon") == null &&
			   CommonFunc.dragItem == null
			    && targetTran.GetComponent<LoggingManager>().IsReady == true)
			{
				if(targetTran.FindChild("Hand") == null)
				{	
					GameObject obj = CommonFunc.CreateHand(targetTran, new Vector3(-190, 80, 0), false);	
					
					obj.transform.SetLocalScaleX(-1);
				}
			}
			else
			{
				if(targetTran.FindChild("Hand") != null)
					UnityEngine.Object.Destroy(targetTran.FindChild("Hand").gameObject);
			}
			
			
			yield return new WaitForSeconds(0.5f);
		}
	}

	/// <summary>
	/// Starts the check SelectItem[Seed,Material].
	/// Stockの中から、種を文化素材に移動を促す矢印のHandーを作成する
	/// </summary>
	public void StartWorkShopAction(Transform targetTran)
	{
		StartCoroutine(WorkShopAction(targetTran));
	}
	
	/// <summary>
	/// Shows the hand while neither the work window is open nor an item sits in the drop area, and
	/// removes it as soon as either appears; it stops only when TutorialNo becomes null.
	/// </summary>
	IEnumerator WorkShopAction(Transform targetTran)
	{
		
		while(CommonFunc.TutorialNo != null)
		{
			if(CommonFunc.GetUIRoot().transform.FindChild("WorkWindow") == null  && targetTran.FindChild("DropWorkItemArea/WorkShopDropItem") == null)
			{
				if(targetTran.FindChild("Hand") == null)
				{				
					CommonFunc.CreateHand(targetTran, new Vector3(175,400, 0), false);
				}
			}
			else
			{
				if(targetTran.FindChild("Hand") != null)
					UnityEngine.Object.Destroy(targetTran.FindChild("Hand").gameObject);
			}
			
			yield return new WaitForSeconds(0.5f);
		}
	}

	/// <summary>
	/// チュートリアルの収穫の矢印ハンドを表示
	/// </summary>
	public void StartCheckCollecting(Transform targetTran)
	{
		StartCoroutine(CheckCollecting(targetTran));
	}
	
	/// <summary>
	/// Same polling as the other hand loops, but it also adds a ripple effect; the else branch
	/// removes only the hand, so a ripple once created stays.
	/// </summary>
	IEnumerator CheckCollecting(Transform targetTran)
	{
		while(CommonFunc.TutorialNo != null)
		{
			if(CommonFunc.GetUIRoot().transform.FindChild("SelectItem") == null && CommonFunc.dragItem == null)
			{
				if(targetTran.FindChild("Hand") == null)
				{				
					CommonFunc.CreateHand(targetTran, new Vector3(200,150, 0), false);
				}
				
				if(targetTran.FindChild("EffectRipple") == null)
				{				
					CommonFunc.CreateRipple(targetTran, new Vector3(0,80, 0), false);
				}
				
			}
			else
			{
				if(targetTran.FindChild("Hand") != null)
					UnityEngine.Object.Destroy(targetTran.FindChild("Hand").gameObject);
			}
			
			yield return new WaitForSeconds(0.5f);
		}
	}


	/// <summary>
	/// Starts the check field ridge.
	/// </summary>
	public void StartCheckFieldRidgeSeed()
	{
		StartCoroutine(CheckFieldRidgeSeed());
	}
	
	/// <summary>
	/// Points at the first empty ridge while no seed picker is open and nothing is dragged, and
	/// stops polling once every ridge has a crop; unlike the other two ridge watchers it does not
	/// call CommonFunc.EndTutorial.
	/// </summary>
	IEnumerator CheckFieldRidgeSeed()
	{
		bool flg = true;
		
		System.Collections.Generic.List<FieldRidgeManager> fieldRidgeList = new System.Collections.Generic.List<FieldRidgeManager>();
		Transform ground = CommonFunc.GetSceneRootTran().FindChild("GroundObject");
		
		// Only direct children of GroundObject whose names start with FieldRidge are watched; the
		// list is built once, so ridges added later are not seen.
		foreach (Transform tran in ground)
		{
			if(tran.name.IndexOf("FieldRidge") == 0)
			{
				fieldRidgeList.Add(tran.GetComponent<FieldRidgeManager>());
			}
		}
		
		
		while(flg)
		{
			int count = 0;
			bool handFlg = false;
			
			if(CommonFunc.GetUIRoot().transform.FindChild("SelectSeed") == null && CommonFunc.dragItem == null)
			{

				for(int i=0; i<fieldRidgeList.Count; i++)
				{
					if(fieldRidgeList[i].CropManager == null)
					{
						if(!handFlg)
						{
							if(fieldRidgeList[i].transform.FindChild("Hand") == null)
							{	
								CommonFunc.CreateHand(fieldRidgeList[i].transform, new Vector3(210, 0, 0), false);							
							}
							
							handFlg = true;
						}
					}
					else
					{
						if(fieldRidgeList[i].transform.FindChild("Hand") != null)
							UnityEngine.Object.Destroy(fieldRidgeList[i].transform.FindChild("Hand").gameObject);
						
						count++;
					}
				}
			}
			else
			{
				// While the seed picker is open or an item is dragged all hands are cleared and
				// count stays 0, so the loop cannot end on this pass unless there are no ridges.
				for(int i=0; i<fieldRidgeList.Count; i++)
				{

					if(fieldRidgeList[i].transform.FindChild("Hand") != null)
						UnityEngine.Object.Destroy(fieldRidgeList[i].transform.FindChild("Hand").gameObject);

				}
			}
			
			
			// Three ridges with two planted give count 2 and one hand; when the third is planted
			// count reaches 3 and the loop ends. With no ridges 0 equals 0 and it ends at once.
			if(count == fieldRidgeList.Count)
			{
				flg = false;
				
				for(int i=0; i<fieldRidgeList.Count; i++)
				{
					if(fieldRidgeList[i].transform.FindChild("Hand") != null)
						UnityEngine.Object.Destroy(fieldRidgeList[i].transform.FindChild("Hand").gameObject);
				}
				
				flg = false;
			}
			
			yield return new WaitForSeconds(0.5f);
		}
	}

	
	/// <summary>
	/// Counts empty ridges, points at the first planted ridge while no wait-time gauge is shown,
	/// and ends the tutorial once every ridge is empty.
	/// </summary>
	IEnumerator CheckFieldRidgeEmpty()
	{
		bool flg = true;
		
		System.Collections.Generic.List<FieldRidgeManager> fieldRidgeList = new System.Collections.Generic.List<FieldRidgeManager>();
		Transform ground = CommonFunc.GetSceneRootTran().FindChild("GroundObject");
		
		foreach (Transform tran in ground)
		{
			if(tran.name.IndexOf("FieldRidge") == 0)
			{
				fieldRidgeList.Add(tran.GetComponent<FieldRidgeManager>());
			}
		}
		
		
		while(flg)
		{
			int count = 0;
			bool handFlg = false;			
			{
				for(int i=0; i<fieldRidgeList.Count; i++)
				{
					if(fieldRidgeList[i].CropManager == null)
					{
						if(fieldRidgeList[i].transform.FindChild("Hand") != null)
							UnityEngine.Object.Destroy(fieldRidgeList[i].transform.FindChild("Hand").gameObject);
						
						count++;
					}
					else if(!handFlg
					        && CommonFunc.GetUIRoot().transform.FindChild("WaitTimeGauge") == null)
					{
						handFlg = true;
						
						if(fieldRidgeList[i].transform.FindChild("Hand") == null)
						{	
							CommonFunc.CreateHand(fieldRidgeList[i].transform, new Vector3(250, 0, 0), false);							
						}
					}
				}
			}
			
			if(count == fieldRidgeList.Count)
			{
				flg = false;
				
				for(int i=0; i<fieldRidgeList.Count; i++)
				{
					if(fieldRidgeList[i].transform.FindChild("Hand") != null)
						UnityEngine.Object.Destroy(fieldRidgeList[i].transform.FindChild("Hand").gameObject);
				}
				
				CommonFunc.EndTutorial();
			}
			
			yield return new WaitForSeconds(0.5f);
		}
	}

	/// <summary>
	/// Starts the check field ridge.
	/// </summary>
	public void StartCheckFieldRidge()
	{
		StartCoroutine(CheckFieldRidge());
	}

	/// <summary>
	/// Counts ridges whose crop is COMPLETE, points at the first ridge that is not, unless a
	/// wait-time gauge is shown, and ends the tutorial when all are complete.
	/// </summary>
	IEnumerator CheckFieldRidge()
	{
		bool flg = true;

		System.Collections.Generic.List<FieldRidgeManager> fieldRidgeList = new System.Collections.Generic.List<FieldRidgeManager>();
		Transform ground = CommonFunc.GetSceneRootTran().FindChild("GroundObject");

		foreach (Transform tran in ground)
		{
			if(tran.name.IndexOf("FieldRidge") == 0)
			{
				fieldRidgeList.Add(tran.GetComponent<FieldRidgeManager>());
			}
		}


		while(flg)
		{
			int count = 0;
			bool handFlg = false;

			{
				for(int i=0; i<fieldRidgeList.Count; i++)
				{
					if(fieldRidgeList[i].CropManager != null && fieldRidgeList[i].CropManager.CropGrowStatus == CommonConst.CropGrowStatus.COMPLETE)
					{
						if(fieldRidgeList[i].transform.FindChild("Hand") != null)
							UnityEngine.Object.Destroy(fieldRidgeList[i].transform.FindChild("Hand").gameObject);

						count++;
					}
					else if(!handFlg
						&& CommonFunc.GetUIRoot().transform.FindChild("WaitTimeGauge") == null)
					{
						handFlg = true;

						if(fieldRidgeList[i].transform.FindChild("Hand") == null)
						{	
							CommonFunc.CreateHand(fieldRidgeList[i].transform, new Vector3(210, 0, 0), false);							
						}
					}
				}
			}


			if(count == fieldRidgeList.Count)
			{
				flg = false;

				for(int i=0; i<fieldRidgeList.Count; i++)
				{
					if(fieldRidgeList[i].transform.FindChild("Hand") != null)
						UnityEngine.Object.Destroy(fieldRidgeList[i].transform.FindChild("Hand").gameObject);
				}

				CommonFunc.EndTutorial();
			}

			yield return new WaitForSeconds(0.5f);
		}
	}
	#endregion

	#region チュートリアル終了
	/// <summary>
	/// Finishes the command only when no level-up window, item effect or experience star is under
	/// the UI root, or when a tutorial is active at mystery progress 1; otherwise it polls through
	/// EffectEndCheck, which calls back here.
	/// </summary>
	public void EndTutorial()
	{
		// & binds tighter than ||, so the three absence checks are combined first and the progress
		// test can override them; & also evaluates all three lookups.
		if( (CommonFunc.GetUIRoot().transform.FindChild("LvUpWindow") == null)&
		   (CommonFunc.GetUIRoot().transform.FindChild("EffectItem") == null)&
		   (CommonFunc.GetUIRoot().transform.FindChild("ExpStar") == null)
		   || (CommonFunc.TutorialNo != null && PlayerDataCenter.PlayerData.MysteryProgress == 1))
		{
			//カース(持ち越しの場合呼ばない)
		    if(CommonFunc.TutorialNo == "3015100300")
			{
				CommonFunc.GetUIRoot().SendMessage("ShowUI", false,SendMessageOptions.DontRequireReceiver);
			}
			
			if(eventBg != null)
			{
				eventBg.SetActive(true);
			}

			eventManager.Status = EventManager.StatusType.Command;
			CommonFunc.gameState = CommonFunc.GameState.EVENT;
			
			Finish();
		}
		else
		{
			StartCoroutine(EffectEndCheck());
		}
	}
	
	/// <summary>
	/// Re-tests the same condition every 0.3 s and re-enters EndTutorial once it holds, which then
	/// finishes the command.
	/// </summary>
	IEnumerator EffectEndCheck()
	{
		bool flg = true;
		
		
		while(flg)
		{
			if( (CommonFunc.GetUIRoot().transform.FindChild("LvUpWindow") == null)&
			   (CommonFunc.GetUIRoot().transform.FindChild("EffectItem") == null)&
			   (CommonFunc.GetUIRoot().transform.FindChild("ExpStar") == null)
			   || (CommonFunc.TutorialNo != null && PlayerDataCenter.PlayerData.MysteryProgress == 1))
			{
				flg = false;
				EndTutorial();
			}

			
			yield return new WaitForSeconds(0.3f);
		}
	}
	#endregion
	

	#region シーンチェンジ後のチュートリアル再開
	/// <summary>
	/// Puts the game back into EVENT state and ends the tutorial through CommonFunc, without
	/// finishing this command.
	/// </summary>
	public void SceneChangeEnd()
	{
		CommonFunc.gameState = CommonFunc.GameState.EVENT;
		CommonFunc.EndTutorial();
	}
	#endregion
}
