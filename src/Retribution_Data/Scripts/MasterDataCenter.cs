/*
 * Keeps the game's master tables as static collections, so any code can read them without holding
 * an instance. Most tables are keyed by a string id; a few are keyed by int, some map one key to a
 * list of rows, and two are fixed-size arrays. Init must run first: until then the fields are
 * null, and Init gives them new empty collections. The class adds no rows itself, so rows get in
 * only by changing the collections that the getters return, and every reader then sees those same
 * objects.
 */
using UnityEngine;
using System.Collections.Generic;
using static CommonConst;

//マスターデータを置いておくクラス
public class MasterDataCenter
{
		/// <summary>
		/// The explicit null is also the default for every other static reference field here. Each
		/// getter therefore returns null until Init runs, so a lookup made too early fails with a
		/// NullReferenceException rather than finding an empty table.
		/// </summary>
		static Dictionary<string, MasterChara> masterCharaData = null; 
		/// <summary>
		/// Keyed by int rather than string, so lookups into this table take a numeric key and a
		/// string id will not compile against it.
		/// </summary>
		static Dictionary<int, MasterCharaFriendLv> masterCharaFriendLvData; 
		static Dictionary<string, MasterArea> masterAreaData; 
		/// <summary>
		/// One key maps to a list of rows. Init creates only the outer dictionary, so no key has a
		/// list until one is stored for it. A new list has to be put under a key before its first
		/// row can be added, and readers should expect several rows per key.
		/// </summary>
		static Dictionary<string, List<MasterAreaObject>>	masterAreaObjectData;
		/// <summary>
		/// Same list-per-key layout as the area object table above, with the same need to create
		/// each key's list before adding to it.
		/// </summary>
		static Dictionary<string, List<MasterAreaObjectDrop>>	masterAreaObjectDropData;
		/// <summary>
		/// Standard Dictionary behaviour applies to every table here: the indexer throws
		/// KeyNotFoundException for an absent id, TryGetValue returns false instead, and Add throws
		/// ArgumentException on a duplicate id.
		/// </summary>
		static Dictionary<string, MasterItem>	masterItemData;
		static Dictionary<string, MasterBuilding>	masterBuildingData;
		static Dictionary<string, MasterDecoration>	masterDecorationData;
		static Dictionary<string, MasterFieldRidge>	masterFieldRidgeData;
		static Dictionary<string, MasterTree>	masterTreeData;
		static Dictionary<string, MasterLevelUp>	masterLevelUpData;
		static Dictionary<string, MasterWorkShop>	masterWorkShopData;
		static Dictionary<string, MasterExtendWorkShop>	masterExtendWorkShopData;
		static Dictionary<string, MasterKeyQuest>	masterKeyQuestData;
		static Dictionary<string, MasterMysteryQuest>	masterMysteryQuestData;
		/// <summary>
		/// The bundle table and the mini-game table below are separate dictionaries. A key present
		/// in one says nothing about whether the other holds it.
		/// </summary>
		static Dictionary<string, MasterMiniGameBundle>	masterMiniGameBundle;
		static Dictionary<string, MasterMiniGame>			masterMinigame;
		//住人クエスト
		static Dictionary<string, MasterResidentQuest>	masterResidentQuest;
		//住人クエスト掲示板
		static Dictionary<string, MasterResidentQuestBoard>	masterResidentQuestBoard;
		//ランダムクエスト
		static Dictionary<string, MasterRandomQuest>	masterRandomQuest;
		
		/// <summary>
		/// Talk, event and shop rows are list-valued: one key can carry several rows, and the list
		/// order is whatever order they were added in.
		/// </summary>
		static Dictionary<string, List<MasterTalk>>	masterTalkData;
		static Dictionary<string, List<MasterEvent>> masterEventData;
		static Dictionary<string, List<MasterShop>>	masterShopData;
		
		//商店の買い取り上限
		static Dictionary<string, List<MasterShopSellLimit>> masterShopSellLimitData;
		
		//エリア拡張
		static Dictionary<string, MasterExtendArea>	masterExtendAreaData;
		//倉庫拡張
		static Dictionary<string, MasterExtendStorage>	masterExtendStorageData;
		//サイロ拡張
		static Dictionary<string, MasterExtendSilo>	masterExtendSiloData;
		
		//ドロップ抽選
		static Dictionary<string, List<MasterToolDropCount>>	masterToolDropCountData;
		
