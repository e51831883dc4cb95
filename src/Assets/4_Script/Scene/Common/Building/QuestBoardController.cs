/*
 * Drives the quest board building's three boards: random quests, NPC request quests and the
 * key/mystery quest. Start clones one NPC icon per resident master entry, then UpdateKeyQuestBord
 * and UpdatePeopleQuestBoard set icons, marks and effects from player data; Start does not refresh
 * the random board. The mystery quest switches among four effect layouts through
 * SetKeyQuestBoardObject, and a second ButtonScale on KeyQuest is added when the board is usable
 * and removed during cooldown. mysteryQuestCoolTimeFlg, set while a cooldown is shown, lets Update
 * start the reveal animation once the stored end time passes. Click handlers pass a touch check,
 * play a sound and open windows or start events.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class QuestBoardController : MonoBehaviour {

	/// <summary>
	/// The random board's children are looked up as Quest0, Quest1 and so on, and KeyQuest's
	/// children Quest, Check, Excl, KeyQuestBg and mk_mystery_stay are toggled by name.
	/// </summary>
	public GameObject randomQuestBoard;
	public GameObject PeopleQuestBoard;
	public GameObject KeyQuest;
	public Transform peopleQuestGridTran;
	/// <summary>
	/// Template NPC icon: Start reuses it as the first icon and clones it for the rest.
	/// </summary>
	public GameObject peopleQuestObj;

	//ミステリークエスト関連
	[Header("ミステリークエスト")]
	public GameObject cooltTimeShotCutEffect; //クールタイム中の注目演出
	public GameObject mysteryQuestEffect; // ミステリークエストボードの親
	/// <summary>
	/// Each array lists the objects to show for one layout; SetKeyQuestBoardObject turns on exactly
	/// those among the children of mysteryQuestEffect and KeyQuest.
	/// </summary>
	public GameObject[] mysteryQuestStayEffect; //ミステリークエストをCloseCloseCloseの状態にする
	public GameObject[] mysteryQuestCloseEffect; //ミステリークエストをOpenOpenOpenの状態にする
	public GameObject[] mysteryQuestOpenReverseEffect; //ミステリークエストをOpenOpenCloseの状態にする
	public GameObject[] mysteryQuestOpenEffect; //ミステリークエストをCloseCloseOpenの状態にする
	/// <summary>
	/// Set while a cooldown is shown; OpenAnim and MysteryQuestCoolTimeEnd clear it first, so the
	/// end of a cooldown is handled once.
	/// </summary>
	private bool mysteryQuestCoolTimeFlg;

	// Use this for initialization
	public void Start () {

		//常設依頼NPCの親を作成
		Dictionary<string, MasterResidentQuestBoard> residentList = MasterDataCenter.getMasterResidentQuestBoard;
		// Keys are parsed and sorted as numbers so "10" comes after "9", which a string sort would
		// not do; a non-numeric key makes int.Parse throw.
		List<int> charIdList = new List<int>();
		foreach(string key in residentList.Keys){
			charIdList.Add(int.Parse(key));
		}
		charIdList.Sort();

		for (int i = 0; i < charIdList.Count; i++) {
			GameObject chara = null;
			// The first entry reuses the template; with an empty master list the template is left
			// as it is.
			if(i != 0){
				chara = GameObject.Instantiate(peopleQuestObj);
			}else{
				chara = peopleQuestObj;
			}
			//頂いたIDからキャラのIDを算出
			string intNpcName = residentList[charIdList[i].ToString()].CharId;
			// E.g. CharId "Char07" parses to 7 and gives sprite A_qb_NPC_p07_1; the object is
			// named Char07 so UpdatePeopleQuestBoard can find it by its NpcList key.
			int NpcCharaId = int.Parse(intNpcName.Replace("Char",""));
			chara.transform.parent = peopleQuestGridTran;
			chara.transform.localScale = Vector3.one;
			chara.name = intNpcName;
			chara.GetComponent<UISprite>().spriteName = "A_qb_NPC_p" + string.Format("{0:d2}", NpcCharaId)+"_1";
			// Icons start hidden; UpdatePeopleQuestBoard shows only those whose NPC has a house.
			chara.SetActive(false);
		}
		peopleQuestGridTran.GetComponent<UIGrid>().Reposition();

		//初期処理
		UpdateKeyQuestBord();
		UpdatePeopleQuestBoard();

	}
	
	public void ShowKeyQuestEvent(){
		//鍵クエスト解放
		GameObject keyOn = KeyQuest.transform.FindChild("Quest").gameObject;
		GameObject keyExcl = KeyQuest.transform.FindChild("Excl").gameObject;
		keyOn.SetActive(true);
		keyExcl.SetActive(true);
	}

	//常設依頼のアイコンにチェックマークをつけるか
	public bool CheckOrderItem(string itemId, string itemCount){
		// E.g. 3 held against "5" returns false; itemCount must be an integer string or int.Parse
		// throws.
		int itemNum = PlayerDataCenter.PlayerItemData.GetItemCount(itemId);
		if(itemNum >= int.Parse(itemCount)){
			return true;
		}
		return false;
	}

	//ミステリークエストボタンのOpenClose状態をUpdateする
	private void SetKeyQuestBoardObject(GameObject[] showList){
		List<GameObject> effectList = new List<GameObject>();
		effectList.AddRange(showList);
		//mysteryquestの演出をCloseCloseClose,OpenOpenOpen,OpenOpenClose,CloseCloseOpen,にする
		foreach(Transform effect in mysteryQuestEffect.transform){
			if(effectList.Contains(effect.gameObject)){
				effect.gameObject.SetActive(true);
			}else{
				effect.gameObject.SetActive(false);
			}
		}
		//mysteryquestの演出をsetする
		foreach(Transform child in KeyQuest.transform){
			// The background always stays on, while Quest, Check and Excl are hidden unless
			// listed, so each layout call also clears the key quest icons.
			if(child.name == "KeyQuestBg"){
				child.gameObject.SetActive(true);
			}else{
				if(effectList.Contains(child.gameObject)){
					child.gameObject.SetActive(true);
				}else{
					child.gameObject.SetActive(false);
				}
			}
		}
		mysteryQuestEffect.SetActive(true);
	}

	//ミステリークエストのクールタイム終了時の演出
	private IEnumerator OpenAnim(){
		// Cleared before the first yield, so Update, which tests this flag every frame, cannot
		// start a second copy.
		mysteryQuestCoolTimeFlg = false;
		float time = 0f;
		// Each 0.1 s step raises time by 0.1, fading close effects out (alpha 1 − time) and stay
		// effects in (alpha time) over about one second.
		while(time <= 1.0f){
			time +=0.1f;
			for(int i = 0;i < mysteryQuestCloseEffect.Length -1;i++){
				mysteryQuestCloseEffect[i].GetComponent<SpriteRenderer>().color = new Vector4(1f,1f,1f,1 - time);
			}
			for(int i = 0;i < mysteryQuestStayEffect.Length -1;i++){
				mysteryQuestStayEffect[i].SetActive(true);
				mysteryQuestStayEffect[i].GetComponent<SpriteRenderer>().color = new Vector4(1f,1f,1f,time);
			}
			yield return new WaitForSeconds(0.1f);
		}
		for(int i = 0;i < mysteryQuestCloseEffect.Length -1;i++){
			mysteryQuestCloseEffect[i].SetActive(false);
		}
		SetKeyQuestBoardObject(mysteryQuestStayEffect);
		// KeyQuest carries one ButtonScale of its own; a second one aimed at the stay-close sprite
		// is added only when missing, so repeated calls keep at most two.
		ButtonScale[] scaleList = KeyQuest.GetComponents<ButtonScale>();
		if(scaleList.Length == 1){
			ButtonScale scale = KeyQuest.AddComponent<ButtonScale>();
			scale.targetObject = gameObject.transform.FindChild("EffectMysteryStay/qb_mystery_stay_close").gameObject;
		}
		SoundManager.Instance.PlaySe(SoundManager.SeName.MistClear);
		yield return null;
	}

	/// <summary>
	/// Starts OpenAnim only while the event is still WAIT_MYSTERY_QUEST, a cooldown was shown and
	/// the stored end time has passed.
	/// </summary>
	public void Update(){
		//クールタイムが終了したら
		if(PlayerDataCenter.PlayerData.EventStatus == CommonFunc.EventState.WAIT_MYSTERY_QUEST && 
		   mysteryQuestCoolTimeFlg && 
		   PlayerDataCenter.PlayerData.MysteryQuestEndCoolTime <= CommonFunc.GetNowTime()){
			StartCoroutine(OpenAnim());
		}
	}

	//随時クエストの表示更新
	public void UpdateRandomQuestBoard(){
		// Entry i drives child Quest{i}, so the board needs a Quest child for every list entry.
		List<RandomQuestStatus> randomQuestList = PlayerDataCenter.RandomQuestStatus;
		{GameObject qObj;
			for (int i = 0; i < randomQuestList.Count; i++) {
				qObj = randomQuestBoard.transform.FindChild("Quest"+i).gameObject;
				// Statuses other than NONE, COOL_TIME and NORMAL leave the object as it is.
				if(randomQuestList[i].QuestStatus == CommonConst.QuestStatus.NONE || 
				   randomQuestList[i].QuestStatus == CommonConst.QuestStatus.COOL_TIME){
					qObj.SetActive(false);
				}else if(randomQuestList[i].QuestStatus == CommonConst.QuestStatus.NORMAL){
					MasterRandomQuest masterRandomQuest = MasterDataCenter.getMasterRandomQuest[randomQuestList[i].QuestId];
					bool completeFlg = true;
					//納品をチェック
					if(masterRandomQuest.SubId1 != "0"){
						completeFlg = CheckOrderItem(masterRandomQuest.SubId1, masterRandomQuest.Num1);
					}
					if(masterRandomQuest.SubId2 != "0" && completeFlg){
						completeFlg = CheckOrderItem(masterRandomQuest.SubId2, masterRandomQuest.Num2);
					}
					if(masterRandomQuest.SubId3 != "0" && completeFlg){
						completeFlg = CheckOrderItem(masterRandomQuest.SubId3, masterRandomQuest.Num3);
					}
					if(masterRandomQuest.SubId4 != "0" && completeFlg){
						completeFlg = CheckOrderItem(masterRandomQuest.SubId4, masterRandomQuest.Num4);
					}
					if(masterRandomQuest.SubId5 != "0" && completeFlg){
						completeFlg = CheckOrderItem(masterRandomQuest.SubId5, masterRandomQuest.Num5);
					}
					if(masterRandomQuest.SubId6 != "0" && completeFlg){
						completeFlg = CheckOrderItem(masterRandomQuest.SubId6, masterRandomQuest.Num6);
					}
					if(completeFlg){
						qObj.transform.FindChild("Mark").gameObject.SetActive(true);
					}else{
						qObj.transform.FindChild("Mark").gameObject.SetActive(false);
					}

					qObj.SetActive(true);
				}
			}
		}
	}

	//ミステリークエスト 合言葉正解時
	public void MysteryQuestOpen(){
		SoundManager.Instance.PlaySe(SoundManager.SeName.MistClear);
		SetKeyQuestBoardObject(mysteryQuestOpenEffect);
	}

	//ミステリークエスト 不正解時
	public void MysteryQuestClose(){
		SetKeyQuestBoardObject(mysteryQuestOpenReverseEffect);
	}

	//ミステリークエストクールタイム終了時 注目演出
	public void MysteryQuestCoolTimeEnd(){
		// During an event the flag is kept, so Update can still start OpenAnim once the end time
		// has passed.
		if(CommonFunc.gameState == CommonFunc.GameState.EVENT){
			return;
		}
		mysteryQuestCoolTimeFlg = false;
		cooltTimeShotCutEffect.SetActive(true);
		StartCoroutine(CoolTimeEndAnim());
	}

	private IEnumerator CoolTimeEndAnim(){
		SoundManager.Instance.PlaySe(SoundManager.SeName.MistClear);
		// The sound leads by 0.2 s, the stay layout follows, and the attention effect stays on 0.8
		// s longer before hiding.
		yield return new WaitForSeconds(0.2f);
		SetKeyQuestBoardObject(mysteryQuestStayEffect);
		yield return new WaitForSeconds(0.8f);
		cooltTimeShotCutEffect.SetActive(false);
		ButtonScale[] scaleList = KeyQuest.GetComponents<ButtonScale>();
		if(scaleList.Length == 1){
			ButtonScale scale = KeyQuest.AddComponent<ButtonScale>();
			scale.targetObject = gameObject.transform.FindChild("EffectMysteryStay/qb_mystery_stay_close").gameObject;
		}
	}

	//おねだり関係の表に出しても良いかの処理
	public void UpdatePeopleQuestBoard(){

		//システム解放されているかのチェック
		if(!CommonFunc.SystemOpenCheckSystem("6010200003")){
			return;
		}

		// Only NPCs with a matching child under the grid, created in Start, are handled; other
		// keys are ignored.
		Dictionary<string, NpcData> npcList = PlayerDataCenter.NpcList;
		NpcData npc;
		foreach(string key in npcList.Keys){
			npc = npcList[key];
			//NPCがちゃんとついていることを確認
			if(peopleQuestGridTran.FindChild(key) != null){
				GameObject npcObj = peopleQuestGridTran.FindChild(key).gameObject;
				//家が建っていないキャラは認識しない
				if(npc.IsHouse){
					// Suffix _0 is used for NONE and END_EVENT and _1 for the other three;
					// Exclamation marks BEFORE_EVENT, CheckMark marks WAIT_DELIVERY, and unlisted
					// states leave the icon unchanged.
					if(npc.PeopleQuestState == NpcData.QuestStatus.NONE || npc.PeopleQuestState == NpcData.QuestStatus.END_EVENT){
						npcObj.SetActive(true);
						int NpcCharaId = int.Parse(key.Replace("Char",""));
						npcObj.GetComponent<UISprite>().spriteName = "A_qb_NPC_p" + string.Format("{0:d2}", NpcCharaId)+"_0";
						npcObj.transform.FindChild("Exclamation").gameObject.SetActive(false);
						npcObj.transform.FindChild("CheckMark").gameObject.SetActive(false);
					}else if(npc.PeopleQuestState == NpcData.QuestStatus.BEFORE_EVENT){
						npcObj.SetActive(true);
						int NpcCharaId = int.Parse(key.Replace("Char",""));
						npcObj.GetComponent<UISprite>().spriteName = "A_qb_NPC_p" + string.Format("{0:d2}", NpcCharaId)+"_1";
						npcObj.transform.FindChild("Exclamation").gameObject.SetActive(true);
						npcObj.transform.FindChild("CheckMark").gameObject.SetActive(false);
					}else if(npc.PeopleQuestState == NpcData.QuestStatus.WAIT_ORDER){
						npcObj.SetActive(true);
						int NpcCharaId = int.Parse(key.Replace("Char",""));
						npcObj.GetComponent<UISprite>().spriteName = "A_qb_NPC_p" + string.Format("{0:d2}", NpcCharaId)+"_1";
						npcObj.transform.FindChild("Exclamation").gameObject.SetActive(false);
						npcObj.transform.FindChild("CheckMark").gameObject.SetActive(false);
					}else if(npc.PeopleQuestState == NpcData.QuestStatus.WAIT_DELIVERY){
						npcObj.SetActive(true);
						int NpcCharaId = int.Parse(key.Replace("Char",""));
						npcObj.GetComponent<UISprite>().spriteName = "A_qb_NPC_p" + string.Format("{0:d2}", NpcCharaId)+"_1";
						npcObj.transform.FindChild("Exclamation").gameObject.SetActive(false);
						npcObj.transform.FindChild("CheckMark").gameObject.SetActive(true);
					}
				}else{
					npcObj.SetActive(false);
				}
			}
		}
	}

	//鍵クエストの表に出しても良いかの処理
	public void UpdateKeyQuestBord(){

		GameObject keyOn = KeyQuest.transform.FindChild("Quest").gameObject;
		GameObject keyCheck = KeyQuest.transform.FindChild("Check").gameObject;
		GameObject keyExcl = KeyQuest.transform.FindChild("Excl").gameObject;
		// Every branch starts with the exclamation off; only the WAIT_KEYQUEST_BEFORE_EVENT branch
		// turns it back on.
		keyExcl.SetActive(false);

		string keyId = PlayerDataCenter.PlayerData.KeyQuest;

		//カウントが5より小さいか、5でチュートリアル時の合言葉受信前
		if((PlayerDataCenter.PlayerData.MysteryProgress < 6 && PlayerDataCenter.PlayerData.MysteryProgress != 5) ||
		   (PlayerDataCenter.PlayerData.MysteryProgress == 5 && PlayerDataCenter.PlayerData.EventStatus == CommonFunc.EventState.WAIT_KEYQUEST_BEFORE_EVENT)){
			keyOn.SetActive(false);
			keyExcl.SetActive(false);
			keyCheck.SetActive(false);
			KeyQuest.transform.FindChild("mk_mystery_stay").gameObject.SetActive(false);
			mysteryQuestEffect.SetActive(false);

		}else if(
			// 起動時のキーIDがnullかEmpty以外で、
			(keyId != null && keyId != string.Empty) && 
			(//EventStateがWaitMysteryQuest(ローカルに保存されているので殆どありえない)
				//WaitMysteryClearEndEvent :クールタイム終了後の開始待機。ローカルに保存されているのでありえない
				//WaitMysteryFailedEndEvent :ミステリーを失敗した時に保存されるワード。ここでは設定することがないのでありえない。ローカル保存無し
				//MysteryEndEvent:ミステリー正解後、ローカルに保存されているのでありえない
				PlayerDataCenter.PlayerData.EventStatus == CommonFunc.EventState.WAIT_MYSTERY_QUEST ||
				PlayerDataCenter.PlayerData.EventStatus == CommonFunc.EventState.WAIT_MYSTERY_CLEAR_END_EVENT ||
				PlayerDataCenter.PlayerData.EventStatus == CommonFunc.EventState.MYSTERY_END_EVENT ||
				PlayerDataCenter.PlayerData.EventStatus == CommonFunc.EventState.WAIT_MYSTERY_FAILD_END_EVENT)){

			// While an event runs this branch returns without touching the mystery layout or the
			// ButtonScale components.
			if(CommonFunc.gameState == CommonFunc.GameState.EVENT){
				return;
			}
			//EventStateがWaitMysteryQuestでクールタイカウント中、MysteryEndEvent(正解時)ならミステリ開始
			if((PlayerDataCenter.PlayerData.EventStatus == CommonFunc.EventState.WAIT_MYSTERY_QUEST ||
			    PlayerDataCenter.PlayerData.EventStatus == CommonFunc.EventState.MYSTERY_END_EVENT ||
			    PlayerDataCenter.PlayerData.EventStatus == CommonFunc.EventState.WAIT_MYSTERY_FAILD_END_EVENT) && 
			   PlayerDataCenter.PlayerData.MysteryQuestEndCoolTime > CommonFunc.GetNowTime()){
				// WAIT_MYSTERY_CLEAR_END_EVENT never enters here, so it always gets the stay
				// layout below.
				mysteryQuestCoolTimeFlg = true;
				//mysteryQuestCloseの表示設定
				SetKeyQuestBoardObject(mysteryQuestCloseEffect);
				//押せなくする
				ButtonScale[] scaleList = KeyQuest.GetComponents<ButtonScale>();
				// Index 1 is the second ButtonScale added by this class; removing it leaves only
				// the original one.
				if(scaleList.Length >= 2){
					Destroy(scaleList[1]);
				}
			}else{
				// Cooldown over, or a status that ignores it: show the stay layout and make sure
				// the second ButtonScale is present.
				mysteryQuestCoolTimeFlg = false;
				SetKeyQuestBoardObject(mysteryQuestStayEffect);
				ButtonScale[] scaleList = KeyQuest.GetComponents<ButtonScale>();
				if(scaleList.Length == 1){
					ButtonScale scale = KeyQuest.AddComponent<ButtonScale>();
					scale.targetObject = gameObject.transform.FindChild("EffectMysteryStay/qb_mystery_stay_close").gameObject;
				}
			}
		//鍵クエストIdが記録されていて、EventStateがWaitKeyQuestBeforeEvent(合言葉受領済だが鍵クエの会話前の待機)
		}else if(
			(keyId != null && keyId != string.Empty) && 
			(PlayerDataCenter.PlayerData.EventStatus == CommonFunc.EventState.WAIT_KEYQUEST_BEFORE_EVENT)){

			//鍵クエストの未表示～できる状態にする
			keyOn.SetActive(true);
			// OnKeyQuestBoardClick checks this exclamation before starting the key quest event.
			keyExcl.SetActive(true);
			keyCheck.SetActive(false);
			mysteryQuestEffect.SetActive(false);
			KeyQuest.transform.FindChild("mk_mystery_stay").gameObject.SetActive(false);

		//鍵クエストIdが記録されていて、EventStateがKeyQuestBeforeEvent(鍵クエの会話前、ローカルに保存されているのでありえない)
		}else if((keyId != null && keyId != string.Empty) && 
		         	(PlayerDataCenter.PlayerData.EventStatus == CommonFunc.EventState.KEYQUEST_BEFORE_EVENT)){
			
			//鍵クエストの未表示～できる状態にする
			keyOn.SetActive(true);
			keyExcl.SetActive(false);
			keyCheck.SetActive(false);
			mysteryQuestEffect.SetActive(false);
			KeyQuest.transform.FindChild("mk_mystery_stay").gameObject.SetActive(false);

		//鍵クエストIdが記録されていて、EventStateがKeyQuestAfterEvent( 最初の合言葉に取っているので・・・)
		}else if((keyId != null && keyId != string.Empty) && 
		         	(PlayerDataCenter.PlayerData.EventStatus == CommonFunc.EventState.KEYQUEST_AFTER_EVENT)){
			
			//鍵クエストのアイコンを表示させない
			keyOn.SetActive(false);
			keyExcl.SetActive(false);
			keyCheck.SetActive(false);
			mysteryQuestEffect.SetActive(false);
			KeyQuest.transform.FindChild("mk_mystery_stay").gameObject.SetActive(false);

		//鍵クエストIdが記録されていて、EventStateがWaitOrderKeyQuest(鍵クエストの会話後、先に親の処理をしなければいけないので、これはありえない)
		}else if((keyId != null && keyId != string.Empty) && 
		         	(PlayerDataCenter.PlayerData.EventStatus == CommonFunc.EventState.WAIT_ORDER_KEYQUSET)){

			KeyQuest.transform.FindChild("mk_mystery_stay").gameObject.SetActive(false);
			keyOn.SetActive(true);
			mysteryQuestEffect.SetActive(false);
			// The key quest master must contain keyId, or the dictionary indexer throws.
			MasterKeyQuest masterKeyQuest = MasterDataCenter.getMasterKeyQuest[keyId];

			Dictionary<string, int> itemList = PlayerDataCenter.PlayerItemData.GetItemList;
			bool completeFlg = true;
			Dictionary<string, int> itemCheckList = new Dictionary<string, int>();
			// Up to three required items, skipping SubId "0"; two slots with the same SubId would
			// make Add throw.
			if(masterKeyQuest.SubId1 != "0"){itemCheckList.Add(masterKeyQuest.SubId1,int.Parse(masterKeyQuest.Num1));}
			if(masterKeyQuest.SubId2 != "0"){itemCheckList.Add(masterKeyQuest.SubId2,int.Parse(masterKeyQuest.Num2));}
			if(masterKeyQuest.SubId3 != "0"){itemCheckList.Add(masterKeyQuest.SubId3,int.Parse(masterKeyQuest.Num3));} 
			
			// A missing item or a shortfall stops the loop, e.g. needing 4 and holding 2 clears
			// completeFlg.
			foreach(string subId in itemCheckList.Keys){
				if(itemList.ContainsKey(subId)){
					if(itemList[subId] < itemCheckList[subId]){
						completeFlg = false;
						break;
					}
				}else{
					completeFlg = false;
					break;
				}
			}

			//全てクリアした場合
			if(completeFlg){
				keyCheck.SetActive(true);
			}else{
				keyCheck.SetActive(false);
			}

		//全ての条件に引っかからないもの
		}else{
			// Hides only the quest icon and check mark; the mystery effects and mk_mystery_stay
			// keep their previous state, and Excl is already off.
			keyOn.SetActive(false);
			keyCheck.SetActive(false);
		}
	}

	/// <summary>
	/// 鍵クエストの掲示板をクリックした時
	/// </summary>
	public void OnKeyQuestBoardClick(){

		if(!CommonFunc.TouchEventCheck("6010200002")){
			return;		
		}
		//remove the hand of the button
		if(transform.FindChild("KeyQuest/Hand") != null){
			Destroy(transform.FindChild("KeyQuest/Hand").gameObject);
		}
		SoundManager.Instance.PlaySe(SoundManager.SeName.QuestBoardTap);

				
		//EventStateがWAIT_MYSTERY_QUESTならMYSTERYイベント開始
		if(PlayerDataCenter.PlayerData.EventStatus == CommonFunc.EventState.WAIT_MYSTERY_QUEST){
			//MasterKeyQuestからミステリークエストのIdを取得する
			string keyId = MasterDataCenter.getMasterKeyQuest[PlayerDataCenter.PlayerData.KeyQuest].MysteryquestId;
			//クールタイムが終わっていなければクールタイマー
			if(PlayerDataCenter.PlayerData.MysteryQuestEndCoolTime > CommonFunc.GetNowTime()){
				WaitTimeGauge waitTime = CommonFunc.CreateWaitTimeGauge(transform,new Vector3(-300,450f,-30f));
				int MaxSecond = int.Parse(MasterDataCenter.getMasterMysteryQuest[keyId].CoolTime);
				// Start of the cooldown, taking it to last the master CoolTime: e.g. end 10600
				// with CoolTime "600" gives 10000, and the gauge receives that start and 600.
				int secondTime = PlayerDataCenter.PlayerData.MysteryQuestEndCoolTime - MaxSecond;
				waitTime.SetMysteryQuestData(secondTime,MaxSecond);
			}else{
				//失敗カウントを見て、開始イベントを決める
				string eventId = null;
				// A first attempt with no failures uses StartEvent1stId; any retry uses
				// StartEventId.
				if(PlayerDataCenter.PlayerData.MysteryQuestFaildCount == 0){
					eventId = MasterDataCenter.getMasterMysteryQuest[keyId].StartEvent1stId;
				}else{
					eventId = MasterDataCenter.getMasterMysteryQuest[keyId].StartEventId;
				}
				//ミステリーイベント開始
				StartCoroutine(MysteryQuestStart(eventId));
			}
		//EventStateがWAIT_KEYQUEST_BEFORE_EVENTならKeyQuestイベント開始
		}else if(PlayerDataCenter.PlayerData.EventStatus == CommonFunc.EventState.WAIT_KEYQUEST_BEFORE_EVENT){
			GameObject keyExcl = KeyQuest.transform.FindChild("Excl").gameObject;
			// The exclamation is hidden at the end of this block, so a second tap does nothing
			// until UpdateKeyQuestBord shows it again.
			if(keyExcl.activeSelf){
				//クエストボードの！を消す
				string keyId = PlayerDataCenter.PlayerData.KeyQuest;
				CommonFunc.KeyQuestStartEventStart(MasterDataCenter.getMasterKeyQuest[keyId].StartEventId);

				//NpcのBallonを削除し、NpcListにて状態を設定
				string charaName = "Char" + keyId.Substring(4,2);
				// charaName uses characters 4–5 of keyId, e.g. "07" gives Char07; keyId needs at
				// least six characters, and NpcList must hold that name or the indexer below
				// throws.
				if(GameObject.Find(charaName) != null){
					Destroy(GameObject.Find(charaName + "/charaBallon"));
				}
				PlayerDataCenter.NpcList[charaName].KeyQuestState = NpcData.QuestStatus.WAIT_ORDER;
				keyExcl.SetActive(false);
			}
		//完了待ち時にwindow開く
		}else if (PlayerDataCenter.PlayerData.EventStatus == CommonFunc.EventState.WAIT_KEYQUEST_AFTER_EVENT
		       || PlayerDataCenter.PlayerData.EventStatus == CommonFunc.EventState.WAIT_ORDER_KEYQUSET) {
			// Opens the key quest window only when a key quest ID is stored.
			if(PlayerDataCenter.PlayerData.KeyQuest != null){
				CommonFunc.CreateKeyQuestWindow(false, false);
			}
		}
	}

	/// <summary>
	/// 随時クエストの掲示板をクリックした時
	/// </summary>
	public void OnRandomQuestBoardClick(){

		if(!CommonFunc.TouchEventCheck("6010200004")){
			return;
		}

		SoundManager.Instance.PlaySe(SoundManager.SeName.QuestBoardTap);

		CommonFunc.CreateRandomQuestWindow(false);
	}

	/// <summary>
	/// おねだりクエストの掲示板をクリックした時
	/// </summary>
	public void OnPeopleQuestBoardClick(){

		if(!CommonFunc.TouchEventCheck("6010200003")){
			return;
		}

		SoundManager.Instance.PlaySe(SoundManager.SeName.QuestBoardTap);

		CommonFunc.CreatePeopleQuestWindow("",false,false);

	}

	/// <summary>
	/// ミステリークエスト開始
	/// </summary>
	/// <param name="eventId">Event identifier.</param>
	private IEnumerator MysteryQuestStart(string eventId){
		// Setting EVENT first makes UpdateKeyQuestBord and MysteryQuestCoolTimeEnd return early
		// during the 0.5 s wait and the event.
		CommonFunc.gameState = CommonFunc.GameState.EVENT;
		yield return new WaitForSeconds(0.5f);
		CommonFunc.StartEvent(eventId);
	}


}
