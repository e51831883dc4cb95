/*
 * Holds one player's whole save state as a single object that JsonFx serializes. Because the class
 * is marked JsonOptIn, only fields marked JsonMember are written and read. The constructor stamps
 * the current save-data version and creates empty containers for some of the sections.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;


[JsonOptIn]
public class PlayerDataCore {
	[JsonMember]
	public int saveDataVersion;
	[JsonMember]
	public int saveTime;
	[JsonMember]
	public PlayerData playerData;
	[JsonMember]
	public PlayerItemData playerItemData;
	[JsonMember]
	public ShopData shopData;
	[JsonMember]
	public Dictionary<string, NpcData> npcData;
	[JsonMember]
	public List<RandomQuestStatus> randomQuestStatus;
	/// <summary>
	/// 受注してるかどうかは、QuestGenerator.Instance.GetQuestList(StageQuestType type)を使って。
	/// </summary>
	[JsonMember]
    public Dictionary<string,bool> randomQuestData;
	[JsonMember]
    public Dictionary<string, StageData> stageDataList;
	[JsonMember]
	public Dictionary<string,WorkShopData> workShopList;
	[JsonMember]
	public Dictionary<string,CollectingFish> collectingFishData;
	[JsonMember]
	public Dictionary<string,AchieveData> achieveData;
	[JsonMember] 
	public TreasureData treasureData;
	[JsonMember]
	public MarketData marketData;
	[JsonMember]
	public PurchaseData purchaseData;

	/// <summary>
	/// Fills only the version, player, item, shop, NPC, stage, treasure, market and purchase data.
	/// saveTime and the remaining collections keep their defaults (0 or null) until something
	/// assigns them.
	/// </summary>
	public PlayerDataCore(){
		saveDataVersion = Version.savedataversion;
		playerData	= new PlayerData();
		playerItemData	= new PlayerItemData();
		shopData	= new ShopData();
		npcData = new Dictionary<string, NpcData>();
		stageDataList=new Dictionary<string,StageData>();
		treasureData = new TreasureData();
		marketData = new MarketData();
		purchaseData = new PurchaseData ();

	}

}