		//釣り
		static Dictionary<string, MasterFish>	masterFishData;
		/// <summary>
		/// Fishing rows are grouped in lists per key, unlike the fish table above, which holds a
		/// single row per key.
		/// </summary>
		static Dictionary<string, List<MasterFishing>> masterFishingData;
		/// <summary>
		/// One row per key. A second Add with the same key throws rather than overwriting;
		/// assigning through the indexer replaces the row silently.
		/// </summary>
		static Dictionary<string, MasterCollectingFishBonus>	masterCollectingFishBonusData;
		
		//宝箱
		static Dictionary<string, List<MasterTreasure>>	masterTreasureData;
		/// <summary>
		/// List-valued like the treasure table above. Each key's list must exist before rows can be
		/// appended to it.
		/// </summary>
		static Dictionary<string ,List<MasterTreasureDropPoint>> masterTreasureDropPoint;

		/// <summary>
		/// The same row type is also held in masterTableTimeOrbDataList. The two are independent
		/// collections, and nothing in this class keeps them in step, so a row added to one is
		/// absent from the other unless it is added there too.
		/// </summary>
		static Dictionary<string, MasterTableTimeOrb> masterTableTimeOrbData;
		
		// コイン購入リスト
		static Dictionary<string, MasterBuyGold> masterBuyGoldData;
	
		// ジェム購入リスト
		static Dictionary<string, MasterBuyPiece> masterBuyPieceData;
		
		// 闇市商店
		static Dictionary<string, MasterMarketStoreRack> masterMarketStoreRackData;
		/// <summary>
		/// The store rack, event, item list, event item list and rate tables are five separate
		/// dictionaries. Any link between their keys is kept by whoever fills them, not here.
		/// </summary>
		static Dictionary<string, MasterMarketStoreEvent> masterMarketStoreEventData;
		static Dictionary<string, MasterMarketStoreItemList> masterMarketStoreItemListData;
		static Dictionary<string, MasterMarketStoreEventItemList> masterMarketStoreEventItemListData;
		static Dictionary<string, MasterMarketStoreRate> masterMarketStoreRateData;
		
		// 闇市路上
		static Dictionary<string, MasterMarketStreetRack> masterMarketStreetRackData;
		/// <summary>
		/// Street racks, street events and market NPCs each get their own dictionary, and each is
		/// replaced by Init independently of the store tables above.
		/// </summary>
		static Dictionary<string, MasterMarketStreetEvent> masterMarketStreetEventData;
		static Dictionary<string, MasterMarketNpc> masterMarketNpcData;
		
		//闇市NPC
		static Dictionary<string, MasterMarketNpcTimeZone> masterMarketNpcTimeZoneData;
		
		//実績
		static Dictionary<string, MasterAchievement>	masterAchievementData;
	
		// 機能開放
		static Dictionary<string, MasterFunctionReleaseBundleCondition> masterFunctionReleaseBundleConditionData;
		/// <summary>
		/// The function-release data is spread over five dictionaries. Each one must be filled
		/// separately; none is derived from another.
		/// </summary>
		static Dictionary<string, MasterFunctionReleaseItemCondition> masterFunctionReleaseItemConditionData;
		static Dictionary<string, MasterFunctionReleaseBundleInFuncIdList> masterFunctionReleaseBundleInFuncIdList;
		static Dictionary<string, MasterFunctionReleaseFunctionReleaseCondition> masterFunctionReleaseFunctionReleaseConditionData;
		static Dictionary<string, MasterFunctionRelease>	masterFunctionRelease;
		
		// マップ
		static Dictionary<string, MasterMMap>	masterMMap;
		/// <summary>
		/// The map object and map collision tables are separate dictionaries from masterMMap, so a
		/// map key found there may or may not have entries here.
		/// </summary>
		static Dictionary<string, MasterMMapObj>	masterMMapObj;
		static Dictionary<string, MasterMMapcld>	masterMMapcld;
	
		static Dictionary<string, MasterAchievementText>	masterAchievementTextData;
		
		static Dictionary<string, MasterTutorial>	masterTutorialData;

		//キャラクターの配置データ
		static Dictionary<string, Dictionary<int, MasterCharaPosition>>	masterCharaPositions;
		/// <summary>
		/// A plain list with no key. Finding a particular tree position means scanning it or
		/// knowing its index.
		/// </summary>
		static List<MasterTreePosition> masterTreePosition;
	
		//キャラクターの行動パターンデータ
	static Dictionary<int, MasterCharaActionPattern>	masterCharaActionPattern;
	
		//敵がでる曜日と時間帯
	static DayTime[,]	masterTimeData;
		//敵がでる天気
	static List<Weather>[] masterWeatherData;
	
