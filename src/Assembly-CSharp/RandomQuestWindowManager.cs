/*
 * Lists the player's random-quest slots that are in the NORMAL state, shows the chosen slot's
 * required items and rewards, and hands the items in. UpdateWindow clones the hidden questObj
 * template under the grid, one clone per NORMAL slot, then resets to the guide text. ClickQuest
 * reads the slot index back from the clone's name and passes it to ShowQuest, which caches the
 * master row, the item lists and whether the player holds them. OnDeliveryClick either delivers at
 * once or opens a notify window whose callback is DeliverQuest. DeliverQuest checks the held items
 * again, pays the rewards and rebuilds the list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 随時クエストのウインドウ（PlayerDataCenter.RandomQuestStatusの依頼を並べて納品する）
/// </summary>
public class RandomQuestWindowManager : MonoBehaviour
{
	public GameObject btnDelivery;
	public Transform gridTran;
	public GameObject questObj;
	public GameObject payment;
	public UILabel boardLabel;

	/// <summary>
	/// Index into PlayerDataCenter.RandomQuestStatus, or -1 while the guide text is shown;
	/// OnDeliveryClick ignores clicks while it is negative.
	/// </summary>
	private int selectNo = -1;
	private MasterRandomQuest masterQuest;
	private List<string> needItemIdList;
	private List<int> needItemCountList;
	/// <summary>
	/// Set by ShowQuest: true when every required item was held at that moment; it picks direct
	/// delivery over the notify window.
	/// </summary>
	private bool clearFlg;
	/// <summary>
	/// When true, the delivery button is greyed and its collider is off, so the window can only be
	/// browsed.
	/// </summary>
	private bool menuFlg;
	/// <summary>
	/// True only while DeliverQuest runs; OnDeliveryClick returns early while it is set.
	/// </summary>
	public bool deliveryFlg;

	public void SetMenuFlg(bool menuFlg)
	{
		this.menuFlg = menuFlg;
	}

	public void Start()
	{
		UpdateWindow();
	}

	/// <summary>依頼の一覧を作り直す</summary>
	public void UpdateWindow()
	{
		// Walks backwards because children are detached inside the loop. Detaching before Destroy
		// keeps the old clones, whose destruction is deferred to the end of the frame, out of the
		// grid's Reposition below.
		for (int c = gridTran.childCount - 1; c >= 0; c--) {
			Transform child = gridTran.GetChild(c);
			if (child.gameObject != questObj) {
				child.gameObject.SetActive(false);
				child.parent = null;
				Destroy(child.gameObject);
			}
		}
		// The template stays under the grid but inactive, so only the clones are laid out.
		questObj.SetActive(false);
		List<RandomQuestStatus> list = PlayerDataCenter.RandomQuestStatus;
		for (int i = 0; i < list.Count; i++) {
			if (list[i].QuestStatus != CommonConst.QuestStatus.NORMAL) {
				continue;
			}
			GameObject obj = Instantiate(questObj) as GameObject;
			obj.transform.parent = gridTran;
			obj.transform.localScale = Vector3.one;
			// The suffix is the slot's index in the full status list, skipped slots included, so
			// "Quest2" always means RandomQuestStatus[2] when ClickQuest parses it.
			obj.name = "Quest" + i;
			obj.SetActive(true);
			obj.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "NPC_qb_p" + list[i].QuestId.Substring(4, 2) + "_1";
			// The check mark shows whether every required item is already held.
			obj.transform.FindChild("CheckMark").gameObject.SetActive(HasItems(Master(i)));
		}
		gridTran.GetComponent<UIGrid>().Reposition();
		// After a rebuild no quest is selected and the guide text is shown again.
		ShowQuest(-1);
	}

	public void ClickQuest(GameObject obj)
	{
		// Clicks are ignored while the surrounding CommonWindowManager, two levels up, is closing.
		if (transform.parent.parent.GetComponent<CommonWindowManager>().isClose) {
			return;
		}
		SoundManager.Instance.PlaySe(SoundManager.SeName.MoveBuilding);
		ShowQuest(int.Parse(obj.name.Replace("Quest", string.Empty)));
	}

	// 選んだ依頼の納品物と報酬を出す（-1は案内）
	void ShowQuest(int no)
	{
		selectNo = no;
		// A negative index shows only the board label; any index hides it and shows the rewards
		// and the delivery button.
		payment.SetActive(no >= 0);
		btnDelivery.SetActive(no >= 0);
		boardLabel.gameObject.SetActive(no < 0);
		if (no < 0) {
			boardLabel.text = LocalizeManager.LoadText("RESIDENTQUESTTEXT_1_ResidentQuestGuideText");
			return;
		}
		masterQuest = Master(no);
		GetItems(masterQuest, out needItemIdList, out needItemCountList);
		clearFlg = HasItems(masterQuest);
		payment.transform.FindChild("TextCoin").GetComponent<UILabel>().text = CommonFunc.GetBoostFontColorNGUITag(NetworkEventManager.NetworkBoostType.QuestGold, "[4C2408]") + masterQuest.BoostGold;
		payment.transform.FindChild("TextExp").GetComponent<UILabel>().text = CommonFunc.GetBoostFontColorNGUITag(NetworkEventManager.NetworkBoostType.QuestExp, "[4C2408]") + masterQuest.BoostExp;
		payment.transform.FindChild("TextHeart").GetComponent<UILabel>().text = CommonFunc.GetBoostFontColorNGUITag(NetworkEventManager.NetworkBoostType.QuestNPCHeart, "[4C2408]") + masterQuest.BoostHart;
		// In menu mode the button keeps showing but cannot be pressed.
		btnDelivery.GetComponent<BoxCollider>().enabled = !menuFlg;
		btnDelivery.GetComponent<UISprite>().spriteName = menuFlg ? "btt_nohin_bk" : "btt_nohin";
	}

	public void OnDeliveryClick()
	{
		if (deliveryFlg || selectNo < 0 || CommonFunc.gameState == CommonFunc.GameState.EFFECT_OVERRAY) {
			return;
		}
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok);
		// When items are missing, the notify window offers to fill them with orbs and then calls
		// DeliverQuest with the same slot index.
		if (clearFlg) {
			DeliverQuest(selectNo.ToString());
		} else {
			CommonFunc.CreateNotifyWindow(LocalizeManager.LoadText("RESIDENTQUESTTEXT_3_ResidentQuestErrorTitle"), LocalizeManager.LoadText("RESIDENTQUESTTEXT_4_ResidentQuestErrorText"),
				LocalizeManager.LoadText("RESIDENTQUESTTEXT_5_ResidentQuestClear"), needItemIdList, needItemCountList, CommonConst.BuyKind.ITEM, 0f, CommonConst.NotifyKind.QUEST)
				.GetComponent<CommonNotifyWindowManager>().SetUseOrbCallBack(DeliverQuest, selectNo.ToString());
		}
	}

	/// <summary>
	/// 依頼の納品：アイテムを渡して報酬（ゴールド・経験値・仲良し度）を受け取り、枠を待ち時間にする
	/// </summary>
	public void DeliverQuest(string no)
	{
		// The slot and master row are looked up again from the index string, so this method does
		// not depend on the fields cached by ShowQuest.
		RandomQuestStatus status = PlayerDataCenter.RandomQuestStatus[int.Parse(no)];
		MasterRandomQuest quest = MasterDataCenter.getMasterRandomQuest[status.QuestId];
		// The items are checked again here, because a cached clearFlg or the notify window's
		// callback may come after the stock has changed.
		if (!HasItems(quest)) {
			return;
		}
		deliveryFlg = true;
		List<string> ids;
		List<int> counts;
		GetItems(quest, out ids, out counts);
		for (int i = 0; i < ids.Count; i++) {
			CommonFunc.RemoveItem(ids[i], counts[i]);
		}
		PlayerDataCenter.PlayerData.AddGold(quest.BoostGold);
		CommonFunc.AddExp(quest.BoostExp, false);
		CommonFunc.AddFriendPoint("Char" + quest.QuestId.Substring(4, 2), quest.BoostHart);
		CommonFunc.AddAchieve(CommonConst.AchieveAction.RANDOM_QUEST_CLEAR);
		// Marking the quest true in RandomQuestData keeps AddRandomQuest from offering it again,
		// since it only picks entries whose value is false.
		PlayerDataCenter.RandomQuestData[quest.QuestId] = true;
		status.RemoveQuest();
		CommonFunc.UpdateUI();
		CommonFunc.LvUpCheck();
		// UpdateQuest refills empty slots through AddRandomQuest before the list below is rebuilt.
		CommonFunc.UpdateQuest();
		deliveryFlg = false;
		UpdateWindow();
	}

	MasterRandomQuest Master(int no)
	{
		return MasterDataCenter.getMasterRandomQuest[PlayerDataCenter.RandomQuestStatus[no].QuestId];
	}

	// 納品物のIDと個数（"0"まで）
	static void GetItems(MasterRandomQuest q, out List<string> ids, out List<int> counts)
	{
		// Up to six id and count pairs. The loop stops at the first id "0", so with SubId1 "A",
		// SubId2 "B" and SubId3 "0" only A and B are returned and later pairs are ignored.
		string[] subIds = { q.SubId1, q.SubId2, q.SubId3, q.SubId4, q.SubId5, q.SubId6 };
		string[] nums = { q.Num1, q.Num2, q.Num3, q.Num4, q.Num5, q.Num6 };
		ids = new List<string>();
		counts = new List<int>();
		for (int i = 0; i < subIds.Length && subIds[i] != "0"; i++) {
			ids.Add(subIds[i]);
			counts.Add(int.Parse(nums[i]));
		}
	}

	bool HasItems(MasterRandomQuest q)
	{
		List<string> ids;
		List<int> counts;
		GetItems(q, out ids, out counts);
		// Compares each count with the player's stock; an empty list counts as held.
		return CommonFunc.CheckDeliveryCrop(gameObject, ids, counts);
	}
}
