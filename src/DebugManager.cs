/*
 * Drives a multi-page in-game tool screen that inspects and rewrites the player's saved state:
 * quests, items, presents, friendship, market, treasure, achievements, unlock conditions and local
 * settings. MenuClick shows the page whose name matches the pressed button and calls that page's
 * init or refresh method, while Update runs a one-time setup of the key quest, friendship, level
 * reward and market lists once GameMain reports its load is done. Most button handlers change data
 * held by PlayerDataCenter or PlayerPrefs and then call the matching Show or Update method so the
 * labels follow the change. Selection fields set by one click, such as the chosen quest, NPC,
 * treasure or achievement, are read by the later action button, so the select handler must run
 * before its action handler.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Handlers are wired from NGUI buttons by method name (UIButtonMessage.functionName and Invoke
/// strings), so renaming a public handler or a page object silently breaks that link.
/// </summary>
public class DebugManager : MonoBehaviour {
	/// <summary>
	/// Set once the one-time setup in Update has run, so the lists built there are not built again
	/// on later frames.
	/// </summary>
	private bool isLoad = false;
	/// <summary>
	/// Chooses which master table SystemClick reads: true for the item unlock conditions, false for
	/// the function unlock conditions; the two tab handlers toggle it.
	/// </summary>
	private bool isSystemItem = true;

	/// <summary>
	/// ページ遷移用のTransform
	/// </summary>
	public Transform pageTran;

	/// <summary>
	/// キークエストのプレートPrefab
	/// </summary>
	[Header("キークエスト")]
	public GameObject keyQuestPlate;

	/// <summary>
	/// キークエストのスクロールビュー
	/// </summary>
	public UIScrollView keyQuestScrollView;

	/// <summary>
	/// 現在のキークエストの文字列
	/// </summary>
	public UILabel nowKeyQuestLabel;

	/// <summary>
	/// キークエストの選択部分
	/// </summary>
	public UILabel selectKeyQuestLabel;

	/// <summary>
	/// キークエストのタイトル名
	/// </summary>
	public UILabel selectKeyQuestTitleLabel;

	/// <summary>
	/// キークエストの選択ボタン
	/// </summary>
	public GameObject keyQuestSelectBtn;

	/// <summary>
	/// キークエストのキャラスプライト
	/// </summary>
	public UISprite keyQuestCharaSprite;

	/// <summary>
	/// オーダー表示部分
	/// </summary>
	public Transform keyQuestOrderItemTran;

	/// <summary>
	/// 支払い表示部分
	/// </summary>
	public Transform keyQuestPaymentTran;

	/// <summary>
	/// 現在選択中のキークエスト
	/// </summary>
	private string selectKeyQuestId;

	/// <summary>
	/// ラベルのデフォルトカラー
	/// </summary>
	private Color defaultLabelColor;

	/// <summary>
	/// キークエスト
	/// </summary>
	private Dictionary<string, MasterKeyQuest> masterKeyQuestList;

	/*
	 * 住民クエスト
	 */
	/// <summary>
	/// 住民クエストのNPCプレートPrefab
	/// </summary>
	[Header("住民クエスト")]
	public GameObject peopleQuestNpcPlate;

	/// <summary>
	/// 住民クエストのNPC用スクロールビュー
	/// </summary>
	public UIScrollView peopleQuestNpcScrollView;

	/// <summary>
	/// 住民クエストのクエストプレートPrefab
	/// </summary>
	public GameObject peopleQuestPlate;

	/// <summary>
	/// 住民クエストのクエスト用スクロールビュー
	/// </summary>
	public UIScrollView peopleQuestScrollView;

	/// <summary>
	/// Accept button for the resident quest page; its handler is PeopleQuestOk.
	/// </summary>
	public GameObject peopleOkBtn;

	/// <summary>
	/// 現在の住民クエストの文字列
	/// </summary>
	public UILabel nowPeopleQuestLabel;
	/// <summary>
	/// 住民クエストの選択部分
	/// </summary>
	public UILabel selectPeopleQuestLabel;

	/// <summary>
	/// 住民クエストのキャラスプライト
	/// </summary>
	public UISprite peopleQuestCharaSprite;

	/// <summary>
	/// オーダー表示部分
	/// </summary>
	public Transform peopleQuestOrderItemTran;

	/// <summary>
	/// 支払い表示部分
	/// </summary>
	public Transform peopleQuestPaymentTran;

	/// <summary>
	/// クエスト開始条件部分
	/// </summary>
	public UILabel peopleConditionQuestLabel;

	/// <summary>
	/// クエスト開始条件部分
	/// </summary>
	public UILabel peopleConditionPointLabel;

	/// <summary>
	/// クエスト開始条件部分
	/// </summary>
	public UILabel nowPeopleConditionQuestLabel;

	/// <summary>
	/// クエスト開始条件部分
	/// </summary>
	public UILabel nowPeopleConditionPointLabel;

	/// <summary>
	/// 選択中のNPCのid
	/// </summary>
	string selectPeopleQuestNpcId;

	/// <summary>
	/// 選択中のクエストのid
	/// </summary>
	string selectPeopleQuestId;

	/// <summary>
	/// 住民クエスト
	/// </summary>
	private Dictionary<string, MasterResidentQuest> masterPeopleQuest;

	/*
	 * いつでもクエスト
	 */
	/// <summary>
	/// いつでもクエストのプレートPrefab
	/// </summary>
	[Header("いつでもクエスト")]
	public GameObject randomQuestPlate;

	/// <summary>
	/// いつでもクエスト用スクロールビュー
	/// </summary>
	public UIScrollView randomQuestScrollView;

	/// <summary>
	/// いつでもクエストの選択部分
	/// </summary>
	public UILabel selectRandomQuestLabel;

	/// <summary>
	/// いつでもクエストのキャラスプライト
	/// </summary>
	public UISprite randomQuestCharaSprite;

	/// <summary>
	/// オーダー表示部分
	/// </summary>
	public Transform randomQuestOrderItemTran;

	/// <summary>
	/// 支払い表示部分
	/// </summary>
	public Transform randomQuestPaymentTran;

	/// <summary>
	/// Shows the random-quest bundle id that RandomQuestInit found for the current mystery
	/// progress.
	/// </summary>
	public UILabel randomQuestBandleLabel;

	/// <summary>
	/// 現在選択中のくエストID
	/// </summary>
	private string selectRandomQuestId;

	/// <summary>
	/// いつでもクエスト
	/// </summary>
	private Dictionary<string, MasterRandomQuest> masterRandomQuestList;

	/// <summary>
	/// いつでもクエストのクリア数
	/// </summary>
	public UILabel randomQuestLabel;

	/*
	 * アイテム追加用
	 */
	[Header("アイテム追加")]
	public Transform itemGridTran;
	/// <summary>
	/// Summary line of silo, storage and shop-stock fill written by UpdateShowItem.
	/// </summary>
	public UILabel countLabel;

	/// <summary>
	/// Assigned by ShowItemList; UpdateShowItem and the GiveMe handlers read counts and capacities
	/// through it.
	/// </summary>
	private PlayerItemData playerItemData;

	/*
	 * プレゼント追加
	 */
	[Header("プレゼント追加")]
	public UILabel selectPresentLabel;
	/// <summary>
	/// Feedback line for AddPresent, cleared whenever a new present kind is picked.
	/// </summary>
	public UILabel presentResultLable;

	/// <summary>
	/// 追加するプレゼントの種類
	/// </summary>
	private CommonConst.PresentKind selectPresentKind;
	/// <summary>
	/// アイテム、装飾の場合にはID
	/// </summary>
	private string presentItemId;

	/*
	 * プレイヤーデータ変更
	 */
	[Header("プレイヤーデータ修正")]
	public UILabel playerStatusLabel;
	/// <summary>
	/// Captured from PlayerDataCenter in the one-time setup; most player edits on this screen go
	/// through this reference.
	/// </summary>
	private PlayerData playerData;

	/*
	 * 住民友好度
	 */
	[Header("友情ポイント")]
	public Transform npcListTran;
	/// <summary>
	/// Template NPC plate; the first displayed character reuses it and later ones are cloned from
	/// it by FriendPointInit.
	/// </summary>
	public GameObject npcObj;
	/// <summary>
	/// Kept hidden until FrindSelectChar picks an NPC, so the point buttons cannot act without a
	/// selectNpcId.
	/// </summary>
	public GameObject friendPointBtn;

	/// <summary>
	/// Portrait of the NPC chosen in the friendship page.
	/// </summary>
	public UISprite npcSprite;

	/// <summary>
	/// Id of the NPC chosen in the friendship page, in the "CharNN" form used as the key of
	/// PlayerDataCenter.NpcList.
	/// </summary>
	private string selectNpcId;

	/*
	 * 市場
	 */
	[Header("市場")]
	public Transform marketStreetTran;

	/// <summary>
	/// Shows the market's next reset time string as given by the market data.
	/// </summary>
	public UILabel nextMarketResetTimeLabel;

	/*
	 * レベルアップ解放アイテム
	 */
	[Header("レベルアップ解放アイテム")]
	public Transform lvGridTran;
	/// <summary>
	/// Parent under which SelectLvOpenItem builds the reward tiles of one level.
	/// </summary>
	public Transform lvItemTran;
	/// <summary>
	/// Template plate cloned once per level by LvUpOpenItemInit.
	/// </summary>
	public Transform lvItemPlate;

	/*
	 * 宝箱
	 */
	[Header("宝箱")]
	public UILabel treasureDebugLabel;

	/// <summary>
	/// Widgets of the treasure-box drawing test page, filled by TreasureSelect and OpenTreasure.
	/// </summary>
	[Header("宝箱テスト")]
	public UILabel selectTreasureLabel;
	public UILabel treasureInLabel;
	public UILabel treasureResultLabel;
	public UILabel treasureOpenCountLanel;
	public UILabel treasureTotalLabel;
	public GameObject treasureDetailObj;

	/// <summary>
	/// Treasure table number as a string, taken from the "TreasureN" button name and used both as a
	/// key of the treasure master and, parsed, for CommonFunc.GetTreasureItem.
	/// </summary>
	private string selectTreasureNo;
	/// <summary>
	/// Number of test draws since the last init or treasure selection.
	/// </summary>
	private int treasureOpenTotalCount;
	/// <summary>
	/// Tally of test draws per drawn MasterTreasure entry; it is replaced by a fresh dictionary on
	/// init and on every treasure selection.
	/// </summary>
	private Dictionary<MasterTreasure, int> treasureOpenResultList;

	/*
	 * ステータス
	 */
	[Header("ステータス")]
	public UILabel nowStatusLabel;

	/*
	 * その他のステータス
	 */
	[Header("その他")]
	public UILabel otherLabel; 
	/// <summary>
	/// Labels and toggle buttons of the "Other" page; their texts are rewritten by ShowOtherStatus
	/// and by the matching Change handlers.
	/// </summary>
	public UILabel cheatBtnLabel; 
	public UILabel storageLabel; 
	public UILabel siloLable; 
	public UILabel paymentLabel; 

	/// <summary>
	/// Extension buttons whose collider is turned off once the master has no next silo or storage
	/// level.
	/// </summary>
	public GameObject extendSiloBtn; 
	public GameObject extendStorageBtn; 

	/// <summary>
	/// Buttons whose labels mirror the PlayerPrefs flags ReceiptBroken, ReceiptSame and
	/// AndroidConsumeSkip.
	/// </summary>
	public GameObject receiptBroken; 
	public GameObject receiptSame; 
	public GameObject androidConsumeSkip; 

	/*
	 * マスターチェック結果
	 */
	[Header("データチェック")]
	public UILabel checkResultLabel;

	/*
	 * 機能解放
	 */
	[Header("機能解放")]
	public GameObject systemPlate;
	/// <summary>
	/// Two scroll views for the unlock-condition page: one lists function unlock entries, the other
	/// item unlock entries; only one is active at a time.
	/// </summary>
	public UIScrollView systemScrollView;
	public UIScrollView systemItemScrollView;
	/// <summary>
	/// Detail labels filled by SystemClick from whichever unlock-condition record was clicked.
	/// </summary>
	public UILabel systemLvLabel;
	public UILabel systemMysteryProgressLabel;
	public UILabel systemPeopleIdLabel;
	public UILabel systemPeopleQuestLabel;
	public UILabel systemFriendPointLvLabel;
	public UILabel systemItemLabel;
	/// <summary>
	/// Tab buttons whose background sprite marks which of the two lists is shown.
	/// </summary>
	public GameObject systemItemBtn;
	public GameObject systemSystemBtn;

	/// <summary>
	/// Set on the first ShowSystemList run so the item unlock list is built only once per screen
	/// instance.
	/// </summary>
	private bool isSystemInit;

	/*
	 * PlayerPrefs
	 */
	[Header("Player Prefs")]
	public UILabel playerPrefsLabel;

	/*
	 * LocalPush
	 */
	[Header("Local Push")]
	public UILabel localPushLabel;
	/// <summary>
	/// Shows "On" when the LocalPushSetting pref is 0 and "Off" otherwise.
	/// </summary>
	public UILabel localPushSettingLabel;

	/*
	 *HOKORA
	 */
	[Header("Hokora")]
	public UILabel gatyaResultLabel; 
	/// <summary>
	/// Shows how many of item 2025002901 the player holds; the shrine draw spends one per play.
	/// </summary>
	public UILabel pieceCountLabel; 

	/*
	 * ACHIEVE
	 */
	[Header("Achieve")]
	public GameObject achievePlate; 
	/// <summary>
	/// Widgets of the achievement page; the scroll view's only child at start is the template plate
	/// that AchieveInit reuses.
	/// </summary>
	public UIScrollView achieveScrollView; 
	public UILabel selectAchieveLabel; 
	public UILabel achieveCountLabel; 
	public UILabel achieveDetailLabel; 
	public UILabel getAchieveCountLabel; 

	/// <summary>
	/// Achievement id taken from the selected plate's name; an empty string means nothing is
	/// selected and blocks the count and reset handlers.
	/// </summary>
	private string actionId;
	/// <summary>
	/// Kept so AddAchieveActionCount and AchieveReset can refresh the detail view by calling
	/// SelectAchieve again with the same plate.
	/// </summary>
	private GameObject selectAchieveObj;

	/*
	 * HELP
	 */
	[Header("Help")]
	public GameObject helpObj;
	/// <summary>
	/// Shows "current / total" for the open help set.
	/// </summary>
	public UILabel helpPageLabel;
	/// <summary>
	/// Help set currently open, found by the pressed button's name under helpObj.
	/// </summary>
	private GameObject showHelpPage;
	/// <summary>
	/// One-based index of the visible help page; the page count is the number of children of
	/// showHelpPage.
	/// </summary>
	private int helpNowPage;
	private int helpMaxPage;

	/// <summary>
	/// Guards Back so a second tap while the save is in flight does not start another save and
	/// scene change.
	/// </summary>
	bool isBackClick;

	// MenuButtonClick
	public void MenuClick(GameObject obj) {
		// Plays the confirm sound before anything else so every menu tap gives feedback even when
		// the page needs no refresh.
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);

		string objName = obj.name;
		// Turns on only the page child whose name equals the pressed button's name and turns all
		// others off, so button and page names must match exactly.
		foreach (Transform tran in pageTran) {
			if (tran.name == objName) {
				tran.gameObject.SetActive(true);
			} else {
				tran.gameObject.SetActive(false);
			}
		}

		// Each page gets its own refresh on every visit so it shows current data; pages not listed
		// here keep whatever they showed last.
		if (objName == "EditPlayerData") {
			ShowPlayerStatus();
		} else if (objName == "KeyQuest") {
			ShowKeyQuest();
		} else if (objName == "PeopleQuest") {
			PeopleQuestInit();
		} else if (objName == "RandomQuest") {
			RandomQuestInit();
		} else if (objName == "Status") {
			ShowNowStatus();
		} else if (objName == "Market") {
			ShowMarket();
		} else if (objName == "Other") {
			ShowOtherStatus();
		} else if (objName == "Treasure") {
			ShowTreasureStatus();
		} else if (objName == "TreasureTest") {
			TreasureTestInit();
		} else if (objName == "AddItem") {
			// アイテム追加用GridReposition
			foreach (Transform tran in itemGridTran) {
				Destroy(tran.gameObject);
			}
			Invoke("ShowItemList", 0.1f);
		} else if (objName == "SystemCheck") {
			// Runs as a coroutine because ShowSystemList yields between plates.
			StartCoroutine(ShowSystemList());
		} else if (objName == "AllPlayerPrefs") {
			ShowAllPlayerPrefs();
		} else if (objName == "LocalPush") {
			ShowLocalPushData();
		} else if (objName == "Hokora") {
			HokoraInit();
		} else if (objName == "Achieve") {
			AchieveInit();
		}
	}

	void Start() {
	}

	/// <summary>
	/// Waits until GameMain signals that initial loading is done, then builds the lists that need
	/// master and player data; isLoad makes this happen once.
	/// </summary>
	void Update() {
		if (GameMain.InitLoadFlg && !isLoad) {
			isLoad = true;
			playerData = PlayerDataCenter.PlayerData;
			KeyQuestInit();
			FriendPointInit();
			LvUpOpenItemInit();
			MarketInit();
		}
	}

	/// <summary>
	/// いつでもクエスト用リストの初期化
	/// </summary>
	public void RandomQuestInit() {
		// Rebuilds the random quest list: it tallies cleared quests, finds the quest bundle
		// unlocked at the current mystery progress, and adds one plate per quest of that bundle
		// whose NPC has a house, marked cleared, accepted or open.
		masterRandomQuestList = MasterDataCenter.getMasterRandomQuest;

		// Only active children are removed; the inactive template plate stays so it can be cloned
		// again.
		foreach (Transform tran in randomQuestScrollView.transform) {
			if (tran.gameObject.activeSelf) {
				Destroy(tran.gameObject);
			}
		}

		List<RandomQuestStatus> questStatusList = PlayerDataCenter.RandomQuestStatus;
		Dictionary<string, bool> randomQuestData = PlayerDataCenter.RandomQuestData;
		float openCount = 0;
		// With no random quest data the method stops here, leaving the old count label and an
		// empty list.
		if (randomQuestData == null) {
			return;
		}

		// Both counts are floats, so the label reads like "2 / 5"; each true value in
		// RandomQuestData is one cleared quest.
		float keyCount = (float)randomQuestData.Count;
		foreach (string key in randomQuestData.Keys) {
			if (randomQuestData[key]) {
				++openCount;	
			}
		}

		randomQuestLabel.text = openCount + " / " + keyCount;

		Dictionary<string, MasterFunctionReleaseBundleCondition> conditionList = MasterDataCenter.getMasterFunctionReleaseBundleCondition;
		string bundleConditionId = null;
		// The first bundle condition whose MysteryProgress string equals the player's current
		// progress wins; if none matches, bundleConditionId stays null and no list is built.
		foreach (string key in conditionList.Keys) {
			if (conditionList[key].MysteryProgress == playerData.MysteryProgress.ToString()) {
				bundleConditionId = key;
				break;
			}
		}

		string bundleId = null;
		if (!string.IsNullOrEmpty(bundleConditionId)) {
			List<string> funcIdList = MasterDataCenter.getMasterFunctionReleaseBundleInFuncIdList[bundleConditionId].FunctionReleaseIdListData;
			// The loop does not break, so when several function ids start with "1035" the last one
			// in the list becomes the bundle id.
			for (int i = 0; i < funcIdList.Count; i++) {
				if (funcIdList[i].IndexOf("1035") == 0) {
					bundleId = funcIdList[i];
				}
			}
		}

		// The list is built only when CommonFunc.SystemOpenCheckSystem passes for "6010200004" and
		// a bundle id was found; otherwise the scroll view stays empty.
		if (CommonFunc.SystemOpenCheckSystem("6010200004")
		&& !string.IsNullOrEmpty(bundleId)) {
			randomQuestBandleLabel.text = bundleId;
			foreach (string key in masterRandomQuestList.Keys) {
				if (masterRandomQuestList[key].BundleId == bundleId) {
					// The owning NPC is read from characters 4 and 5 of the master key, so a key
					// whose fifth and sixth characters are "07" maps to "Char07".
					string npcName = ("Char" + key.Substring(4, 2));
					string questId = masterRandomQuestList[key].QuestId;
					// Quests of NPCs that are not in NpcList or have no house are skipped,
					// matching the set ChangeKeyQuest puts into RandomQuestData.
					if (PlayerDataCenter.NpcList.ContainsKey(npcName) 
					&& PlayerDataCenter.NpcList[npcName].IsHouse) {
						// プレートの追加
						GameObject newQuestPlate = Instantiate(randomQuestPlate) as GameObject;
						newQuestPlate.transform.parent = randomQuestScrollView.transform;
						newQuestPlate.transform.localScale = Vector3.one;

						bool isClear = false;
						bool isAccept = false;

						// Accepted means the quest id appears in the player's active random quest
						// status list.
						for (int i = 0; i < questStatusList.Count; ++i) {
							if (questStatusList[i].QuestId == questId) {
								isAccept = true;
								break;
							}
						}

						if (randomQuestData.ContainsKey(questId) 
						&& randomQuestData[questId]) {
							isClear = true;
						}

						// Cleared wins over accepted: green "完" for cleared, blue "受" for
						// accepted, brown "未" for neither.
						if (isClear) {
							newQuestPlate.transform.FindChild("No").GetComponent<UILabel>().text = "[00FF00]完 :";
						} else if (isAccept) {
							newQuestPlate.transform.FindChild("No").GetComponent<UILabel>().text = "[0000FF]受 :";
						} else {
							newQuestPlate.transform.FindChild("No").GetComponent<UILabel>().text = "[4C2408]未 :";
						}

						newQuestPlate.transform.FindChild("Label").GetComponent<UILabel>().text = questId;
						newQuestPlate.SetActive(true);
					}
				}
			}

			// The template is hidden after cloning so it never shows as an extra row.
			randomQuestPlate.SetActive(false);
			randomQuestScrollView.GetComponent<UIGrid>().Reposition();
			randomQuestScrollView.Scroll(1.5f);
			// Repositions again after a short delay so the grid also accounts for children whose
			// destruction was deferred to the end of the frame.
			Invoke("ResetRandomQuestPosition", 0.1f);
		}
	}

	/// <summary>
	/// Called by name from Invoke in RandomQuestInit.
	/// </summary>
	public void ResetRandomQuestPosition() {
		randomQuestScrollView.GetComponent<UIGrid>().Reposition();
	}

	/// <summary>
	/// いつでもクエストの選択
	/// </summary>
	/// <param name="obj">Object.</param>
	public void OnSelectRandomQuest(GameObject obj) {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);

		string questId = obj.transform.FindChild("Label").GetComponent<UILabel>().text;
		selectRandomQuestId = questId;
		selectRandomQuestLabel.text = questId;

		// Throws KeyNotFoundException if RandomQuestInit has not loaded masterRandomQuestList or
		// the label holds an id not in it.
		MasterRandomQuest masterData = masterRandomQuestList[selectRandomQuestId];

		int count = 0;
		// Order slots are matched to SubId1..SubId6 by child order; children after the sixth are
		// left untouched, and int.Parse throws on a non-numeric count.
		foreach (Transform tran in randomQuestOrderItemTran) {
			if (count == 0) {
				SetOrderItem(tran, masterData.SubId1, int.Parse(masterData.Num1));
			} else if (count == 1) {
				SetOrderItem(tran, masterData.SubId2, int.Parse(masterData.Num2));
			} else if (count == 2) {
				SetOrderItem(tran, masterData.SubId3, int.Parse(masterData.Num3));
			} else if (count == 3) {
				SetOrderItem(tran, masterData.SubId4, int.Parse(masterData.Num4));
			} else if (count == 4) {
				SetOrderItem(tran, masterData.SubId5, int.Parse(masterData.Num5));
			} else if (count == 5) {
				SetOrderItem(tran, masterData.SubId6, int.Parse(masterData.Num6));
			}
			++count;
		}

		randomQuestPaymentTran.FindChild("TextCoin").GetComponent<UILabel>().text = masterData.Gold;
		randomQuestPaymentTran.FindChild("TextExp").GetComponent<UILabel>().text = masterData.Exp;
		randomQuestPaymentTran.FindChild("TextHeart").GetComponent<UILabel>().text = masterData.Hart;

		// The portrait uses the same characters 4 and 5 of the quest id that RandomQuestInit uses
		// to find the NPC.
		randomQuestCharaSprite.spriteName = "chara_p_" + questId.Substring(4, 2);
	}

	/// <summary>
	/// Marks every random quest as not cleared, then redraws the list.
	/// </summary>
	public void ResetRandomQuest() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		Dictionary<string, bool> randomQuestData = PlayerDataCenter.RandomQuestData;
		// Iterates over a ToArray snapshot because assigning through the indexer while enumerating
		// the dictionary itself would throw.
		foreach (KeyValuePair<string, bool> kvp in randomQuestData.ToArray()) {
			randomQuestData [kvp.Key] = false;
		}

		Debug.LogWarning("ランダムクエストリセット");
		RandomQuestInit();
	}

	/// <summary>
	/// Checks master tables for item ids that the item master does not define, picking the table
	/// from the button name "CheckN"; missing ids are written one per line to checkResultLabel and
	/// logged, and "Ok" is shown when none are missing.
	/// </summary>
	public void DataCheck(GameObject obj) {

		Dictionary<string, MasterItem> itemList = MasterDataCenter.getMasterItem;
		// The number comes from the button name, so "Check3" selects the random quest check; a
		// name without a number after "Check" makes int.Parse throw.
		int no = int.Parse(obj.name.Replace("Check", string.Empty));
		string result = string.Empty;

		if (no == 1) {
			
			Dictionary<string, MasterKeyQuest> keyQuestList = MasterDataCenter.getMasterKeyQuest;
			foreach (string key in keyQuestList.Keys) {
				List<string> itemIdList = new List<string>();

				MasterKeyQuest masterData = keyQuestList[key];
				// A SubId of "0" marks an unused order slot and is not checked.
				if (masterData.SubId1 != "0") {
					itemIdList.Add(masterData.SubId1);
				}
				if (masterData.SubId2 != "0") {
					itemIdList.Add(masterData.SubId2);
				}
				if (masterData.SubId3 != "0") {
					itemIdList.Add(masterData.SubId3);
				}
				if (masterData.SubId4 != "0") {
					itemIdList.Add(masterData.SubId4);
				}
				if (masterData.SubId5 != "0") {
					itemIdList.Add(masterData.SubId5);
				}
				if (masterData.SubId6 != "0") {
					itemIdList.Add(masterData.SubId6);
				}

				for (int i = 0; i < itemIdList.Count; ++i) {
					if (!itemList.ContainsKey(itemIdList[i])) {
						result = result + itemIdList[i] + "\n";
						Debug.LogError(key + " : " + itemIdList[i] + "がない");
					}
				}
			}

			if (result == string.Empty) {
				result = "Ok";
			}

			checkResultLabel.text = result;
		} else if (no == 2) {
			Dictionary<string, MasterResidentQuest> residentQuestList = MasterDataCenter.getMasterResidentQuest;
			foreach (string key in residentQuestList.Keys) {
				List<string> itemIdList = new List<string>();

				MasterResidentQuest masterData = residentQuestList[key];
				if (masterData.SubId1 != "0") {
					itemIdList.Add(masterData.SubId1);
				}
				if (masterData.SubId2 != "0") {
					itemIdList.Add(masterData.SubId2);
				}
				if (masterData.SubId3 != "0") {
					itemIdList.Add(masterData.SubId3);
				}
				if (masterData.SubId4 != "0") {
					itemIdList.Add(masterData.SubId4);
				}
				if (masterData.SubId5 != "0") {
					itemIdList.Add(masterData.SubId5);
				}
				if (masterData.SubId6 != "0") {
					itemIdList.Add(masterData.SubId6);
				}

				for (int i = 0; i < itemIdList.Count; ++i) {
					if (!itemList.ContainsKey(itemIdList[i])) {
						result = result + itemIdList[i] + "\n";
						Debug.LogError(key + " : " + itemIdList[i] + "がない");
					}
				}
			}

			if (result == string.Empty) {
				result = "Ok";
			}

			checkResultLabel.text = result;
		} else if (no == 3) {
			Dictionary<string, MasterRandomQuest> randomQuestList = MasterDataCenter.getMasterRandomQuest;
			foreach (string key in randomQuestList.Keys) {
				List<string> itemIdList = new List<string>();

				MasterRandomQuest masterData = randomQuestList[key];
				if (masterData.SubId1 != "0") {
					itemIdList.Add(masterData.SubId1);
				}
				if (masterData.SubId2 != "0") {
					itemIdList.Add(masterData.SubId2);
				}
				if (masterData.SubId3 != "0") {
					itemIdList.Add(masterData.SubId3);
				}
				if (masterData.SubId4 != "0") {
					itemIdList.Add(masterData.SubId4);
				}
				if (masterData.SubId5 != "0") {
					itemIdList.Add(masterData.SubId5);
				}
				if (masterData.SubId6 != "0") {
					itemIdList.Add(masterData.SubId6);
				}

				for (int i = 0; i < itemIdList.Count; ++i) {
					if (!itemList.ContainsKey(itemIdList[i])) {
						result = result + itemIdList[i] + "\n";
						Debug.LogError(key + " : " + itemIdList[i] + "がない");
					}
				}
			}

			if (result == string.Empty) {
				result = "Ok";
			}

			checkResultLabel.text = result;
		} else if (no == 4) {
			// Area object drops are checked without the "0" skip, so every drop entry must name an
			// existing item.
			Dictionary<string, List<MasterAreaObjectDrop>> objDropList = MasterDataCenter.getMasterAreaObjectDrop;
			foreach (string key in objDropList.Keys) {
				int i;
				for (i = 0; i < objDropList[key].Count; ++i) {
					string itemId = objDropList[key][i].ItemId;
					if (!itemList.ContainsKey(itemId)) {
						result = result + itemId + "\n";
						Debug.LogError(itemId + " がない");
					}
				}
			}

			if (result == string.Empty) {
				result = "Ok";
			}

			checkResultLabel.text = result;
		} else if (no == 5) {
			// Workshops list up to eleven products; empty product fields are skipped, and each
			// existing product's up to four materials are checked as well.
			Dictionary<string, MasterWorkShop> objDropList = MasterDataCenter.getMasterWorkShop;
			MasterWorkShop workData = null;
			foreach (string key in objDropList.Keys) {
				List<string> itemIdList = new List<string>();

				workData = objDropList[key];
				if (!string.IsNullOrEmpty(workData.Item1)) {
					itemIdList.Add(workData.Item1);
				}
				if (!string.IsNullOrEmpty(workData.Item2)) {
					itemIdList.Add(workData.Item2);
				}
				if (!string.IsNullOrEmpty(workData.Item3)) {
					itemIdList.Add(workData.Item3);
				}
				if (!string.IsNullOrEmpty(workData.Item4)) {
					itemIdList.Add(workData.Item4);
				}
				if (!string.IsNullOrEmpty(workData.Item5)) {
					itemIdList.Add(workData.Item5);
				}
				if (!string.IsNullOrEmpty(workData.Item6)) {
					itemIdList.Add(workData.Item6);
				}
				if (!string.IsNullOrEmpty(workData.Item7)) {
					itemIdList.Add(workData.Item7);
				}
				if (!string.IsNullOrEmpty(workData.Item8)) {
					itemIdList.Add(workData.Item8);
				}
				if (!string.IsNullOrEmpty(workData.Item9)) {
					itemIdList.Add(workData.Item9);
				}
				if (!string.IsNullOrEmpty(workData.Item10)) {
					itemIdList.Add(workData.Item10);
				}
				if (!string.IsNullOrEmpty(workData.Item11)) {
					itemIdList.Add(workData.Item11);
				}

				for (int i = 0; i < itemIdList.Count; ++i) {
					if (!itemList.ContainsKey(itemIdList[i])) {
						result = result + "加工品" + itemIdList[i] + "\n";
						Debug.LogError("加工品" + itemIdList[i] + "がない");
					} else {
						// Material ids of "0" are unused slots; found materials are gathered into
						// one log line per product to make a recipe trace in the console.
						List<string> materiallist = new List<string>();
						Debug.Log(key + " : " + MasterDataCenter.getMasterItemText[key].Name + " : " + itemIdList[i] + " : " + MasterDataCenter.getMasterItemText[itemIdList[i]].Name + "の材料を調べます");
						if (itemList[itemIdList[i]].MaterialId1 != "0") {
							materiallist.Add(itemList[itemIdList[i]].MaterialId1);
						}
						if (itemList[itemIdList[i]].MaterialId2 != "0") {
							materiallist.Add(itemList[itemIdList[i]].MaterialId2);
						}
						if (itemList[itemIdList[i]].MaterialId3 != "0") {
							materiallist.Add(itemList[itemIdList[i]].MaterialId3);
						}
						if (itemList[itemIdList[i]].MaterialId4 != "0") {
							materiallist.Add(itemList[itemIdList[i]].MaterialId4);
						}

						string materialLog = string.Empty;
						for (int j = 0; j < materiallist.Count; ++j) {
							if (!itemList.ContainsKey(materiallist[j])) {
								result = result + "材料" + materiallist[j] + "\n";
								Debug.LogError("材料" + materiallist[j] + " がない");
							} else {
								materialLog += materiallist[j] + " " + MasterDataCenter.getMasterItemText[materiallist[j]].Name + " : ";
							}
						}

						Debug.Log(materialLog);
					}
				}
			}

			if (result == string.Empty) {
				result = "Ok";
			}

			checkResultLabel.text = result;
		} else if (no == 6) {
		} else if (no == 7) {
			Dictionary<string, List<MasterTreasure>> objDropList = MasterDataCenter.getMasterTreasure;
			foreach (string key in objDropList.Keys) {
				int i;
				for (i = 0; i < objDropList[key].Count; ++i) {
					string itemId = objDropList[key][i].ItemId;
					// Treasure entries with item id "0" are skipped, so only real item references
					// are checked.
					if (itemId != "0" && !itemList.ContainsKey(itemId)) {
						result = result + itemId + "\n";
						Debug.LogError(itemId + " がない");
					}
				}
			}

			if (result == string.Empty) {
				result = "Ok";
			}

			checkResultLabel.text = result;
		} else if (no == 8) {
			// Both the normal and the event market item lists are checked and their missing ids go
			// into the same result.
			Dictionary<string, MasterMarketStoreItemList> marketItemList = MasterDataCenter.getMasterMarketStoreItemList;
			foreach (string key in marketItemList.Keys) {
				string itemId = marketItemList[key].ItemId;
				if (!itemList.ContainsKey(itemId)) {
					result = result + itemId + "\n";
					Debug.LogError(key + " : " + itemId + "がない");
				}
			}

			Dictionary<string, MasterMarketStoreEventItemList> marketEventItemList = MasterDataCenter.getMasterMarketStoreEventItemList;
			foreach (string key in marketEventItemList.Keys) {
				string itemId = marketEventItemList[key].ItemId;
				if (!itemList.ContainsKey(itemId)) {
					result = result + itemId + "\n";
					Debug.LogError(key + " : " + itemId + "がない");
				}
			}

			if (result == string.Empty) {
				result = "Ok";
			}

			checkResultLabel.text = result;
		}
	}

	/// <summary>
	/// プレゼント追加に当たっての対象物を選択
	/// </summary>
	/// <param name="obj">Object.</param>
	public void OnSelectPresent(GameObject obj) {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);

		if (obj.name == "Gold") {
			selectPresentKind = CommonConst.PresentKind.GOLD;
		} else if (obj.name == "Orb") {
			selectPresentKind = CommonConst.PresentKind.ORB;
		} else if (obj.name.IndexOf("Item") != -1) {
			selectPresentKind = CommonConst.PresentKind.ITEM;
			presentItemId = obj.name.Replace("Item", string.Empty);
		} else if (obj.name.IndexOf("Decoration") != -1) {
			selectPresentKind = CommonConst.PresentKind.DECORATION;
			presentItemId = obj.name.Replace("Decoration", string.Empty);
		}

		selectPresentLabel.text = obj.name + "を何個プレゼントする？";
		presentResultLable.text = string.Empty;
	}

	/// <summary>
	/// 実際にプレゼントを加算する
	/// </summary>
	/// <param name="obj">Object.</param>
	public void AddPresent(GameObject obj) {
		// Nothing happens until OnSelectPresent has set a kind other than NONE.
		if (selectPresentKind == CommonConst.PresentKind.NONE) {
			return;
		}

		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		int count = int.Parse(obj.name.Replace("AddPresent", string.Empty));
		string reason = "デバッグ画面から付与された品物です。";
		string message = string.Empty;
		// Currency kinds have no count limit and send an empty item id.
		if (selectPresentKind == CommonConst.PresentKind.GOLD
		    || selectPresentKind == CommonConst.PresentKind.ORB
		    || selectPresentKind == CommonConst.PresentKind.PIECE) {

			if (selectPresentKind == CommonConst.PresentKind.GOLD) {
				message = "お金 ×" + count;
			} else if (selectPresentKind == CommonConst.PresentKind.ORB) {
				message = "オーブ ×" + count;
			} else if (selectPresentKind == CommonConst.PresentKind.PIECE) {
				message = "願いのかけら ×" + count;
			}

			CommonFunc.AddPresent(selectPresentKind, string.Empty, count, message, reason);
			presentResultLable.text = "プレゼントしました。";
		} else {
			// Items and decorations are limited to 100 per press; for example "AddPresent500" only
			// shows a refusal message and sends nothing.
			if (count > 100) {
				presentResultLable.text = "そんなにたくさん無理";
				return;
			}

			// Both item and decoration names come from the item text master, so the chosen id must
			// exist there or the lookup throws.
			if (selectPresentKind == CommonConst.PresentKind.ITEM) {
				message = MasterDataCenter.getMasterItemText[presentItemId].Name + " ×" + count;
			} else if (selectPresentKind == CommonConst.PresentKind.DECORATION) {
				message = MasterDataCenter.getMasterItemText[presentItemId].Name + " ×" + count;
			}

			CommonFunc.AddPresent(selectPresentKind, presentItemId, count, message, reason);
			presentResultLable.text = "プレゼントしました。";
		}
	}

	/// <summary>
	/// 宝箱回数をリセットする
	/// </summary>
	public void ResetTreasureCount() {
		// Resets today's treasure pickup counters, then redraws the status.
		PlayerDataCenter.TreasureData.ResetTodayCount();
		ShowTreasureStatus();
	}

	/// <summary>
	/// 現在の宝箱ステータス表示用
	/// </summary>
	public void ShowTreasureStatus() {
		// Builds a multi-line summary of the treasure timers and counts for both the player's
		// island and a friend's island.
		TreasureData data = PlayerDataCenter.TreasureData;
		treasureDebugLabel.text = "次の宝箱リセット時間" + '\n'	+ data.NextTreasureResetTime + '\n';
		treasureDebugLabel.text += "今日の自分の宝箱取得回数" + data.TodayMyIslandGetTreasureCount + " " + '\n';
		treasureDebugLabel.text += "今日の友達の宝箱取得回数" + data.TodayFriendIslandGetTreasureCount + " " + '\n';


		if (data.MyIslandTreasureType != TreasureData.TreasureType.NONE) {
			treasureDebugLabel.text += "\n自分の島の宝箱:" + '\n' + data.MyIslandTreasureDropAreaName + ":" + data.MyIslandTreasureDropAreaPos;
		} else {
			treasureDebugLabel.text += "\n自分の島の宝箱:なし" + "  次のドロップ時間" + '\n' + data.NextMyIslandTreasureDropTime;
		}

		// A null next friend drop time is shown as a box being present, which is the state
		// FriendTreasureDrop creates.
		if (data.FriendIslandTreasureType != TreasureData.TreasureType.NONE 
		    || data.NextFriendIslandTreasureDropTime == null) {
			treasureDebugLabel.text += "\n友達の島の宝箱:あり" + '\n';
		} else {
			treasureDebugLabel.text += "\n友達の島の宝箱:なし" + "  次のドロップ時間" + '\n' + data.NextFriendIslandTreasureDropTime;
		}
	}

	// レベルアップ解放アイテムリストの作成
	public void LvUpOpenItemInit() {
		foreach (string key in MasterDataCenter.getMasterLevelUp.Keys) {
			// Keys are parsed as integers, so the level-up master keys must be numeric; levels 1
			// and 2 get no plate.
			if (int.Parse(key) <= 2) {
				continue;
			}

			GameObject newObj = Instantiate(lvItemPlate.gameObject) as GameObject;
			newObj.transform.parent = lvGridTran;
			newObj.transform.localScale = Vector3.one;

			newObj.transform.FindChild("Label").GetComponent<UILabel>().text = "Lv." + key;
			newObj.name = key;
		}

		lvGridTran.GetComponent<UIGrid>().Reposition();
	}

	/// <summary>
	/// Adds one unit of the tapped tile: ids in the item master go through CommonFunc.AddItem, any
	/// other id is added as shop stock, then the counts are redrawn.
	/// </summary>
	public void AddItem(GameObject obj) {
		string name = obj.name;
		if (MasterDataCenter.getMasterItem.ContainsKey(name)) {
			CommonFunc.AddItem(obj.name, 1);
		} else {
			PlayerDataCenter.ShopData.AddStok(obj.name, 1);
		}
		UpdateShowItem();
	}

	/// <summary>
	/// Redraws the capacity summary and the count on every tile; the total stock is the sum of all
	/// ShopStockList values.
	/// </summary>
	private void UpdateShowItem() {
		int stockCount = 0;
		Dictionary<string, int> stockList = PlayerDataCenter.ShopData.ShopStockList;
		foreach (string key in stockList.Keys) {
			stockCount += stockList[key];
		}
		countLabel.text = "穀物庫 : " + playerItemData.GetSiloItemCount() + "/" + playerItemData.SiloMax + "  倉庫 : "
			+ playerItemData.GetStorageItemCount() + "/" + playerItemData.StorageMax + " ストック : " + stockCount;

		// Tile names are item or decoration ids; ids found in neither table show 0.
		foreach (Transform tran in itemGridTran) {
			string name = tran.name;
			if (MasterDataCenter.getMasterItem.ContainsKey(name)) {
				UILabel label = tran.FindChild("Count").GetComponent<UILabel>();
				int num = playerItemData.GetItemCount(name);
				label.text = num.ToString();
			} else if (PlayerDataCenter.ShopData.ShopStockList.ContainsKey(name)) {
				UILabel label = tran.FindChild("Count").GetComponent<UILabel>();
				int num = PlayerDataCenter.ShopData.ShopStockList[name];
				label.text = num.ToString();
			} else {
				tran.FindChild("Count").GetComponent<UILabel>().text = "0";
			}
		}
	}

	/// <summary>
	/// アイテムリストを作成する
	/// </summary>
	private void ShowItemList() {
		// Builds a tile per item of any kind other than "9" and a tile per decoration, each wired
		// to call AddItem with the tile's name as the id.
		playerItemData = PlayerDataCenter.PlayerItemData;
		Dictionary<string, MasterItem> masterItemList = MasterDataCenter.getMasterItem;
		foreach (string key in masterItemList.Keys) {
			// ストック以外は表示
			if (masterItemList[key].Kind != "9") {
				GameObject obj = Instantiate(ResourceManager.Load("Prefabs/Common/Window/ItemTip")) as GameObject;
				obj.transform.parent = itemGridTran;
				obj.transform.localScale = Vector3.one;
				obj.transform.FindChild("Count").GetComponent<UILabel>().text = playerItemData.GetItemCount(key).ToString();

				obj.name = key;
				// Widens each tile's collider so the whole tile, not only the icon, receives the
				// tap.
				obj.GetComponent<BoxCollider>().center = new Vector3(50, 0, 0);
				obj.GetComponent<BoxCollider>().size = new Vector3(370, 250, 1);
				obj.GetComponent<UIButtonMessage>().target = this.gameObject;
				obj.GetComponent<UIButtonMessage>().functionName = "AddItem";
				CommonFunc.SetItemTexture(obj.transform.FindChild("Icon").GetComponent<UISprite> (), MasterDataCenter.getMasterItem[key].ItemId);
				obj.GetComponent<ItemTip>().ItemId = key;
			}
		}

		Dictionary<string, MasterDecoration> masterDecorationList = MasterDataCenter.getMasterDecoration;
		Dictionary<string, int> stockList = PlayerDataCenter.ShopData.ShopStockList;
		foreach (string key in masterDecorationList.Keys) {
			GameObject obj = Instantiate(ResourceManager.Load("Prefabs/Common/Window/ItemTip")) as GameObject;
			obj.transform.parent = itemGridTran;
			obj.transform.localScale = Vector3.one;
			// Decoration counts come from the shop stock, because AddItem stores decorations
			// there.
			if (stockList.ContainsKey(key)) {
				obj.transform.FindChild("Count").GetComponent<UILabel>().text = stockList[key].ToString();
			} else {
				obj.transform.FindChild("Count").GetComponent<UILabel>().text = "0";
			}

			obj.name = key;
			obj.GetComponent<BoxCollider>().center = new Vector3(50, 0, 0);
			obj.GetComponent<BoxCollider>().size = new Vector3(370, 250, 1);
			obj.GetComponent<UIButtonMessage>().target = this.gameObject;
			obj.GetComponent<UIButtonMessage>().functionName = "AddItem";
			CommonFunc.SetItemTexture(obj.transform.FindChild("Icon").GetComponent<UISprite> (), MasterDataCenter.getMasterDecoration[key].IconName);
			obj.GetComponent<ItemTip>().ItemId = key;
		}

		itemGridTran.GetComponent<UIGrid>().Reposition();
		UpdateShowItem();
	}

	/// <summary>
	/// NPCのボタンが押された時の処理
	/// </summary>
	/// <param name="obj">Object.</param>
	public void FrindSelectChar(GameObject obj) {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		selectNpcId = obj.name;

		npcSprite.spriteName = "chara_p_" + selectNpcId.Replace("Char", string.Empty);
		npcSprite.gameObject.SetActive(true);
		friendPointBtn.SetActive(true);
	}

	/// <summary>
	/// 住民データ初期化
	/// </summary>
	private void FriendPointInit() {
		Dictionary<string, NpcData> npcList = PlayerDataCenter.NpcList;
		Dictionary<string, MasterChara> masterCharaList = MasterDataCenter.getMasterChara;
		bool isDefault = true;

		foreach (string key in masterCharaList.Keys) {
			if (masterCharaList[key].IsPictureBookDisp == "1") {
				string jointId = "01";
				string charaId = "Char01";

				GameObject obj = npcObj;
				// The first shown character reuses the scene's npcObj; later ones are cloned and
				// named "Char" plus a two-digit number, for example Id "Char7" gives "Char07".
				if (!isDefault) {			
					obj = Instantiate(npcObj) as GameObject;
					obj.transform.parent = npcListTran;
					obj.transform.localScale = Vector3.one;

					jointId = string.Format("{0:d2}", int.Parse(masterCharaList[key].Id.Replace("Char", string.Empty)));
					charaId = "Char" + jointId;
					obj.name = charaId;
				}
				isDefault = false;

				obj.transform.FindChild("CharSprite").GetComponent<UISprite>().spriteName = "chara_p_" + jointId;
				obj.transform.FindChild("Name").GetComponent<UILabel>().text = MasterDataCenter.getMasterCharaNameText[MasterDataCenter.getMasterChara[charaId].Name].Name;
				// Reads npcList by the built id, so every displayed character must have an NpcList
				// entry.
				obj.transform.FindChild("Point").GetComponent<UILabel>().text = npcList[charaId].Hart.ToString();
			}
		}

		npcListTran.GetComponent<UIGrid>().Reposition();
	}

	/// <summary>
	/// 友好度のラベルだけを更新する
	/// </summary>
	private void UpdateFriendPoint() {
		Dictionary<string, NpcData> npcList = PlayerDataCenter.NpcList;
		foreach (Transform tran in npcListTran) {
			string charaId = tran.gameObject.name;

			UILabel label = tran.FindChild("Point").GetComponent<UILabel>();
			int friendPoint = npcList[charaId].Hart;
			label.text = friendPoint.ToString();
			tran.FindChild("MarketPieceCount").GetComponent<UILabel>().text = "かけら:" + npcList[charaId].MarketLikeItemPieceCount;
		}
	}

	/// <summary>
	/// 住民NPCの初期化
	/// </summary>
	private void PeopleQuestInit() {
		masterPeopleQuest = MasterDataCenter.getMasterResidentQuest;

		// The first child is kept as the template and all later ones are destroyed; the template
		// is reused for the first NPC of the new list.
		int count = 1;
		foreach (Transform tran in peopleQuestNpcScrollView.transform) {
			if (count != 1) {
				Destroy(tran.gameObject, 0);
			}
			++count;
		}

		Dictionary<string, NpcData> npcList = PlayerDataCenter.NpcList;
		Dictionary<string, MasterChara> masterCarahList = MasterDataCenter.getMasterChara;

		count = 1;
		GameObject newNpcPlate = peopleQuestNpcPlate;
		foreach (string key in masterCarahList.Keys) {
			if (key != "Char15" && key != "Char16" && key != "Char90") {
				string npcId = key;
				if (masterCarahList.ContainsKey(npcId) && npcId.Length == 6) {
					if (count != 1) {
						newNpcPlate = Instantiate(peopleQuestNpcPlate) as GameObject;
					}
					newNpcPlate.transform.parent = peopleQuestNpcScrollView.transform;
					newNpcPlate.transform.localScale = Vector3.one;
					newNpcPlate.transform.FindChild("Label").GetComponent<UILabel>().text = "[4C2408]" + MasterDataCenter.getMasterCharaNameText[masterCarahList[npcId].Name].Name;
					newNpcPlate.SetActive(true);
					newNpcPlate.name = npcId;
					newNpcPlate.GetComponent<UIButtonMessage>().functionName = "OnSelectPeopleQuestNpc";
					++count;

					if (!npcList.ContainsKey(key) || !npcList[key].IsHouse) {
						// Clearing functionName leaves the plate visible but makes its click do
						// nothing.
						newNpcPlate.GetComponent<UIButtonMessage>().functionName = string.Empty;
						newNpcPlate.transform.FindChild("Label").GetComponent<UILabel>().text += "[FF4600]未";
					}
				}
			}
		}
		// Repositions after a short wait so the children destroyed above are already gone.
		StartCoroutine(GridReposition(peopleQuestNpcScrollView.GetComponent<UIGrid>()));
	}

	/// <summary>
	/// 住民クエスト用NPCの選択
	/// </summary>
	/// <param name="obj">Object.</param>
	public void OnSelectPeopleQuestNpc(GameObject obj) {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		int count = 1;
		foreach (Transform tran in peopleQuestScrollView.transform) {
			if (count != 1) {
				Destroy(tran.gameObject, 0);
			}
			++count;
		}

		selectPeopleQuestNpcId = obj.name;
		string bandleId = "1020" + selectPeopleQuestNpcId.Replace("Char", string.Empty);
		Dictionary<string, MasterResidentQuest> residentQuestList = MasterDataCenter.getMasterResidentQuest;
		
		count = 0;
		foreach (string key in residentQuestList.Keys) {
			if (key.IndexOf(bandleId) == 0) {
				GameObject newQuestPlate = peopleQuestPlate;

				if (count != 0) {
					newQuestPlate = Instantiate(peopleQuestPlate) as GameObject;
				}

				// プレートの追加
				newQuestPlate.transform.parent = peopleQuestScrollView.transform;
				newQuestPlate.transform.localScale = Vector3.one;
				newQuestPlate.transform.FindChild("Label").GetComponent<UILabel>().text = key;
				newQuestPlate.SetActive(true);
				newQuestPlate.name = key;
				++count;
			}
		}

		nowPeopleQuestLabel.text = "なし";
		// Reads the NPC from NpcList directly, which is only reached for NPCs that PeopleQuestInit
		// left clickable.
		NpcData.QuestStatus state = PlayerDataCenter.NpcList[selectPeopleQuestNpcId].PeopleQuestState;
		string stateStr = string.Empty;
		if (state == NpcData.QuestStatus.NONE) {
			stateStr = "なし";
		} else if (state == NpcData.QuestStatus.BEFORE_EVENT) {
			stateStr = "発生";
		} else if (state == NpcData.QuestStatus.WAIT_ORDER) {
			stateStr = "受注";
		}

		// With state NONE the label keeps "なし"; otherwise it shows progress, quest id and state
		// word.
		if (state != NpcData.QuestStatus.NONE) {
			nowPeopleQuestLabel.text = PlayerDataCenter.NpcList[selectPeopleQuestNpcId].PeopleQuestProgress + " :"
				+ PlayerDataCenter.NpcList[selectPeopleQuestNpcId].PeopleQuestId + " : "
					+ stateStr;
		}
		StartCoroutine(GridReposition(peopleQuestScrollView.GetComponent<UIGrid>()));
	}

	/// <summary>
	/// グリッドのdisableなどに対応するための待機処理
	/// </summary>
	/// <returns>The reposition.</returns>
	/// <param name="grid">Grid.</param>
	public IEnumerator GridReposition(UIGrid grid) {
		yield return new WaitForSeconds(0.1f);

		grid.Reposition();
	}

	/// <summary>
	/// 住民クエストの受注
	/// </summary>
	/// <param name="obj">Object.</param>
	public void OnSelectPeopleQuest(GameObject obj) {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		selectPeopleQuestId = obj.name;
		selectPeopleQuestLabel.text = selectPeopleQuestId;

		// Requires PeopleQuestInit to have loaded masterPeopleQuest.
		MasterResidentQuest masterData = masterPeopleQuest[selectPeopleQuestId];

		int count = 0;
		foreach (Transform tran in peopleQuestOrderItemTran) {
			if (count == 0) {
				SetOrderItem(tran, masterData.SubId1, int.Parse(masterData.Num1));
			} else if (count == 1) {
				SetOrderItem(tran, masterData.SubId2, int.Parse(masterData.Num2));
			} else if (count == 2) {
				SetOrderItem(tran, masterData.SubId3, int.Parse(masterData.Num3));
			} else if (count == 3) {
				SetOrderItem(tran, masterData.SubId4, int.Parse(masterData.Num4));
			} else if (count == 4) {
				SetOrderItem(tran, masterData.SubId5, int.Parse(masterData.Num5));
			} else if (count == 5) {
				SetOrderItem(tran, masterData.SubId6, int.Parse(masterData.Num6));
			}
			++count;
		}

		peopleQuestPaymentTran.FindChild("TextCoin").GetComponent<UILabel>().text = masterData.Gold;
		peopleQuestPaymentTran.FindChild("TextExp").GetComponent<UILabel>().text = masterData.Exp;
		peopleQuestPaymentTran.FindChild("TextPiece").GetComponent<UILabel>().text = masterData.Piece;
		peopleQuestCharaSprite.spriteName = "chara_p_" + selectPeopleQuestId.Substring(4, 2);

		// The unlock condition table is keyed by the quest id, so every listed resident quest
		// needs an entry there.
		peopleConditionQuestLabel.text = "クエスト:" + MasterDataCenter.getMasterFunctionReleaseFunctionReleaseCondition[selectPeopleQuestId].MysteryProgress;
		peopleConditionPointLabel.text = "友好度:" + MasterDataCenter.getMasterFunctionReleaseFunctionReleaseCondition[selectPeopleQuestId].ResidentFriendLv;

		if (PlayerDataCenter.PlayerData.MysteryProgress >= int.Parse(MasterDataCenter.getMasterFunctionReleaseFunctionReleaseCondition[selectPeopleQuestId].MysteryProgress)) {
			nowPeopleConditionQuestLabel.text = "[4C2408]クエスト:" + PlayerDataCenter.PlayerData.MysteryProgress;
		} else {
			nowPeopleConditionQuestLabel.text = "[FF4600]クエスト:" + PlayerDataCenter.PlayerData.MysteryProgress;
		}

		// The friendship condition compares the selected NPC's Hart against ResidentFriendLv, so
		// OnSelectPeopleQuestNpc must have run first.
		if (PlayerDataCenter.NpcList[selectPeopleQuestNpcId].Hart >= int.Parse(MasterDataCenter.getMasterFunctionReleaseFunctionReleaseCondition[selectPeopleQuestId].ResidentFriendLv)) {
			nowPeopleConditionPointLabel.text = "[4C2408]友好度:" + PlayerDataCenter.NpcList[selectPeopleQuestNpcId].Hart; ;
		} else {
			nowPeopleConditionPointLabel.text = "[FF4600]友好度:" + PlayerDataCenter.NpcList[selectPeopleQuestNpcId].Hart; ;
		}
	}

	/// <summary>
	/// Forces the selected NPC into the selected quest in its before-event state.
	/// </summary>
	public void PeopleQuestOk() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		Debug.Log(selectPeopleQuestNpcId + " : " + selectPeopleQuestId);

		PlayerDataCenter.NpcList[selectPeopleQuestNpcId].PeopleQuestState = NpcData.QuestStatus.BEFORE_EVENT;
		PlayerDataCenter.NpcList[selectPeopleQuestNpcId].PeopleQuestId = selectPeopleQuestId;
		// Progress is the four digits at positions 6 to 9 of the quest id minus one; for an id
		// ending in "0003" it becomes 2.
		PlayerDataCenter.NpcList[selectPeopleQuestNpcId].PeopleQuestProgress = int.Parse(selectPeopleQuestId.Substring(6, 4)) - 1;

		// The state was just set to BEFORE_EVENT, so the label always ends in "発生" here.
		NpcData.QuestStatus state = PlayerDataCenter.NpcList[selectPeopleQuestNpcId].PeopleQuestState;
		string stateStr = string.Empty;
		if (state == NpcData.QuestStatus.NONE) {
			stateStr = "なし";
		} else if (state == NpcData.QuestStatus.BEFORE_EVENT) {
			stateStr = "発生";
		} else if (state == NpcData.QuestStatus.WAIT_ORDER) {
			stateStr = "受注";
		}

		if (state != NpcData.QuestStatus.NONE) {
			nowPeopleQuestLabel.text = PlayerDataCenter.NpcList[selectPeopleQuestNpcId].PeopleQuestProgress + " :"
				+ PlayerDataCenter.NpcList[selectPeopleQuestNpcId].PeopleQuestId + " : "
				+ stateStr;
		}
	}

	/// <summary>
	/// 現在のキークエストを表示する
	/// </summary>
	private void ShowKeyQuest() {
		if (!string.IsNullOrEmpty(playerData.KeyQuest)) {
			nowKeyQuestLabel.text = MasterDataCenter.getMasterKeyQuest[playerData.KeyQuest].OpenId + " : " + playerData.KeyQuest;

			string eventState = string.Empty;
			switch(playerData.EventStatus) {
			case CommonFunc.EventState.WAIT_KEYQUEST_BEFORE_EVENT:
				eventState = "発生";
				break;

			case CommonFunc.EventState.WAIT_ORDER_KEYQUSET:
				eventState = "受注中";
				break;

			default:
				eventState = string.Empty;
				break;
			}
			nowKeyQuestLabel.text += " : " + eventState;
		} else {
			nowKeyQuestLabel.text = "--------";
		}
	}

	/// <summary>
	/// キークエスト用リストの初期化
	/// </summary>
	private void KeyQuestInit() {
		masterKeyQuestList = MasterDataCenter.getMasterKeyQuest;

		int i = 0;
		List<string> masterKeys = new List<string>(masterKeyQuestList.Keys);
		masterKeys.Reverse();
		foreach (string key in masterKeys) {
			// プレートの追加
			GameObject newQuestPlate = Instantiate(keyQuestPlate) as GameObject;
			newQuestPlate.transform.parent = keyQuestScrollView.transform;
			newQuestPlate.transform.localScale = Vector3.one;
			newQuestPlate.transform.FindChild("Label").GetComponent<UILabel>().text = masterKeyQuestList[key].QuestId;
			// With three quests the first plate reads "3 : " and the last "1 : ", so numbers
			// follow the original master order.
			newQuestPlate.transform.FindChild("No").GetComponent<UILabel>().text = masterKeys.Count - i + " : ";
			newQuestPlate.SetActive(true);
			++i;
		}

		keyQuestPlate.SetActive(false);
		keyQuestScrollView.GetComponent<UIGrid>().Reposition();
		keyQuestScrollView.Scroll(1.5f);
		keyQuestSelectBtn.transform.FindChild("Bg").GetComponent<UISprite>().color = Color.gray;
		// The label colour is saved before it is greyed so OnSelectKeyQuest can restore it.
		defaultLabelColor = keyQuestSelectBtn.transform.FindChild("Label").GetComponent<UILabel>().color;
		keyQuestSelectBtn.transform.FindChild("Label").GetComponent<UILabel>().color = Color.white;
		keyQuestSelectBtn.GetComponent<BoxCollider>().enabled = false;
	}

	/// <summary>
	/// 現在のステータスを表示するためのデバッグ
	/// </summary>
	private void ShowNowStatus() {
		PlayerData data = PlayerDataCenter.PlayerData;
		string weather = "晴れ";
		// Weather falls back to sunny for any value other than RAINY and LIGHTNING_STORM.
		if (PlayerDataCenter.Weather == CommonConst.Weather.RAINY) {
			weather = "雨";
		} else if (PlayerDataCenter.Weather == CommonConst.Weather.LIGHTNING_STORM) {
			weather = "雷雨";
		}

		string datTime = "昼";
		if (PlayerDataCenter.DayTime == CommonConst.DayTime.NIGHT) {
			datTime = "夜";
		}

		nowStatusLabel.text = "Lv : " + data.Lv + "\nGold : " + data.Gold + "\nOrb : " + data.Orb + "\n(pay:"
			+ data.PayOrb + " free:" + data.FreeOrb + ")" + "\n天気 :" + weather + "\n時刻 :" + datTime;
	}

	/// <summary>
	/// デバッグステータスを更新する
	/// </summary>
	private void ShowOtherStatus() {
		SetPaymentText();

		// A missing key and a stored 0 both show OFF.
		if (PlayerPrefs.HasKey("ReceiptBroken") 
		&& PlayerPrefs.GetInt("ReceiptBroken") != 0) {
			receiptBroken.transform.FindChild("Label").GetComponent<UILabel>().text = "レシート破損:ON";
		} else {
			receiptBroken.transform.FindChild("Label").GetComponent<UILabel>().text = "レシート破損:OFF";
		}

		if (PlayerPrefs.HasKey("ReceiptSame") 
			&& PlayerPrefs.GetInt("ReceiptSame") != 0) {
			receiptSame.transform.FindChild("Label").GetComponent<UILabel>().text = "同一レシート:ON";
		} else {
			receiptSame.transform.FindChild("Label").GetComponent<UILabel>().text = "同一レシート:OFF";
		}

		if (PlayerPrefs.HasKey("AndroidConsumeSkip") 
		    && PlayerPrefs.GetInt("AndroidConsumeSkip") != 0) {
			androidConsumeSkip.transform.FindChild("Label").GetComponent<UILabel>().text = "消費なしテスト:ON";
		}
		else {
			androidConsumeSkip.transform.FindChild("Label").GetComponent<UILabel>().text = "消費なしテスト:OFF";
		}

		// 時刻と天気の状態
		string weather = "晴れ";
		if (PlayerDataCenter.Weather == CommonConst.Weather.RAINY) {
			weather = "雨";
		} else if (PlayerDataCenter.Weather == CommonConst.Weather.LIGHTNING_STORM) {
			weather = "雷雨";
		}

		string datTime = "昼";
		if (PlayerDataCenter.DayTime == CommonConst.DayTime.NIGHT) {
			datTime = "夜";
		}

		otherLabel.text = "天気 :" + weather + "\n時刻 :" + datTime;

		PlayerItemData itemData = PlayerDataCenter.PlayerItemData;
		int siloLv = PlayerDataCenter.PlayerItemData.SiloLv;
		int storageLv = PlayerDataCenter.PlayerItemData.StorageLv;
		storageLabel.text = "Lv : " + storageLv + " : " + itemData.GetStorageItemCount() + " / " + itemData.StorageMax;
		siloLable.text = "Lv : " + siloLv + " : " + itemData.GetSiloItemCount() + " / " + itemData.SiloMax;

		// The next level is looked up as a string key; with silo level 3 and no key "4" the button
		// is disabled and labelled "拡張限界".
		if (!MasterDataCenter.getMasterExtendSilo.ContainsKey((siloLv + 1).ToString())) {
			extendSiloBtn.GetComponent<BoxCollider>().enabled = false;
			extendSiloBtn.transform.FindChild("Label").GetComponent<UILabel>().text = "拡張限界";
		}

		if (!MasterDataCenter.getMasterExtendStorage.ContainsKey((storageLv + 1).ToString())) {
			extendStorageBtn.GetComponent<BoxCollider>().enabled = false;
			extendStorageBtn.transform.FindChild("Label").GetComponent<UILabel>().text = "拡張限界";
		}
	}

	/// <summary>
	/// キークエストとLvを進めるボタンの処理
	/// </summary>
	public void ChangeCheatMode() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		ChangeKeyQuest("1010010031");

		int exp = int.Parse(MasterDataCenter.getMasterLevelUp["50"].ExpLine);
		playerData.NowExp = exp;
		playerData.Lv = 50;
		playerData.ShowLv = 50;
		ShowOtherStatus();
	}

	/// <summary>
	/// 時刻を切り替える
	/// </summary>
	public void ChangeTime() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		if (PlayerDataCenter.DayTime == CommonConst.DayTime.DAYTIME) {
			PlayerDataCenter.DayTime = CommonConst.DayTime.NIGHT;
		} else {
			PlayerDataCenter.DayTime = CommonConst.DayTime.DAYTIME;
		}

		ShowOtherStatus();
	}

	/// <summary>
	/// 天気を切り替える
	/// </summary>
	public void ChangeWeather() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		if (PlayerDataCenter.Weather == CommonConst.Weather.SUNNY) {
			PlayerDataCenter.Weather = CommonConst.Weather.RAINY;
		} else if (PlayerDataCenter.Weather == CommonConst.Weather.RAINY) {
			PlayerDataCenter.Weather = CommonConst.Weather.LIGHTNING_STORM;
		} else {
			PlayerDataCenter.Weather = CommonConst.Weather.SUNNY;
		}

		ShowOtherStatus();
	}

	/// <summary>
	/// プレイヤー情報を表示するためのデバッグ
	/// </summary>
	public void ShowPlayerStatus() {
		int nextLv = 0;
		if (MasterDataCenter.getMasterLevelUp.ContainsKey((playerData.Lv + 1).ToString())) {
			nextLv = int.Parse(MasterDataCenter.getMasterLevelUp[(playerData.Lv + 1).ToString()].ExpLine);
		}
		playerStatusLabel.text = "Lv : " + playerData.Lv + "\n" + playerData.NowExp + " / " + nextLv;
		playerStatusLabel.text += "\nGold : " + playerData.Gold + "\nOrb : " + playerData.Orb + "\n(pay:" + playerData.PayOrb + " free:" + playerData.FreeOrb + ")" + "\n";
	}

	/// <summary>
	/// Resets level, gold or both orb pools depending on the button name "Lv", "Gold" or "Orb".
	/// </summary>
	public void ResetPlayer(GameObject obj) {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		if (obj.name == "Lv") {
			playerData.NowExp = 0;
			playerData.ShowLv = 1;
			playerData.Lv = 1;

		} else if (obj.name == "Gold") {
			PlayerDataCenter.PlayerData.Gold = 0;

		} else if (obj.name == "Orb") {
			PlayerDataCenter.PlayerData.FreeOrb = 0;
			PlayerDataCenter.PlayerData.PayOrb = 0;
		}

		ShowPlayerStatus();
	}

	/// <summary>
	/// Each Add button adds a fixed 1000 and redraws the status.
	/// </summary>
	public void AddGold() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		playerData.AddGold(1000);
		ShowPlayerStatus();
	}

	public void AddPayOrb() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		playerData.AddPayOrb(1000);
		ShowPlayerStatus();
	}

	public void AddFreeOrb() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		playerData.AddFreeOrb(1000);
		ShowPlayerStatus();
	}

	/// <summary>
	/// The amount comes from the button name, and ShowLv is synced to the level AddExp may have
	/// raised.
	/// </summary>
	public void AddExp(GameObject obj) {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		playerData.AddExp(int.Parse(obj.name));
		playerData.ShowLv = playerData.Lv;
		ShowPlayerStatus();
	}

	/// <summary>
	/// Sets experience to the next level's threshold and raises level and shown level by one; at
	/// the last level it only logs.
	/// </summary>
	public void AddLv() {
		if (MasterDataCenter.getMasterLevelUp.ContainsKey((playerData.Lv + 1).ToString())) {
			SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
			int exp = int.Parse(MasterDataCenter.getMasterLevelUp[(playerData.Lv + 1).ToString()].ExpLine);
			playerData.NowExp = exp;
			playerData.Lv++;
			playerData.ShowLv++;
			ShowPlayerStatus();
		} else {
			Debug.LogWarning("最大Lvです");
		}
	}

	/// <summary>
	/// Saves the player data and then returns to the previous area scene if it is one of the six
	/// areas, otherwise to AreaHome.
	/// </summary>
	public void Back() {
		if (isBackClick) {
			return;
		}
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		isBackClick = true;
		PlayerDataCenter.SavePlayerData(99, (bool b) => {
			List<string> saveSceneNameList = new List<string>();
			saveSceneNameList.Add("AreaHome");
			saveSceneNameList.Add("AreaForest");
			saveSceneNameList.Add("AreaTown");
			saveSceneNameList.Add("AreaMine");
			saveSceneNameList.Add("AreaBeach");
			saveSceneNameList.Add("AreaRemains");
			if (saveSceneNameList.Contains(CommonFunc.prevSceneName)) {
				CommonFunc.SceneChange(CommonFunc.prevSceneName);
			} else {
				CommonFunc.SceneChange("AreaHome");
			}
		});
	}

	/// <summary>
	/// 注文アイテムの表示
	/// </summary>
	/// <param name="tran">Tran.</param>
	/// <param name="itemId">Item identifier.</param>
	/// <param name="count">Count.</param>
	private void SetOrderItem(Transform tran, string itemId, int count) {
		if (itemId == "0" || !MasterDataCenter.getMasterItem.ContainsKey(itemId)) {
			tran.gameObject.SetActive(false);
		} else {
			string countStr = string.Empty;
			int playerCount = PlayerDataCenter.PlayerItemData.GetItemCount(itemId);
			// Having 2 of 5 gives "[FF4600]2[4C2408]/5" with the check mark hidden; having 5 or
			// more shows the count in brown and the check mark.
			if (playerCount < count) {
				countStr = "[FF4600]" + playerCount;
			} else {
				countStr = "[4C2408]" + playerCount;
			}
			
			tran.FindChild("Text").GetComponent<UILabel>().text = countStr + "[4C2408]/" + count;
			CommonFunc.SetItemTexture(tran.FindChild("Item").GetComponent<UISprite>(), itemId);
			if (playerCount >= count) {
				tran.FindChild("Check").gameObject.SetActive(true);
			} else {
				tran.FindChild("Check").gameObject.SetActive(false);
			}

			tran.gameObject.SetActive(true);

		}
	}

	/// <summary>
	/// キークエストのリストを選択した
	/// </summary>
	/// <param name="obj">Object.</param>
	public void OnSelectKeyQuest(GameObject obj) {
		string questId = obj.transform.FindChild("Label").GetComponent<UILabel>().text;
		selectKeyQuestId = questId;
		selectKeyQuestLabel.text = questId;
		// The title is looked up by the quest's OpenId, so that id must exist in the meter text
		// master.
		selectKeyQuestTitleLabel.text = MasterDataCenter.getMasterMeterText[masterKeyQuestList[selectKeyQuestId].OpenId].Title;

		MasterKeyQuest masterData = masterKeyQuestList[selectKeyQuestId];

		int count = 0;
		foreach (Transform tran in keyQuestOrderItemTran) {
			if (count == 0) {
				SetOrderItem(tran, masterData.SubId1, int.Parse(masterData.Num1));
			} else if (count == 1) {
				SetOrderItem(tran, masterData.SubId2, int.Parse(masterData.Num2));
			} else if (count == 2) {
				SetOrderItem(tran, masterData.SubId3, int.Parse(masterData.Num3));
			} else if (count == 3) {
				SetOrderItem(tran, masterData.SubId4, int.Parse(masterData.Num4));
			} else if (count == 4) {
				SetOrderItem(tran, masterData.SubId5, int.Parse(masterData.Num5));
			} else if (count == 5) {
				SetOrderItem(tran, masterData.SubId6, int.Parse(masterData.Num6));
			}
			++count;
		}
		
		keyQuestPaymentTran.FindChild("TextCoin").GetComponent<UILabel>().text = masterData.Gold;
		keyQuestPaymentTran.FindChild("TextExp").GetComponent<UILabel>().text = masterData.Exp;
		keyQuestPaymentTran.FindChild("TextOrb").GetComponent<UILabel>().text = masterData.Orb;
		keyQuestCharaSprite.spriteName = "chara_p_" + masterData.QuestId.Substring(4, 2);

		keyQuestSelectBtn.transform.FindChild("Bg").GetComponent<UISprite>().color = Color.white;
		keyQuestSelectBtn.transform.FindChild("Label").GetComponent<UILabel>().color = defaultLabelColor;
		keyQuestSelectBtn.GetComponent<BoxCollider>().enabled = true;
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
	}

	/// <summary>
	/// Clears the current key quest and event, then applies the selected one unless the selection
	/// is "はじめから", which leaves both cleared.
	/// </summary>
	public void OnQuestStart() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.StartClick, 1f, 1f);
		playerData.KeyQuest = null;
		playerData.NowEventId = null;

		if (selectKeyQuestId == "はじめから") {
		} else {
			ChangeKeyQuest(selectKeyQuestId);
			ShowKeyQuest();
		}

	}

	/// <summary>
	/// Moves the player to the given key quest: resets every NPC's key quest state, sets mystery
	/// progress to OpenId minus one, starts the quest's opening event, then unlocks the key quests
	/// and random quests bundled with that progress.
	/// </summary>
	private void ChangeKeyQuest(string questId) {
		Dictionary<string, NpcData> npcList = PlayerDataCenter.NpcList;
		foreach (string key in npcList.Keys) {
			npcList[key].KeyQuestState = NpcData.QuestStatus.NONE;
		}

		// Mystery progress must be set before the bundle lookup below, because the lookup matches
		// on it; an OpenId of "12" gives progress 11.
		playerData.MysteryProgress = int.Parse(masterKeyQuestList[questId].OpenId) - 1;
		PlayerDataCenter.PlayerData.KeyQuest = questId;
		string eventId = masterKeyQuestList[questId].StartEventId;
		playerData.NowEventId = eventId;
		playerData.EventStatus = CommonFunc.EventState.WAIT_KEYQUEST_BEFORE_EVENT;
		CommonFunc.StartKeyQuestEventStart();

		Dictionary<string, MasterFunctionReleaseBundleCondition> conditionList = MasterDataCenter.getMasterFunctionReleaseBundleCondition;
		string bundleConditionId = null;
		foreach (string key in conditionList.Keys) {
			if (conditionList[key].MysteryProgress == playerData.MysteryProgress.ToString()) {
				bundleConditionId = key;
				break;
			}
		}

		string randomQuestBundleId = null;
		if (!string.IsNullOrEmpty(bundleConditionId)) {
			List<string> funcIdList = MasterDataCenter.getMasterFunctionReleaseBundleInFuncIdList[bundleConditionId].FunctionReleaseIdListData;
			for (int i = 0; i < funcIdList.Count; i++) {
				// Function ids starting with "1010" are added as key quests; the last id starting
				// with "1035" is kept as the random quest bundle.
				if (funcIdList[i].IndexOf("1010") == 0) {
					CommonFunc.AddKeyQuest(funcIdList[i]);
				}

				if (funcIdList[i].IndexOf("1035") == 0) {
					randomQuestBundleId = funcIdList[i];
				}
			}
		}

		// Random quests are rebuilt only when CommonFunc.SystemOpenCheckSystem passes for
		// "6010200004" and a bundle was found, using the same NPC house filter as RandomQuestInit.
		if (CommonFunc.SystemOpenCheckSystem("6010200004")
		&& !string.IsNullOrEmpty(randomQuestBundleId)) {
			Dictionary<string, bool> randomQuestDic = new Dictionary<string, bool>();
            Dictionary<string, MasterRandomQuest> masterRandomQuestList = MasterDataCenter.getMasterRandomQuest;
            foreach (string key in masterRandomQuestList.Keys) {
				if (masterRandomQuestList[key].BundleId == randomQuestBundleId) {
					string npcName = ("Char" + key.Substring(4, 2));
					if (PlayerDataCenter.NpcList.ContainsKey(npcName) 
					&& PlayerDataCenter.NpcList[npcName].IsHouse) {
						randomQuestDic.Add(key, false);
					}
				}
			}

			// RandomQuestData is replaced only when at least one quest qualified, so an empty
			// result keeps the old data.
			if (randomQuestDic.Count > 0) {
				PlayerDataCenter.RandomQuestData = randomQuestDic;
				CommonFunc.AddRandomQuest();
			}
		}
	}

	/// <summary>
	/// Reinitialises all player data, tells GameMain its download has ended, stops the music and
	/// returns to the title scene.
	/// </summary>
	public void ResetData() {
		Debug.Log("Data All Reset");
		PlayerDataCenter.Init();

		GameObject.Find("GameMain").GetComponent<GameMain>().DownloadEnd();
		SoundManager.Instance.StopBGM();
		CommonFunc.SceneChange("Title");
	}

	public void GoTitle() {
		CommonFunc.SceneChange("Title");
	}

	public void GiveMePiece() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		// Adds 10 of item 2025002901, the item the shrine page spends per draw.
		CommonFunc.AddItem("2025002901", 10);
		UpdateShowItem();
	}

	/// <summary>
	/// Adds 3 of every item whose ItemKind is 0; ItemKind must parse as an integer for every item.
	/// </summary>
	public void GiveMeSeed() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		Dictionary<string, MasterItem> masterList = MasterDataCenter.getMasterItem;
		foreach (string key in masterList.Keys) {
			if (int.Parse(masterList[key].ItemKind) == 0) {
				CommonFunc.AddItem(key, 3);
			}
		}
		UpdateShowItem();
	}

	public void GiveMeLogging() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		CommonFunc.AddItem("2024002901", 10);
		UpdateShowItem();
	}

	public void GiveMeFishing() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		CommonFunc.AddItem("2022065001", 5);
		CommonFunc.AddItem("2022065002", 5);
		CommonFunc.AddItem("2022065003", 5);
		UpdateShowItem();
	}

	public void GiveMeMining() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		Dictionary<string, MasterItem> masterList = MasterDataCenter.getMasterItem;
		foreach (string key in masterList.Keys) {
			if (int.Parse(masterList[key].ItemKind) == 3) {
				CommonFunc.AddItem(key, 5);
			}
		}
		UpdateShowItem();
	}

	public void GiveMeCollecting() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		Dictionary<string, MasterItem> masterList = MasterDataCenter.getMasterItem;
		foreach (string key in masterList.Keys) {
			if (int.Parse(masterList[key].ItemKind) == 5) {
				CommonFunc.AddItem(key, 5);
			}
		}
		UpdateShowItem();
	}

	/// <summary>
	/// Adds 3 of every item whose Kind is not 9, the same kind ShowItemList leaves out.
	/// </summary>
	public void GiveMeAllItem() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		Dictionary<string, MasterItem> masterList = MasterDataCenter.getMasterItem;
		foreach (string key in masterList.Keys) {
			if (int.Parse(masterList[key].Kind) != 9) {
				CommonFunc.AddItem(key, 3);
			}
		}
		UpdateShowItem();
	}

	/// <summary>
	/// Sets every owned item count to 0; the keys are copied first because writing through the
	/// indexer while enumerating the dictionary would throw.
	/// </summary>
	public void RemoveAllItem() {
		Dictionary<string, int> itemList = PlayerDataCenter.PlayerItemData.GetItemList;
		List<string> removeItemIdList = new List<string>(itemList.Keys);
		foreach (string key in removeItemIdList) {
			itemList[key] = 0;
		}
		UpdateShowItem();
	}

	/// <summary>
	/// Opens each of the six areas to the left and right limits given by its area master.
	/// </summary>
	public void OpenAllArea() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		StageData stageData = PlayerDataCenter.StageData("AreaHome");
		MasterArea masterArea = MasterDataCenter.getMasterArea["AreaHome"];
		stageData.LeftOpenArea = masterArea.LeftMaxArea;
		stageData.RightOpenArea = masterArea.RightMaxArea;

		stageData = PlayerDataCenter.StageData("AreaForest");
		masterArea = MasterDataCenter.getMasterArea["AreaForest"];
		stageData.LeftOpenArea = masterArea.LeftMaxArea;
		stageData.RightOpenArea = masterArea.RightMaxArea;

		stageData = PlayerDataCenter.StageData("AreaTown");
		masterArea = MasterDataCenter.getMasterArea["AreaTown"];
		stageData.LeftOpenArea = masterArea.LeftMaxArea;
		stageData.RightOpenArea = masterArea.RightMaxArea;

		stageData = PlayerDataCenter.StageData("AreaBeach");
		masterArea = MasterDataCenter.getMasterArea["AreaBeach"];
		stageData.LeftOpenArea = masterArea.LeftMaxArea;
		stageData.RightOpenArea = masterArea.RightMaxArea;

		stageData = PlayerDataCenter.StageData("AreaMine");
		masterArea = MasterDataCenter.getMasterArea["AreaMine"];
		stageData.LeftOpenArea = masterArea.LeftMaxArea;
		stageData.RightOpenArea = masterArea.RightMaxArea;

		stageData = PlayerDataCenter.StageData("AreaRemains");
		masterArea = MasterDataCenter.getMasterArea["AreaRemains"];
		stageData.LeftOpenArea = masterArea.LeftMaxArea;
		stageData.RightOpenArea = masterArea.RightMaxArea;
	}

	/// <summary>
	/// Opens AreaHome fully and plants three fields in each of twelve areas with crops 2010011001
	/// to 2010011012.
	/// </summary>
	public void ShowAllCrop() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		StageData stageData = PlayerDataCenter.StageData("AreaHome");
		MasterArea masterArea = MasterDataCenter.getMasterArea["AreaHome"];
		stageData.LeftOpenArea = masterArea.LeftMaxArea;
		stageData.RightOpenArea = masterArea.RightMaxArea;

		// For i from 0 to 4 the crop number is i+1 and the area i+3, so crop 01 goes to R03 and
		// crop 05 to R07.
		for (int i = 0; i < 5; ++i) {
			string cropNo = string.Format("{0:d2}", i + 1);
			string areaNo = string.Format("{0:d2}", i + 3);
			AreaData areaData = stageData.GetAreaData("R" + areaNo);
			areaData.GetGround(0).GroundType = CommonConst.GroundType.FIELD;
			areaData.GetGround(0).CropId = "20100110" + cropNo;
			areaData.GetGround(1).GroundType = CommonConst.GroundType.FIELD;
			areaData.GetGround(1).CropId = "20100110" + cropNo;
			areaData.GetGround(2).GroundType = CommonConst.GroundType.FIELD;
			areaData.GetGround(2).CropId = "20100110" + cropNo;
		}

		// For i from 5 to 11 the crop number is i+1 and the area i-1, so crop 06 goes to L04 and
		// crop 12 to L10.
		for (int i = 5; i < 12; ++i) {
			string cropNo = string.Format("{0:d2}", i + 1);
			string areaNo = string.Format("{0:d2}", i - 1);
			AreaData areaData = stageData.GetAreaData("L" + areaNo);
			areaData.GetGround(0).GroundType = CommonConst.GroundType.FIELD;
			areaData.GetGround(0).CropId = "20100110" + cropNo;
			areaData.GetGround(1).GroundType = CommonConst.GroundType.FIELD;
			areaData.GetGround(1).CropId = "20100110" + cropNo;
			areaData.GetGround(2).GroundType = CommonConst.GroundType.FIELD;
			areaData.GetGround(2).CropId = "20100110" + cropNo;
		}
	}

	/// <summary>
	/// Places a fixed set of buildings in each area, registers workshop data for the workshop ids,
	/// gives Char01 to Char14 a house and house id, and records one purchase for each listed
	/// building id.
	/// </summary>
	public void BuildBuilding() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		StageData stageData = PlayerDataCenter.StageData("AreaHome");
		stageData.LeftOpenArea = "L09";
		stageData.RightOpenArea = "R21";
		stageData.GetAreaData("R06").SetBuilding("2031001308", true);
		stageData.GetAreaData("R07").SetBuilding("2031001308", false);
		stageData.GetAreaData("R08").SetBuilding("2031001309", true);
		stageData.GetAreaData("R09").SetBuilding("2031001310", true);
		stageData.GetAreaData("R10").SetBuilding("2031001310", false);
		stageData.GetAreaData("R11").SetBuilding("2031001319", true);
		stageData.GetAreaData("R12").SetBuilding("2031001320", true);
		stageData.GetAreaData("R13").SetBuilding("2031001321", true);
		stageData.GetAreaData("R14").SetBuilding("2031001321", false);
		PlayerDataCenter.AddWorkShopData("2031001308");
		PlayerDataCenter.AddWorkShopData("2031001309");
		PlayerDataCenter.AddWorkShopData("2031001310");
		PlayerDataCenter.AddWorkShopData("2031001319");
		PlayerDataCenter.AddWorkShopData("2031001320");
		PlayerDataCenter.AddWorkShopData("2031001321");

		StageData stageData2 = PlayerDataCenter.StageData("AreaForest");
		stageData2.LeftOpenArea = "L09";
		stageData2.RightOpenArea = "R09";
		stageData2.GetAreaData("L02").SetBuilding("2031001001", false);
		stageData2.GetAreaData("L03").SetBuilding("2031001001", true);
		stageData2.GetAreaData("L04").SetBuilding("2031001007", false);
		stageData2.GetAreaData("L05").SetBuilding("2031001007", true);
		stageData2.GetAreaData("L06").SetBuilding("2031001028", false);
		stageData2.GetAreaData("L07").SetBuilding("2031001028", false);
		stageData2.GetAreaData("L08").SetBuilding("2031001028", true);
		stageData2.GetAreaData("R03").SetBuilding("2031001313", true);
		stageData2.GetAreaData("R04").SetBuilding("2031001313", false);
		PlayerDataCenter.AddWorkShopData("2031001313");


		StageData stageData3 = PlayerDataCenter.StageData("AreaTown");
		stageData3.LeftOpenArea = "L18";
		stageData3.RightOpenArea = "R20";
		stageData3.GetAreaData("R02").SetBuilding("2000000401", true);
		stageData3.GetAreaData("R03").SetBuilding("2000000401", false);
		stageData3.GetAreaData("R04").SetBuilding("2000000402", true);
		stageData3.GetAreaData("L05").SetBuilding("2031001013", false);
		stageData3.GetAreaData("L06").SetBuilding("2031001013", true);
		stageData3.GetAreaData("L07").SetBuilding("2031001016", false);
		stageData3.GetAreaData("L08").SetBuilding("2031001016", true);
		stageData3.GetAreaData("L09").SetBuilding("2031001025", false);
		stageData3.GetAreaData("L10").SetBuilding("2031001025", false);
		stageData3.GetAreaData("L11").SetBuilding("2031001025", true);
		stageData3.GetAreaData("L12").SetBuilding("2031001031", false);
		stageData3.GetAreaData("L13").SetBuilding("2031001031", true);
		stageData3.GetAreaData("L14").SetBuilding("2031001034", false);
		stageData3.GetAreaData("L15").SetBuilding("2031001034", false);
		stageData3.GetAreaData("L16").SetBuilding("2031001034", true);
		stageData3.GetAreaData("R05").SetBuilding("2031001301", true);
		stageData3.GetAreaData("R06").SetBuilding("2031001302", true);
		stageData3.GetAreaData("R07").SetBuilding("2031001303", true);
		stageData3.GetAreaData("R08").SetBuilding("2031001303", false);
		stageData3.GetAreaData("R09").SetBuilding("2031001304", true);
		stageData3.GetAreaData("R10").SetBuilding("2031001305", true);
		stageData3.GetAreaData("R11").SetBuilding("2031001306", true);
		stageData3.GetAreaData("R12").SetBuilding("2031001306", false);
		stageData3.GetAreaData("R13").SetBuilding("2031001311", true);
		stageData3.GetAreaData("R14").SetBuilding("2031001311", false);
		stageData3.GetAreaData("R15").SetBuilding("2031001311", false);
		PlayerDataCenter.AddWorkShopData("2031001301");
		PlayerDataCenter.AddWorkShopData("2031001302");
		PlayerDataCenter.AddWorkShopData("2031001303");
		PlayerDataCenter.AddWorkShopData("2031001304");
		PlayerDataCenter.AddWorkShopData("2031001305");
		PlayerDataCenter.AddWorkShopData("2031001306");
		PlayerDataCenter.AddWorkShopData("2031001311");

		StageData stageData4 = PlayerDataCenter.StageData("AreaBeach");
		stageData4.LeftOpenArea = "L10";
		stageData4.RightOpenArea = "R10";
		stageData4.GetAreaData("L02").SetBuilding("2031001004", false);
		stageData4.GetAreaData("L03").SetBuilding("2031001004", true);
		stageData4.GetAreaData("R01").SetBuilding("2031001317", true);
		stageData4.GetAreaData("R02").SetBuilding("2031001317", false);
		PlayerDataCenter.AddWorkShopData("2031001317");

		StageData stageData5 = PlayerDataCenter.StageData("AreaMine");
		stageData5.LeftOpenArea = "L05";
		stageData5.RightOpenArea = "R07";
		stageData5.GetAreaData("L01").SetBuilding("2031001022", true);
		stageData5.GetAreaData("R01").SetBuilding("2031001022", false);
		stageData5.GetAreaData("R02").SetBuilding("2031001019", true);
		stageData5.GetAreaData("R03").SetBuilding("2031001019", false);
		stageData5.GetAreaData("R04").SetBuilding("2031001316", true);
		stageData5.GetAreaData("R05").SetBuilding("2031001318", true);
		stageData5.GetAreaData("R06").SetBuilding("2031001318", false);
		stageData5.GetAreaData("R07").SetBuilding("2031001318", false);
		PlayerDataCenter.AddWorkShopData("2031001316");
		PlayerDataCenter.AddWorkShopData("2031001318");

		StageData stageData6 = PlayerDataCenter.StageData("AreaRemains");
		stageData6.RightOpenArea = "R06";
		stageData6.GetAreaData("R02").SetBuilding("2031001037", true);
		stageData6.GetAreaData("R03").SetBuilding("2031001037", false);
		stageData6.GetAreaData("R04").SetBuilding("2031001040", true);
		stageData6.GetAreaData("R05").SetBuilding("2031001040", false);

		// NPCs with IsHouse set become eligible for resident and random quests in the lists built
		// by this screen.
		PlayerDataCenter.NpcList["Char01"].IsHouse = true;
		PlayerDataCenter.NpcList["Char02"].IsHouse = true;
		PlayerDataCenter.NpcList["Char03"].IsHouse = true;
		PlayerDataCenter.NpcList["Char04"].IsHouse = true;
		PlayerDataCenter.NpcList["Char05"].IsHouse = true;
		PlayerDataCenter.NpcList["Char06"].IsHouse = true;
		PlayerDataCenter.NpcList["Char07"].IsHouse = true;
		PlayerDataCenter.NpcList["Char08"].IsHouse = true;
		PlayerDataCenter.NpcList["Char09"].IsHouse = true;
		PlayerDataCenter.NpcList["Char10"].IsHouse = true;
		PlayerDataCenter.NpcList["Char11"].IsHouse = true;
		PlayerDataCenter.NpcList["Char12"].IsHouse = true;
		PlayerDataCenter.NpcList["Char13"].IsHouse = true;
		PlayerDataCenter.NpcList["Char14"].IsHouse = true;
		PlayerDataCenter.NpcList["Char01"].HouseId = "2031001001";
		PlayerDataCenter.NpcList["Char02"].HouseId = "2031001003";
		PlayerDataCenter.NpcList["Char03"].HouseId = "2031001007";
		PlayerDataCenter.NpcList["Char04"].HouseId = "2031001010";
		PlayerDataCenter.NpcList["Char05"].HouseId = "2031001013";
		PlayerDataCenter.NpcList["Char06"].HouseId = "2031001016";
		PlayerDataCenter.NpcList["Char07"].HouseId = "2031001019";
		PlayerDataCenter.NpcList["Char08"].HouseId = "2031001022";
		PlayerDataCenter.NpcList["Char09"].HouseId = "2031001025";
		PlayerDataCenter.NpcList["Char10"].HouseId = "2031001028";
		PlayerDataCenter.NpcList["Char11"].HouseId = "2031001031";
		PlayerDataCenter.NpcList["Char12"].HouseId = "2031001034";
		PlayerDataCenter.NpcList["Char13"].HouseId = "2031001037";
		PlayerDataCenter.NpcList["Char14"].HouseId = "2031001040";

		// A purchase is added only when the count is 0, so pressing the button again does not
		// raise the counts.
		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001001") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001001", 1);
		}
		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001004") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001004", 1);
		}
		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001007") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001007", 1);
		}
		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001010") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001010", 1);
		}
		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001013") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001013", 1);
		}
		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001016") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001016", 1);
		}
		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001019") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001019", 1);
		}
		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001022") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001022", 1);
		}
		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001025") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001025", 1);
		}
		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001028") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001028", 1);
		}
		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001031") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001031", 1);
		}
		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001034") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001034", 1);
		}
		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001037") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001037", 1);
		}
		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001040") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001040", 1);
		}

		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001301") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001301", 1);
		}
		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001302") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001302", 1);
		}
		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001303") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001303", 1);
		}
		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001304") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001304", 1);
		}
		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001305") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001305", 1);
		}
		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001306") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001306", 1);
		}
		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001308") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001308", 1);
		}
		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001309") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001309", 1);
		}
		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001310") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001310", 1);
		}
		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001311") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001311", 1);
		}
		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001313") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001313", 1);
		}
		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001315") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001315", 1);
		}
		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001316") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001316", 1);
		}
		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001317") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001317", 1);
		}
		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001318") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001318", 1);
		}
		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001319") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001319", 1);
		}
		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001320") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001320", 1);
		}
		if (PlayerDataCenter.ShopData.GetBuyItemCount("2031001321") == 0) {
			PlayerDataCenter.ShopData.AddBuyItemCount("2031001321", 1);
		}
	}

	/// <summary>
	/// Registers every fish from the fish master, records each at its MaxSize and gives it the gold
	/// stamp.
	/// </summary>
	public void ShowAllFish() {
		Dictionary<string, MasterFish> masterList = MasterDataCenter.getMasterFish;
		foreach (string fishId in masterList.Keys) {
			if (PlayerDataCenter.CollectingFish(fishId) == null) {
				PlayerDataCenter.AddNewFish(fishId);
			}
			PlayerDataCenter.CollectingFish(fishId).AddFish(int.Parse(masterList[fishId].MaxSize));
			PlayerDataCenter.CollectingFish(fishId).AddStamp(CommonConst.CollectingStamp.GOLD);
		}
	}

	/// <summary>
	/// Both market buttons call AddMarketLikeItemCount on the selected NPC once or ten times, then
	/// refresh the labels.
	/// </summary>
	public void AddMarketCount() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		PlayerDataCenter.NpcList[selectNpcId].AddMarketLikeItemCount();
		UpdateFriendPoint();
	}

	public void AddMarketCount10() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		for (int i = 0; i < 10; ++i) {
			PlayerDataCenter.NpcList[selectNpcId].AddMarketLikeItemCount();
		}
		UpdateFriendPoint();
	}

	/// <summary>
	/// The point buttons add a fixed amount of friendship to the NPC chosen with FrindSelectChar
	/// through CommonFunc.AddFriendPoint.
	/// </summary>
	public void AddFriendPoint1() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		CommonFunc.AddFriendPoint(selectNpcId, 1);
		UpdateFriendPoint();
	}

	public void AddFriendPoint10() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		CommonFunc.AddFriendPoint(selectNpcId, 10);
		UpdateFriendPoint();
	}

	public void AddFriendPoint100() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		CommonFunc.AddFriendPoint(selectNpcId, 100);
		UpdateFriendPoint();
	}

	public void AddFriendPoint1000() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		CommonFunc.AddFriendPoint(selectNpcId, 1000);
		UpdateFriendPoint();
	}

	/// <summary>
	/// Adds 100 points to every character flagged for picture-book display, not only the selected
	/// one.
	/// </summary>
	public void AddFriendPointA100() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		Dictionary<string, MasterChara> masterCarahList = MasterDataCenter.getMasterChara;
		foreach (string charaId in masterCarahList.Keys) {
			if (masterCarahList[charaId].IsPictureBookDisp == "1") {
				CommonFunc.AddFriendPoint(charaId, 100);				
			}
		}

		UpdateFriendPoint();
	}

	/// <summary>
	/// Tops the selected NPC up to 899 Hart; at 500 it adds 399, and at 899 or more it adds
	/// nothing.
	/// </summary>
	public void AddFriendPoint99() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		NpcData data = PlayerDataCenter.NpcList[selectNpcId];
		int addPoint = 899 - data.Hart;
		if (addPoint > 0) {
			CommonFunc.AddFriendPoint(selectNpcId, addPoint);
		}
		UpdateFriendPoint();
	}

	/// <summary>
	/// Tops the selected NPC up to 8849 Hart in the same way; a value above that is left as it is.
	/// </summary>
	public void AddFriendPoint199() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		NpcData data = PlayerDataCenter.NpcList[selectNpcId];
		int addPoint = 8849 - data.Hart;
		if (addPoint > 0) {
			CommonFunc.AddFriendPoint(selectNpcId, addPoint);
		}
		UpdateFriendPoint();
	}

	/// <summary>
	/// Writes Hart directly, bypassing CommonFunc.AddFriendPoint.
	/// </summary>
	public void AddFriendPoint0() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		NpcData data = PlayerDataCenter.NpcList[selectNpcId];
		data.Hart = 0;
		UpdateFriendPoint();
	}

	/// <summary>
	/// Adds 10000 gold and free orbs, then items by ItemKind: 3 each for kinds up to 5 and 1 each
	/// for higher kinds, with items 2000000001 to 2000000003 left out of the last two groups.
	/// </summary>
	public void GiveMeItem() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		playerData.AddGold(10000);
		playerData.AddFreeOrb(10000);
		Dictionary<string, MasterItem> masterList = MasterDataCenter.getMasterItem;
		foreach (string key in masterList.Keys) {
			if (int.Parse(masterList[key].ItemKind) <= 1) {
				CommonFunc.AddItem(key, 3);
			} else if (int.Parse(masterList[key].ItemKind) <= 5 
			&& key != "2000000001" && key != "2000000002" && key != "2000000003") {
				CommonFunc.AddItem(key, 3);
			} else if (key != "2000000001" && key != "2000000002" && key != "2000000003"){
				CommonFunc.AddItem(key, 1);
			}
		}
		ShowNowStatus();
	}

	/// <summary>
	/// Turns the single MarketItem child into ten entries named MarketItem0 to MarketItem9 by
	/// cloning, so SellMarketObj can read the slot index from the name.
	/// </summary>
	public void MarketInit() {
		GameObject marketItemObj = marketStreetTran.FindChild("MarketItem").gameObject;
		for (int i = 0; i < 10; ++i) {
			if (i != 0) {
				// Each clone copies the previous entry, so all ten share the template's layout.
				marketItemObj = Instantiate(marketItemObj) as GameObject;
				marketItemObj.transform.parent = marketStreetTran;
				marketItemObj.transform.localScale = Vector3.one;
				marketItemObj.transform.localPosition = Vector3.zero;
			}
			marketItemObj.name = "MarketItem" + i;
		}
		marketStreetTran.GetComponent<UIGrid>().Reposition();
		UpdateMarket();
	}

	public void UpdateMarket() {
		nextMarketResetTimeLabel.text = PlayerDataCenter.GetMarketData().NextMarketResetTime;
	}

	/// <summary>
	/// Pairs each market child with the street entry at the same index and shows the buyer and time
	/// left for items on sale; the street list needs at least as many entries as there are
	/// children.
	/// </summary>
	public void ShowMarket() {
		List<MarketStreetData> streetItemList = PlayerDataCenter.GetMarketStreetData();
		int i = 0;
		foreach (Transform tran in marketStreetTran) {
			tran.GetComponent<MarketItem>().SetStreetData(i);
			tran.GetComponent<UIButtonMessage>().target = this.gameObject;
			tran.GetComponent<UIButtonMessage>().functionName = "SellMarketObj";

			UILabel label = tran.FindChild("Label").GetComponent<UILabel>();
			if (streetItemList[i].ItemStatus == CommonConst.MarketItemStatus.SELL) {
				label.text = streetItemList[i].BuyNpcId + "が\n" + CommonFunc.GetTimeString(streetItemList[i].BuyTime - CommonFunc.GetNowTime())
				+ "後購入\n";
				label.text += "好物か" + streetItemList[i].IsFavorite;
			} else {
				label.text = string.Empty;
			}
			++i;
		}
	}

	/// <summary>
	/// 売り出し中の品物を購入させる
	/// </summary>
	public void SellMarketObj(GameObject obj) {
		// "MarketItem3" gives slot 3.
		int arrayNo = int.Parse(obj.name.Replace("MarketItem", string.Empty));
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1f, 1f);
		List<MarketStreetData> streetItemList = PlayerDataCenter.GetMarketStreetData();
		if (streetItemList[arrayNo].ItemStatus == CommonConst.MarketItemStatus.SELL) {
			streetItemList[arrayNo].BuyItem();
			ShowMarket();
		}
	}

	// レベルアップ報酬を選択
	public void SelectLvOpenItem(GameObject obj) {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);

		// 前回のアイテムを削除
		foreach(Transform tran in lvItemTran) {
			Destroy(tran.gameObject);
		}

		int lv = int.Parse(obj.name);
		MasterLevelUp levelData = MasterDataCenter.getMasterLevelUp[lv.ToString()];
		string orb = levelData.Orb;

		GameObject item = Instantiate(ResourceManager.Load("Prefabs/Common/Window/NewItem")) as GameObject;
		item.transform.parent = lvItemTran.transform;
		item.transform.localScale = Vector3.one;
		CommonFunc.SetItemTexture(item.transform.FindChild("Icon").GetComponent<UISprite>(), "ic_orb");
		item.transform.FindChild("Icon").GetComponent<UISprite>().MakePixelPerfect();
		item.transform.FindChild("Icon").transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		item.transform.FindChild("Text").GetComponent<UILabel>().text = "GET!";
		item.transform.FindChild("CountLabel").GetComponent<UILabel>().text = "+" + orb;
		item.GetComponent<ItemTip>().ItemId = "2000000001";
		
		// レベルアップの願いの欠片
		int addPieceCount = int.Parse(levelData.Piece);
		if (addPieceCount > 0 ) {
			// The level's pieces are actually added to the player's items, unlike the other tiles
			// which only display.
			CommonFunc.AddItem("2025002901", addPieceCount);
			item = Instantiate(ResourceManager.Load("Prefabs/Common/Window/NewItem")) as GameObject;
			item.transform.parent = lvItemTran.transform;
			item.transform.localScale = Vector3.one;
			CommonFunc.SetItemTexture(item.transform.FindChild("Icon").GetComponent<UISprite>(), "ic_negai");
			item.transform.FindChild("Icon").GetComponent<UISprite>().MakePixelPerfect();
			item.transform.FindChild("Icon").transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			item.transform.FindChild("Text").GetComponent<UILabel>().text = "GET!";
			item.transform.FindChild("CountLabel").GetComponent<UILabel>().text = "+" + addPieceCount;
			item.GetComponent<ItemTip>().ItemId = "2025002901";
			item.name = "LvUpItemTip";
			item.transform.SetLocalPositionZ(-20);
		}

		Dictionary<string, MasterItem> itemList = MasterDataCenter.getMasterItem;
		foreach (string key in itemList.Keys) {
			if (int.Parse(itemList[key].Lv) == lv) {
				item = Instantiate(ResourceManager.Load("Prefabs/Common/Window/NewItem")) as GameObject;
				item.transform.parent = lvItemTran.transform;
				item.transform.localScale = Vector3.one;
				CommonFunc.SetItemTexture(item.transform.FindChild("Icon").GetComponent<UISprite>(), itemList[key].ItemId);
				item.transform.FindChild("Text").GetComponent<UILabel>().text = "NEW!";
				item.transform.FindChild("CountLabel").GetComponent<UILabel>().text = string.Empty;
				item.GetComponent<ItemTip>().ItemId = itemList[key].ItemId;
				item.name = "LvUpItemTip";
				item.transform.SetLocalPositionZ(-20);
			}
		}

		List<MasterShopSellLimit> sellLimitList = MasterDataCenter.getMasterShopSellLimit["2030001001"];
		for (int i = 0; i < sellLimitList.Count; ++i) {
			if (lv == int.Parse(sellLimitList[i].Lv)) {
				int addCount = int.Parse(sellLimitList[i].Limit);
				// Limits are cumulative, so the increase is this level's limit minus the previous
				// row's; limits of 4 and then 6 show "+2".
				if (i > 0) {
					addCount -= int.Parse(sellLimitList[i - 1].Limit);
				}

				if (addCount != 0) {
					item = Instantiate(ResourceManager.Load("Prefabs/Common/Window/NewItem")) as GameObject;
					item.transform.parent = lvItemTran.transform;
					item.transform.localScale = Vector3.one;
					string itemName = MasterDataCenter.getMasterFieldRidge["2030001001"].IconName;
					CommonFunc.SetItemTexture(item.transform.FindChild("Icon").GetComponent<UISprite>(), itemName);
					item.transform.FindChild("Text").GetComponent<UILabel>().text = "NEW!";
					item.transform.FindChild("CountLabel").GetComponent<UILabel>().text = "+" + addCount;
					item.GetComponent<ItemTip>().ItemId = "2030001001";
					item.name = "LvUpItemTip";
					item.transform.SetLocalPositionZ(-20);
				}
				break;
			}
		}

		Dictionary<string, List<MasterShopSellLimit>> masterDataList = MasterDataCenter.getMasterShopSellLimit;
		foreach (string key in masterDataList.Keys) {
			// Any sell limit key containing "20310013" is treated as a building, and only the
			// first row of its list matching the level adds a tile.
			if (key.IndexOf("20310013") != -1) {
				sellLimitList = masterDataList[key];
				for (int i = 0; i < sellLimitList.Count; ++i) {
					if (lv == int.Parse(sellLimitList[i].Lv)) {
						item = Instantiate(ResourceManager.Load("Prefabs/Common/Window/NewItem")) as GameObject;
						item.transform.parent = lvItemTran.transform;
						item.transform.localScale = Vector3.one;
						string itemName = MasterDataCenter.getMasterBuilding[key].IconName;
						CommonFunc.SetItemTexture(item.transform.FindChild("Icon").GetComponent<UISprite>(), itemName);
						item.transform.FindChild("Text").GetComponent<UILabel>().text = "NEW!";
						item.transform.FindChild("CountLabel").GetComponent<UILabel>().text = "+1";
						item.GetComponent<ItemTip>().ItemId = key;
						item.name = "LvUpItemTip";
						item.transform.SetLocalPositionZ(-20);
						break;
					}
				}
			}
		}

		Invoke("LvOpenItemGridReposition", 0.1f);

	}

	private void LvOpenItemGridReposition() {

		lvItemTran.GetComponent<UIGrid>().Reposition();
	}

	/// <summary>
	/// 全部売却ボタンの処理
	/// </summary>
	public void SellMarketStreet() {
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1f, 1f);
		List<MarketStreetData> streetItemList = PlayerDataCenter.GetMarketStreetData();
		foreach (MarketStreetData marketData in streetItemList) {
			if (marketData.ItemStatus == CommonConst.MarketItemStatus.SELL) {
				marketData.BuyItem();
			}
		}

		ShowMarket();
	}

	/// <summary>
	/// Resets the market through CommonFunc and refreshes only the reset-time label.
	/// </summary>
	public void ResetMarketStore() {
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1f, 1f);
		CommonFunc.ResetMarketData();
		UpdateMarket();
	}

	/// <summary>
	/// A null next drop time makes ShowTreasureStatus report a friend's box as present.
	/// </summary>
	public void FriendTreasureDrop() {
		PlayerDataCenter.TreasureData.NextFriendIslandTreasureDropTime = null;
		ShowTreasureStatus();
	}

	/// <summary>
	/// A button name without "Area" creates new drop data; one with "Area" drops a box into the
	/// area named by the button.
	/// </summary>
	public void TreasureDrop(GameObject obj) {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		if (obj.name.IndexOf("Area") == -1) {
			CommonFunc.CreateDropTreasureData(true, false);
		} else {
			CommonFunc.DropTreasure(obj.name);
		}
		ShowTreasureStatus();
	}

	/// <summary>
	/// Builds the item unlock list once, adding a plate per entry and waiting 0.01 seconds between
	/// plates so creation is spread over frames; later calls only hide the tab buttons.
	/// </summary>
	public IEnumerator ShowSystemList() {
		systemItemBtn.gameObject.SetActive(false);
		systemSystemBtn.gameObject.SetActive(false);

		if (!isSystemInit) {
			isSystemInit = true;

			systemItemScrollView.gameObject.SetActive(true);
			systemScrollView.gameObject.SetActive(false);

			Dictionary<string, MasterFunctionReleaseItemCondition> masterItemList = MasterDataCenter.getMasterFunctionReleaseItemCondition;
			foreach (string key in masterItemList.Keys) {
				GameObject obj = Instantiate(systemPlate) as GameObject;
				obj.transform.parent = systemItemScrollView.transform;
				obj.transform.localScale = Vector3.one;
				obj.name = key;
				obj.transform.FindChild("Label").GetComponent<UILabel>().text = MasterDataCenter.getMasterItemText[key].Name + "\n" + key;
				obj.SetActive(true);
				systemItemScrollView.GetComponent<UIGrid>().Reposition();
				yield return new WaitForSeconds(0.01f);
			}
		}
	}

	/// <summary>
	/// Fills the condition labels from the item or function unlock table chosen by isSystemItem,
	/// using the clicked plate's name as the key.
	/// </summary>
	public void SystemClick(GameObject obj) {
		string name = obj.name;
		if (isSystemItem) {
			MasterFunctionReleaseItemCondition itemMasterData = MasterDataCenter.getMasterFunctionReleaseItemCondition[name];
			systemLvLabel.text = itemMasterData.Level;
			systemMysteryProgressLabel.text = itemMasterData.MysteryProgress;
			systemPeopleIdLabel.text = itemMasterData.CharId;
			systemPeopleQuestLabel.text = itemMasterData.ResidentQuest;
			systemFriendPointLvLabel.text = itemMasterData.ResidentFriendLv;
		} else {
			MasterFunctionReleaseFunctionReleaseCondition systemMasterData = MasterDataCenter.getMasterFunctionReleaseFunctionReleaseCondition[name];
			systemLvLabel.text = systemMasterData.Level;
			systemMysteryProgressLabel.text = systemMasterData.MysteryProgress;
			systemPeopleIdLabel.text = systemMasterData.CharId;
			systemPeopleQuestLabel.text = systemMasterData.ResidentQuest;
			systemFriendPointLvLabel.text = systemMasterData.ResidentFriendLv;
			systemItemLabel.text = string.Empty;
		}
	}

	/// <summary>
	/// Both tab handlers set isSystemItem, swap the tab backgrounds and show only the matching
	/// scroll view.
	/// </summary>
	public void SystemItemClick() {
		isSystemItem = true;
        systemItemBtn.transform.FindChild("Bg").GetComponent<UISprite>().spriteName ="btt_L_base_bk";
		systemSystemBtn.transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "btt_L_base_gr";

		systemItemScrollView.gameObject.SetActive(true);
		systemScrollView.gameObject.SetActive(false);
	}
    
	public void SystemSystemClick() {
		isSystemItem = false;
		systemItemBtn.transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "btt_L_base_gr";
		systemSystemBtn.transform.FindChild("Bg").GetComponent<UISprite>().spriteName ="btt_L_base_bk";

		systemItemScrollView.gameObject.SetActive(false);
		systemScrollView.gameObject.SetActive(true);
	}

	/// <summary>
	/// Each Go handler saves first and loads the scene only in the save callback, so the scene
	/// change waits for the save.
	/// </summary>
	public void GoTown() {
		PlayerDataCenter.SavePlayerData(99, (bool b) => {
			Application.LoadLevel("AreaTown");
		});
	}

	public void GoForest() {
		PlayerDataCenter.SavePlayerData(99, (bool b) => {
			Application.LoadLevel("AreaForest");
		});
	}

	public void GoHome() {
		PlayerDataCenter.SavePlayerData(99, (bool b) => {
			Application.LoadLevel("AreaHome");
		});
	}

	public void GoBeach() {
		PlayerDataCenter.SavePlayerData(99, (bool b) => {
			Application.LoadLevel("AreaBeach");
		});
	}

	public void GoMine() {
		PlayerDataCenter.SavePlayerData(99, (bool b) => {
			Application.LoadLevel("AreaMine");
		});
	}

	public void GoRemains() {
		PlayerDataCenter.SavePlayerData(99, (bool b) => {
			Application.LoadLevel("AreaRemains");
		});
	}

	public void GoMysteryMap() {
		PlayerDataCenter.SavePlayerData(99, (bool b) => {
			Application.LoadLevel("MysteryMap");
		});
	}

	/// <summary>
	/// Lists a fixed set of PlayerPrefs keys with their values, trying string, then int, then
	/// float; a key is shown under the first getter whose result differs from its sentinel default.
	/// </summary>
	private void ShowAllPlayerPrefs() {
		string[] playerPrefsKeys = {
			"Bgm",
			"BuildEndPush",
			"CraftEndPush",
			"CropGrowEndPush",
			"LocalNotificationIdCraft",
			"LocalNotificationIdLogin168h",
			"LocalNotificationIdLogin24h",
			"LocalNotificationIdLogin72h",
			"PlayerPrefs_FriendCode",
			"PlayerPrefs_NetworkClientId",
			"PlayerPrefs_NetworkQuestNext",
			"PlayerPrefs_NetworkServerId",
			"PlayerPrefs_NetworkSessionId",
			"PlayerPrefs_NetworkSupportCode",
			"PlayerPrefs_ShowNewsTime",
			"PlayerPrefs_TutorialSkip",
			"Push",
			"QuestPush",
			"Se"
		};

		playerPrefsLabel.text = string.Empty;
		string hogehoge = "hogehoge";
		// An int key that really holds int.MinValue, or a float holding negative infinity, matches
		// the sentinel and is not listed.
		int intMinValue = int.MinValue; // -2147483648
		float floatMinValue = float.NegativeInfinity;

		for (int i = 0; i < playerPrefsKeys.Length; ++i) {
			string key = playerPrefsKeys[i].ToString();
			if (PlayerPrefs.GetString(key, hogehoge) != hogehoge) {
				playerPrefsLabel.text += key + " : " + PlayerPrefs.GetString(key) + '\n';
			} else if (PlayerPrefs.GetInt(key, intMinValue) != intMinValue) {
				playerPrefsLabel.text += key + " : " + PlayerPrefs.GetInt(key) + '\n';
			} else if (PlayerPrefs.GetFloat(key, floatMinValue) != floatMinValue) {
				playerPrefsLabel.text += key + " : " + PlayerPrefs.GetFloat(key) + '\n';
			}
		}
	}

	/// <summary>
	/// Lists pending local notifications per type with the time left; only the first entry is shown
	/// for plant, craft and quest, and all entries for building and market street.
	/// </summary>
	private void ShowLocalPushData() {
		localPushLabel.text = string.Empty;
		List<PushData> pushDataList = PlayerDataCenter.GetPushDataList(LocalNotification.Type.PLANT);
		localPushLabel.text += LocalNotification.Type.PLANT + " : " + '\n';
		// A PushTime above 0 marks a scheduled notification; index 0 requires each of these lists
		// to have at least one entry.
		if (pushDataList[0].PushTime > 0) {
			localPushLabel.text += pushDataList[0].PushKey + " : " + CommonFunc.GetTimeString(pushDataList[0].PushTime - CommonFunc.GetNowTime()) + '\n' + '\n';
		}

		pushDataList = PlayerDataCenter.GetPushDataList(LocalNotification.Type.CRAFT);
		localPushLabel.text += LocalNotification.Type.CRAFT + " : " + '\n';
		if (pushDataList[0].PushTime > 0) {
			localPushLabel.text += pushDataList[0].PushKey + " : " + CommonFunc.GetTimeString(pushDataList[0].PushTime - CommonFunc.GetNowTime()) + '\n' + '\n';
		}

		pushDataList = PlayerDataCenter.GetPushDataList(LocalNotification.Type.QUEST);
		localPushLabel.text += LocalNotification.Type.QUEST + " : " + '\n';
		if (pushDataList[0].PushTime > 0) {
			localPushLabel.text += pushDataList[0].PushKey + " : " + CommonFunc.GetTimeString(pushDataList[0].PushTime - CommonFunc.GetNowTime()) + '\n' + '\n';
		}

		pushDataList = PlayerDataCenter.GetPushDataList(LocalNotification.Type.BUILDING);
		localPushLabel.text += LocalNotification.Type.BUILDING + " : " + '\n';
		int i;
		for (i = 0; i < pushDataList.Count; ++i) {
			if (pushDataList[i].PushTime > 0) {
				localPushLabel.text += pushDataList[i].PushKey + " : " + pushDataList[i].Param1 + " : " + CommonFunc.GetTimeString(pushDataList[i].PushTime - CommonFunc.GetNowTime()) + '\n';
			}
		}
		localPushLabel.text += '\n';

		pushDataList = PlayerDataCenter.GetPushDataList(LocalNotification.Type.MARKET_STREET);
		localPushLabel.text += LocalNotification.Type.MARKET_STREET + " : " + '\n';
		for (i = 0; i < pushDataList.Count; ++i) {
			if (pushDataList[i].PushTime > 0) {
				localPushLabel.text += pushDataList[i].PushKey + " : 枠" + i + " : " + pushDataList[i].Param1 + " : " + pushDataList[i].Param2 + " : " + CommonFunc.GetTimeString(pushDataList[i].PushTime - CommonFunc.GetNowTime()) + '\n';
			}
		}

		// With no LocalPushSetting key the label keeps its current text.
		if (PlayerPrefs.HasKey("LocalPushSetting")) {
			if (PlayerPrefs.GetInt("LocalPushSetting") == 0) {
				localPushSettingLabel.text = "On";
			} else {
				localPushSettingLabel.text = "Off";
			}
		}
	}

	/// <summary>
	/// A missing LocalPushSetting key counts as 0, so the first press stores 1 and shows "Off".
	/// </summary>
	public void ChangeLocalPushSetting() {
		int pushId = 0;
		if (PlayerPrefs.HasKey("LocalPushSetting")) {
			pushId = PlayerPrefs.GetInt("LocalPushSetting");
		}
		
		if (pushId == 0) {
			localPushSettingLabel.text = "Off";
			PlayerPrefs.SetInt("LocalPushSetting", 1);
			PlayerPrefs.Save();
		} else {
			localPushSettingLabel.text = "On";
			PlayerPrefs.SetInt("LocalPushSetting", 0);
			PlayerPrefs.Save();
		}
	}

	/*
	 * ストレージLvアップ
	 */
	public void UpdateStorage() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		PlayerDataCenter.PlayerItemData.UpdateStorageLv();
		UpdateBuilding(true);
		ShowOtherStatus();
	}

	public void UpdateSilo() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		PlayerDataCenter.PlayerItemData.UpdateSiloLv();
		UpdateBuilding(false);
		ShowOtherStatus();
	}

	/// <summary>
	/// Looks at AreaHome buildings whose id starts with "20000002" for storage or "20000003" for
	/// silo, and advances each to its NextId when its ExtensionCondition is "1" and its
	/// ExtensionValue is at or below the new level.
	/// </summary>
	private void UpdateBuilding(bool isStorage) {
		Dictionary<string, AreaData> areaDataList = PlayerDataCenter.StageData("AreaHome").GetAreaDataList();
		foreach (string key in areaDataList.Keys) {
			string buildID = areaDataList[key].BuildingId;

			if (buildID != null) {
				if ((isStorage && buildID.IndexOf("20000002") == 0) || (!isStorage && buildID.IndexOf("20000003") == 0)) {

					MasterBuilding masterData = MasterDataCenter.getMasterBuilding[areaDataList[key].BuildingId];
					bool isChange = false;
					if (isStorage && masterData.ExtensionCondition == "1" 
						&& int.Parse(masterData.ExtensionValue) <= PlayerDataCenter.PlayerItemData.StorageLv) {
						isChange = true;
					}

					if (!isStorage && masterData.ExtensionCondition == "1" 
						&& int.Parse(masterData.ExtensionValue) <= PlayerDataCenter.PlayerItemData.SiloLv) {
						isChange = true;
					}

					if (!isChange) {
						return;
					}

					// A NextId of "0" marks a building with no next stage.
					if (MasterDataCenter.getMasterBuilding[areaDataList[key].BuildingId].NextId != "0") {
						areaDataList[key].BuildingNextStep("AreaHome", MasterDataCenter.getMasterBuilding[areaDataList[key].BuildingId].NextId, true);
					}
				}
			}
		}
	}

	/*
	 * ほこら
	 */
	private void HokoraInit() {
		// Saves first and fills the piece count in the save callback.
		PlayerDataCenter.SavePlayerData(9, (bool b) => {
			pieceCountLabel.text = PlayerDataCenter.PlayerItemData.GetItemCount("2025002901").ToString();
		});
	}

	/// <summary>
	/// Requests one shrine draw when the player has at least one of item 2025002901; on success it
	/// shows the won item, spends one piece and saves.
	/// </summary>
	public void PlayGatya() {
		if (PlayerDataCenter.PlayerItemData.GetItemCount("2025002901") > 0) {
			NetworkManager.RequestShrineExec(1, (bool b, ResponseObjectShrineExecObject data) => {
				if (b) {
					SoundManager.Instance.PlaySe(SoundManager.SeName.DecPiece, 1f, 1f);
					AnalysisManager.Instance.SendEvent(AnalysisManager.EventType.LOTTERY);

					string itemId = data.data.item_id;
					int num = int.Parse(data.data.num);
					gatyaResultLabel.text = itemId + " x" + num + "があたりました";

					// The piece is removed only after the server reports success, so a failed
					// request costs nothing.
					PlayerDataCenter.PlayerItemData.RemoveItem("2025002901", 1);
					pieceCountLabel.text = PlayerDataCenter.PlayerItemData.GetItemCount("2025002901").ToString();
					PlayerDataCenter.SavePlayerData(9, (bool c) => {
						
					});
				}
			});
		} else {
			gatyaResultLabel.text = "かけらが足りないです";
		}
	}

	/// <summary>
	/// Ends the current key quest event through CommonFunc.
	/// </summary>
	public void NextQuest() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		CommonFunc.EndKeyQuestEventEnd();
	}

	/// <summary>
	/// ShowKeyQuest runs before the status changes, then the scene switches to AreaHome with the
	/// before-event start status set.
	/// </summary>
	public void KeyQuestBeforeEvent() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		ShowKeyQuest();
		PlayerDataCenter.PlayerData.EventStatus = CommonFunc.EventState.START_KEYQUEST_BEFORE_EVENT;
		CommonFunc.SceneChange("AreaHome");
	}

	/// <summary>
	/// Sets the waiting-for-order status and refreshes the label to "受注中".
	/// </summary>
	public void KeyQuestWaitOrder() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		PlayerDataCenter.PlayerData.EventStatus = CommonFunc.EventState.WAIT_ORDER_KEYQUSET;
		ShowKeyQuest();
	}

	public void KeyQuestAfterEvent() {
		SoundManager.Instance.PlaySe (SoundManager.SeName.Ok, 1f, 1f);
		ShowKeyQuest();
		PlayerDataCenter.PlayerData.EventStatus = CommonFunc.EventState.WAIT_KEYQUEST_AFTER_EVENT;
		CommonFunc.SceneChange("AreaHome");
	}

	/// <summary>
	/// Clears the saved billing amount type and calls PurchaseManager.SetBuyOrbKeyQuestEndTime.
	/// </summary>
	public void ResetPayment() {
		Debug.Log("resetPaymentClick");
		PurchaseManager.SaveBillingAmountType(PurchaseManager.BillingAmountType.Type_None);
		PurchaseManager.SetBuyOrbKeyQuestEndTime();
	}

	/// <summary>
	/// Flips the ConfigPurchase pref between 0 and 1; a missing key counts as 0, so the first press
	/// turns it on.
	/// </summary>
	public void ChangePayment() {
		Debug.Log("ChangePaymentClick");
		int paymentFlg = 0;
		if (PlayerPrefs.HasKey("ConfigPurchase")) {
			paymentFlg = PlayerPrefs.GetInt("ConfigPurchase");
		}

		if (paymentFlg == 0) {
			paymentLabel.text = "課金On";
			PlayerPrefs.SetInt("ConfigPurchase", 1);
			PlayerPrefs.Save();
		} else {
			paymentLabel.text = "課金Off";
			PlayerPrefs.SetInt("ConfigPurchase", 0);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Shows the ConfigPurchase flag without changing it.
	/// </summary>
	public void SetPaymentText() {
		int paymentFlg = 0;
		if (PlayerPrefs.HasKey("ConfigPurchase")) {
			paymentFlg = PlayerPrefs.GetInt("ConfigPurchase");
		}
		
		if (paymentFlg == 0) {
			paymentLabel.text = "課金Off";
			
		} else {
			paymentLabel.text = "課金On";
		}
	}

	/// <summary>
	/// The receipt and consume toggles share one pattern: a missing key counts as 0, a 0 becomes 1
	/// and ON, anything else becomes 0 and OFF, and the pref is saved at once.
	/// </summary>
	public void ChangeReceiptBroken() {
		Debug.Log("ChangeReceiptBroken");
		int receiptBrokenFlg = 0;
		if (PlayerPrefs.HasKey("ReceiptBroken")) {
			receiptBrokenFlg = PlayerPrefs.GetInt("ReceiptBroken");
		}

		if (receiptBrokenFlg == 0) {
			receiptBroken.transform.FindChild("Label").GetComponent<UILabel>().text = "レシート破損:ON";
			PlayerPrefs.SetInt("ReceiptBroken", 1);
			PlayerPrefs.Save();
		} else {
			receiptBroken.transform.FindChild("Label").GetComponent<UILabel>().text = "レシート破損:OFF";
			PlayerPrefs.SetInt("ReceiptBroken", 0);
			PlayerPrefs.Save();
		}
	}

	public void ChangeReceiptSame() {
		Debug.Log("ChangeReceiptSame");
		int receiptBrokenFlg = 0;
		if (PlayerPrefs.HasKey("ReceiptSame")) {
			receiptBrokenFlg = PlayerPrefs.GetInt("ReceiptSame");
		}

		if (receiptBrokenFlg == 0) {
			receiptSame.transform.FindChild("Label").GetComponent<UILabel>().text = "同一レシート:ON";
			PlayerPrefs.SetInt("ReceiptSame", 1);
			PlayerPrefs.Save();
		} else {
			receiptSame.transform.FindChild("Label").GetComponent<UILabel>().text = "同一レシート:OFF";
			PlayerPrefs.SetInt("ReceiptSame", 0);
			PlayerPrefs.Save();
		}

		// The stored ReceiptSameCode is deleted on every toggle, in either direction.
		PlayerPrefs.DeleteKey("ReceiptSameCode");
	}

	public void ChangeAndroidConsume() {
		Debug.Log("ChangeAndroidConsume");
		int receiptBrokenFlg = 0;
		if (PlayerPrefs.HasKey("AndroidConsumeSkip")) {
			receiptBrokenFlg = PlayerPrefs.GetInt("AndroidConsumeSkip");
		}

		if (receiptBrokenFlg == 0) {
			androidConsumeSkip.transform.FindChild("Label").GetComponent<UILabel>().text = "消費なしテスト:ON";
			PlayerPrefs.SetInt("AndroidConsumeSkip", 1);
			PlayerPrefs.Save();
		}
		else {
			androidConsumeSkip.transform.FindChild("Label").GetComponent<UILabel>().text = "消費なしテスト:OFF";
			PlayerPrefs.SetInt("AndroidConsumeSkip", 0);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// HELPの次へ処理です
	/// </summary>
	public void HelpPageNext() {
		++helpNowPage;
		if (helpNowPage > helpMaxPage) {
			SoundManager.Instance.PlaySe(SoundManager.SeName.WindowClose, 1f, 1f);
			HelpClose();
		} else {
			SoundManager.Instance.PlaySe(SoundManager.SeName.Swipe, 1f, 1f);
			int count = 1;
			// Pages are the help set's children counted from 1, so only the child at helpNowPage
			// stays active.
			foreach (Transform tran in showHelpPage.transform) {
				if (count == helpNowPage) {
					tran.gameObject.SetActive(true);
				} else {
					tran.gameObject.SetActive(false);
				}
				++count;
			}
		}

		helpPageLabel.text = helpNowPage + " / " + helpMaxPage;
	}
	
	/// <summary>
	/// HELPの表示
	/// </summary>
	/// <param name="obj">Object.</param>
	public void ShowHelp(GameObject obj) {
		SoundManager.Instance.PlaySe(SoundManager.SeName.WindowOpen, 1f, 1f);
		Transform tran = helpObj.transform.FindChild(obj.name);
		showHelpPage = tran.gameObject;

		Debug.LogWarning(obj.name);
		tran.gameObject.SetActive(true);
		helpNowPage = 1;
		int count = 0;
		foreach (Transform child in tran) {
			if (count == 0) {
				child.gameObject.SetActive(true);
			} else { 
				child.gameObject.SetActive(false);
			}
			++count;
		}

		helpMaxPage = count;
		helpPageLabel.text = helpNowPage + " / " + helpMaxPage;
		helpObj.SetActive(true);
	}

	/// <summary>
	/// HELPを閉じるときの処理。
	/// </summary>
	public void HelpClose() {
		SoundManager.Instance.PlaySe(SoundManager.SeName.WindowClose, 1f, 1f);
		showHelpPage.SetActive(false);
		helpObj.SetActive(false);
	}

	/// <summary>
	/// Resets the treasure test page to table "1" with an empty tally and the detail panel hidden.
	/// </summary>
	public void TreasureTestInit() {
		treasureDetailObj.SetActive(false);
		selectTreasureNo = "1";
		selectTreasureLabel.text= string.Empty;
		treasureOpenTotalCount = 0;

		treasureOpenResultList = new Dictionary<MasterTreasure, int>();
	}

	/// <summary>
	/// Selects a treasure table from the button name "TreasureN", lists its entries with counts and
	/// rates, and clears the tally.
	/// </summary>
	public void TreasureSelect(GameObject obj) {
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1f, 1f);
		selectTreasureNo = obj.name.Replace("Treasure", string.Empty);

		List<MasterTreasure> openTreasureList = MasterDataCenter.getMasterTreasure[selectTreasureNo];
		Dictionary<string, MasterItemText> itemTextList = MasterDataCenter.getMasterItemText;
		string treasureInList = string.Empty;
		for (int i = 0; i < openTreasureList.Count; ++i) {
			string itemId = openTreasureList[i].ItemId;
			string itemName = itemTextList[itemId].Name;
			treasureInList += itemId + "(" + itemName + ") x " + openTreasureList[i].Count + " : " + openTreasureList[i].Rate + '\n';
		}

		if (selectTreasureNo == "1") {
			selectTreasureLabel.text = "自分の島の宝箱(普通) treasure_no = 1";
		} if (selectTreasureNo == "2") {
			selectTreasureLabel.text = "自分の島の宝箱(レア) treasure_no = 2";
		} if (selectTreasureNo == "3") {
			selectTreasureLabel.text = "友達の島の宝箱 treasure_no = 3";
		}

		treasureInLabel.text = "[4C2408]" + treasureInList;
		treasureOpenTotalCount = 0;

		treasureOpenResultList = new Dictionary<MasterTreasure, int>();
		treasureTotalLabel.text = string.Empty;
		treasureOpenCountLanel.text = treasureOpenTotalCount + "回";

		treasureDetailObj.SetActive(true);
	}

	/// <summary>
	/// Draws one entry from the selected table through CommonFunc.GetTreasureItem, shows it and
	/// adds it to the tally.
	/// </summary>
	public void OpenTreasure() {
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1f, 1f);
		MasterTreasure masterData = CommonFunc.GetTreasureItem(int.Parse(selectTreasureNo));
		Dictionary<string, MasterItemText> itemTextList = MasterDataCenter.getMasterItemText;
		string itemId = masterData.ItemId;
		// 結果確認
		++treasureOpenTotalCount;
		treasureOpenCountLanel.text = treasureOpenTotalCount + "回";

		treasureResultLabel.text = itemTextList[itemId].Name + " x " + masterData.Count + "があたりました";
		// The tally is keyed by the MasterTreasure object GetTreasureItem returns, and is
		// rewritten in full after each draw.
		if (treasureOpenResultList.ContainsKey(masterData)) {
			++(treasureOpenResultList[masterData]);
		} else {
			treasureOpenResultList.Add(masterData, 1);
		}

		string treasureResult = string.Empty;
		foreach (MasterTreasure data in treasureOpenResultList.Keys) {
			itemId = data.ItemId;
			string itemName = itemTextList[itemId].Name;
			treasureResult += itemId + "(" + itemName + ") x " + data.Count + " : " + treasureOpenResultList[data] + '\n';
		}

		treasureTotalLabel.text = treasureResult;
	}

	/// <summary>
	/// Deleting the stored news time makes the news count as not yet shown.
	/// </summary>
	public void NewsReset() {
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1f, 1f);
		PlayerPrefs.DeleteKey("PlayerPrefs_ShowNewsTime");
	}

	/// <summary>
	/// Clears the achievement details and builds the achievement list only while the scroll view
	/// holds just the template, so later visits do not add duplicates.
	/// </summary>
	public void AchieveInit() {
		selectAchieveLabel.text = string.Empty;
		achieveDetailLabel.text = string.Empty;
		achieveCountLabel.text = string.Empty;
		getAchieveCountLabel.text = string.Empty;
		selectAchieveObj = null;
		actionId = string.Empty;

		if (achieveScrollView.transform.childCount == 1) {
			Dictionary<string, MasterAchievement> masterListData = MasterDataCenter.getMasterAchievement;
			GameObject obj = achievePlate;
			int count = 0;
			foreach (string key in masterListData.Keys) {
				MasterAchievement masterData = MasterDataCenter.getMasterAchievement[key];

				// The first achievement reuses the template plate; the rest are clones.
				if (count != 0) {
					obj = Instantiate(achievePlate) as GameObject;
				}

				obj.transform.parent = achieveScrollView.transform;
				obj.transform.localScale = Vector3.one;
				obj.transform.FindChild("Label").GetComponent<UILabel>().text = key + ":" + MasterDataCenter.getMasterAchievementText[masterData.Text1].Title;
				obj.name = key;
				achieveScrollView.GetComponent<UIGrid>().Reposition();

				++count;
			}
		}
	}

	/// <summary>
	/// Shows the next tier the selected achievement has not reached; with thresholds 10, 50 and 100
	/// and a count of 30, the target is 50 with the second text.
	/// </summary>
	public void SelectAchieve(GameObject obj) {
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1f,1f);
		selectAchieveObj = obj;
		actionId = obj.name;
		MasterAchievement masterData = MasterDataCenter.getMasterAchievement[actionId];

		MasterAchievementText achieveData = null;
		int playCount = PlayerDataCenter.GetAchieveData(actionId).Count;
		int conditionCount = 0;
		if (playCount < int.Parse(masterData.Condition1)) {
			conditionCount = int.Parse(masterData.Condition1);
			achieveData = MasterDataCenter.getMasterAchievementText[masterData.Text1];
		} else if (playCount < int.Parse(masterData.Condition2)) {
			conditionCount = int.Parse(masterData.Condition2);
			achieveData = MasterDataCenter.getMasterAchievementText[masterData.Text2];
		} else if (playCount < int.Parse(masterData.Condition3)) {
			conditionCount = int.Parse(masterData.Condition3);
			achieveData = MasterDataCenter.getMasterAchievementText[masterData.Text3];
		} else {
			conditionCount = int.Parse(masterData.Condition3);
			achieveData = MasterDataCenter.getMasterAchievementText[masterData.Text4];
		}

		int countNum = PlayerDataCenter.GetAchieveData(actionId).GetCount;

		if (achieveData != null) {
			selectAchieveLabel.text = achieveData.Title;
			achieveDetailLabel.text = achieveData.Detail.Replace("<%d>", "[FF4600]" + conditionCount + "[-]");
			achieveCountLabel.text = playCount + "/" + conditionCount;
			getAchieveCountLabel.text = countNum + "回報酬受取済み";
		}
	}

	/// <summary>
	/// Adds the count from the button name "AddAchieveCountN" to the selected achievement and
	/// refreshes its details.
	/// </summary>
	public void AddAchieveActionCount(GameObject obj) {
		if (actionId == string.Empty) {
			return;
		}

		int addCount = int.Parse(obj.name.Replace("AddAchieveCount", string.Empty));

		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1f, 1f);
		// The achievement id is cast to CommonConst.AchieveAction, so the id must be numeric.
		CommonFunc.AddAchieve((CommonConst.AchieveAction)int.Parse(actionId), addCount);
		SelectAchieve(selectAchieveObj);
	}

	/// <summary>
	/// Zeroes both the progress count and the claimed-reward count of the selected achievement,
	/// then refreshes its details.
	/// </summary>
	public void AchieveReset() {
		if (actionId == string.Empty) {
			return;
		}

		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1f, 1f);
		PlayerDataCenter.GetAchieveData(actionId).Count = 0;
		PlayerDataCenter.GetAchieveData(actionId).GetCount = 0;
		SelectAchieve(selectAchieveObj);
	}

}