		/// <summary>
		/// Display text is kept apart from the data tables, for example masterItemTextData next to
		/// masterItemData. A lookup that succeeds in one table does not guarantee the other holds
		/// that key.
		/// </summary>
		static Dictionary<string, MasterMeterText> masterMeterTextData;
		static Dictionary<string, MasterTutorialPopupText> masterTutorialPopupTextData;
		static Dictionary<string, MasterStartTips> masterStartTipsData;
		static Dictionary<string, MasterKeyQuestBoardText> masterKeyQuestBoardText;
		static Dictionary<string, MasterLevelUpText> masterLevelUpTextData;
		static Dictionary<string, MasterMarketNpcMailText>	masterMarketNpcMailText;
		static Dictionary<string, MasterMarketStoreEventText> masterMarketStoreEventText;
		static Dictionary<string, MasterMarketStreetEventText> masterMarketStreetEventText;
		static Dictionary<string, MasterCharaNameText> masterCharaNameText;
		static Dictionary<string, MasterCharaProfileText> masterCharaProfileText;
		static Dictionary<string, MasterItemText> masterItemTextData;
		static Dictionary<string, MasterFishText> masterFishText;
		static Dictionary<string, MasterPictureBookSpecialText> masterPictureBookSpecialText;
		static Dictionary<string, MasterMiniGameText> masterMiniGameText;
	/// <summary>
	/// Ordered counterpart of masterTableTimeOrbData. It keeps rows in the order they were added,
	/// which the dictionary does not promise.
	/// </summary>
	static List<MasterTableTimeOrb>	masterTableTimeOrbDataList;
	
		/// <summary>
		/// Event quests are list-valued per key, while the event quest text tables just below hold
		/// one row per key.
		/// </summary>
		static Dictionary<string, List<MasterEventQuest>> masterEventQuest;
		static Dictionary<string, MasterEventQuestText> masterEventQuestText;
		static Dictionary<string, MasterEventQuestBoardText> masterEventQuestBoardText;
		static Dictionary<string, MasterOperationEvent>	masterOperationEvent;
		static Dictionary<string, MasterOperationBoostText>	masterOperationBoostText;
		/// <summary>
		/// One row per key, like the other text tables. Its contents come only from what is stored
		/// through getMasterNGWordText.
		/// </summary>
		static Dictionary<string, MasterNGWordText>	masterNGWordText;
		static Dictionary<string, List<MasterPictureBookSpecial>>	masterPictureBookSpecial;
		/// <summary>
		/// Sound effect rows keyed by string. This table is also created by Init and exposed by
		/// getMasterMachineSe.
		/// </summary>
		static Dictionary<string, MasterMachineSe> masterMachineSeData;
	
		//iPhone専用
		static Dictionary<string, MasterBuyOrbStandardList>			masterBuyOrbStandardListData;
		/// <summary>
		/// Init creates these tables like all the others, and nothing in this class checks the
		/// platform before creating or returning them.
		/// </summary>
		static Dictionary<string, MasterBuyOrbStandardListPlus>		masterBuyOrbStandardListPlusData;
		static Dictionary<string, MasterBuyOrbEvent>				masterBuyOrbEventData;
		static Dictionary<string, MasterBuyOrbKeyQuest>				masterBuyOrbKeyQuestData;
		static Dictionary<string, MasteriOSDevicesList>			masteriOSDevicesListData;
		//瓶で送る
		static Dictionary<string, MasterLetterText> masterLetterText;
		/// <summary>
		/// Bottle drop points are list-valued per key. The reward and lottery tables below hold a
		/// single row per key.
		/// </summary>
		static Dictionary<string, List<MasterBottleDropPoint>> masterBottleDropPoint;
		static Dictionary<string, MasterBottleReward> masterBottleReward;
		static Dictionary<string, MasterBottleLetterLottery> masterBottleLetterLottery;
	
