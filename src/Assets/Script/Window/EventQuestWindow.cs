/*
 * Shows one event quest window, either a progress page or an end page. The longer SetData fills up
 * to six required-item slots, compares them with player inventory, and records _clearFlag and the
 * parallel shortfall lists. OnDeliveryClick checks with EventQuestManager that the event is still
 * running. It then delivers after CheckDeliveryCrop when all items are met, or opens an orb notify
 * window for the shortfall when bulk delivery is allowed. deliveryFlg and _isEndofEvent stop
 * further delivery clicks, and CloseWindow reports to the manager before the base close.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class EventQuestWindow : WindowBase {
	[SerializeField]
	private UILabel _message;
	[SerializeField]
	private UILabel _pageNum;
	[SerializeField]
	private UILabel _title;
	/// <summary>
	/// Index 0 is used by the progress page and index 1 by the end page.
	/// </summary>
	[SerializeField]
	private SpriteLabel[] _char = new SpriteLabel[2];
	[SerializeField]
	private UILabel _goldNum;
	[SerializeField]
	private UILabel _lvNum;
	[SerializeField]
	private GameObject _Button;
	/// <summary>
	/// One entry for each required item slot. SetData reads at most six.
	/// </summary>
	[SerializeField]
	private SpriteLabel[] _items = new SpriteLabel[6];
	[SerializeField]
	private GameObject _Info;
	[SerializeField]
	private GameObject _End;
	[SerializeField]
	private UISprite _ObjectSprite;


	/// <summary>
	/// 引き渡し中フラグ
	/// クリックした時にtrueにしてお届けが完了するまでクリックできないようにする
	/// </summary>
	public Boolean deliveryFlg = false;

	public GameObject goldCurve;
	public GameObject expCurve;

	/// <summary>
	/// True only when every listed item is held in the required amount. It also gates the pulse
	/// pause and resume on press and release.
	/// </summary>
	private Boolean _clearFlag;

	private String _eventId;

	/// <summary>
	/// ボタンのスケールトゥイーンのコンポーネント
	/// コンポーネントがnullの時にnullExceptionが出ないようにしている
	/// </summary>
	private TweenScale _buttonScale;

	/// <summary>
	/// Set by EndOfTheEvent. Once true, OnDeliveryClick does nothing.
	/// </summary>
	private bool _isEndofEvent = false;

	/// <summary>
	/// The two lists run in parallel, so the same index holds an item id and the count still
	/// missing. Both go to CheckDeliveryCrop and to the notify window.
	/// </summary>
	private System.Collections.Generic.List<string> _needItemIdList;
	private System.Collections.Generic.List<int> _needItemCountList;

	[System.Serializable]
	public class SpriteLabel {
		public UISprite _sprite;
		[SerializeField]
		public UILabel _label;
	}

	public void SetData(
		String eventId,
		String title,
		int gold,
		int exp,
		String message,
		String charId,
		int questCount,
		int maxCount,
		String[] itemIds,
		int[] amount) {

		_Info.SetActive(true);
		_End.SetActive(false);

		// New lists are made on each call so a shortfall from earlier data does not carry over.
		_needItemIdList = new List<string>();
		_needItemCountList = new List<int>();

		_eventId = eventId;
		_title.text = title;
		_goldNum.text = CommonFunc.GetBoostFontColorNGUITag(NetworkEventManager.NetworkBoostType.QuestGold, "[4C2408]") + gold;
		_lvNum.text = CommonFunc.GetBoostFontColorNGUITag(NetworkEventManager.NetworkBoostType.QuestExp, "[4C2408]") + exp;
		_message.text = message;
		_char[0]._label.text = MasterDataCenter.getMasterCharaNameText[MasterDataCenter.getMasterChara[charId].Name].Name;
		// The sprite name is built from charId with "Char" removed.
		_char[0]._sprite.spriteName = "chara_p_" + charId.Replace("Char", string.Empty);
		_ObjectSprite.spriteName = "event_quest_" + charId.ToLower();
		Dictionary<String, MasterItem> itemDataDict = MasterDataCenter.getMasterItem;
		_pageNum.text = questCount + "/" + maxCount;

		_clearFlag = true;

		// Reads up to six slots, and an id of "0" ends the list early. itemIds and amount must
		// cover every slot read. Slots after the stop are left as they were.
		for(int i = 0; i < 6; i++) {
			if(itemIds[i] == "0") {
				break;
			}
			_items[i]._sprite.gameObject.SetActive(true);
			_items[i]._sprite.name = "OrderItem";

			// The dictionary indexer throws if the id is missing from the master item data.
			MasterItem masterItem = itemDataDict[itemIds[i]];
			Dictionary<String, int> itemDict = PlayerDataCenter.PlayerItemData.GetItemList;
			int count = 0;
			_items[i]._sprite.GetComponent<ItemTip>().ItemId = masterItem.ItemId;

			// An item the player does not hold counts as 0.
			if(itemDict.ContainsKey(masterItem.ItemId)) {
				count = itemDict[masterItem.ItemId];
			}

			CommonFunc.SetItemTexture(_items[i]._sprite, itemIds[i]);

			// For example, holding 3 of 5 shows a red "3" with "/5" and adds a shortfall of 2.
			// Holding 5 of 5 shows "5/5" and turns on the Check mark.
			if(count >= amount[i]) {
				_items[i]._label.text = "[4C2408FF]" + count + "/" + amount[i] + "[-]";
			} else {
				_items[i]._label.text = "[ff0000]" + count + "[-][4C2408FF]/" + amount[i] + "[-]";
			}

			if(count < amount[i]) {
				_clearFlag = false;

				_needItemIdList.Add(masterItem.ItemId);
				_needItemCountList.Add(amount[i] - count);
			} else {
				_items[i]._sprite.transform.FindChild("Check").gameObject.SetActive(true);
			}
		}

		// ボタンの色、アニメーションを設定
		if(_clearFlag) {
			_buttonScale = _Button.GetComponent<TweenScale>();
			_buttonScale.enabled = true;
			_buttonScale.PlayForward();
			// The pulse is restarted from its beginning each time the data is set.
			_buttonScale.ResetToBeginning();
			_buttonScale.PlayForward();
		} else {
			_buttonScale = _Button.GetComponent<TweenScale>();
			_buttonScale.enabled = false;
			// When the quest is not cleared, the pulse is stopped and the scale reset so the
			// button is not left mid-pulse.
			_Button.transform.localScale = Vector3.one;
		}
	}

	public void SetData(String title, String message, int maxCount, String charId) {
		_Info.SetActive(false);
		_End.SetActive(true);
		_title.text = title;
		_message.text = message;
		var charaName = charId.Replace("Char", string.Empty);
		// Loads the character's talk atlas by path so the end page portrait can use it.
		GameObject charaAtlas = (GameObject)ResourceManager.Load("Atlas/Talk/chara" + charaName, typeof(GameObject), true);
		_char[1]._sprite.atlas = charaAtlas.GetComponent<UIAtlas>();
		_char[1]._sprite.spriteName = "chara" + charaName + "_0";
		_ObjectSprite.spriteName = "event_quest_" + charId.ToLower();
		_char[1]._label.text = MasterDataCenter.getMasterCharaNameText[MasterDataCenter.getMasterChara[charId].Name].Name;

		_pageNum.text = "おわり";
	}

	/// <summary>
	/// Delivers without the checks in OnDeliveryClick. The flag and the disabled collider keep it
	/// from firing twice.
	/// </summary>
	public void OnCropNotifyOk() {
		deliveryFlg = true;
		_Button.GetComponent<BoxCollider>().enabled = false;
		SingletonMonoBehaviour<EventQuestManager>.Instance.EventQuestDelivery(_eventId);
	}

	public void OnDeliveryClick() {
		// deliveryFlg is never reset in this class, so each window allows one delivery.
		if(deliveryFlg || _isEndofEvent) {
			return;
		}

		if(CommonFunc.gameState == CommonFunc.GameState.EFFECT_OVERRAY) {
			return;
		}

		// A false result means the event has ended, so the button switches to its ended state.
		if(!SingletonMonoBehaviour<EventQuestManager>.Instance.EventQuestEndCheck(_eventId)) {
			EndOfTheEvent();
			return;
		}

		// 目標クリア清しているかどうかで処理を変える
		if(_clearFlag) {

			// CheckDeliveryCrop decides whether the delivery goes ahead.
			bool f = CommonFunc.CheckDeliveryCrop(gameObject, _needItemIdList, _needItemCountList);
			if(f) {
				// 引き渡し
				SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1.0f);
				deliveryFlg = true;
				_Button.GetComponent<BoxCollider>().enabled = false;
				SingletonMonoBehaviour<EventQuestManager>.Instance.EventQuestDelivery(_eventId);
			}
		} else {
            // 不足納品
			bool isBulkDelivery = SingletonMonoBehaviour<EventQuestManager>.Instance.isBulkDelivery(_eventId);
			// With items still missing, the notify window offers to make up the shortfall, and its
			// callback delivers _eventId through EventQuestManager.
			if(isBulkDelivery) {
				SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1.0f);

				GameObject window = CommonFunc.CreateNotifyWindow(
					LocalizeManager.LoadText("RESIDENTQUESTTEXT_3_ResidentQuestErrorTitle"),
					LocalizeManager.LoadText("RESIDENTQUESTTEXT_4_ResidentQuestErrorText"),
					LocalizeManager.LoadText("RESIDENTQUESTTEXT_5_ResidentQuestClear"),
					_needItemIdList, _needItemCountList, CommonConst.BuyKind.ITEM, 0f, CommonConst.NotifyKind.QUEST);

				CommonNotifyWindowManager comp = window.GetComponent<CommonNotifyWindowManager>();
				comp.SetUseOrbCallBack(SingletonMonoBehaviour<EventQuestManager>.Instance.EventQuestDelivery, _eventId);
			} else {
				// no action
			}
		}
	}

	/// <summary>
	/// The manager is told about the close before the base close runs.
	/// </summary>
	public override void CloseWindow() {
		SingletonMonoBehaviour<EventQuestManager>.Instance.ClosedWindow(_eventId);
		base.CloseWindow();
	}

	/// <summary>
	/// イベント終了のメッセージを出す
	/// </summary>
	public void EndOfTheEvent() {
		// Disables the press scale, grays the sprite and stops the pulse. Clicks still reach
		// OnDeliveryClick, which returns at once.
		UIButtonScale ben = _Button.GetComponent<UIButtonScale>();
		if(ben != null) {
			ben.enabled = false;
		}
		
		_Button.GetComponent<UISprite>().spriteName = "btt_nohin_bk";
		_Button.GetComponent<TweenScale>().enabled = false;
		_Button.transform.localScale = Vector3.one;
		_isEndofEvent = true;
	}

	void Start() {
	}

	protected override void DoUpdate() {
	}

	public void onHoldPressButton() {
		// The pulse pauses while the button is held and resumes on release, only when the quest is
		// cleared.
		if((_buttonScale != null) && _clearFlag) {
			_buttonScale.enabled = false;
		}
	}

	public void onHoldReleaseButton() {
		if((_buttonScale != null) && _clearFlag) {
			_buttonScale.enabled = true;
		}
	}
}
