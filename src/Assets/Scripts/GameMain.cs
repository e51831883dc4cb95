using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class GameMain : SingletonMonoBehaviour<GameMain>
{
    public enum GameStep
    {
        Init,
		ManagerInit,
        Logo,
        LogoWait,
        CheckUser,
        SystemCheck,
        SystemCheckWait,
        AssetBundleInit,
        AssetBundleWait,
        LoadMasterFile,
        LoadMasterFileWait,
        FirstPlay,
        Title,
        Login,
        LoginWait,
        Movie,
        LoadLocalData,
        LoadLocalWait,
        LoadUserData,
        LoadUserDataWait,
        NetworkEventCheck,
        NetworkEventCheckWait,
        GotoGame,
        Game,
        Maintenance,
        ReturnInit,
        FadeWait,
        Waiting,
        SystemDebugViewer,
    }

    public enum MasterDataType
    {
        MASTER_CHARA,
        MASTER_CHARA_FRIEND_LV,
        MASTER_AREA,
        MASTER_AREA_OBJECT_HOME,
        MASTER_AREA_OBJECT_FOREST,
        MASTER_AREA_OBJECT_BEACH,
        MASTER_AREA_OBJECT_MINE,
        MASTER_AREA_OBJECT_REMAINS,
        MASTER_OBJECT_DROP_GATHERING,
        MASTER_OBJECT_DROP_MINING,
        MASTER_OBJECT_DROP_FELLING,
        MASTER_LEVEL,
        MASTER_WORK_SHOP,
        MASTER_EXTEND_WORK_SHOP,
        MASTER_QUEST,
        MASTER_MYSTERY_QUEST,
        MASTER_MINI_GAME_BUNDLE,
        MASTER_MINI_GAME,
        MASTER_RESIDENT_QUEST,
        MASTER_RESIDENT_QUEST_BOARD,
        MASTER_RANDOM_QUEST,
        MASTER_TALK,
        MASTER_EVENT,
        MASTER_EXTEND_AREA,
        MASTER_EXTEND_STORAGE,
        MASTER_EXTEND_SILO,
        MASTER_TOOL_DROP_COUNT_GATHERING,
        MASTER_TOOL_DROP_COUNT_MINING,
        MASTER_TOOL_DROP_COUNT_FELLING,
        MASTER_FISH,
        MASTER_FISHING,
        MASTER_COLLECTING_FISH_BONUS,
        MASTER_TREASURE,
        MASTER_TREASURE_DROP_POINT,
        MASTER_TIME_ORB,
        MASTER_BUY_GOLD,
        MASTER_BUY_PIECE,
        MASTER_MARKET_STORE_RACK,
        MASTER_MARKET_STORE_EVENT,
        MASTER_MARKET_STORE_ITEM_LIST,
        MASTER_MARKET_STORE_EVENT_ITEM_LIST,
        MASTER_MARKET_STORE_RATE,
        MASTER_MARKET_STREET_RACK,
        MASTER_MARKET_STREET_EVENT,
        MASTER_MARKET_NPC,
        MASTER_MARKET_NPC_TIME_ZONE,
        MASTER_ACHIEVE_LIST,
        MASTER_TREE_POSITION,
        MASTER_CHARA_POSITION01,
        MASTER_CHARA_POSITION02,
        MASTER_CHARA_POSITION03,
        MASTER_CHARA_POSITION04,
        MASTER_CHARA_POSITION05,
        MASTER_CHARA_POSITION06,
        MASTER_CHARA_POSITION07,
        MASTER_CHARA_POSITION08,
        MASTER_CHARA_POSITION09,
        MASTER_CHARA_POSITION10,
        MASTER_CHARA_POSITION11,
        MASTER_CHARA_POSITION12,
        MASTER_CHARA_POSITION13,
        MASTER_CHARA_POSITION14,
        MASTER_CHARA_ACTION_PATTERN,
        MASTER_TIME,
        MASTER_WEATHER,
        MASTER_TUTORIAL,
        MASTER_START_TIPS,
        MASTER_MACHINE_SE,
        MASTER_FUNCTION_RELEASE_BUNDLE_CONDITION,
        MASTER_FUNCTION_RELEASE_ITEM_CONDITION,
        MASTER_FUNCTION_RELEASE_FUNCTION_RELEASE_CONDITION,
        MASTER_FUNCTION_RELEASE_BUNDLEIN_FUNC_ID_LIST,
        MASTER_FUNCTION_RELEASE,
        MASTER_M_MAP,
        MASTER_M_MAP_OBJ,
        MASTER_M_MAP_CLD,
        MASTER_PICTURE_BOOK_SPECIAL,
        MASTER_LEVEL_TEXT,
        MASTER_ACHIEVE_TEXT,
        MASTER_METER_TEXT,
        MASTER_TUTORIAL_POPUP_TEXT,
        MASTER_KEY_QUEST_BOARD_TEXT,
        MASTER_MARKET_NPC_MAIL_TEXT,
        MASTER_MARKET_STORE_EVENT_TEXT,
        MASTER_MARKET_STREET_EVENT_TEXT,
        MASTER_CHARA_NAME_TEXT,
        MASTER_CHARA_PROFILE_TEXT,
        MASTER_ITEM_CROP,
        MASTER_ITEM_GATHERING,
        MASTER_ITEM_FELLING,
        MASTER_ITEM_FISHING,
        MASTER_ITEM_MINING,
        MASTER_ITEM_PROCESSING,
        MASTER_ITEM_COOKING,
        MASTER_ITEM_RARE,
        MASTER_ITEM_FIELD,
        MASTER_ITEM_TREE,
        MASTER_ITEM_BUILDING,
        MASTER_ITEM_DECORATION,
        MASTER_ITEM_SYSTEM,
        MASTER_SHOP,
        MASTER_SHOP_SELL_LIMIT,
        MASTER_ITEM_CROP_TEXT,
        MASTER_ITEM_GATHERING_TEXT,
        MASTER_ITEM_FELLING_TEXT,
        MASTER_ITEM_FISHING_TEXT,
        MASTER_ITEM_MINING_TEXT,
        MASTER_ITEM_PROCESSING_TEXT,
        MASTER_ITEM_COOKING_TEXT,
        MASTER_ITEM_RARE_TEXT,
        MASTER_ITEM_FIELD_TEXT,
        MASTER_ITEM_TREE_TEXT,
        MASTER_ITEM_BUILDING_TEXT,
        MASTER_ITEM_DECORATION_TEXT,
        MASTER_ITEM_SYSTEM_TEXT,
        MASTER_FISH_TEXT,
		MASTER_EVENT_QUEST,
		MASTER_EVENT_QUEST_TEXT,
        MASTER_EVENT_QUEST_BOARD_TEXT,
        MASTER_OPERATION_EVENT,
        MASTER_OPERATION_BOOST_TEXT,
        MASTER_NG_WORD_TEXT,
        MASTER_PICTURE_BOOK_SPECIAL_TEXT,
        MASTER_MINI_GAME_TEXT,
        MASTER_BUY_ORB_STANDARD_LIST,
        MASTER_BUY_ORB_STANDARD_LIST_PLUS,
        MASTER_BUY_ORB_EVENT,
        MASTER_BUY_ORB_KEY_QUEST,
        MASTER_IOS_DEVICE_LIST,
        MASTER_LETTER_TEXT,
        MASTER_BOTTLE_DROP_POINT,
        MASTER_BOTTLE_REWARD,
        MASTER_BOTTLE_LETTER_LOTTEY
    }

    public static readonly string[] MasterDataFileName =
    {
        "Master/MasterChara",
        "Master/MasterCharaFriendLv",
        "Master/MasterArea",
        "Master/MasterAreaObjectHome",
        "Master/MasterAreaObjectForest",
        "Master/MasterAreaObjectBeach",
        "Master/MasterAreaObjectMine",
        "Master/MasterAreaObjectRemains",
        "Master/MasterGatheringAreaObjectDrop",
        "Master/MasterMiningRockDrop",
        "Master/MasterFellingDrop",
        "Master/MasterLevelUp",
        "Master/MasterWorkShop",
        "Master/MasterExtendWorkShop",
        "Master/MasterKeyQuest",
        "Master/MasterMysteryQuest",
        "Master/MasterMiniGameBundle",
        "Master/MasterMiniGame",
        "Master/MasterResidentQuest",
        "Master/MasterResidentQuestBoard",
        "Master/MasterRandomQuest",
        "Master/MasterTalk",
        "Master/MasterEvent",
        "Master/MasterExtendArea",
        "Master/MasterExtendStorage",
        "Master/MasterExtendSilo",
        "Master/MasterGatheringToolDrop",
        "Master/MasterMiningToolDrop",
        "Master/MasterFellingToolDrop",
        "Master/MasterFish",
        "Master/MasterFishing",
        "Master/MasterCollectingFishBonus",
        "Master/MasterTreasure",
        "Master/MasterTreasureDropPoint",
        "Master/MasterTableTimeOrb",
        "Master/MasterBuyGold",
        "Master/MasterBuyPiece",
        "Master/MasterMarketStoreRack",
        "Master/MasterMarketStoreEvent",
        "Master/MasterMarketStoreItemList",
        "Master/MasterMarketStoreEventItemList",
        "Master/MasterMarketStoreRare",
        "Master/MasterMarketStreetRack",
        "Master/MasterMarketStreetEvent",
        "Master/MasterMarketNpc",
        "Master/MasterMarketNpcTimeZone",
        "Master/MasterAchievement",
        "Master/MasterTreePosition",
        "Master/MasterCharaPosition01",
        "Master/MasterCharaPosition02",
        "Master/MasterCharaPosition03",
        "Master/MasterCharaPosition04",
        "Master/MasterCharaPosition05",
        "Master/MasterCharaPosition06",
        "Master/MasterCharaPosition07",
        "Master/MasterCharaPosition08",
        "Master/MasterCharaPosition09",
        "Master/MasterCharaPosition10",
        "Master/MasterCharaPosition11",
        "Master/MasterCharaPosition12",
        "Master/MasterCharaPosition13",
        "Master/MasterCharaPosition14",
        "Master/MasterCharaActionPattern",
        "Master/MasterTime",
        "Master/MasterWeather",
        "Master/MasterTutorial",
        "MasterText/MasterStartTipsText",
        "Master/MasterMachineSe",
        "Master/MasterFunctionReleaseBundleCondition",
        "Master/MasterFunctionReleaseItemCondition",
        "Master/MasterFunctionReleaseFunctionReleaseCondition",
        "Master/MasterFunctionReleaseBundleInFuncIdList",
        "Master/MasterFunctionRelease",
        "Master/MasterMMap",
        "Master/MasterMMapObj",
        "Master/MasterMMapcld",
        "Master/MasterPictureBookSpecial",
        "MasterText/MasterLevelUpText",
        "MasterText/MasterAchievementText",
        "MasterText/MasterMeterText",
        "MasterText/MasterTutorialPopupText",
        "MasterText/MasterKeyQuestBoardText",
        "MasterText/MasterMarketNpcMailText",
        "MasterText/MasterMarketStoreEventText",
        "MasterText/MasterMarketStreetEventText",
        "MasterText/MasterCharaNameText",
        "MasterText/MasterCharaProfileText",
        "Master/MasterItemCrop",
        "Master/MasterItemGathering",
        "Master/MasterItemFelling",
        "Master/MasterItemFishing",
        "Master/MasterItemMining",
        "Master/MasterItemProcessing",
        "Master/MasterItemCooking",
        "Master/MasterItemRare",
        "Master/MasterItemField",
        "Master/MasterItemTree",
        "Master/MasterItemBuilding",
        "Master/MasterItemDecoration",
        "Master/MasterItemSystem",
        "Master/MasterShop",
        "Master/MasterShopSellLimit",
        "MasterText/MasterItemCropText",
        "MasterText/MasterItemGatheringText",
        "MasterText/MasterItemFellingText",
        "MasterText/MasterItemFishingText",
        "MasterText/MasterItemMiningText",
        "MasterText/MasterItemProcessingText",
        "MasterText/MasterItemCookingText",
        "MasterText/MasterItemRareText",
        "MasterText/MasterItemFieldText",
        "MasterText/MasterItemTreeText",
        "MasterText/MasterItemBuildingText",
        "MasterText/MasterItemDecorationText",
        "MasterText/MasterItemSystemText",
        "MasterText/MasterFishText",
        "Master/MasterEventQuest",
        "MasterText/MasterEventQuestText",
        "MasterText/MasterEventQuestBoardText",
        "Master/MasterOperationEvent",
        "MasterText/MasterOperationBoostText",
        "MasterText/MasterNgWordText",
        "MasterText/MasterPictureBookSpecialText",
        "MasterText/MasterMiniGameText",
        "Master/Production/MasterBuyOrbStandardList",
        "Master/Production/MasterBuyOrbStandardListPlus",
		"Master/Production/MasterBuyOrbEvent",
        "Master/Production/MasterBuyOrbKeyQuest",
        "Master/MasteriOSDevicesList",
        "MasterText/MasterLetterText",
        "Master/MasterBottleDropPoint",
        "Master/MasterBottleReward",
        "Master/MasterBottleLetterLottery",
    };


    [SerializeField]
    private CommonConst.Weather _weather;
    [SerializeField]
    private CommonConst.DayTime _time;

    GameMain.MasterDataType masterDataType;
    List<GameMain.MasterDataType> masterDataList;
    private string masterDataPath = string.Empty;
    static int downloadCount = 0;
    UILabel DebugText;

    private bool _isMasterDataLoaded = false;
    private GameMain.GameStep _step;

    static bool _networkWait = false;
    static TitleController titleController;

    float tmpTimer = 0.0f;

    [HideInInspector]
    public bool IsResumeCommunication = true;

    private GameMain.GameStep _prevStep;

    private float _counter;


	public void FirstPlayScenEnd() {
		GameStepTo(GameStep.NetworkEventCheck);
	}
	
    static bool initLoadFlg = false;
	public static bool InitLoadFlg { get { return initLoadFlg; } }
	
	void Awake() {
		print("GameMain Awake");
		if ( ! initLoadFlg && !Application.loadedLevelName.Contains("Debug")) {
			SingletonMonoBehaviour<AnalysisManager>.Instance.Initialize();
			SingletonMonoBehaviour<AnalysisManager>.Instance.SendEvent(AnalysisManager.EventType.LAUNCH);
		}		
	}

    void InitialLoadMaster()
    {
        CommonFunc.islandKind = CommonConst.IslandKind.MY_ISLAND;
        // FPS制限
        Application.targetFrameRate = 60;

        masterDataList = new List<GameMain.MasterDataType>();
        downloadCount = 0;

        MasterDataCenter.Init();
        masterDataList.Add(GameMain.MasterDataType.MASTER_CHARA);
        masterDataList.Add(GameMain.MasterDataType.MASTER_CHARA_FRIEND_LV);
        masterDataList.Add(GameMain.MasterDataType.MASTER_AREA);
        masterDataList.Add(GameMain.MasterDataType.MASTER_AREA_OBJECT_HOME);
        masterDataList.Add(GameMain.MasterDataType.MASTER_AREA_OBJECT_FOREST);
        masterDataList.Add(GameMain.MasterDataType.MASTER_AREA_OBJECT_MINE);
        masterDataList.Add(GameMain.MasterDataType.MASTER_AREA_OBJECT_BEACH);
        masterDataList.Add(GameMain.MasterDataType.MASTER_AREA_OBJECT_REMAINS);
        masterDataList.Add(GameMain.MasterDataType.MASTER_OBJECT_DROP_GATHERING);
        masterDataList.Add(GameMain.MasterDataType.MASTER_OBJECT_DROP_MINING);
        masterDataList.Add(GameMain.MasterDataType.MASTER_OBJECT_DROP_FELLING);
        masterDataList.Add(GameMain.MasterDataType.MASTER_LEVEL);
        masterDataList.Add(GameMain.MasterDataType.MASTER_WORK_SHOP);
        masterDataList.Add(GameMain.MasterDataType.MASTER_EXTEND_WORK_SHOP);
        masterDataList.Add(GameMain.MasterDataType.MASTER_QUEST);
        masterDataList.Add(GameMain.MasterDataType.MASTER_MYSTERY_QUEST);
        masterDataList.Add(GameMain.MasterDataType.MASTER_MINI_GAME_BUNDLE);
        masterDataList.Add(GameMain.MasterDataType.MASTER_MINI_GAME);
        masterDataList.Add(GameMain.MasterDataType.MASTER_RESIDENT_QUEST);
        masterDataList.Add(GameMain.MasterDataType.MASTER_RESIDENT_QUEST_BOARD);
        masterDataList.Add(GameMain.MasterDataType.MASTER_RANDOM_QUEST);
        masterDataList.Add(GameMain.MasterDataType.MASTER_TALK);
        masterDataList.Add(GameMain.MasterDataType.MASTER_EVENT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_EXTEND_AREA);
        masterDataList.Add(GameMain.MasterDataType.MASTER_EXTEND_STORAGE);
        masterDataList.Add(GameMain.MasterDataType.MASTER_EXTEND_SILO);
        masterDataList.Add(GameMain.MasterDataType.MASTER_TOOL_DROP_COUNT_GATHERING);
        masterDataList.Add(GameMain.MasterDataType.MASTER_TOOL_DROP_COUNT_MINING);
        masterDataList.Add(GameMain.MasterDataType.MASTER_TOOL_DROP_COUNT_FELLING);
        masterDataList.Add(GameMain.MasterDataType.MASTER_FISH);
        masterDataList.Add(GameMain.MasterDataType.MASTER_FISHING);
        masterDataList.Add(GameMain.MasterDataType.MASTER_COLLECTING_FISH_BONUS);
        masterDataList.Add(GameMain.MasterDataType.MASTER_TREASURE);
        masterDataList.Add(GameMain.MasterDataType.MASTER_TREASURE_DROP_POINT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_TIME_ORB);
        masterDataList.Add(GameMain.MasterDataType.MASTER_BUY_GOLD);
        masterDataList.Add(GameMain.MasterDataType.MASTER_BUY_PIECE);
        masterDataList.Add(GameMain.MasterDataType.MASTER_MARKET_STORE_RACK);
        masterDataList.Add(GameMain.MasterDataType.MASTER_MARKET_STORE_EVENT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_MARKET_STORE_ITEM_LIST);
        masterDataList.Add(GameMain.MasterDataType.MASTER_MARKET_STORE_EVENT_ITEM_LIST);
        masterDataList.Add(GameMain.MasterDataType.MASTER_MARKET_STORE_RATE);
        masterDataList.Add(GameMain.MasterDataType.MASTER_MARKET_STREET_RACK);
        masterDataList.Add(GameMain.MasterDataType.MASTER_MARKET_STREET_EVENT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_MARKET_NPC);
        masterDataList.Add(GameMain.MasterDataType.MASTER_MARKET_NPC_TIME_ZONE);
        masterDataList.Add(GameMain.MasterDataType.MASTER_ACHIEVE_LIST);
        masterDataList.Add(GameMain.MasterDataType.MASTER_TREE_POSITION);
        masterDataList.Add(GameMain.MasterDataType.MASTER_CHARA_POSITION01);
        masterDataList.Add(GameMain.MasterDataType.MASTER_CHARA_POSITION02);
        masterDataList.Add(GameMain.MasterDataType.MASTER_CHARA_POSITION03);
        masterDataList.Add(GameMain.MasterDataType.MASTER_CHARA_POSITION04);
        masterDataList.Add(GameMain.MasterDataType.MASTER_CHARA_POSITION05);
        masterDataList.Add(GameMain.MasterDataType.MASTER_CHARA_POSITION06);
        masterDataList.Add(GameMain.MasterDataType.MASTER_CHARA_POSITION07);
        masterDataList.Add(GameMain.MasterDataType.MASTER_CHARA_POSITION08);
        masterDataList.Add(GameMain.MasterDataType.MASTER_CHARA_POSITION09);
        masterDataList.Add(GameMain.MasterDataType.MASTER_CHARA_POSITION10);
        masterDataList.Add(GameMain.MasterDataType.MASTER_CHARA_POSITION11);
        masterDataList.Add(GameMain.MasterDataType.MASTER_CHARA_POSITION12);
        masterDataList.Add(GameMain.MasterDataType.MASTER_CHARA_POSITION13);
        masterDataList.Add(GameMain.MasterDataType.MASTER_CHARA_POSITION14);
        masterDataList.Add(GameMain.MasterDataType.MASTER_CHARA_ACTION_PATTERN);
        masterDataList.Add(GameMain.MasterDataType.MASTER_TIME);
        masterDataList.Add(GameMain.MasterDataType.MASTER_WEATHER);
        masterDataList.Add(GameMain.MasterDataType.MASTER_TUTORIAL);
        masterDataList.Add(GameMain.MasterDataType.MASTER_START_TIPS);
        masterDataList.Add(GameMain.MasterDataType.MASTER_FUNCTION_RELEASE_BUNDLE_CONDITION);
        masterDataList.Add(GameMain.MasterDataType.MASTER_FUNCTION_RELEASE_ITEM_CONDITION);
        masterDataList.Add(GameMain.MasterDataType.MASTER_FUNCTION_RELEASE_FUNCTION_RELEASE_CONDITION);
        masterDataList.Add(GameMain.MasterDataType.MASTER_FUNCTION_RELEASE_BUNDLEIN_FUNC_ID_LIST);
        masterDataList.Add(GameMain.MasterDataType.MASTER_FUNCTION_RELEASE);
        masterDataList.Add(GameMain.MasterDataType.MASTER_M_MAP);
        masterDataList.Add(GameMain.MasterDataType.MASTER_M_MAP_OBJ);
        masterDataList.Add(GameMain.MasterDataType.MASTER_M_MAP_CLD);
        masterDataList.Add(GameMain.MasterDataType.MASTER_PICTURE_BOOK_SPECIAL);
        masterDataList.Add(GameMain.MasterDataType.MASTER_LEVEL_TEXT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_ACHIEVE_TEXT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_METER_TEXT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_TUTORIAL_POPUP_TEXT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_KEY_QUEST_BOARD_TEXT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_MARKET_NPC_MAIL_TEXT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_MARKET_STORE_EVENT_TEXT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_MARKET_STREET_EVENT_TEXT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_CHARA_NAME_TEXT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_CHARA_PROFILE_TEXT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_MACHINE_SE);
        masterDataList.Add(GameMain.MasterDataType.MASTER_ITEM_CROP);
        masterDataList.Add(GameMain.MasterDataType.MASTER_ITEM_GATHERING);
        masterDataList.Add(GameMain.MasterDataType.MASTER_ITEM_FELLING);
        masterDataList.Add(GameMain.MasterDataType.MASTER_ITEM_FISHING);
        masterDataList.Add(GameMain.MasterDataType.MASTER_ITEM_MINING);
        masterDataList.Add(GameMain.MasterDataType.MASTER_ITEM_PROCESSING);
        masterDataList.Add(GameMain.MasterDataType.MASTER_ITEM_COOKING);
        masterDataList.Add(GameMain.MasterDataType.MASTER_ITEM_RARE);
        masterDataList.Add(GameMain.MasterDataType.MASTER_ITEM_FIELD);
        masterDataList.Add(GameMain.MasterDataType.MASTER_ITEM_TREE);
        masterDataList.Add(GameMain.MasterDataType.MASTER_ITEM_BUILDING);
        masterDataList.Add(GameMain.MasterDataType.MASTER_ITEM_DECORATION);
        masterDataList.Add(GameMain.MasterDataType.MASTER_ITEM_SYSTEM);
        masterDataList.Add(GameMain.MasterDataType.MASTER_SHOP);
        masterDataList.Add(GameMain.MasterDataType.MASTER_SHOP_SELL_LIMIT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_ITEM_CROP_TEXT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_ITEM_GATHERING_TEXT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_ITEM_FELLING_TEXT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_ITEM_FISHING_TEXT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_ITEM_MINING_TEXT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_ITEM_PROCESSING_TEXT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_ITEM_COOKING_TEXT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_ITEM_RARE_TEXT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_ITEM_FIELD_TEXT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_ITEM_TREE_TEXT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_ITEM_BUILDING_TEXT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_ITEM_DECORATION_TEXT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_ITEM_SYSTEM_TEXT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_FISH_TEXT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_EVENT_QUEST);
        masterDataList.Add(GameMain.MasterDataType.MASTER_EVENT_QUEST_TEXT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_EVENT_QUEST_BOARD_TEXT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_OPERATION_EVENT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_OPERATION_BOOST_TEXT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_NG_WORD_TEXT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_PICTURE_BOOK_SPECIAL_TEXT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_MINI_GAME_TEXT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_BUY_ORB_STANDARD_LIST);
        masterDataList.Add(GameMain.MasterDataType.MASTER_BUY_ORB_STANDARD_LIST_PLUS);
        masterDataList.Add(GameMain.MasterDataType.MASTER_BUY_ORB_EVENT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_BUY_ORB_KEY_QUEST);
        masterDataList.Add(GameMain.MasterDataType.MASTER_IOS_DEVICE_LIST);
        masterDataList.Add(GameMain.MasterDataType.MASTER_LETTER_TEXT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_BOTTLE_DROP_POINT);
        masterDataList.Add(GameMain.MasterDataType.MASTER_BOTTLE_REWARD);
        masterDataList.Add(GameMain.MasterDataType.MASTER_BOTTLE_LETTER_LOTTEY);
    }

    public void SetPlayerDefaultData()
    {
        PlayerDataCenter.Load();
        FriendDataCenter.Init();


        // アイテム
        PlayerDataCenter.PlayerItemData.AddItem("2010011005", 0);

        // 種は買った扱いに
        PlayerDataCenter.ShopData.AddStok("2032001001", 0);
        PlayerDataCenter.ShopData.AddBuyItemCount("2032001001", 0);

        // 工房
        PlayerDataCenter.AddWorkShopData("2031001315");

        // マップの建物
        // Home
		StageData stageData = PlayerDataCenter.StageData("AreaHome");
        MasterArea areaHome = MasterDataCenter.getMasterArea["AreaHome"];
        stageData.LeftOpenArea = areaHome.LeftOpenArea;
        stageData.RightOpenArea = areaHome.RightOpenArea;

        AreaData area = stageData.GetAreaData("R03");
        area.GetGround(0).GroundType = CommonConst.GroundType.FIELD;
        area.GetGround(0).CropId = "2010011005";

        area = stageData.GetAreaData("R04");
        area.GetGround(0).GroundType = CommonConst.GroundType.FIELD;
        area.GetGround(0).CropId = "2010011005";

        area.GetGround(1).GroundType = CommonConst.GroundType.FIELD;
        area.GetGround(1).CropId = "2010011005";

        area.GetGround(2).GroundType = CommonConst.GroundType.FIELD;
        area.GetGround(2).CropId = "2010011005";

        stageData.GetAreaData("L01").SetBuilding("2000000101", true);
        stageData.GetAreaData("R01").SetBuilding("2000000101", false);
        stageData.GetAreaData("L02").SetBuilding("2000000502", true);
        stageData.GetAreaData("L03").SetBuilding("2000000301", false);
        stageData.GetAreaData("L04").SetBuilding("2000000301", true);
        stageData.GetAreaData("R02").SetBuilding("2000000501", true);
        stageData.GetAreaData("R03").SetBuilding("2000000201", true);
        stageData.GetAreaData("R04").SetBuilding("2000000201", false);
        stageData.GetAreaData("R05").SetBuilding("2000000503", true);
        // 家具
        stageData.GetAreaData("L01").SetDecorationId(0, "2032001034", true);
		stageData.GetAreaData("L01").SetDecorationId(1, "2032001034", true);

        // 森
        StageData stageData2 = PlayerDataCenter.StageData("AreaForest");
        MasterArea areaForest = MasterDataCenter.getMasterArea["AreaForest"];
        stageData2.LeftOpenArea = areaForest.LeftOpenArea;
        stageData2.RightOpenArea = areaForest.RightOpenArea;
        stageData2.GetAreaData("L01").SetBuilding("2000000503", true);

        // 町
        StageData stageData3 = PlayerDataCenter.StageData("AreaTown");
        MasterArea areaTown = MasterDataCenter.getMasterArea["AreaTown"];
        stageData3.LeftOpenArea = areaTown.LeftOpenArea;
        stageData3.RightOpenArea = areaTown.RightOpenArea;
        stageData3.GetAreaData("R01").SetBuilding("2000000503", true);

        // 洞窟
        StageData stageData4 = PlayerDataCenter.StageData("AreaMine");
        MasterArea areaMine = MasterDataCenter.getMasterArea["AreaMine"];
        stageData4.LeftOpenArea = areaMine.LeftOpenArea;
        stageData4.RightOpenArea = areaMine.RightOpenArea;
        stageData4.GetAreaData("L02").SetBuilding("2000000503", true);

        // 海
        StageData stageData5 = PlayerDataCenter.StageData("AreaBeach");
        MasterArea areaBeach = MasterDataCenter.getMasterArea["AreaBeach"];
        stageData5.LeftOpenArea = areaBeach.LeftOpenArea;
        stageData5.RightOpenArea = areaBeach.RightOpenArea;
        stageData5.GetAreaData("L01").SetBuilding("2000000503", true);

        // 遺跡
        StageData stageData6 = PlayerDataCenter.StageData("AreaRemains");
        MasterArea areaRemains = MasterDataCenter.getMasterArea["AreaRemains"];
        stageData6.LeftOpenArea = areaRemains.LeftOpenArea;
        stageData6.RightOpenArea = areaRemains.RightOpenArea;
        stageData6.GetAreaData("R01").SetBuilding("2000000503", true);

        //NPC追加
        PlayerDataCenter.AddNpc("Char01", "AreaForest", new Vector3(0, 0.0f, 0));
        PlayerDataCenter.AddNpc("Char02", "AreaBeach", new Vector3(0, 0.0f, 0));
        PlayerDataCenter.AddNpc("Char03", "AreaForest", new Vector3(500, 0.0f, 0));
        PlayerDataCenter.AddNpc("Char04", "AreaTown", new Vector3(0, 0.0f, 0));
        PlayerDataCenter.AddNpc("Char05", "AreaTown", new Vector3(500, 0.0f, 0));
        PlayerDataCenter.AddNpc("Char06", "AreaTown", new Vector3(-500, 0.0f, 0));
        PlayerDataCenter.AddNpc("Char07", "AreaMine", new Vector3(0, 0.0f, 0));
        PlayerDataCenter.AddNpc("Char08", "AreaMine", new Vector3(500, 0.0f, 0));
        PlayerDataCenter.AddNpc("Char09", "AreaTown", new Vector3(1000, 0.0f, 0));
        PlayerDataCenter.AddNpc("Char10", "AreaForest", new Vector3(-500, 0.0f, 0));
        PlayerDataCenter.AddNpc("Char11", "AreaTown", new Vector3(-1000, 0.0f, 0));
        PlayerDataCenter.AddNpc("Char12", "AreaTown", new Vector3(1500, 0.0f, 0));
        PlayerDataCenter.AddNpc("Char13", "AreaHome", new Vector3(500, 0.0f, 0));
        PlayerDataCenter.AddNpc("Char14", "AreaHome", new Vector3(1000, 0.0f, 0));

    }

    public void DownloadEnd()
    {
        print("--------DownloadComplete!-----");
	
	if(PlayerPrefs.HasKey("CheatMode") && PlayerPrefs.GetInt("CheatMode") == 1) {
        	PlayerData playerData = PlayerDataCenter.PlayerData;
        	PlayerPrefs.SetInt ("CheatMode",1);
        
        	// お金とオーブ
        	playerData.FreeOrb = 10000;
        	playerData.Gold = 10000;
        	int nowExp = int.Parse(MasterDataCenter.getMasterLevelUp["20"].ExpLine);
        	playerData.NowExp = nowExp;
        	playerData.Lv = 20;
        	playerData.ShowLv = 20;

        	CommonFunc.UpdateUI();
	}

        PlayerDataCenter.Weather = _weather;
        PlayerDataCenter.DayTime = _time;
    }

    /// <summary>
    /// マスターデータを読み込む
    /// </summary>
    public void StartLoadMasterData()
    {
        LoadMasterData(masterDataList[downloadCount]);
    }

    public void LoadMasterData(GameMain.MasterDataType masterDataType)
    {

        this.masterDataType = masterDataType;
        var masterDataPath = MasterDataFileName[(int)masterDataType];
        this.masterDataPath = masterDataPath;

        StartCoroutine("LoadMasterFile");

    }

    IEnumerator LoadMasterFile()
    {
        string result = string.Empty;
        if (masterDataPath.Contains("://"))
        {
            Debug.Log("WWW");
            var www = new WWW(masterDataPath);
            yield return www;
            result = www.text;
        }
        else
        {


            TextAsset data = ResourceManager.Load<TextAsset>(masterDataPath);
            result = System.Text.Encoding.UTF8.GetString(data.bytes);
        }
        string[] lines = result.Split("\n"[0]);
        string[] keyList = null;
        string[] valueList = null;

        Dictionary<int, MasterCharaPosition> masterCharaPosition = new Dictionary<int, MasterCharaPosition>();

        for (int count = 0; count < lines.Length; count++)
        {
            lines[count] = lines[count].Replace("\r", string.Empty);
            lines[count] = lines[count].Replace("\n", string.Empty);
			lines[count] = lines[count].Replace("\\n", "\n");

            string sep = ",";
            if (this.masterDataType == GameMain.MasterDataType.MASTER_IOS_DEVICE_LIST)
            {
                sep = "&";
            }

            if (lines[count].Length == 0 || lines[count].ToCharArray()[0] == '\n' || lines[count].ToCharArray()[0] == '/')
            {
                continue;
            }

            if (lines[count].ToCharArray()[0] == '#')
            {
                lines[count] = lines[count].Replace("#", string.Empty);
                keyList = lines[count].Split(sep[0]);
            }
            else
            {
                valueList = lines[count].Split(sep[0]);

                if (this.masterDataType == GameMain.MasterDataType.MASTER_CHARA)
                {
                    MasterChara masterData = new MasterChara();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterChara.Add(masterData.Id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_CHARA_FRIEND_LV)
                {
                    MasterCharaFriendLv masterData = new MasterCharaFriendLv();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterCharaFriendLv.Add(int.Parse(masterData.Lv), masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_AREA)
                {
                    MasterArea masterData = new MasterArea();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterArea.Add(masterData.Id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_AREA_OBJECT_HOME ||
                         this.masterDataType == GameMain.MasterDataType.MASTER_AREA_OBJECT_FOREST ||
                         this.masterDataType == GameMain.MasterDataType.MASTER_AREA_OBJECT_BEACH ||
                         this.masterDataType == GameMain.MasterDataType.MASTER_AREA_OBJECT_MINE ||
                         this.masterDataType == GameMain.MasterDataType.MASTER_AREA_OBJECT_REMAINS
                        )
                {
                    MasterAreaObject masterData = new MasterAreaObject();
                    masterData.setData(keyList, valueList);
                    if (MasterDataCenter.getMasterAreaObject.ContainsKey(masterData.Id))
                    {
                        List<MasterAreaObject> masterAreaObjectList
                            = MasterDataCenter.getMasterAreaObject[masterData.Id];
                        masterAreaObjectList.Add(masterData);
                    }
                    else
                    {
                        List<MasterAreaObject> masterAreaObjectList
                            = new List<MasterAreaObject>();
                        masterAreaObjectList.Add(masterData);
                        MasterDataCenter.getMasterAreaObject.Add(masterData.Id, masterAreaObjectList);
                    }
                }
                else if (masterDataType == GameMain.MasterDataType.MASTER_OBJECT_DROP_GATHERING ||
                         masterDataType == GameMain.MasterDataType.MASTER_OBJECT_DROP_MINING ||
                         masterDataType == GameMain.MasterDataType.MASTER_OBJECT_DROP_FELLING)
                {
                    MasterAreaObjectDrop masterData = new MasterAreaObjectDrop();
                    masterData.setData(keyList, valueList);
                    if (MasterDataCenter.getMasterAreaObjectDrop.ContainsKey(masterData.PointId))
                    {
                        List<MasterAreaObjectDrop> list
                            = MasterDataCenter.getMasterAreaObjectDrop[masterData.PointId];
                        list.Add(masterData);
                    }
                    else
                    {
                        List<MasterAreaObjectDrop> list
                            = new List<MasterAreaObjectDrop>();
                        list.Add(masterData);
                        MasterDataCenter.getMasterAreaObjectDrop.Add(masterData.PointId, list);
                    }
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_ITEM_CROP ||
                         this.masterDataType == GameMain.MasterDataType.MASTER_ITEM_GATHERING ||
                         this.masterDataType == GameMain.MasterDataType.MASTER_ITEM_FELLING ||
                         this.masterDataType == GameMain.MasterDataType.MASTER_ITEM_FISHING ||
                         this.masterDataType == GameMain.MasterDataType.MASTER_ITEM_MINING ||
                         this.masterDataType == GameMain.MasterDataType.MASTER_ITEM_PROCESSING ||
                         this.masterDataType == GameMain.MasterDataType.MASTER_ITEM_COOKING ||
                         this.masterDataType == GameMain.MasterDataType.MASTER_ITEM_RARE ||
                         this.masterDataType == GameMain.MasterDataType.MASTER_ITEM_SYSTEM
                        )
                {
                    MasterItem masterData = new MasterItem();
                    masterData.setData(keyList, valueList);

                    if (masterDataType == GameMain.MasterDataType.MASTER_ITEM_CROP)
                        masterData.Kind = ((int)CommonConst.ItemKind.CROP).ToString();
                    else if (masterDataType == GameMain.MasterDataType.MASTER_ITEM_GATHERING)
                        masterData.Kind = ((int)CommonConst.ItemKind.GATHERING).ToString();
                    else if (masterDataType == GameMain.MasterDataType.MASTER_ITEM_FELLING)
                        masterData.Kind = ((int)CommonConst.ItemKind.FELLING).ToString();
                    else if (masterDataType == GameMain.MasterDataType.MASTER_ITEM_FISHING)
                        masterData.Kind = ((int)CommonConst.ItemKind.FISHING).ToString();
                    else if (masterDataType == GameMain.MasterDataType.MASTER_ITEM_MINING)
                        masterData.Kind = ((int)CommonConst.ItemKind.MINING).ToString();
                    else if (masterDataType == GameMain.MasterDataType.MASTER_ITEM_PROCESSING)
                        masterData.Kind = ((int)CommonConst.ItemKind.PROCESSING).ToString();
                    else if (masterDataType == GameMain.MasterDataType.MASTER_ITEM_COOKING)
                        masterData.Kind = ((int)CommonConst.ItemKind.COOKING).ToString();
                    else if (masterDataType == GameMain.MasterDataType.MASTER_ITEM_RARE)
                        masterData.Kind = ((int)CommonConst.ItemKind.RARE).ToString();
                    else if (masterDataType == GameMain.MasterDataType.MASTER_ITEM_SYSTEM)
                        masterData.Kind = ((int)CommonConst.ItemKind.SYSTEM).ToString();
                    masterData.ItemKind = "99";
                    for (int i = 0; i < CommonConst.ACTION_ITEM_SEED.Length; i++)
                        if (CommonConst.ACTION_ITEM_SEED[i] == masterData.ItemId)
                            masterData.ItemKind = ((int)CommonConst.ItemKindKey.SEED).ToString();
                    for (int i = 0; i < CommonConst.ACTION_ITEM_FISHING.Length; i++)
                        if (CommonConst.ACTION_ITEM_FISHING[i] == masterData.ItemId)
                            masterData.ItemKind = ((int)CommonConst.ItemKindKey.FISHING).ToString();
                    for (int i = 0; i < CommonConst.ACTION_ITEM_MINING.Length; i++)
                        if (CommonConst.ACTION_ITEM_MINING[i] == masterData.ItemId)
                            masterData.ItemKind = ((int)CommonConst.ItemKindKey.MINING).ToString();
                    for (int i = 0; i < CommonConst.ACTION_ITEM_TREE.Length; i++)
                        if (CommonConst.ACTION_ITEM_TREE[i] == masterData.ItemId)
                            masterData.ItemKind = ((int)CommonConst.ItemKindKey.TREE).ToString();
                    for (int i = 0; i < CommonConst.ACTION_ITEM_COLLECT.Length; i++)
                        if (CommonConst.ACTION_ITEM_COLLECT[i] == masterData.ItemId)
                            masterData.ItemKind = ((int)CommonConst.ItemKindKey.COLLECT).ToString();
                    
                    masterData.Lv = "1";
                    masterData.MysteryProgress = "1";
                    if (MasterDataCenter.getMasterFunctionReleaseItemCondition.ContainsKey(masterData.ItemId))
                    {
                        masterData.Lv = MasterDataCenter.getMasterFunctionReleaseItemCondition[masterData.ItemId].Level;
                        masterData.MysteryProgress = MasterDataCenter.getMasterFunctionReleaseItemCondition[masterData.ItemId].MysteryProgress;
                    }

                    MasterDataCenter.getMasterItem.Add(masterData.ItemId, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_ITEM_TREE)
                {
                    MasterTree masterData = new MasterTree();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterTree.Add(masterData.ItemId, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_ITEM_BUILDING)
                {
                    MasterBuilding masterData = new MasterBuilding();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterBuilding.Add(masterData.ItemId, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_ITEM_DECORATION)
                {
                    MasterDecoration masterData = new MasterDecoration();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterDecoration.Add(masterData.ItemId, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_ITEM_FIELD)
                {
                    MasterFieldRidge masterData = new MasterFieldRidge();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterFieldRidge.Add(masterData.ItemId, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_LEVEL)
                {
                    MasterLevelUp masterData = new MasterLevelUp();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterLevelUp.Add(masterData.Level, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_LEVEL_TEXT)
                {
                    MasterLevelUpText masterData = new MasterLevelUpText();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterLevelUpText.Add(masterData.Lv, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_WORK_SHOP)
                {
                    MasterWorkShop masterData = new MasterWorkShop();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterWorkShop.Add(masterData.ItemId, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_EXTEND_WORK_SHOP)
                {
                    MasterExtendWorkShop masterData = new MasterExtendWorkShop();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterExtendWorkShop.Add(masterData.WorkShopId, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_QUEST)
                {
                    MasterKeyQuest masterData = new MasterKeyQuest();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterKeyQuest.Add(masterData.QuestId, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_MYSTERY_QUEST)
                {
                    MasterMysteryQuest masterData = new MasterMysteryQuest();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterMysteryQuest.Add(masterData.QuestId, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_MINI_GAME_BUNDLE)
                {
                    MasterMiniGameBundle masterData = new MasterMiniGameBundle();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterMiniGameBundle.Add(masterData.BundleId, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_MINI_GAME)
                {
                    MasterMiniGame masterData = new MasterMiniGame();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterMiniGame.Add(masterData.MiniGameId, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_FUNCTION_RELEASE)
                {
                    MasterFunctionRelease masterData = new MasterFunctionRelease();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterFunctionRelease.Add(masterData.releaseId, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_M_MAP)
                {
                    MasterMMap masterData = new MasterMMap();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterMMap.Add(masterData.Id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_M_MAP_OBJ)
                {
                    MasterMMapObj masterData = new MasterMMapObj();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterMMapObj.Add(masterData.Id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_M_MAP_CLD)
                {
                    MasterMMapcld masterData = new MasterMMapcld();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterMMapcld.Add(masterData.Id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_PICTURE_BOOK_SPECIAL)
                {
                    MasterPictureBookSpecial masterData = new MasterPictureBookSpecial();
                    masterData.setData(keyList, valueList);
                    if (MasterDataCenter.getMasterPictureBookSpecial.ContainsKey(masterData.CharId))
                    {
                        List<MasterPictureBookSpecial> pictureBookData
                            = MasterDataCenter.getMasterPictureBookSpecial[masterData.CharId];
                        pictureBookData.Add(masterData);
                    }
                    else
                    {
                        List<MasterPictureBookSpecial> pictureBookData = new List<MasterPictureBookSpecial>();
                        pictureBookData.Add(masterData);
                        MasterDataCenter.getMasterPictureBookSpecial.Add(masterData.CharId, pictureBookData);
                    }
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_KEY_QUEST_BOARD_TEXT)
                {
                    MasterKeyQuestBoardText masterData = new MasterKeyQuestBoardText();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterKeyQuestBoardText.Add(masterData.QuestId, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_RESIDENT_QUEST)
                {
                    MasterResidentQuest masterData = new MasterResidentQuest();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterResidentQuest.Add(masterData.QuestId, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_RESIDENT_QUEST_BOARD)
                {
                    MasterResidentQuestBoard masterData = new MasterResidentQuestBoard();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterResidentQuestBoard.Add(masterData.Id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_RANDOM_QUEST)
                {
                    MasterRandomQuest masterData = new MasterRandomQuest();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterRandomQuest.Add(masterData.QuestId, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_TALK)
                {
                    MasterTalk masterData = new MasterTalk();
                    masterData.setData(keyList, valueList);
                    if (MasterDataCenter.getMasterTalk.ContainsKey(masterData.No))
                    {
                        List<MasterTalk> talkList = MasterDataCenter.getMasterTalk[masterData.No];
                        talkList.Add(masterData);
                    }
                    else
                    {
                        List<MasterTalk> talkList = new List<MasterTalk>();
                        talkList.Add(masterData);
                        MasterDataCenter.getMasterTalk.Add(masterData.No, talkList);
                    }
                }
                else if (masterDataType == GameMain.MasterDataType.MASTER_EVENT)
                {
                    MasterEvent masterData = new MasterEvent();
                    masterData.setData(keyList, valueList);
                    if (MasterDataCenter.getMasterEvent.ContainsKey(masterData.No))
                    {
                        List<MasterEvent> eventList = MasterDataCenter.getMasterEvent[masterData.No];
                        eventList.Add(masterData);
                    }
                    else
                    {
                        List<MasterEvent> eventList = new List<MasterEvent>();
                        eventList.Add(masterData);
                        MasterDataCenter.getMasterEvent.Add(masterData.No, eventList);
                    }
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_SHOP)
                {
                    MasterShop masterData = new MasterShop();
                    masterData.setData(keyList, valueList);

                    masterData.Lv = "1";
                    masterData.MysteryProgress = "1";
                    if (MasterDataCenter.getMasterFunctionReleaseItemCondition.ContainsKey(masterData.ItemId))
                    {
                        masterData.Lv = MasterDataCenter.getMasterFunctionReleaseItemCondition[masterData.ItemId].Level;
                        masterData.MysteryProgress = MasterDataCenter.getMasterFunctionReleaseItemCondition[masterData.ItemId].MysteryProgress;
                    }
                    else
                    {
                        masterData.Lv = "-1";
                        masterData.MysteryProgress = "-1";
                    }

                    if (MasterDataCenter.getMasterShop.ContainsKey(masterData.Kind))
                    {
                        List<MasterShop> masterShop = MasterDataCenter.getMasterShop[masterData.Kind];
                        masterShop.Add(masterData);
                    }
                    else
                    {
                        List<MasterShop> masterShop = new List<MasterShop>();
                        masterShop.Add(masterData);
                        MasterDataCenter.getMasterShop.Add(masterData.Kind, masterShop);
                    }
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_SHOP_SELL_LIMIT)
                {
                    MasterShopSellLimit masterData = new MasterShopSellLimit();
                    masterData.setData(keyList, valueList);
                    if (MasterDataCenter.getMasterShopSellLimit.ContainsKey(masterData.Id))
                    {
                        List<MasterShopSellLimit> shopSellLimit = MasterDataCenter.getMasterShopSellLimit[masterData.Id];
                        shopSellLimit.Add(masterData);
                    }
                    else
                    {
                        List<MasterShopSellLimit> shopSellLimit = new List<MasterShopSellLimit>();
                        shopSellLimit.Add(masterData);
                        MasterDataCenter.getMasterShopSellLimit.Add(masterData.Id, shopSellLimit);
                    }
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_EXTEND_AREA)
                {
                    MasterExtendArea masterData = new MasterExtendArea();
                    masterData.setData(keyList, valueList);
                    string key = masterData.Area + masterData.ExtendArea;
                    MasterDataCenter.getMasterExtendArea.Add(key, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_EXTEND_STORAGE)
                {
                    MasterExtendStorage masterData = new MasterExtendStorage();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterExtendStorage.Add(masterData.Lv, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_EXTEND_SILO)
                {
                    MasterExtendSilo masterData = new MasterExtendSilo();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterExtendSilo.Add(masterData.Lv, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_TOOL_DROP_COUNT_GATHERING ||
                         this.masterDataType == GameMain.MasterDataType.MASTER_TOOL_DROP_COUNT_MINING ||
                         this.masterDataType == GameMain.MasterDataType.MASTER_TOOL_DROP_COUNT_FELLING)
                {
                    MasterToolDropCount masterData = new MasterToolDropCount();
                    masterData.setData(keyList, valueList);
                    if (MasterDataCenter.getMasterToolDropCount.ContainsKey(masterData.ItemId))
                    {
                        List<MasterToolDropCount> list = MasterDataCenter.getMasterToolDropCount[masterData.ItemId];
                        list.Add(masterData);
                    }
                    else
                    {
                        List<MasterToolDropCount> list = new List<MasterToolDropCount>();
                        list.Add(masterData);
                        MasterDataCenter.getMasterToolDropCount.Add(masterData.ItemId, list);
                    }
                }
                else if (masterDataType == GameMain.MasterDataType.MASTER_FISH)
                {
                    MasterFish masterData = new MasterFish();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterFish.Add(masterData.Id, masterData);
                }
                else if (masterDataType == GameMain.MasterDataType.MASTER_FISHING)
                {
                    MasterFishing masterData = new MasterFishing();
                    masterData.setData(keyList, valueList);
                    if (MasterDataCenter.getMasterFishing.ContainsKey(masterData.PointId))
                    {
                        List<MasterFishing> list = MasterDataCenter.getMasterFishing[masterData.PointId];
                        list.Add(masterData);
                    }
                    else
                    {
                        List<MasterFishing> list = new List<MasterFishing>();
                        list.Add(masterData);
                        MasterDataCenter.getMasterFishing.Add(masterData.PointId, list);
                    }
                }
                else if (masterDataType == GameMain.MasterDataType.MASTER_COLLECTING_FISH_BONUS)
                {
                    MasterCollectingFishBonus masterData = new MasterCollectingFishBonus();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterCollectingFishBonus.Add(masterData.Stamp, masterData);
                }
                else if (masterDataType == GameMain.MasterDataType.MASTER_TREASURE)
                {
                    MasterTreasure masterData = new MasterTreasure();
                    masterData.setData(keyList, valueList);
                    if (MasterDataCenter.getMasterTreasure.ContainsKey(masterData.TreasureNo))
                    {
                        List<MasterTreasure> list = MasterDataCenter.getMasterTreasure[masterData.TreasureNo];
                        list.Add(masterData);
                    }
                    else
                    {
                        List<MasterTreasure> list = new List<MasterTreasure>();
                        list.Add(masterData);
                        MasterDataCenter.getMasterTreasure.Add(masterData.TreasureNo, list);
                    }
                }
                else if (masterDataType == GameMain.MasterDataType.MASTER_TREASURE_DROP_POINT)
                {
                    MasterTreasureDropPoint masterData = new MasterTreasureDropPoint();
                    masterData.setData(keyList, valueList);
                    if (MasterDataCenter.getMasterTreasureDropPoint.ContainsKey(masterData.Area))
                    {
                        List<MasterTreasureDropPoint> list = MasterDataCenter.getMasterTreasureDropPoint[masterData.Area];
                        list.Add(masterData);
                    }
                    else
                    {
                        List<MasterTreasureDropPoint> list = new List<MasterTreasureDropPoint>();
                        list.Add(masterData);
                        MasterDataCenter.getMasterTreasureDropPoint.Add(masterData.Area, list);
                    }
                }
                else if (masterDataType == GameMain.MasterDataType.MASTER_TIME_ORB)
                {
                    MasterTableTimeOrb masterData = new MasterTableTimeOrb();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterTableTimeOrb.Add(masterData.Time, masterData);
                    MasterDataCenter.MasterTableTimeOrbList.Add(masterData);
                    MasterDataCenter.MasterTableTimeOrbList.Sort((a, b) => { return a.TimeInt - b.TimeInt; });
                }
                else if (masterDataType == GameMain.MasterDataType.MASTER_BUY_GOLD)
                {
                    MasterBuyGold masterData = new MasterBuyGold();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterBuyGold.Add(masterData.Gold, masterData);
                }
                else if (masterDataType == GameMain.MasterDataType.MASTER_BUY_PIECE)
                {
                    MasterBuyPiece masterData = new MasterBuyPiece();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterBuyPiece.Add(masterData.Piece, masterData);
                }

                else if (masterDataType == GameMain.MasterDataType.MASTER_MARKET_STORE_RACK)
                {
                    MasterMarketStoreRack masterData = new MasterMarketStoreRack();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterMarketStoreRack.Add(masterData.RackCount, masterData);
                }

                else if (masterDataType == GameMain.MasterDataType.MASTER_MARKET_STORE_EVENT)
                {
                    MasterMarketStoreEvent masterData = new MasterMarketStoreEvent();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterMarketStoreEvent.Add(masterData.EventId, masterData);
                }

                else if (masterDataType == GameMain.MasterDataType.MASTER_MARKET_STORE_ITEM_LIST)
                {
                    MasterMarketStoreItemList masterData = new MasterMarketStoreItemList();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterMarketStoreItemList.Add(masterData.ItemId, masterData);
                }

                else if (masterDataType == GameMain.MasterDataType.MASTER_MARKET_STORE_EVENT_ITEM_LIST)
                {
                    MasterMarketStoreEventItemList masterData = new MasterMarketStoreEventItemList();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterMarketStoreEventItemList.Add(masterData.ItemId, masterData);
                }

                else if (masterDataType == GameMain.MasterDataType.MASTER_MARKET_STORE_RATE)
                {
                    MasterMarketStoreRate masterData = new MasterMarketStoreRate();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterMarketStoreRate.Add(masterData.Id, masterData);
                }


                else if (masterDataType == GameMain.MasterDataType.MASTER_MARKET_STREET_RACK)
                {
                    MasterMarketStreetRack masterData = new MasterMarketStreetRack();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterMarketStreetRack.Add(masterData.RackCount, masterData);
                }

                else if (masterDataType == GameMain.MasterDataType.MASTER_MARKET_STREET_EVENT)
                {
                    MasterMarketStreetEvent masterData = new MasterMarketStreetEvent();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterMarketStreetEvent.Add(masterData.EventId, masterData);
                }

                else if (masterDataType == GameMain.MasterDataType.MASTER_MARKET_NPC)
                {
                    MasterMarketNpc masterData = new MasterMarketNpc();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterMarketNpc.Add(masterData.NpcId, masterData);
                }

                else if (masterDataType == GameMain.MasterDataType.MASTER_MARKET_NPC_TIME_ZONE)
                {
                    MasterMarketNpcTimeZone masterData = new MasterMarketNpcTimeZone();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterMarketNpcTimeZone.Add(masterData.Id, masterData);
                }

                else if (this.masterDataType == GameMain.MasterDataType.MASTER_ACHIEVE_LIST)
                {
                    MasterAchievement masterData = new MasterAchievement();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterAchievement.Add(masterData.ActionId, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_ACHIEVE_TEXT)
                {
                    MasterAchievementText masterData = new MasterAchievementText();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterAchievementText.Add(masterData.Id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_TREE_POSITION)
                {
                    MasterTreePosition masterData = new MasterTreePosition();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterTreePosition.Add(masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_CHARA_POSITION01)
                {
                    MasterCharaPosition masterData = new MasterCharaPosition();
                    masterData.setData(keyList, valueList);
                    masterCharaPosition.Add(masterData.meter_id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_CHARA_POSITION02)
                {
                    MasterCharaPosition masterData = new MasterCharaPosition();
                    masterData.setData(keyList, valueList);
                    masterCharaPosition.Add(masterData.meter_id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_CHARA_POSITION03)
                {
                    MasterCharaPosition masterData = new MasterCharaPosition();
                    masterData.setData(keyList, valueList);
                    masterCharaPosition.Add(masterData.meter_id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_CHARA_POSITION04)
                {
                    MasterCharaPosition masterData = new MasterCharaPosition();
                    masterData.setData(keyList, valueList);
                    masterCharaPosition.Add(masterData.meter_id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_CHARA_POSITION05)
                {
                    MasterCharaPosition masterData = new MasterCharaPosition();
                    masterData.setData(keyList, valueList);
                    masterCharaPosition.Add(masterData.meter_id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_CHARA_POSITION06)
                {
                    MasterCharaPosition masterData = new MasterCharaPosition();
                    masterData.setData(keyList, valueList);
                    masterCharaPosition.Add(masterData.meter_id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_CHARA_POSITION07)
                {
                    MasterCharaPosition masterData = new MasterCharaPosition();
                    masterData.setData(keyList, valueList);
                    masterCharaPosition.Add(masterData.meter_id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_CHARA_POSITION08)
                {
                    MasterCharaPosition masterData = new MasterCharaPosition();
                    masterData.setData(keyList, valueList);
                    masterCharaPosition.Add(masterData.meter_id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_CHARA_POSITION09)
                {
                    MasterCharaPosition masterData = new MasterCharaPosition();
                    masterData.setData(keyList, valueList);
                    masterCharaPosition.Add(masterData.meter_id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_CHARA_POSITION10)
                {
                    MasterCharaPosition masterData = new MasterCharaPosition();
                    masterData.setData(keyList, valueList);
                    masterCharaPosition.Add(masterData.meter_id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_CHARA_POSITION11)
                {
                    MasterCharaPosition masterData = new MasterCharaPosition();
                    masterData.setData(keyList, valueList);
                    masterCharaPosition.Add(masterData.meter_id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_CHARA_POSITION12)
                {
                    MasterCharaPosition masterData = new MasterCharaPosition();
                    masterData.setData(keyList, valueList);
                    masterCharaPosition.Add(masterData.meter_id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_CHARA_POSITION13)
                {
                    MasterCharaPosition masterData = new MasterCharaPosition();
                    masterData.setData(keyList, valueList);
                    masterCharaPosition.Add(masterData.meter_id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_CHARA_POSITION14)
                {
                    MasterCharaPosition masterData = new MasterCharaPosition();
                    masterData.setData(keyList, valueList);
                    masterCharaPosition.Add(masterData.meter_id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_CHARA_ACTION_PATTERN)
                {
                    MasterCharaActionPattern masterData = new MasterCharaActionPattern();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterCharaActionPattern.Add(masterData.action_id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_TIME)
                {
                    MasterTime masterData = new MasterTime();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterTime[(int)masterData.DayOfWeek, 0] = (CommonConst.DayTime)System.Enum.ToObject(typeof(CommonConst.DayTime), masterData.Time1);
                    MasterDataCenter.getMasterTime[(int)masterData.DayOfWeek, 1] = (CommonConst.DayTime)System.Enum.ToObject(typeof(CommonConst.DayTime), masterData.Time2);
                    MasterDataCenter.getMasterTime[(int)masterData.DayOfWeek, 2] = (CommonConst.DayTime)System.Enum.ToObject(typeof(CommonConst.DayTime), masterData.Time3);
                    MasterDataCenter.getMasterTime[(int)masterData.DayOfWeek, 3] = (CommonConst.DayTime)System.Enum.ToObject(typeof(CommonConst.DayTime), masterData.Time4);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_WEATHER)
                {
                    MasterWeather masterData = new MasterWeather();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterWeather[(int)masterData.DayOfWeek] = new List<CommonConst.Weather>();
                    MasterDataCenter.getMasterWeather[(int)masterData.DayOfWeek].Add((CommonConst.Weather)System.Enum.ToObject(typeof(CommonConst.Weather), masterData.weather1));
                    MasterDataCenter.getMasterWeather[(int)masterData.DayOfWeek].Add((CommonConst.Weather)System.Enum.ToObject(typeof(CommonConst.Weather), masterData.weather2));
                    MasterDataCenter.getMasterWeather[(int)masterData.DayOfWeek].Add((CommonConst.Weather)System.Enum.ToObject(typeof(CommonConst.Weather), masterData.weather3));
                    MasterDataCenter.getMasterWeather[(int)masterData.DayOfWeek].Add((CommonConst.Weather)System.Enum.ToObject(typeof(CommonConst.Weather), masterData.weather4));
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_METER_TEXT)
                {
                    MasterMeterText masterData = new MasterMeterText();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterMeterText.Add(masterData.Id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_TUTORIAL)
                {
                    MasterTutorial masterData = new MasterTutorial();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterTutorial.Add(masterData.Id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_TUTORIAL_POPUP_TEXT)
                {
                    MasterTutorialPopupText masterData = new MasterTutorialPopupText();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterTutorialPopupText.Add(masterData.Id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_START_TIPS)
                {
                    MasterStartTips masterData = new MasterStartTips();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterStartTips.Add(masterData.ID.ToString(), masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_MACHINE_SE)
                {
                    MasterMachineSe masterData = new MasterMachineSe();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterMachineSe.Add(masterData.Id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_FUNCTION_RELEASE_BUNDLE_CONDITION)
                {
                    MasterFunctionReleaseBundleCondition masterData = new MasterFunctionReleaseBundleCondition();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterFunctionReleaseBundleCondition.Add(masterData.BundleId, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_FUNCTION_RELEASE_ITEM_CONDITION)
                {
                    MasterFunctionReleaseItemCondition masterData = new MasterFunctionReleaseItemCondition();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterFunctionReleaseItemCondition.Add(masterData.ItemId, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_FUNCTION_RELEASE_FUNCTION_RELEASE_CONDITION)
                {
                    MasterFunctionReleaseFunctionReleaseCondition masterData = new MasterFunctionReleaseFunctionReleaseCondition();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterFunctionReleaseFunctionReleaseCondition.Add(masterData.FunctionReleaseId, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_FUNCTION_RELEASE_BUNDLEIN_FUNC_ID_LIST)
                {
                    MasterFunctionReleaseBundleInFuncIdList masterData = new MasterFunctionReleaseBundleInFuncIdList();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterFunctionReleaseBundleInFuncIdList.Add(masterData.BundleId, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_CHARA_NAME_TEXT)
                {
                    MasterCharaNameText masterData = new MasterCharaNameText();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterCharaNameText.Add(masterData.Id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_CHARA_PROFILE_TEXT)
                {
                    MasterCharaProfileText masterData = new MasterCharaProfileText();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterCharaProfileText.Add(masterData.Id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_MARKET_NPC_MAIL_TEXT)
                {
                    MasterMarketNpcMailText masterData = new MasterMarketNpcMailText();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterMarketNpcMailText.Add(masterData.Id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_MARKET_STORE_EVENT_TEXT)
                {
                    MasterMarketStoreEventText masterData = new MasterMarketStoreEventText();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterMarketStoreEventText.Add(masterData.Id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_MARKET_STREET_EVENT_TEXT)
                {
                    MasterMarketStreetEventText masterData = new MasterMarketStreetEventText();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterMarketStreetEventText.Add(masterData.Id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_ITEM_CROP_TEXT ||
                         this.masterDataType == GameMain.MasterDataType.MASTER_ITEM_GATHERING_TEXT ||
                         this.masterDataType == GameMain.MasterDataType.MASTER_ITEM_FELLING_TEXT ||
                         this.masterDataType == GameMain.MasterDataType.MASTER_ITEM_FISHING_TEXT ||
                         this.masterDataType == GameMain.MasterDataType.MASTER_ITEM_MINING_TEXT ||
                         this.masterDataType == GameMain.MasterDataType.MASTER_ITEM_PROCESSING_TEXT ||
                         this.masterDataType == GameMain.MasterDataType.MASTER_ITEM_COOKING_TEXT ||
                         this.masterDataType == GameMain.MasterDataType.MASTER_ITEM_RARE_TEXT ||
                         this.masterDataType == GameMain.MasterDataType.MASTER_ITEM_FIELD_TEXT ||
                         this.masterDataType == GameMain.MasterDataType.MASTER_ITEM_TREE_TEXT ||
                         this.masterDataType == GameMain.MasterDataType.MASTER_ITEM_BUILDING_TEXT ||
                         this.masterDataType == GameMain.MasterDataType.MASTER_ITEM_DECORATION_TEXT ||
                         this.masterDataType == GameMain.MasterDataType.MASTER_ITEM_SYSTEM_TEXT
                        )
                {
                    MasterItemText masterData = new MasterItemText();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterItemText.Add(masterData.Id, masterData);
                }
                else if (this.masterDataType == GameMain.MasterDataType.MASTER_FISH_TEXT)
                {
                    MasterFishText masterData = new MasterFishText();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterFishText.Add(masterData.Id, masterData);
                }
                else if (masterDataType == GameMain.MasterDataType.MASTER_EVENT_QUEST)
                {
                    MasterEventQuest masterData = new MasterEventQuest();
                    masterData.setData(keyList, valueList);
					if(MasterDataCenter.getMasterEventQuest.ContainsKey(masterData.OperationEventID)){
						List<MasterEventQuest> list = MasterDataCenter.getMasterEventQuest[masterData.OperationEventID];
						list.Add(masterData);

					}
					else {
						List<MasterEventQuest> list = new List<MasterEventQuest>();
                        list.Add(masterData);
						MasterDataCenter.getMasterEventQuest.Add(masterData.OperationEventID, list);
					}
                }
                else if (masterDataType == GameMain.MasterDataType.MASTER_EVENT_QUEST_TEXT)
                {
                    MasterEventQuestText masterData = new MasterEventQuestText();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterEventQuestText.Add(masterData.OperationEventID, masterData);
                }

                else if (masterDataType == GameMain.MasterDataType.MASTER_EVENT_QUEST_BOARD_TEXT)
                {
                    MasterEventQuestBoardText masterData = new MasterEventQuestBoardText();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterEventQuestBoardText.Add(masterData.QuestID, masterData);
                }

                else if (masterDataType == GameMain.MasterDataType.MASTER_OPERATION_EVENT)
                {
                    MasterOperationEvent masterData = new MasterOperationEvent();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterOperationEvent.Add(masterData.OperationEventID, masterData);
                }
                else if (masterDataType == GameMain.MasterDataType.MASTER_OPERATION_BOOST_TEXT)
                {
                    MasterOperationBoostText masterData = new MasterOperationBoostText();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterOperationBoostText.Add(masterData.BoostId, masterData);
                }
                else if (masterDataType == GameMain.MasterDataType.MASTER_NG_WORD_TEXT)
                {
                    MasterNGWordText masterData = new MasterNGWordText();
					if (valueList.Length >= 2) {
						for(int j = 2; j < valueList.Length; ++j) {
							valueList[1] += valueList[j];
						}
					}
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterNGWordText.Add(masterData.id, masterData);
                }
                else if (masterDataType == GameMain.MasterDataType.MASTER_PICTURE_BOOK_SPECIAL_TEXT)
                {
                    MasterPictureBookSpecialText masterData = new MasterPictureBookSpecialText();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterPictureBookSpecialText.Add(masterData.Id, masterData);
                }
                else if (masterDataType == GameMain.MasterDataType.MASTER_MINI_GAME_TEXT)
                {
                    MasterMiniGameText masterData = new MasterMiniGameText();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterMiniGameText.Add(masterData.TextId, masterData);
                }
                else if (masterDataType == GameMain.MasterDataType.MASTER_BUY_ORB_STANDARD_LIST)
                {
                    MasterBuyOrbStandardList masterData = new MasterBuyOrbStandardList();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterBuyOrbStandardList.Add(masterData.SellId, masterData);
                }
                else if (masterDataType == GameMain.MasterDataType.MASTER_BUY_ORB_STANDARD_LIST_PLUS)
                {
                    MasterBuyOrbStandardListPlus masterData = new MasterBuyOrbStandardListPlus();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterBuyOrbStandardListPlus.Add(masterData.SellId, masterData);
                }
                else if (masterDataType == GameMain.MasterDataType.MASTER_BUY_ORB_EVENT)
                {
                    MasterBuyOrbEvent masterData = new MasterBuyOrbEvent();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterBuyOrbEvent.Add(masterData.SellId, masterData);
                }
                else if (masterDataType == GameMain.MasterDataType.MASTER_BUY_ORB_KEY_QUEST)
                {
                    MasterBuyOrbKeyQuest masterData = new MasterBuyOrbKeyQuest();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasterBuyOrbKeyQuest.Add(masterData.SellId, masterData);
                }
                else if (masterDataType == GameMain.MasterDataType.MASTER_IOS_DEVICE_LIST)
                {
                    MasteriOSDevicesList masterData = new MasteriOSDevicesList();
                    masterData.setData(keyList, valueList);
                    MasterDataCenter.getMasteriOSDevicesList.Add(masterData.DeviceName, masterData);
                }
                else if (masterDataType == GameMain.MasterDataType.MASTER_LETTER_TEXT)
                {
                    MasterLetterText master = new MasterLetterText();
                    master.setData(keyList, valueList);
                    MasterDataCenter.getMasterLetterText.Add(master.ID, master);
                }
                else if (masterDataType == GameMain.MasterDataType.MASTER_BOTTLE_DROP_POINT)
                {
                    MasterBottleDropPoint master = new MasterBottleDropPoint();
                    master.setData(keyList, valueList);
                    if (MasterDataCenter.getMasterBottleDropPoint.ContainsKey(master.Area))
                    {
                        List<MasterBottleDropPoint> list = MasterDataCenter.getMasterBottleDropPoint[master.Area];
                        list.Add(master);
                    }
                    else
                    {
                        List<MasterBottleDropPoint> list = new List<MasterBottleDropPoint>();
                        list.Add(master);
                        MasterDataCenter.getMasterBottleDropPoint.Add(master.Area, list);
                    }
                }
                else if (masterDataType == GameMain.MasterDataType.MASTER_BOTTLE_REWARD)
                {
                    MasterBottleReward master = new MasterBottleReward();
                    master.setData(keyList, valueList);
                    MasterDataCenter.getMasterBottleReward.Add(master.ItemID, master);
                }
                else if (masterDataType == GameMain.MasterDataType.MASTER_BOTTLE_LETTER_LOTTEY)
                {
                    MasterBottleLetterLottery master = new MasterBottleLetterLottery();
                    master.setData(keyList, valueList);
                    MasterDataCenter.getMasterBottleLetterLottery.Add(master.ID, master);
                }

            }
        }

        if (masterDataType.ToString().IndexOf("MASTER_CHARA_POSITION") >= 0)
        {
            var charNo = masterDataType.ToString().Replace("MASTER_CHARA_POSITION", string.Empty);
            MasterDataCenter.getMasterCharaPosition.Add("Char" + charNo, masterCharaPosition);
        }

        downloadCount++;
        if (DebugText != null)
        {
            DebugText.text = "Download    " + downloadCount + " / " + masterDataList.Count;
        }

        if (downloadCount == masterDataList.Count)
        {
            
        }
        else
        {
			yield return null;
            while (NetworkManager._isWaiting)
            {
                yield return null;
            }

            LoadMasterData(masterDataList[downloadCount]);
        }
    }


    enum LoadingProgressType
    {
        Init,
        MasterData,
        UserData,
        Network,
    }
    public static bool WaitingNetwork { get { return _networkWait; } }

    #region Step
    void GameStepTo(GameMain.GameStep _s)
    {
        Debug.Log("<color=green>GameStepChange:" + _s + "</color>");
        _step = _s;
    }

    bool IsGameStep(GameMain.GameStep _s)
    {
        return _step == _s;
    }

    public static bool IsGameStepGame()
    {
        return SingletonMonoBehaviour<GameMain>.Instance._step == GameStep.Game;
    }
    #endregion Step

    private static System.Action<bool> lc;
    private static System.Action ld;
    private static System.Action le;
    public static void ResetAndQuitGame(UnityEngine.Object sender)
    {
        Debug.LogWarning("ResetAndGotoGameStart From "+sender.name);
        SingletonMonoBehaviour<GameMain>.Instance.StartCoroutine(ResetAndQuitGameSub());
    }

    public static IEnumerator ResetAndQuitGameSub()
    {
        yield return new WaitForSeconds(0.2f);
        while (!Caching.CleanCache())
        {
            yield return null;
        }
        Application.Quit();
    }

    public static void ResetAndGotoGameStart(UnityEngine.Object sender)
    {
        ResetAndGotoGameStart(sender.name);
    }
    public static void ResetAndGotoGameStart(string sender)
    {
        Debug.LogWarning("ResetAndGotoGameStart From " + sender);
        SingletonMonoBehaviour<GameMain>.Instance._prevStep = GameStep.ReturnInit;
        SingletonMonoBehaviour<GameMain>.Instance.GameStepTo(GameStep.ReturnInit);
        downloadCount = 0;
        MasterDataCenter.Init();
        CommonFunc.talkEventOnFlg = false;
        SingletonMonoBehaviour<GameMain>.Instance.GetComponent<EventManager>().ResetCommands();
        CommonFunc.SceneChangeForTitleBack();
        initLoadFlg = false;
    }

    public void LogoNotification()
    {
        if (_step == GameStep.LogoWait)
        {
            GameStepTo(GameStep.SystemCheck);
        }
    }

    public void WaitStep(bool isWait)
    {
        if (isWait)
        {
            _prevStep = _step;
            GameStepTo(GameStep.Waiting);
        }
        else
        {
            GameStepTo(_prevStep);
        }
    }

    public GameStep getStep()
    {
        return _step;
    }
    void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape) && Application.loadedLevelName != "MysteryMap")
		{
			if (CommonFunc.gameState == CommonFunc.GameState.EFFECT_OVERRAY) {
				return;
			}
			if(PlayerDataCenter.PlayerData.LvUpFlg) {
				return;
			}
			bool closeUiMenu = CommonFunc.CloseUIMenu();
			if (!closeUiMenu)
            {
				Transform rootUi = CommonFunc.GetUIRoot().transform;
				bool ff = true;
 
				foreach (Transform item in rootUi) {
					if (item.name.IndexOf("Window") != -1 && item.gameObject.activeSelf == true) {
						if( item.name != "TalkWindow") {
							ff = false;
							break;
						}
						if(item.name == "ExitConfirmWindow") {
							ff = false;
							break;
						}
					}
				}

				if(ff) {
                	CommonFunc.CreateWindow("Prefabs/Common/Window/ExitConfirmWindow", "ExitConfirmWindow", SoundManager.SeName.WindowOpen, false);
				}
            }
		}
		try
		{
            _counter += Time.deltaTime;
            if (_counter >= 1.0f)
            {
                _counter = 0.0f;
            }


			switch (_step) {
		    case GameStep.Init:
                _networkWait = false;
                Localization.language = "Japanese";
                SetupQuality();
                GameStepTo(GameStep.ManagerInit);
		    	break;
			case GameStep.ManagerInit:
				// タイトルに戻ってきた時
				if(Application.loadedLevelName == "Title") {
					GameStepTo(GameStep.Logo);
				}
				else {
					GameStepTo(GameStep.SystemCheck);
				}
				break;
            case GameStep.Logo:
                if (titleController != null)
                {
                    titleController.GetComponent<Animation>().Play();
                }
                GameStepTo(GameStep.LogoWait);
                break;
            case GameStep.LogoWait:
                // Logoアクションは外から来る
                break;
			case GameStep.SystemCheck:
				Debug.Log("GameStep.SystemCheck");
                SingletonMonoBehaviour<LocalizeManager>.Instance.InitAndLoad();
				PlayerDataCenter.Init();
                SingletonMonoBehaviour<NetworkEventManager>.Instance.Init();
                _networkWait = true;
                tmpTimer = 0;
                NetworkManager.UpdateNetworkSystem(b =>
                {
                    _networkWait = false;
                });
                GameStepTo(GameStep.SystemCheckWait);
				break;
            case GameStep.SystemCheckWait:
                tmpTimer += Time.deltaTime;
                SetLoadingProgress(LoadingProgressType.Init, Mathf.Min(1.0f, tmpTimer/3.0f));
                if (!WaitingNetwork)
                {
                    SetLoadingProgress(LoadingProgressType.Init, 1.0f);
                    GameStepTo(GameStep.CheckUser);
                }
                break;
			case GameStep.CheckUser:
                if (Application.loadedLevelName.Contains("Title"))
                {
                    titleController = TitleController.GetTitleController();
                }

				if(titleController != null) {
					titleController.DeleteLoading();
                }

				if(NetworkManager.HasClientIdRegisted()) {
					GameStepTo(GameStep.Movie);
				}
				else {
					if (titleController != null) {
						titleController.WhiteOut();
					}

					GameStepTo(GameStep.AssetBundleInit);
				}
				break;
			case GameStep.Movie:
					if (titleController != null) {
						titleController.WhiteOut();
					}
					GameStepTo(GameStep.AssetBundleInit);
				break;
            case GameStep.FirstPlay:

                break;
            case GameStep.Title:

                break;
			case GameStep.AssetBundleInit:
				
				print("Start AssetBundleLoad");
				if(titleController != null) {
					titleController.CreateLoading(LocalizeManager.LoadText("LOGINTEXT_25_LoginDownloadText"));
				}
				ResourceManager.Instance.LoadAssetBundle();
				GameStepTo(GameStep.AssetBundleWait);
				break;
			case GameStep.AssetBundleWait:
				float rate;
				if(ResourceManager.Instance.IsLoadAssetBundleEnd(out rate)) {
					Debug.Log("End Load");
					if (titleController != null) {
						titleController.BGChange();
					}

					GameStepTo(GameStep.LoadMasterFile);
				}
				else{
					if (titleController != null) {
						titleController.SetLoadingRate(rate);
					}
				}
				break;
			case GameStep.LoadMasterFile:
                if (_isMasterDataLoaded && !WaitingNetwork)
                {
					SetPlayerDefaultData();
					if(!NetworkManager.HasClientIdRegisted()) {
						FadeControlWithGameStep(true, GameStep.FadeWait, GameStep.FirstPlay, () => 
                            {
                                   CommonFunc.SceneChange("FirstPlay");
                            });
					}
					else {
                        CommonFunc.FadeOut(osc: (string s) => {
                            GameStepTo(GameStep.Login);
                        }, fc: null, speed: 0.5f, autoFadeIn: true, ac: Color.white, sound: true);
					}
				}
				if (titleController != null) {
					titleController.WhiteOut();
					titleController.BGChange();
					titleController.CreateLoading(LocalizeManager.LoadText("LOGINTEXT_26_LoginLoaddataText"));
				}
				InitialLoadMaster();
				StartLoadMasterData();
				GameStepTo(GameStep.LoadMasterFileWait);
				break;
			case GameStep.LoadMasterFileWait:
				float rate2 = ((float)downloadCount / masterDataList.Count);
                SetLoadingProgress(LoadingProgressType.MasterData, rate2);
				if (downloadCount == masterDataList.Count && !WaitingNetwork)
                {
					SetPlayerDefaultData();
					if(!NetworkManager.HasClientIdRegisted()) {
						FadeControlWithGameStep(true, GameStep.FadeWait, GameStep.FirstPlay, () => 
						{
							   CommonFunc.SceneChange("FirstPlay");
						});
					}
					else {
                        CommonFunc.FadeOut(osc: (string s) => {
                            GameStepTo(GameStep.Login);
                        }, fc: null, speed: 0.5f, autoFadeIn: true, ac: Color.white, sound: true);
						GameStepTo(GameStep.Waiting);
					}
                }
				break;

            case GameStep.Login:
                NetworkManager.RequestUserLogin(delegate(bool b, ResponseObjectUserCommon d) {
                    if (b)
                    {
                        if (IsGameStep(GameStep.LoginWait))
                        {
							if(PlayerPrefs.HasKey("PlayerPrefis_LocalSave")) {
								if (PurchaseManager.IsRepurchaseProccesing()) {
									PlayerDataCenter.DeleteLocalData();
									GameStepTo(GameStep.LoadUserData);
								} else {
                                	GameStepTo(GameStep.LoadLocalData);
								}
                            }
                            else {
                                GameStepTo(GameStep.LoadUserData);
                            }
                        }
                        else
                        {
                            string s = string.Format("Illigal Step On {0} >[{1}]", GameStep.Login, _step);
                            MysteryConsole.LogError(s);
                            Debug.LogError(s);
                        }
                    }
                    SetLoadingProgress(LoadingProgressType.UserData, 0.4f);
                });
                GameStepTo(GameStep.LoginWait);
                break;
            case GameStep.LoginWait:
                //wait
                break;

			case GameStep.LoadLocalData:
				PlayerDataCenter.LocalLoadPlayerData();
					NetworkManager.RequestUserSave(0, (bool b, string s) => { 
						if (b)
						{
							PlayerDataCenter.DeleteLocalData();
						}
						GameStepTo(GameStep.LoadUserData);
					});
				GameStepTo(GameStep.LoadLocalWait);
				break;

			case GameStep.LoadLocalWait:
				// wait
				break;

            case GameStep.LoadUserData:
                NetworkManager.RequestUserLoad((bool b, PlayerDataCore p) =>
                {
                    if (IsGameStep(GameStep.LoadUserDataWait))
                    {
                        if(PlayerDataCoreVersionConverter.savedataVersionCheck(p)) {
                        	p = PlayerDataCoreVersionConverter.Convert(p);
                        }
                        PlayerDataCenter.SetPlayerDataCore(p);
						//アチーブ新規レコード追加
						var alist = PlayerDataCenter.GetAchieveList();
						var m = MasterDataCenter.getMasterAchievement;
						foreach(string key in m.Keys)
						{
							if(!alist.ContainsKey(key)) PlayerDataCenter.AddAchieveKind(key);
						}
						GameStepTo(GameStep.NetworkEventCheck);
                    }
                    else
                    {
                        string s = string.Format("Illigal Step On {0} >[{1}]", GameStep.LoadUserData, _step);
                        MysteryConsole.LogError(s);
                        Debug.LogError(s);

                    }
                    SetLoadingProgress(LoadingProgressType.UserData, 1.0f);
                });
				GameStepTo (GameStep.LoadUserDataWait);
                break;
            case GameStep.LoadUserDataWait:
                break;
            case GameStep.NetworkEventCheck:
                NetworkManager.NetworkCheckBoot(b =>
                {
                    GameStepTo(GameStep.GotoGame);
                    // ステップを進める
                });
                GameStepTo(GameStep.NetworkEventCheckWait);
                break;
            case GameStep.NetworkEventCheckWait:
                SetLoadingProgress(LoadingProgressType.Network, 1.0f * NetworkManager.NetworkCheckBootCompleteRate());
                break;
			case GameStep.GotoGame:

				if(TutorialSkip.IsTutorialSkip()) {
					TutorialSkipCore();
				}
				if(PlayerDataCenter.PlayerData.MysteryProgress == 3 &&
                   (PlayerDataCenter.PlayerData.EventStatus == CommonFunc.EventState.WAIT_ORDER_KEYQUSET || 
                    PlayerDataCenter.PlayerData.EventStatus == CommonFunc.EventState.WAIT_KEYQUEST_AFTER_EVENT)) {
                    CommonFunc.SceneChange("AreaForest");
				}
				else if(PlayerDataCenter.PlayerData.MysteryProgress == 4) {
					CommonFunc.SceneChange("AreaForest");
				}
				else {
					if(Application.loadedLevelName == "Title") {
						CommonFunc.SceneChange("AreaHome");
					}
					else if( ! initLoadFlg && Application.loadedLevelName == "FirstPlay") {
						CommonFunc.SceneChange("AreaHome");
					}
				}
				initLoadFlg = true;
#if ENABLE_TAPJOY && (UNITY_ANDROID || UNITY_IPHONESS)
                        TapjoyManager.TapjoyStart();
#endif
				GameStepTo(GameStep.Game);
                break;
            case GameStep.Game:
                // ゲーム中
                break;
			case GameStep.Maintenance:
				break;
			case GameStep.ReturnInit:
                NetworkManager.Finish();
                SingletonMonoBehaviour<GameMain>.Instance.GameStepTo(GameStep.Init);
				break;
			case GameStep.FadeWait:
				break;
			case GameStep.SystemDebugViewer:
				break;
			case GameStep.Waiting:
				break;
			}

		}
		catch(Exception e)
		{
			Debug.LogException(e);
		}
	}
    

    void FadeControlWithGameStep(bool fadeOut, GameStep toGameStep, GameStep returnGameStep, System.Action returnCallback=null)
    {
        GameStepTo(toGameStep);

        if (fadeOut)
        {
            CommonFunc.FadeOut((string s) => { 
                GameStepTo(returnGameStep);
                if (returnCallback != null)
                {
                    returnCallback();
                }
            }, null, 1.0f, true, Color.white, false);
        }
        else
        {
            CommonFunc.FadeIn((string s) => { 
                GameStepTo(returnGameStep);
                if (returnCallback != null)
                {
                    returnCallback();
                }
            }, null, 0.5f, true, Color.white, false);
        }
    }

    void SetLoadingProgress(LoadingProgressType t, float rateAtType)
    {
        float[] typeTable = { 0.05f, 0.67f, 0.18f, 0.1f };
        if (titleController == null)
        {
            return;
        }
        
        switch (t)
        {
            case LoadingProgressType.Init:
                titleController.SetLoadingRate(0 + typeTable[0] * rateAtType);
                break;

            case LoadingProgressType.MasterData:
                titleController.SetLoadingRate(rateAtType);
                break;

            case LoadingProgressType.UserData:
                titleController.SetLoadingRate(
                    typeTable[0] + 
                    typeTable[1] +
                    typeTable[2] * rateAtType);
                break;

            case LoadingProgressType.Network:
                titleController.SetLoadingRate(
                    typeTable[0] + 
                    typeTable[1] +
                    typeTable[2] +
                    typeTable[3] * rateAtType);
                break;

        }
    }

    void CallLoginNotification(){
    }
    private static void  TutorialSkipCore() {
		try {
			PlayerData playerData = PlayerDataCenter.PlayerData;
			
			if(playerData.MysteryProgress < 7) {

				PlayerDataCenter.PlayerData.NowExp = 108;
				PlayerDataCenter.PlayerData.Lv = 3;
				PlayerDataCenter.PlayerData.ShowLv = 3;
                
				var ktable = MasterDataCenter.getMasterKeyQuest;
				var kq = "1010010006";
				playerData.MysteryProgress = int.Parse(ktable[kq].OpenId) - 1;
				
				PlayerDataCenter.PlayerData.KeyQuest = kq;
				PlayerDataCenter.PlayerData.EventStatus = CommonFunc.EventState.WAIT_KEYQUEST_BEFORE_EVENT;
                var nevent = ktable[kq].StartEventId;
                playerData.NowEventId = nevent;

				//工房
				//エリア イベント区間2
				var sd_forest = PlayerDataCenter.StageData("AreaForest");
				sd_forest.GetAreaData("R01").SetBuilding("2031001315",true);
				sd_forest.GetAreaData("R02").SetBuilding("2031001315",false);
				PlayerDataCenter.AddWorkShopData("2031001315");

				//通りのオジサン イベント区間2
				var sd_town = PlayerDataCenter.StageData("AreaTown");
				sd_town.GetAreaData("R02").SetBuilding("2000000401",true);
				sd_town.GetAreaData("R03").SetBuilding("2000000401",false);
				sd_town.GetAreaData("R04").SetBuilding("2000000402",true);
				sd_town.GetAreaData("L03").SetBuilding("2031001010",false);
				sd_town.GetAreaData("L04").SetBuilding("2031001010",true);

				PlayerDataCenter.NpcList["Char04"].IsHouse = true;
				PlayerDataCenter.NpcList["Char04"].HouseId = "2031001010";

				//2031001315 buyitemcount 0> 1
				if(PlayerDataCenter.ShopData.GetBuyItemCount("2031001315") == 0) PlayerDataCenter.ShopData.AddBuyItemCount("2031001315", 1);
				if(PlayerDataCenter.ShopData.GetBuyItemCount("2031001010") == 0) PlayerDataCenter.ShopData.AddBuyItemCount("2031001010", 1);
				var sh = PlayerDataCenter.ShopData;
				sh.SetShopShowNewEndFlg("2031001315", true);
				sh.SetShopShowNewEndFlg("2031001010", true);


				var sdhome = PlayerDataCenter.StageData("AreaHome");

				AreaData area = PlayerDataCenter.StageData("AreaHome").GetAreaData("R03");
				area.GetGround(1).GroundType = CommonConst.GroundType.FIELD;
				area.GetGround(1).CropId = "2010011005";
				PlayerDataCenter.ShopData.AddBuyItemCount("2030001001", 1);
				PlayerDataCenter.PlayerItemData.UpdateStorageLv();
				PlayerDataCenter.PlayerItemData.UpdateSiloLv();

				sdhome.RightOpenArea = "R07";

				Dictionary<string, MasterFunctionReleaseBundleCondition> masterFunctionReleaseBundleConditionTable = MasterDataCenter.getMasterFunctionReleaseBundleCondition;

				string bundleId = null;
				foreach (string gmfrbcId in masterFunctionReleaseBundleConditionTable.Keys) {
					if (masterFunctionReleaseBundleConditionTable[gmfrbcId].MysteryProgress == playerData.MysteryProgress.ToString()) {
						bundleId = gmfrbcId;
						break;
					}
				}
				string onlyId = null;
				if(!string.IsNullOrEmpty(bundleId)) {
					List<string> list = MasterDataCenter.getMasterFunctionReleaseBundleInFuncIdList[bundleId].FunctionReleaseIdListData;
					for(int i = 0; i < list.Count; ++i) {
						if(list[i].IndexOf("1035") == 0) {
							onlyId = list[i];
						}
					}
				}
				if(CommonFunc.SystemOpenCheckSystem("6010200004") && !string.IsNullOrEmpty(onlyId)) {
					Dictionary<string, bool> dic = new Dictionary<string, bool>();
					Dictionary<string, MasterRandomQuest> masterRandomQuestTable = MasterDataCenter.getMasterRandomQuest;
					
					foreach (string key in masterRandomQuestTable.Keys) {
						if (masterRandomQuestTable[key].BundleId == onlyId) {
							string charId = "Char" + key.Substring(4,2);
							if (PlayerDataCenter.NpcList.ContainsKey(charId) == false || PlayerDataCenter.NpcList[charId].IsHouse == false) {	// NPCがいない、または帰っていない
								continue;
							}
							
							dic.Add(key, false);
						}
					}
					
					if (dic.Count > 0) {
						PlayerDataCenter.RandomQuestData = dic;
						//クエスト
						CommonFunc.AddRandomQuest();
					}
				}
                
				PurchaseManager.SetBuyOrbKeyQuestEndTime();
			}
		}
		catch (System.Exception e){ 
			Debug.LogError("Tutorial Skip Failed "+e.ToString());
		}
	}

	IEnumerator OnApplicationPause(bool pauseStatus)
	{
		//キャラ会話movie
		MovieController.MovieOnApplicationPause(pauseStatus);
		
		if (pauseStatus)
		{
			Debug.Log("ポーズ");
			SoundManager.Instance.SetMute(true);
			string message = string.Empty;
			if(_step == GameStep.Game  && CommonFunc.CheckAutoSave(out message) && !MovieController._isPlaying) {
				print("Local Save!");
				PlayerDataCenter.LocalSavePlayerData(true);
			}
			else {
				print("No Local Save "+ message);
			}
			yield return null;
		}
		else
		{
			Debug.Log("復帰");
			if(_step == GameStep.Game) {
				if (SingletonMonoBehaviour<GameMain>.Instance.IsResumeCommunication)
				{
					NetworkManager.UpdateNetworkSystem((bool b) => { _networkWait = false; });
				}
			}
			LocalNotificationManager.ClearAll();
			SoundManager.Instance.SetMute(false);
		}
	}
	
	IEnumerator SaveOnAppPause() {
		string message = string.Empty;
		bool isWait = true;
        if (CommonFunc.CheckAutoSave(out message))
		{
        
			PlayerDataCenter.SavePlayerData(2, (bool b) => { 
   				isWait = false;
				Debug.Log("Update SavePlayerData :" + (b? "Success":"Failed"));
			});
			while(isWait) {
				yield return null;
			}
		}           
	}
	
	public static void OpenAppStore()
	{
#if (UNITY_ANDROID)
		Application.OpenURL("market://details?id=" + AppInfo.identifier);
#else
		Application.OpenURL("itms-apps://itunes.apple.com/app/id" + AppInfo.Id);
#endif
    }

    enum DEVICE_QUALITY
    {
        FASTEST = 0,
        FAST    = 1,
        GOOD    = 3,
        BEAUTIFUL= 4,
        
        NUM,
    }
    
    void SetupQuality()
    {
        DEVICE_QUALITY deviceQuality = GetDeviceQuality();
        QualitySettings.SetQualityLevel((int)deviceQuality);
        Debug.Log("Set Quality level -> "+deviceQuality);
    }

    public static int GetDeviceQualitySetting()
    {
        return (int)SingletonMonoBehaviour<GameMain>.Instance.GetDeviceQuality();
    }

    DEVICE_QUALITY GetDeviceQuality()
    {
        string os = SystemInfo.operatingSystem;
        os = os.Replace(" ","");
        
        if(os.IndexOf("AndroidOS") >= 0)
        {

            if(SystemInfo.graphicsMemorySize >= 1024) {


                return DEVICE_QUALITY.GOOD;
            }



            string openglVer = SystemInfo.graphicsDeviceVersion;
            openglVer = openglVer.Replace(" ","");
            openglVer = openglVer.Replace("OpenGLES","");
            string[] oes = openglVer.Split('.');//open gl es ver
            int shaderLevel = 0;
            if(2 <= oes.Length)
            {
                shaderLevel = int.Parse(oes[0]);
            }
            
            if(3 <= shaderLevel)
            {
                return DEVICE_QUALITY.GOOD;
            }
            
            //openglがダメな感じ　加えてスペックから算出、無理な端末はfastestとかにしておく
            string devname = SystemInfo.graphicsDeviceName;
            devname = devname.Replace(" ","");
            if(devname.IndexOf("Adreno(TM)") >= 0)
            {// Adrenoだ。
                
                int adrenos = int.Parse(devname.Replace("Adreno(TM)",""));
                if(adrenos <= 225) {
                    return DEVICE_QUALITY.FASTEST;
                }
            }
            	else if(devname.IndexOf("Mali-T")==-1 && devname.IndexOf("Mali-") >= 0) {
                return DEVICE_QUALITY.FASTEST;
            }

            return DEVICE_QUALITY.FAST;
        }
        if(os.IndexOf("iPhoneOS") >= 0)
        {
            
            string cpu = SystemInfo.processorType;
            cpu = cpu.Replace(" ","");
            if(cpu.IndexOf("armv6") >= 0) {
                // ギリギリLow推奨端末
                return DEVICE_QUALITY.FASTEST;
            }
            else if(cpu.IndexOf("armv7s") >= 0) {
                return DEVICE_QUALITY.FAST;
            }
            else if(cpu.IndexOf("armv7") >= 0) {
                return DEVICE_QUALITY.FASTEST;
                
            }
            else {
                //armv8A
                return DEVICE_QUALITY.GOOD;
            }
        }
        
        // その他の端末は汎用的なものにしておく
        return DEVICE_QUALITY.GOOD;
    }

    public bool isAssetBundleVersionCheck()
    {
        if ((int)_step > (int)GameStep.AssetBundleInit)
        {
            return true;
        }
        return false;
    }
}