	/// <summary>
	/// Assigns a new, empty collection to the fields, one after another. No assignment reads
	/// another field, so the order does not matter. Nothing guards against a second call: it swaps
	/// in fresh collections and drops all loaded rows from the class's view. A caller that saved a
	/// reference from a getter before that call still sees the old collection and its rows.
	/// </summary>
	public static void Init()
	{
		// This replaces the null from the field initializer. From this point getMasterChara
		// returns an empty dictionary instead of null.
		masterCharaData = new Dictionary<string, MasterChara>();
		masterCharaFriendLvData = new Dictionary<int, MasterCharaFriendLv>();
		masterAreaData = new Dictionary<string, MasterArea>();
		masterAreaObjectData = new Dictionary<string, List<MasterAreaObject>>();
		masterAreaObjectDropData = new Dictionary<string, List<MasterAreaObjectDrop>>();
		masterItemData = new Dictionary<string, MasterItem>();
		masterBuildingData = new Dictionary<string, MasterBuilding>();
		masterDecorationData = new Dictionary<string, MasterDecoration>();
		masterFieldRidgeData = new Dictionary<string, MasterFieldRidge>();
		masterTreeData = new Dictionary<string, MasterTree>();
		masterLevelUpData = new Dictionary<string, MasterLevelUp>();
		masterWorkShopData = new Dictionary<string, MasterWorkShop>();
		masterExtendWorkShopData = new Dictionary<string, MasterExtendWorkShop>();
		masterKeyQuestData = new Dictionary<string, MasterKeyQuest>();
		masterMiniGameBundle = new Dictionary<string, MasterMiniGameBundle>();
		masterMinigame = new Dictionary<string, MasterMiniGame>();
		masterMysteryQuestData = new Dictionary<string, MasterMysteryQuest>();
		masterResidentQuest = new Dictionary<string, MasterResidentQuest>();
		masterResidentQuestBoard = new Dictionary<string, MasterResidentQuestBoard>();
		masterRandomQuest = new Dictionary<string, MasterRandomQuest>();
		masterTalkData = new Dictionary<string, List<MasterTalk>>();
		masterEventData = new Dictionary<string, List<MasterEvent>>();
		masterShopData = new Dictionary<string, List<MasterShop>>();
		masterShopSellLimitData = new Dictionary<string, List<MasterShopSellLimit>>();
		masterExtendAreaData = new Dictionary<string, MasterExtendArea>();
		masterExtendStorageData = new Dictionary<string, MasterExtendStorage>();
		masterExtendSiloData = new Dictionary<string, MasterExtendSilo>();
		masterToolDropCountData = new Dictionary<string, List<MasterToolDropCount>>();
		masterFishData = new Dictionary<string, MasterFish>();
		masterFishingData = new Dictionary<string, List<MasterFishing>>();
		masterCollectingFishBonusData = new Dictionary<string, MasterCollectingFishBonus>();
		masterTreasureData = new Dictionary<string, List<MasterTreasure>>();
		masterTreasureDropPoint = new Dictionary<string, List<MasterTreasureDropPoint>>();
		masterTableTimeOrbData = new Dictionary<string, MasterTableTimeOrb>();
		masterBuyGoldData = new Dictionary<string, MasterBuyGold>();
		masterBuyPieceData = new Dictionary<string, MasterBuyPiece>();
		masterMarketStoreRackData = new Dictionary<string, MasterMarketStoreRack>();
		masterMarketStoreEventData = new Dictionary<string, MasterMarketStoreEvent>();
		masterMarketStoreItemListData = new Dictionary<string, MasterMarketStoreItemList>();
		masterMarketStoreEventItemListData = new Dictionary<string, MasterMarketStoreEventItemList>();
		masterMarketStoreRateData = new Dictionary<string, MasterMarketStoreRate>();
		masterMarketStreetRackData = new Dictionary<string, MasterMarketStreetRack>();
		masterMarketStreetEventData = new Dictionary<string, MasterMarketStreetEvent>();
		masterMarketNpcData = new Dictionary<string, MasterMarketNpc>();
		masterMarketNpcTimeZoneData = new Dictionary<string, MasterMarketNpcTimeZone>();
		masterAchievementData = new Dictionary<string, MasterAchievement>();
		masterFunctionReleaseBundleConditionData = new Dictionary<string, MasterFunctionReleaseBundleCondition>();
		masterFunctionReleaseItemConditionData = new Dictionary<string, MasterFunctionReleaseItemCondition>();
		masterFunctionReleaseBundleInFuncIdList = new Dictionary<string, MasterFunctionReleaseBundleInFuncIdList>();
		masterFunctionReleaseFunctionReleaseConditionData = new Dictionary<string, MasterFunctionReleaseFunctionReleaseCondition>();
		masterFunctionRelease = new Dictionary<string, MasterFunctionRelease>();
		masterMMap = new Dictionary<string, MasterMMap>();
		masterMMapObj = new Dictionary<string, MasterMMapObj>();
		masterMMapcld = new Dictionary<string, MasterMMapcld>();
		masterAchievementTextData = new Dictionary<string, MasterAchievementText>();
		masterTutorialData = new Dictionary<string, MasterTutorial>();
		// Only the outer dictionary is created. Each inner int-keyed dictionary has to be created
		// and stored under its string key before positions can be added. Reading
		// getMasterCharaPosition[k][n] needs both k and n to be present, otherwise
		// KeyNotFoundException is thrown.
		masterCharaPositions = new Dictionary<string, Dictionary<int, MasterCharaPosition>>();
		// Starts empty with no capacity hint. Rows are kept in the order they are added.
		masterTreePosition = new List<MasterTreePosition>();
		masterCharaActionPattern = new Dictionary<int, MasterCharaActionPattern>();
		// A 7 by 4 grid, sized for the days and time slots named in the field's comment. Valid
		// indexes are 0 to 6 and 0 to 3. For example, [7,0] or [0,4] throws
		// IndexOutOfRangeException. Every cell starts at the default value of DayTime.
		masterTimeData = new DayTime[7 , 4];
		// Creating the array does not create any lists: all 7 slots are null after Init. So
		// getMasterWeather[3].Add(w) throws NullReferenceException until a list has been assigned
		// to slot 3.
		masterWeatherData = new List<Weather>[ 7 ];
		// A new list, separate from the masterTableTimeOrbData dictionary created above it. Both
		// start empty.
		masterTableTimeOrbDataList = new List<MasterTableTimeOrb>();
		masterPictureBookSpecial = new Dictionary<string, List<MasterPictureBookSpecial>>();
		masterMeterTextData = new Dictionary<string, MasterMeterText>();
		masterTutorialPopupTextData = new Dictionary<string, MasterTutorialPopupText>();
		masterStartTipsData = new Dictionary<string, MasterStartTips>();
		masterKeyQuestBoardText = new Dictionary<string, MasterKeyQuestBoardText>();
		masterLevelUpTextData = new Dictionary<string, MasterLevelUpText>();
		masterMarketNpcMailText = new Dictionary<string, MasterMarketNpcMailText>();
		masterMarketStoreEventText = new Dictionary<string, MasterMarketStoreEventText>();
		masterMarketStreetEventText = new Dictionary<string, MasterMarketStreetEventText>();
		masterCharaNameText = new Dictionary<string, MasterCharaNameText>();
		masterCharaProfileText = new Dictionary<string, MasterCharaProfileText>();
		masterItemTextData = new Dictionary<string, MasterItemText>();
		masterFishText = new Dictionary<string, MasterFishText>();
		masterPictureBookSpecialText = new Dictionary<string, MasterPictureBookSpecialText>();
		masterMiniGameText = new Dictionary<string, MasterMiniGameText>();
		masterEventQuest = new Dictionary<string, List<MasterEventQuest>>();
		masterEventQuestText = new Dictionary<string, MasterEventQuestText>();
		masterEventQuestBoardText = new Dictionary<string, MasterEventQuestBoardText>();
		masterOperationEvent = new Dictionary<string, MasterOperationEvent>();
		masterOperationBoostText = new Dictionary<string, MasterOperationBoostText>();
		masterNGWordText = new Dictionary<string, MasterNGWordText>();
		masterMachineSeData = new Dictionary<string, MasterMachineSe>();
		masterBuyOrbStandardListData = new Dictionary<string, MasterBuyOrbStandardList>();
		masterBuyOrbStandardListPlusData = new Dictionary<string, MasterBuyOrbStandardListPlus>();
		masterBuyOrbEventData = new Dictionary<string, MasterBuyOrbEvent>();
		masterBuyOrbKeyQuestData = new Dictionary<string, MasterBuyOrbKeyQuest>();
		masteriOSDevicesListData = new Dictionary<string, MasteriOSDevicesList>();
		masterLetterText = new Dictionary<string, MasterLetterText>();
		masterBottleDropPoint = new Dictionary<string, List<MasterBottleDropPoint>>();
		masterBottleReward = new Dictionary<string, MasterBottleReward>();
		masterBottleLetterLottery = new Dictionary<string, MasterBottleLetterLottery>();
	}
		
