/*
 * Controls a balloon above a character that shows one of three marks (check, exclamation or note)
 * and reacts to a tap according to the stored event type. SetMark records the event type and
 * switches the mark. OnClickEvent then starts the matching quest flow, using the parent object's
 * name as the key into PlayerDataCenter.NpcList. Awake needs a SimplePlaneTweenStretch on the
 * balloon and on all three marks, since they are used without checks.
 */
using System;
using UnityEngine;

public class CharactorBalloon : MonoBehaviour
{
	public enum CharaBalloonType : int
	{
		CHECK,
		EXCRA,
		NOTE,
	}

	public enum EventType : int
	{
		EVENT_KEY_QUEST,		// メインストーリーのクエスト
		EVENT_PEOPLE_QUEST,		// 住人のクエスト
		SHOW_KEY_QUEST,			// メインストーリーのクエスト受注前の表示
		SHOW_PEOPLE_QUEST,		// 住人のクエスト受注前の表示
		EVENT_QUEST,			// シーズンイベントのクエストイベント
	}

	Material _materialBase = null;                          // マテリアル

	Material _materialOverlay = null;                       // マテリアル

	[SerializeField]
	GameObject _objectExcla = null;                         // ビックリマーク表示用Obj

	[SerializeField]
	GameObject _objectCheck = null;                         // チェックマーク表示用Obj

	[SerializeField]
	GameObject _objectNote = null;                          // クエストメモ表示用Obj

	[SerializeField]
	GameObject _objectBalloon = null;                       // 吹き出し本体用Obj

	string 										talkNo = null;
	EventType 									eventType = EventType.EVENT_KEY_QUEST;

	SimplePlaneTweenStretch sps0;
	SimplePlaneTweenStretch sps1;
	SimplePlaneTweenStretch sps2;
	SimplePlaneTweenStretch sps3;

	void Start()
	{

	}

	void Awake()
	{
		if (_objectCheck) {
			_objectCheck.SetActive(false);
		}

		// Each of the four tweens is set to keep looping rather than play once, with an interval
		// of 5.
		sps0 = _objectBalloon.GetComponent<SimplePlaneTweenStretch>();
		sps1 = _objectCheck.GetComponent<SimplePlaneTweenStretch>();
		sps2 = _objectExcla.GetComponent<SimplePlaneTweenStretch>();
		sps3 = _objectNote.GetComponent<SimplePlaneTweenStretch>();

		sps0.AnimationOnce = false;
		sps1.AnimationOnce = false;
		sps2.AnimationOnce = false;
		sps3.AnimationOnce = false;

		sps0.SetAnimationInterval(5);
		sps1.SetAnimationInterval(5);
		sps2.SetAnimationInterval(5);
		sps3.SetAnimationInterval(5);
	}

