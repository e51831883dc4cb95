/*
 * Plays a character-shaped iris-out and then rebuilds the stage's normal characters. Exec
 * instantiates CharHoleOut, renamed IrisOut, starts its tweens and schedules a sound after 0.25
 * seconds. When the scale tween ends, OnFadeInComplete shows the cover and starts IrisInAnimation.
 * That coroutine starts an instant black fade-out, destroys IrisOut and finishes the command.
 * While mystery progress is below 7, it then swaps the event characters for NPCs placed from
 * master data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// アイリスアウトコマンド
/// </summary>
public class CommandIrisOut : EventCommand
{
	public static readonly string Id = typeof(CommandIrisOut).Name.Replace(Tag, string.Empty);

	private GameObject charHole;
	/// <summary>
	/// <param name="0">キャラクター名</param>
	/// </summary>
	public override void Exec()
	{
		eventManager.Status = EventManager.StatusType.Wait;
		

		// アイリスアウト生成
		charHole = Instantiate(ResourceManager.Load("Prefabs/Effect/CharHoleOut")) as GameObject;
		// CommandIrisIn and CommandEventFade look up this name to destroy the object.
		charHole.name = "IrisOut";
		charHole.SetActive(false);
		// charパスマスク適応
		charHole.transform.FindChild("Animation/GameObject/Char").GetComponent<UISprite>().spriteName = param[0].ToLower() + "_hole";
		// カバー不要
		charHole.transform.FindChild("Cover").gameObject.SetActive(false);

		// アニメーション再生
		TweenScale anim = charHole.transform.FindChild("Animation").GetComponent<TweenScale>();
		// EventDelegate.Set replaces any existing finish callbacks, so only OnFadeInComplete runs
		// when the scale tween ends.
		EventDelegate.Set(anim.onFinished , OnFadeInComplete);
		anim.PlayForward();
		charHole.GetComponent<TweenAlpha>().PlayForward();
		
		charHole.SetActive(true);
		// Invoke calls PlaySe by its name as a string, so renaming the method silently drops the
		// sound.
		Invoke("PlaySe" , 0.25f);
	}

	private void PlaySe()
	{
		SoundManager.Instance.PlaySe(SoundManager.SeName.IrisOut , 1.0f , 1.0f );
	}
	
	public void OnFadeInComplete()
	{
		// カバー出現
		charHole.transform.FindChild("Cover").gameObject.SetActive(true);
		StartCoroutine(IrisInAnimation());
	}

	public IEnumerator IrisInAnimation()
	{
		yield return new WaitForSeconds(0.3f);

		// A zero-duration black fade-out is started with a callback that does nothing. One frame
		// passes before the hole is destroyed.
		CommonFunc.FadeOut((string s) => { return; }, null, 0f, true, Color.black, true);
		yield return null;

		Destroy(GameObject.Find("IrisOut"));
		eventManager.Status = EventManager.StatusType.Command;
		Finish();

		if( PlayerDataCenter.PlayerData.MysteryProgress < 7 ){
			if (CommonFunc.GetSceneRootTran().FindChild("EventCharactor") != null) {
				GameObject eventCharactor = CommonFunc.GetSceneRootTran().FindChild("EventCharactor").gameObject;
				if (eventCharactor != null) {
					Destroy(eventCharactor);
				}
			}
			// メインのキャラを出現させる。
			CommonFunc.GetSceneRootTran().FindChild("Charactor").gameObject.SetActive(true);

			GameObject charRoot = GameObject.Find("Charactor");
			if(charRoot != null)
			{
				for (int i = 0; i < charRoot.transform.childCount; ++i)
				{
					var deleteObj = charRoot.transform.GetChild(i).gameObject;
					// Only children whose names contain Event_ are kept. Every other character
					// under Charactor is destroyed and rebuilt below.
					if(deleteObj.name.Contains("Event_") == false)
					{
						Destroy(deleteObj);
					}
				}
			}
			
			/// 謎進行度によって正しい位置に配置する。
			StageData stageData = PlayerDataCenter.StageData(Application.loadedLevelName);

			/// マスタに存在しないnpcは表示しない
			Dictionary<string , NpcData > npcList = PlayerDataCenter.NpcList;

			Dictionary<string, AreaData> areaData = PlayerDataCenter.StageData(Application.loadedLevelName).GetAreaDataList();

			int right = int.Parse(stageData.RightOpenArea.Replace("R",string.Empty));
			int left = int.Parse(stageData.LeftOpenArea.Replace("L",string.Empty));

			// Each open area adds 294 units. For example, with R02 and L01, rightLimit = 294*2+294
			// = 882 and leftLimit = -294*1+294-200 = -200.
			int rightLimit = 294 * right + 294;
			int leftLimit = - 294 * left + 294 - 200;

			Transform buildingAreaTran = CommonFunc.GetSceneRootTran().gameObject.transform.FindChild("Building");

			foreach(string key in npcList.Keys ){

				/// フレンドチャレンジで入手できないキャラはシステムを見て出すかだしゃないか決める。
				int charaNo = int.Parse(key.Replace("Char",string.Empty)) - 1;	//システムで云うと0オリジンが良い。
				if( charaNo >= CommonConstSystem.SYSTEM_CHAR_LIST.Length ){
					continue;
				}
				if( CommonFunc.SystemOpenCheckSystem( CommonConstSystem.SYSTEM_CHAR_LIST[ charaNo ] ) == false ){
					continue;
				}

				if (MasterDataCenter.getMasterCharaPosition.ContainsKey(key) == false) {
					continue;
				}

				/// MasterCharaPosition
				MasterCharaPosition mcp = MasterDataCenter.getMasterCharaPosition[key][ PlayerDataCenter.PlayerData.MysteryProgress ];

				// 宿神種の場合は処理を変える　種を全部大図書館に出す仮措置
				if(PlayerDataCenter.PlayerData.EventStatus == CommonFunc.EventState.KEYQUEST_BEFORE_EVENT){
					mcp.secondary = true;
				}

				Debug.Log( mcp.meter_id + " " + mcp.area_id + " " + key + "\n" + mcp.secondary );

				// Only NPCs whose master position lies in the scene that is currently loaded are
				// shown.
				if (mcp.area_id == Application.loadedLevelName){
					/// MasterCharaActionPattern 
					MasterCharaActionPattern action = MasterDataCenter.getMasterCharaActionPattern[ mcp.action_pattern ];

					// PosX
					int pos_x = 0;
					int offset = 0;
					// The offset is reset for each NPC and stays 0 unless a positive pos_x1 places
					// the NPC around its house.
					mcp.offset = 0;

					// With point_type1 of 1 and a house, a negative pos_x1 picks a random x across
					// the open range; otherwise x falls within pos_x1 of the house building. For
					// example, a house at x 500 with pos_x1 100 gives Random.Range(400, 600),
					// which is 400 to 599. Without a house, point_type2 of 2 uses pos_x2, and
					// anything else warns and uses 0.
					if(mcp.point_type1 == 1 )
					{
						if(npcList[key].IsHouse)
						{
							foreach( string areaKey in areaData.Keys)
							{
								// A house only counts if its building id appears in this stage's
								// area data; otherwise x stays 0.
								if(npcList[key].HouseId == areaData[areaKey].BuildingId)
								{
									string prefabName = MasterDataCenter.getMasterBuilding[ npcList[key].HouseId ].PrefabName;
									offset = (int)buildingAreaTran.FindChild( prefabName ).localPosition.x;
									
									if (Mathf.Sign(mcp.pos_x1) == -1f)
									{
										pos_x = Random.Range(leftLimit, rightLimit);
									}
									else
									{
										mcp.offset = offset;
										pos_x = Random.Range(-mcp.pos_x1 + offset , mcp.pos_x1 + offset);
									}
								}
							}
						}
						else if( mcp.point_type2 == 2 )
						{
							pos_x = mcp.pos_x2;
						}
						else
						{
							Debug.LogWarning( "MasterCharaPosition " + npcList[key].NpcId );
							pos_x = 0;
						}
					}
					else if( mcp.point_type1 == 2 )
					{
						pos_x = mcp.pos_x1;
					}
					CommonFunc.ShowChara( key , new Vector3( pos_x ,npcList[key].Pos.y , npcList[key].Pos.z)  , action , mcp );
				}
			}

			/// 解放されているキーを使用して再計算
			SingletonMonoBehaviour<EventQuestManager>.Instance.UpdateEventQuest();
			SingletonMonoBehaviour<EventQuestManager>.Instance.ReceptionSceneCange();
		}
	}
}