	/// <summary>
	/// Each getter returns the stored reference itself, not a copy. Adding, removing or overwriting
	/// rows through it changes what every other caller sees. There is no setter, so outside code
	/// can change a table's contents but cannot swap the table.
	/// </summary>
	public static Dictionary<string, MasterChara>	getMasterChara{ get { return masterCharaData; } }
	/// <summary>
	/// Same reference-returning pattern, over the int-keyed table. Before Init this returns null
	/// like the rest.
	/// </summary>
	public static Dictionary<int, MasterCharaFriendLv>	getMasterCharaFriendLv{ get { return masterCharaFriendLvData; } }
	public static Dictionary<string, MasterArea>	getMasterArea{ get { return masterAreaData; } }
	public static Dictionary<string, List<MasterAreaObject>>	getMasterAreaObject{ get { return masterAreaObjectData; } }
	public static Dictionary<string, List<MasterAreaObjectDrop>>	getMasterAreaObjectDrop{ get { return masterAreaObjectDropData; } }
	public static Dictionary<string, MasterItem>	getMasterItem{ get { return masterItemData; } }
	public static Dictionary<string, MasterBuilding>	getMasterBuilding{ get { return masterBuildingData; } }
	public static Dictionary<string, MasterDecoration>	getMasterDecoration{ get { return masterDecorationData; } }
	public static Dictionary<string, MasterFieldRidge>	getMasterFieldRidge{ get { return masterFieldRidgeData; } }
	public static Dictionary<string, MasterTree>	getMasterTree{ get { return masterTreeData; } }
	public static Dictionary<string, MasterLevelUp>	getMasterLevelUp{ get { return masterLevelUpData; } }
	/// <summary>
	/// The text table's getter sits beside the level-up data getter even though its field is
	/// declared further down; the order of declarations has no effect.
	/// </summary>
	public static Dictionary<string, MasterLevelUpText> getMasterLevelUpText{ get { return masterLevelUpTextData; } }
	public static Dictionary<string, MasterWorkShop>	getMasterWorkShop{ get { return masterWorkShopData; } }
	public static Dictionary<string, MasterExtendWorkShop>	getMasterExtendWorkShop{ get { return masterExtendWorkShopData; } }
	public static Dictionary<string, MasterKeyQuest>	getMasterKeyQuest{ get { return masterKeyQuestData; } }
	public static Dictionary<string, MasterMiniGameBundle>	getMasterMiniGameBundle{ get { return masterMiniGameBundle; } }
	public static Dictionary<string, MasterMiniGame>	getMasterMiniGame{ get { return masterMinigame; } }
	public static Dictionary<string, MasterMysteryQuest>	getMasterMysteryQuest{ get { return masterMysteryQuestData; } }
	public static Dictionary<string, MasterKeyQuestBoardText> getMasterKeyQuestBoardText{ get { return masterKeyQuestBoardText; } }
	public static Dictionary<string, MasterResidentQuest>	getMasterResidentQuest{ get { return masterResidentQuest; } }
	public static Dictionary<string, MasterResidentQuestBoard>	getMasterResidentQuestBoard{ get { return masterResidentQuestBoard; } }
	public static Dictionary<string, MasterRandomQuest>	getMasterRandomQuest{ get { return masterRandomQuest; } }
	public static Dictionary<string, List<MasterTalk>>	getMasterTalk{ get { return masterTalkData; } }
	public static Dictionary<string, List<MasterEvent>>	getMasterEvent{ get { return masterEventData; } }
	public static Dictionary<string, List<MasterShop>>	getMasterShop{ get { return masterShopData; } }
	public static Dictionary<string, List<MasterShopSellLimit>> getMasterShopSellLimit{ get { return masterShopSellLimitData; } }
	public static Dictionary<string, MasterExtendArea>	getMasterExtendArea{ get { return masterExtendAreaData; } }
	public static Dictionary<string, MasterExtendStorage>	getMasterExtendStorage{ get { return masterExtendStorageData; } }
	public static Dictionary<string, MasterExtendSilo>	getMasterExtendSilo{ get { return masterExtendSiloData; } }
	public static Dictionary<string, List<MasterToolDropCount>>	getMasterToolDropCount{ get { return masterToolDropCountData; } }
	public static Dictionary<string, MasterFish>	getMasterFish{ get { return masterFishData; } }
	public static Dictionary<string, List<MasterFishing>>	getMasterFishing{ get { return masterFishingData; } }
	public static Dictionary<string, MasterCollectingFishBonus>	getMasterCollectingFishBonus{ get { return masterCollectingFishBonusData; } }
	public static Dictionary<string, List<MasterTreasure>>	getMasterTreasure{ get { return masterTreasureData; } }
	public static Dictionary<string ,List<MasterTreasureDropPoint>> getMasterTreasureDropPoint{ get { return masterTreasureDropPoint;} }
	public static Dictionary<string, MasterTableTimeOrb> getMasterTableTimeOrb{ get { return masterTableTimeOrbData; } }
	/// <summary>
	/// Returns the ordered list, not the dictionary that getMasterTableTimeOrb returns just above.
	/// Code that needs every row in insertion order reads this one.
	/// </summary>
	public static List<MasterTableTimeOrb>	MasterTableTimeOrbList{ get { return masterTableTimeOrbDataList; } }
	public static Dictionary<string, MasterBuyGold>	getMasterBuyGold{ get { return masterBuyGoldData; } }
	public static Dictionary<string, MasterBuyPiece>	getMasterBuyPiece{ get { return masterBuyPieceData; } }
	public static Dictionary<string, MasterMarketStoreRack>	getMasterMarketStoreRack{ get { return masterMarketStoreRackData; } }
	public static Dictionary<string, MasterMarketStoreEvent>	getMasterMarketStoreEvent{ get { return masterMarketStoreEventData; } }
	public static Dictionary<string, MasterMarketStoreItemList>	getMasterMarketStoreItemList{ get { return masterMarketStoreItemListData; } }
	public static Dictionary<string, MasterMarketStoreEventItemList>	getMasterMarketStoreEventItemList{ get { return masterMarketStoreEventItemListData; } }
	public static Dictionary<string, MasterMarketStoreRate>	getMasterMarketStoreRate{ get { return masterMarketStoreRateData; } }
	public static Dictionary<string, MasterMarketStreetRack>	getMasterMarketStreetRack{ get { return masterMarketStreetRackData; } }
	public static Dictionary<string, MasterMarketStreetEvent>	getMasterMarketStreetEvent{ get { return masterMarketStreetEventData; } }
	public static Dictionary<string, MasterMarketNpc>	getMasterMarketNpc{ get { return masterMarketNpcData; } }
	public static Dictionary<string, MasterMarketNpcTimeZone>	getMasterMarketNpcTimeZone{ get { return masterMarketNpcTimeZoneData; } }
	public static Dictionary<string, MasterAchievement>	getMasterAchievement{ get { return masterAchievementData; } }
	public static Dictionary<string, MasterFunctionReleaseBundleCondition>	getMasterFunctionReleaseBundleCondition{ get { return masterFunctionReleaseBundleConditionData; } }
	public static Dictionary<string, MasterFunctionReleaseItemCondition>	getMasterFunctionReleaseItemCondition{ get { return masterFunctionReleaseItemConditionData; } }
	/// <summary>
	/// Exposes the dictionary that Init created for masterFunctionReleaseBundleInFuncIdList. Rows
	/// stored through this reference are the only contents it has.
	/// </summary>
	public static Dictionary<string, MasterFunctionReleaseBundleInFuncIdList>	getMasterFunctionReleaseBundleInFuncIdList{ get { return masterFunctionReleaseBundleInFuncIdList; } }
	public static Dictionary<string, MasterFunctionReleaseFunctionReleaseCondition>	getMasterFunctionReleaseFunctionReleaseCondition{ get { return masterFunctionReleaseFunctionReleaseConditionData; } }
	public static Dictionary<string, MasterFunctionRelease>	getMasterFunctionRelease{ get { return masterFunctionRelease; } }
	public static Dictionary<string, MasterMMap>	getMasterMMap{ get { return masterMMap; } }
	public static Dictionary<string, MasterMMapObj>	getMasterMMapObj{ get { return masterMMapObj; } }
	/// <summary>
	/// Returns the collision table dictionary as created by Init, or null before Init has run.
	/// </summary>
	public static Dictionary<string, MasterMMapcld>	getMasterMMapcld{ get { return masterMMapcld; } }
	
