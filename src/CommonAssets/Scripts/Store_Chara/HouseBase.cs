/*
 * Handles taps on a character house building, choosing among three behaviours by the building's
 * status. A finished house opens the character collection page. A house waiting to open is opened
 * instead, and this step does several things. It blocks further taps and switches the shared game
 * state to EVENT. It shows the EventBg overlay and registers the house's character as an NPC. It
 * may queue random quests, then hands off to the BuildEndEvent coroutine. A house still being
 * built shows its remaining time. Coordination with the rest of the game runs through CommonFunc's
 * shared gameState, isLoad and UIWindow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Master;

public class HouseBase : BuildingBase
{
	public string charId;

	public HouseBase()
	{
	}

	public void OnClickEvent()
	{
		// A second finger on screen makes the tap a gesture, so it is ignored.
		if (Input.touchCount > 1)
		{
			return;
		}
		// While a tutorial is running, the tap only counts if the tutorial's touch check allows
		// this house-click key.
		if (CommonFunc.TutorialNo != null && !CommonFunc.TouchEventCheck("SYSTEM_HOUSE_CLICK", true, true, true))
		{
			return;
		}
		if (CommonFunc.gameState == CommonFunc.GameState.MOVE_ITEM)
		{
			return;
		}
		if (this.areaData == null)
		{
			return;
		}
		if (this.areaData.BuildingStatus == CommonConst.BuildingStatus.NORMAL)
		{
			if (CommonFunc.gameState == CommonFunc.GameState.EVENT || !(CommonFunc.UIWindow == null))
			{
				return;
			}
			if (CommonFunc.gameState != CommonFunc.GameState.EVENT && CommonFunc.UIWindow == null)
			{
				int num;
				int num2;
				// Turns the item id into a character number: a fixed prefix is removed, the rest
				// is parsed, and every three values share one number. For example, a remainder of
				// 1 to 3 gives 1, 4 to 6 gives 2, and 7 gives 3.
				num = (int.Parse(this.itemId.Replace("20310010", string.Empty)) - 1) / 3 + 1;
				Dictionary<string, MasterChara> getMasterChara = MasterDataCenter.getMasterChara;
				num2 = 0;
				// The page id is the 1-based position, in dictionary order, of the matching
				// six-character key among the six-character keys only. If none matches, it ends as
				// the count of all such keys. A six-character key whose rest is not numeric after
				// removing "Char" makes int.Parse throw.
				foreach (string current in getMasterChara.Keys)
				{
					if (current.Length == 6)
					{
						num2++;
						if (int.Parse(current.Replace("Char", string.Empty)) == num)
						{
							break;
						}
					}
				}
				CommonFunc.CreateCollectingWindow(CollectingWindowManager.PageKind.CHARA, num2.ToString());
			}
		}
		else if (this.areaData.BuildingStatus == CommonConst.BuildingStatus.OPEN_WAIT)
		{
			if (CommonFunc.gameState == CommonFunc.GameState.EVENT || !(CommonFunc.UIWindow == null))
			{
				return;
			}
			if (CommonFunc.gameState != CommonFunc.GameState.EVENT && CommonFunc.UIWindow == null)
			{
				// The collider stays off until BuildEndEvent finishes, so the house cannot be
				// opened twice.
				base.GetComponent<BoxCollider2D>().enabled = false;
				// Switched to NORMAL first so that later taps take the collection-page branch.
				this.areaData.BuildingStatus = CommonConst.BuildingStatus.NORMAL;
				CommonFunc.gameState = CommonFunc.GameState.EVENT;
				CommonFunc.isLoad = true;
				// One EventBg under the UI root is reused; it is created only once and kept across
				// scene loads.
				if (CommonFunc.GetUIRoot().transform.FindChild("EventBg") == null)
				{
					GameObject gameObject;
					gameObject = (Object.Instantiate(ResourceManager.Load("Prefabs/Common/UI/EventBg")) as GameObject);
					gameObject.transform.parent = CommonFunc.GetUIRoot().transform;
					gameObject.transform.localScale = Vector3.one;
					gameObject.transform.localPosition = Vector3.zero;
					gameObject.name = "EventBg";
					Object.DontDestroyOnLoad(gameObject);
				}
				else
				{
					CommonFunc.GetUIRoot().transform.FindChild("EventBg").gameObject.SetActive(true);
				}
				this.OpenBuilding();
				// The character id comes from the prefab name's second "_"-separated part; for
				// example, "X_05" gives "Char05". A name with no underscore makes array[1] throw.
				string prefabName2 = MasterDataCenter.getMasterBuilding[this.areaData.BuildingId].PrefabName;
				char[] separator = "_".ToCharArray();
				string[] array = prefabName2.Split(separator);
				string text = "Char" + array[1];
				if (!PlayerDataCenter.NpcList.ContainsKey(text))
				{
					// The NPC is added at the house position in the current scene only if it is
					// not yet listed; the house flags are set in either case.
					PlayerDataCenter.AddNpc(text, Application.loadedLevelName, base.transform.localPosition);
				}
				PlayerDataCenter.NpcList[text].IsHouse = true;
				PlayerDataCenter.NpcList[text].HouseId = this.itemId;

				if (CommonFunc.SystemOpenCheckSystem("6010200004") == true)
				{
					Dictionary<string, bool> randomQuestData = PlayerDataCenter.RandomQuestData;
					if (randomQuestData == null)
					{
						randomQuestData = new Dictionary<string, bool>();
					}
					Dictionary<string, MasterRandomQuest> dictionary = MasterDataCenter.getMasterRandomQuest;
					Dictionary<string, MasterFunctionReleaseBundleCondition> dictionary2 = MasterDataCenter.getMasterFunctionReleaseBundleCondition;
					string text2 = null;
					// Takes the first bundle condition whose MysteryProgress equals the player's
					// current progress written as a string.
					foreach (string current2 in dictionary2.Keys)
					{
						if (dictionary2[current2].MysteryProgress == PlayerDataCenter.PlayerData.MysteryProgress.ToString())
						{
							text2 = current2;
							break;
						}
					}

					string torwardsRequestId = null;
					if (string.IsNullOrEmpty(text2) == false)
					{
						List<string> FunctionReleaseIdListData = MasterDataCenter.getMasterFunctionReleaseBundleInFuncIdList[text2].FunctionReleaseIdListData;
						
						// From that bundle's release list, keeps the first id that starts with a
						// fixed prefix. It stays null when no bundle or no id matches.
						for (int i = 0; i < FunctionReleaseIdListData.Count; ++i)
						{
							if (FunctionReleaseIdListData[i].IndexOf("1035") == 0)
							{
								torwardsRequestId = FunctionReleaseIdListData[i];
								break;
							}
						}
					}
					
					// Adds each random quest of that bundle whose key characters 4–5 equal the
					// character's two-digit part, with the value false and skipping keys already
					// present. With a null bundle id, only quests whose BundleId is null match.
					foreach (string current2 in dictionary.Keys)
					{
						if (dictionary[current2].BundleId == torwardsRequestId)
						{
							string text3 = current2.Substring(4, 2);
							
							if ((text3 == array[1]) && (!randomQuestData.ContainsKey(current2)))
							{
								randomQuestData.Add(current2, false);
							}
						}
					}
					// The dictionary is stored back and quests are added only when it holds at
					// least one entry.
					if (randomQuestData.Count > 0)
					{
						PlayerDataCenter.RandomQuestData = randomQuestData;
						CommonFunc.AddRandomQuest();
					}
				}
				string buildEndEventId = MasterDataCenter.getMasterBuilding[this.areaData.BuildingId].BuildEndEventId;
				// With an end event, EVENT and isLoad stay set until the coroutine ends. Without
				// one they are cleared now, but the coroutine still forces EVENT every frame for
				// its delay.
				if (buildEndEventId != null && buildEndEventId != string.Empty)
				{
					CommonFunc.gameState = CommonFunc.GameState.EVENT;
				}
				else
				{
					CommonFunc.isLoad = false;
					CommonFunc.gameState = CommonFunc.GameState.NORMAL;
				}
				base.StartCoroutine(this.BuildEndEvent(3f));
			}
		}
		else if (this.areaData.BuildingStatus == CommonConst.BuildingStatus.BUILD)
		{
			// A house still being built ignores taps during a tutorial.
			if (CommonFunc.TutorialNo != null)
			{
				return;
			}
			this.ShowWaitTimeGauge();
		}
	}

	public IEnumerator BuildEndEvent(float time)
	{
		float now = 0f;
		// Sets EVENT again on each frame of the delay, counted in real frame time; at 60 fps a
		// 3-second delay takes about 180 frames.
		while (now < time)
		{
			now += Time.deltaTime;
			CommonFunc.gameState = CommonFunc.GameState.EVENT;
			yield return null;
		}
		CommonFunc.isLoad = false;
		string eventId = MasterDataCenter.getMasterBuilding[this.areaData.BuildingId].BuildEndEventId;
		if (eventId != null && eventId != string.Empty)
		{
			CommonFunc.StartEvent(MasterDataCenter.getMasterBuilding[this.areaData.BuildingId].BuildEndEventId);
		}
		else
		{
			CommonFunc.gameState = CommonFunc.GameState.NORMAL;
		}
		// Re-enables the collider that the opening branch turned off.
		base.GetComponent<BoxCollider2D>().enabled = true;
		yield break;
	}
}