	void Update()
	{
		// 吹き出しの方向を加味したスケール
		Vector3 parentScale = gameObject.transform.parent.localScale;
		Vector3 scale = gameObject.transform.localScale;
		if(parentScale.x <= 0.0f && scale.x <= 0.0f)
		{
			parentScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
		else if(parentScale.x >= 0.0f && scale.x <= 0.0f)
		{
			parentScale = new Vector3(-1.0f, 1.0f, 1.0f);
		}
		
		// The marks are forced back to unit local scale on every frame.
		if (_objectExcla) {
			_objectExcla.transform.localScale = Vector3.one;
		}

		if (_objectCheck) {
			_objectCheck.transform.localScale = Vector3.one;
		}

		if (_objectNote) {
			_objectNote.transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Only the requested mark is left active. When that mark was already showing, the stretch
	/// tweens are not reset, so repeating the same mark does not restart the animation. A different
	/// mark resets all four.
	/// </summary>
	public void ChangeMark(CharaBalloonType balloonType)
	{
		bool lFlag = true;

		if (balloonType == CharaBalloonType.CHECK) {

			if( _objectCheck.activeSelf == true ){
				lFlag = false;
			}

			if (_objectExcla) {
				_objectExcla.SetActive(false);
			}

			if (_objectCheck) {
				_objectCheck.SetActive(true);
			}

			if (_objectNote) {
				_objectNote.SetActive(false);
			}
		} else if (balloonType == CharaBalloonType.EXCRA) {

			if( _objectExcla.activeSelf == true ){
				lFlag = false;
			}

			if (_objectExcla) {
				_objectExcla.SetActive(true);
			}

			if (_objectCheck) {
				_objectCheck.SetActive(false);
			}

			if (_objectNote) {
				_objectNote.SetActive(false);
			}

		} else if (balloonType == CharaBalloonType.NOTE) {

			if( _objectNote.activeSelf == true ){
				lFlag = false;
			}

			if (_objectExcla) {
				_objectExcla.SetActive(false);
			}

			if (_objectNote) {
				_objectNote.SetActive(true);
			}

			if (_objectCheck) {
				_objectCheck.SetActive(false);
			}
		}

		if( lFlag == true ){
			sps0.Reset();
			sps1.Reset();
			sps2.Reset();
			sps3.Reset();
		}
	}

	public string TalkNo {
		get	{ return talkNo; }
		set	{ this.talkNo = value; }
	}

	public void SetMark(CharaBalloonType balloonType, EventType eventType)
	{
		this.eventType = eventType;

		ChangeMark(balloonType);
	}

	public void TouchUp(System.Action act)
	{
		return;
	}

	public void OnClickEvent()
	{
		// Multi-touch taps and taps rejected by the touch check do nothing.
		if (Input.touchCount > 1) return;
		if (!CommonFunc.TouchEventCheck("6010200006", true)) return;

		SoundManager.Instance.PlaySe(SoundManager.SeName.TapBalloon);

		// A sibling object named Hand under the same parent is removed once the balloon is tapped.
		if (transform.parent.FindChild("Hand") != null) {
			Destroy(transform.parent.FindChild("Hand").gameObject);
		}

		// Key quest: the NPC's key quest becomes WAIT_ORDER, the quest board exclamation is
		// hidden, and the start event of the player's current key quest is launched.
		if (eventType == EventType.EVENT_KEY_QUEST) {
			// Destroy only takes effect at the end of the frame, so the code below can still read
			// transform.parent.
			Destroy(gameObject);

			// メインストーリーのクエスト
			string keyQuestId = PlayerDataCenter.PlayerData.KeyQuest;

			// 受注中表示に変更
			PlayerDataCenter.NpcList[transform.parent.name].KeyQuestState = NpcData.QuestStatus.WAIT_ORDER;

			// メイン掲示板のマークを消す
			Transform mainQuest = CommonFunc.GetSceneRootTran().FindChild("Building/QuestBoard/KeyQuest/Excl");
			if(mainQuest != null) {
				mainQuest.gameObject.SetActive(false);
			}

			CommonFunc.KeyQuestStartEventStart(MasterDataCenter.getMasterKeyQuest[keyQuestId].StartEventId, true);

		} else if (eventType == EventType.EVENT_PEOPLE_QUEST) {
			// The quest id is read from the NPC entry, then its state becomes WAIT_ORDER and the
			// quests are refreshed.
			Destroy(gameObject);

			// まだ受けてない住人のクエスト
			string peopleQuestId = PlayerDataCenter.NpcList[transform.parent.name].PeopleQuestId;
			CommonFunc.StartEvent(MasterDataCenter.getMasterResidentQuest[peopleQuestId].StartEventId);

			// クエスト受注後に更新
			PlayerDataCenter.NpcList[transform.parent.name].PeopleQuestState = NpcData.QuestStatus.WAIT_ORDER;
			CommonFunc.UpdateQuest();

		} else if (eventType == EventType.SHOW_KEY_QUEST) {

			CommonFunc.CreateKeyQuestWindow();

		} else if (eventType == EventType.SHOW_PEOPLE_QUEST) {

			string objectName = transform.parent.gameObject.name;
            NpcData npcData = PlayerDataCenter.NpcList[objectName];

			// An active exclamation means this tap accepts the quest. The state becomes
			// WAIT_ORDER, the people quests are refreshed, and the balloon is shown again instead
			// of opening the quest window.
			if (_objectExcla.activeSelf) {
				npcData.PeopleQuestState = NpcData.QuestStatus.WAIT_ORDER; // クエスト受注したので受注中に
				// サーバーの残りクエストを取ってきて
				CommonFunc.UpdatePeopleQuest(objectName);
				CommonFunc.ShowCharaBalloon(objectName);
				return;
			}

			CommonFunc.CreatePeopleQuestWindow(objectName);

		} else if (eventType == EventType.EVENT_QUEST) {
			// 住人へ受注
			Destroy(gameObject);
			// Event quest: the balloon is removed, and the event quest manager is told which
			// character was tapped by passing the parent name.
			SingletonMonoBehaviour<EventQuestManager>.Instance.NotificationEventCharacter(transform.parent.name);
		}
	}
}