	public static Dictionary<string, MasterAchievementText>	getMasterAchievementText{ get { return masterAchievementTextData; } }
	
	//キャラクターの配置データ設定
	public static Dictionary<string, Dictionary<int, MasterCharaPosition>> 	getMasterCharaPosition{ get { return masterCharaPositions; } }
	/// <summary>
	/// Hands out the live list, so Add or Clear through this property changes the single stored
	/// list.
	/// </summary>
	public static List<MasterTreePosition> getMasterTreePosition { get { return masterTreePosition; } }
	/// <summary>
	/// Int-keyed like the friend level table. Passing a string key will not compile.
	/// </summary>
	public static Dictionary<int, MasterCharaActionPattern> getMasterCharaActionPattern { get { return masterCharaActionPattern; } }
	
	//敵がでる曜日と時間帯、天気
	public static DayTime[,]		getMasterTime{ get { return masterTimeData; } }
	/// <summary>
	/// The array length is fixed at 7 by Init. Assigning a new List&lt;Weather&gt; to an element of
	/// the returned array fills that slot in the stored array, because both are the same object.
	/// Slots nobody has assigned stay null.
	/// </summary>
	public static List<Weather>[] 		getMasterWeather{ get { return masterWeatherData; } }										
	
	public static Dictionary<string, MasterMeterText>	getMasterMeterText{ get { return masterMeterTextData; } }
	public static Dictionary<string, MasterTutorial>	getMasterTutorial{ get { return masterTutorialData; } }
	public static Dictionary<string, MasterTutorialPopupText>	getMasterTutorialPopupText{ get { return masterTutorialPopupTextData; } }
	public static Dictionary<string, MasterStartTips>	getMasterStartTips{ get { return masterStartTipsData; } }
	public static Dictionary<string, MasterCharaNameText>	getMasterCharaNameText{ get { return masterCharaNameText; } }
	public static Dictionary<string, MasterCharaProfileText>	getMasterCharaProfileText{ get { return masterCharaProfileText; } }
	public static Dictionary<string, MasterMarketNpcMailText>	getMasterMarketNpcMailText{ get { return masterMarketNpcMailText; } }
	public static Dictionary<string, MasterMarketStoreEventText> getMasterMarketStoreEventText{ get { return masterMarketStoreEventText; } }
	public static Dictionary<string, MasterMarketStreetEventText> getMasterMarketStreetEventText{ get { return masterMarketStreetEventText; } }
	public static Dictionary<string, MasterItemText> getMasterItemText{ get { return masterItemTextData; } }
	public static Dictionary<string, MasterFishText> getMasterFishText{ get { return masterFishText; } }
	public static Dictionary<string, MasterMachineSe> getMasterMachineSe{ get { return masterMachineSeData; } }
	
	/// <summary>
	/// The returned dictionary holds lists, so the rows for one key are reached by indexing the
	/// list after the key lookup.
	/// </summary>
	public static Dictionary<string, List<MasterEventQuest>> getMasterEventQuest{ get { return masterEventQuest; } }
	public static Dictionary<string, MasterEventQuestText> getMasterEventQuestText{ get { return masterEventQuestText; } }
	public static Dictionary<string, MasterEventQuestBoardText> getMasterEventQuestBoardText{ get { return masterEventQuestBoardText; } }
	public static Dictionary<string, MasterOperationEvent> getMasterOperationEvent{ get { return masterOperationEvent; } }
	public static Dictionary<string, MasterOperationBoostText> getMasterOperationBoostText{ get { return masterOperationBoostText; } }
	public static Dictionary<string, MasterNGWordText> getMasterNGWordText{ get { return masterNGWordText; } }
	
	/// <summary>
	/// These getters return the tables Init created, whatever the platform, and they return null
	/// before Init has run.
	/// </summary>
	public static Dictionary<string, MasterBuyOrbStandardList> getMasterBuyOrbStandardList { get { return masterBuyOrbStandardListData; } }
	public static Dictionary<string, MasterBuyOrbStandardListPlus> getMasterBuyOrbStandardListPlus { get { return masterBuyOrbStandardListPlusData; } }
	public static Dictionary<string, MasterBuyOrbEvent> getMasterBuyOrbEvent { get { return masterBuyOrbEventData; } }
	public static Dictionary<string, MasterBuyOrbKeyQuest> getMasterBuyOrbKeyQuest { get { return masterBuyOrbKeyQuestData; } }
	public static Dictionary<string, MasteriOSDevicesList> getMasteriOSDevicesList { get { return masteriOSDevicesListData; } }
	
	/// <summary>
	/// List-valued table. The matching text table below has one row per key, so a key can hold
	/// several special rows but only one text row.
	/// </summary>
	public static Dictionary<string, List<MasterPictureBookSpecial>> getMasterPictureBookSpecial{ get { return masterPictureBookSpecial; } }
	public static Dictionary<string, MasterPictureBookSpecialText> getMasterPictureBookSpecialText{ get { return masterPictureBookSpecialText; } }
	public static Dictionary<string, MasterMiniGameText> getMasterMiniGameText{ get { return masterMiniGameText; } }
	
	/// <summary>
	/// Like every other getter here, this returns null before Init and the live dictionary
	/// afterwards.
	/// </summary>
	public static Dictionary<string, MasterLetterText> getMasterLetterText{ get { return masterLetterText; } }
	/// <summary>
	/// Each key's list must exist before rows are appended. A missing key throws on indexer access.
	/// </summary>
	public static Dictionary<string, List<MasterBottleDropPoint>> getMasterBottleDropPoint { get { return masterBottleDropPoint; } }
	public static Dictionary<string, MasterBottleReward> getMasterBottleReward { get { return masterBottleReward; } }
	/// <summary>
	/// The last table Init creates. Its rows come only through this returned reference.
	/// </summary>
	public static Dictionary<string, MasterBottleLetterLottery> getMasterBottleLetterLottery { get { return masterBottleLetterLottery; } }
}
