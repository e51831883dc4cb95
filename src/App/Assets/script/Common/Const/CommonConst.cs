/*
 * Gathers the game's shared constants in one class: screen and coordinate ratios, network error
 * codes, scene names, PlayerPrefs keys, resource paths for prefabs, effects, materials and
 * atlases, master-data IDs, tuning limits, and the enums other code switches on. Most members are
 * compile-time consts, so each path built by joining a base-path const with a name is itself a
 * const fixed at compile time. A few members are static fields, properties or readonly arrays that
 * are evaluated at run time instead. FullScreenWidth is the only member that reads Screen, and
 * CameraPixelToNGUIRatio is the only one that reads another writable static, CameraOrthoSizeRatio.
 */
using UnityEngine;

/// <summary>
/// 共通定数
/// </summary>
public class CommonConst
{
	/// <summary>
	/// This is a writable static field, not a const, and CameraPixelToNGUIRatio reads it on every
	/// get, so assigning it changes that ratio from then on; 7.68 × 200 = 1536, the
	/// FullScreenHeight value.
	/// </summary>
	public static float CameraOrthoSizeRatio = 7.68f;
	// ベースのハードが4:3だからそれに合わせてる
	public static float BaseCameraAspect = 4f/3f;

	// FPS
	public const float		FPS 							= 30;

	/// <summary>
	/// The getter returns the same literal on every call, so it behaves like a constant; for
	/// example, 1536 pixels × 0.01 gives 15.36 NGUI units.
	/// </summary>
	public static float		PixelToNGUIRatio				{ get{return 0.01f;} }	// 全体が1536pixcelに対してNGUI座標系が15.36 (1536/100)
	/// <summary>
	/// Computed on each get from the current CameraOrthoSizeRatio; with the default 7.68 it gives
	/// 100 × 7.68 = 768.
	/// </summary>
	public static float		CameraPixelToNGUIRatio			{ get{return 100*CameraOrthoSizeRatio;} }	// カメラの描画サイズが7.68上下{3.84(ハードのアスペクト比)*2}のサイズなので、これで計算
	/// <summary>
	/// Holds six scenes in the order HOME, FOREST, TOWN, BEACH, MINE, REMAINS, which is not the
	/// order of their declarations below, so an index into this array follows this list. readonly
	/// fixes only the array reference: any element can still be reassigned, and every reader would
	/// then see the change.
	/// </summary>
	public static readonly string[] 	SCENE_LIST = new string[]{
		SCENE_HOME,SCENE_FOREST,SCENE_TOWN,SCENE_BEACH,SCENE_MINE,SCENE_REMAINS,
	};

	/// <summary>
	/// The cast to float makes the division floating point; without it, integer division would
	/// truncate the aspect ratio (1920 / 1080 would give 1). With a 1920×1080 screen the result is
	/// 1.7778 × 1536 ≈ 2730.7. The value is recomputed on each get, so it follows the screen's
	/// current size.
	/// </summary>
	public static float FullScreenWidth { get{return ((float)UnityEngine.Screen.width / UnityEngine.Screen.height) * FullScreenHeight;} }
	// 1536は全方向固定
	public static float FullScreenHeight { get{return 1536;} }

	/// <summary>
	/// The value ends with a slash, so a relative path appended to it needs no leading slash.
	/// </summary>
	public const string  WEBVIEW_DOMAIN 	   = "https://static-assets.example/";
	/// <summary>
	/// Every error code in this class is negative and no two share a value. This lets them be told
	/// apart from one another and used as separate case labels in one switch.
	/// </summary>
	public const	int	ACCOUNT_BAN_LIMITED_CODE	= -23;	// BANメッセージ期限付き時

	/** NWレスポンスエラーコード **/
	public const	int ACCOUNT_BAN_CODE		= -5;
	/// <summary>
	/// The takeover codes are -17, -29, -31 and -33. They sit in the same small negative range as
	/// the ban codes -5 and -23 but are all distinct from them.
	/// </summary>
	public const	int TAKEOVER_NOT_MATCH		= -17;	// 引き継ぎ未一致
	public const	int TAKEOVER_DIGIT_NOT_MATCH= -33;	// 引き継ぎコード桁数不一致
	public const	int TAKEOVER_EXPIRATION		= -29;	// 引き継ぎ期限切れ
	public const	int TAKEOVER_VIEW_ERROR		= -31;	// 引き継ぎ表示エラー
	/// <summary>
	/// The purchase codes run consecutively from -3000 to -3002, well apart from the account and
	/// takeover codes.
	/// </summary>
	public const	int PURCHASE_ERROR			= -3000;	// 購入エラー
	public const	int PURCHASE_RETRY			= -3001;	// 購入リトライ
	public const	int PURCHASE_DUPLICATE_RECIEPT	= -3002;// レシート重複
	
	/** オフィシャルサイトURL **/
	public const string	OFFICAL_SITE_URL	   = "http://www.game-site.example/";
	/** お問い合わせ先 **/
	public const string CONTACT_ADDRESS		   = "support@game-site.example";
	
	/** シーンパラメータ **/
	public const string	SCENE_TITLE					= "Title";
	/// <summary>
	/// These are plain strings, so anything compared with them must match exactly; C# string
	/// equality is case-sensitive.
	/// </summary>
	public const string	SCENE_HOME							= "AreaHome";
	public const string	SCENE_FOREST						= "AreaForest";
	public const string	SCENE_TOWN							= "AreaTown";
	public const string	SCENE_MINE							= "AreaMine";
	public const string	SCENE_BEACH							= "AreaBeach";
	public const string	SCENE_REMAINS						= "AreaRemains";
	/// <summary>
	/// SCENE_MYSTERY_METER, SCENE_WORLD_MAP and SCENE_MYSTERY_MAP all hold the same string. An
	/// equality check against any one of them also matches the other two, and they cannot be
	/// separate case labels in one switch.
	/// </summary>
	public const string	SCENE_MYSTERY_METER					= "MysteryMap";
	public const string	SCENE_WORLD_MAP						= "MysteryMap";
	public const string	SCENE_MYSTERY_MAP					= "MysteryMap";
	public const string	SCENE_MYSTERY_QUEST					= "MysteryQuest";
	public const string	SCENE_FIRST_PLAY					= "FirstPlay";

	/** 引き継ぎ**/
	public const int TAKEOVER_NOW			= -10000;
	/// <summary>
	/// This value follows TAKEOVER_NOW and, like it, lies outside the range of every server error
	/// code above.
	/// </summary>
	public const int TAKEOVER_END			= -10001;
	/// <summary>
	/// Unlike the PREFS_KEY_ values below, this key has no "PlayerPrefs_" prefix.
	/// </summary>
	public const string TAKEOVER_KEY		= "takeover_code";

	/**
	 * PlayerPrefabsキー
	 **/
	public const string PREFS_KEY_NETWORK_QUEST_CHECK_NEXT_DATE	= "PlayerPrefs_NetworkQuestNext";
	/// <summary>
	/// PlayerPrefs finds a stored value only by its exact key string, so changing the text of any
	/// of these keys leaves the values saved under the old key unreadable through the new one.
	/// </summary>
	public const string PREFS_KEY_PLAYER_NAME					= "PlayerPrefs_PlayerName";
	public const string PREFS_KEY_CLIENT_ID						= "PlayerPrefs_NetworkClientId";
	public const string PREFS_KEY_SERVER_ID						= "PlayerPrefs_NetworkServerId";
	public const string PREFS_KEY_SUPPORT_CODE					= "PlayerPrefs_NetworkSupportCode";
	public const string PREFS_KEY_SESSION_ID					= "PlayerPrefs_NetworkSessionId";
	public const string PREFS_KEY_FRIEND_CODE					= "PlayerPrefs_FriendCode";
	public const string PREFS_KEY_SHOW_NEWS_TIME				= "PlayerPrefs_ShowNewsTime";
	/// <summary>
	/// This key and PREFS_KEY_ASSETBUNDLE_VERSION on the next line differ only in "Versions"
	/// against "_Version", so they are two separate entries.
	/// </summary>
	public const string PREFS_KEY_ASSETBUNDLE_INDIVIDUAL_VERSION= "PlayerPrefs_AssetBundleVersions";
	public const string PREFS_KEY_ASSETBUNDLE_VERSION			= "PlayerPrefs_AssetBundle_Version";
	public const string PREFS_KEY_BILLING_AMOUNT_TYPE			= "PlayerPrefs_BillingAmountType";
	/// <summary>
	/// The key text is used exactly as written, and stored data is found only under this exact
	/// spelling.
	/// </summary>
	public const string PREFS_KEY_LOCAL_SAVE					= "PlayerPrefis_LocalSave";

	/**
	 * プレハブまでのパス
	 **/
	public const string PATH_RESIDENT_COMMON_BASE	= "Prefabs/Common/";
	/// <summary>
	/// This value is the same string as PATH_WINDOW_BASE, just as PATH_RESIDENT_COMMON_BASE matches
	/// PATH_COMMON_BASE. Because these are separate consts, changing one does not move prefabs
	/// built from the other.
	/// </summary>
	public const string PATH_RESIDENT_WINDOW_BASE	= "Prefabs/Common/Window/";
	// タイトルまで使う
	public const string PATH_TITLE_TIP_WINDOW		= PATH_RESIDENT_WINDOW_BASE+"TipMessageWindow";

	/// <summary>
	/// PREFAB_FIELD_RIDGE and the drop-item prefab paths spell out this prefix literally instead of
	/// using this const, so editing it does not change them.
	/// </summary>
	public const string PATH_CROP_BASE				= "Prefabs/Crop/";
	public const string PATH_COMMON_BASE			= "Prefabs/Common/";
	/// <summary>
	/// The "Prefabs/Common/UI/" prefab paths below are written as full literals rather than
	/// PATH_TOOL_BASE plus a name. Renaming this folder therefore means editing each of those
	/// literals by hand.
	/// </summary>
	public const string PATH_TOOL_BASE				= "Prefabs/Common/UI/";
	public const string PATH_WINDOW_BASE			= "Prefabs/Common/Window/";
	public const string PATH_WINDOW_SETTING			= "Prefabs/Common/Window/Setting/";
	/// <summary>
	/// The building prefab paths below also repeat this prefix as literals instead of referring to
	/// this const.
	/// </summary>
	public const string PATH_BUILDING				= "Prefabs/Building/";
	/// <summary>
	/// This const ends with a slash, and each ATLAS_ constant adds a folder name plus another
	/// slash, for example "Atlas/" + "Item/" gives "Atlas/Item/".
	/// </summary>
	public const string PATH_ATLAS					= "Atlas/";
	
	/**
	 * プレハブ名
	 **/
	// オブジェクトルート
	public const string PREFAB_MY_ISLAND_UI_ROOT 					= "Prefabs/Common/UI Root";
	/// <summary>
	/// Each root path omits a file extension, like every other resource path in this class.
	/// </summary>
	public const string PREFAB_FRIEND_ISLAND_UI_ROOT    			= "Prefabs/Common/FriendUIRoot";
	// 建物
	public const string PREFAB_BUILD_BUILDING 						= "Prefabs/Building/bild_01";
	public const string PREFAB_BUILD_COMPLETE_BUILDING				= "Prefabs/Building/bild_02";
	// 飛行船
	public const string PREFAB_AIRSHIP								= "Prefabs/Building/Airship";
	// 畑畝
	public const string PREFAB_FIELD_RIDGE							= "Prefabs/Crop/hatake";

	// キャラ吹き出し
	public const string PREFAB_CHARA_BALLON 						= "Prefabs/Common/UI/CharaBalloon";
	// 収穫吹き出し
	public const string PREFAB_HARVEST_BALLOON						= "Prefabs/Common/UI/HarvestBalloon";
	// 収穫用ツール
	public const string PREFAB_HARVEST_TOOL							= "Prefabs/Common/UI/HarvestTool";
	// 経験値星
	public const string PREFAB_EXP_STAR 							= "Prefabs/Common/UI/ExpStar";
	// SE付き空アイコン
	public const string PREFAB_EFFECT_ITEM 							= "Prefabs/Common/UI/EffectItem";
	// クエスト報酬支払いエフェクト
	public const string PREFAB_EFFECT_QUEST_CLEAR_PAYMENT			= "Prefabs/Common/UI/EffectQuestClearPayment";
	// ステータス変更サークル
	public const string PREFAB_SELECT_ITEM							= "Prefabs/Common/UI/SelectItemBalloon";
	// 収穫ドロップアイテム
	public const string PREFAB_DROP_ITEM							= "Prefabs/Crop/DropItem";
	// 地上ドロップアイテム
	public const string PREFAB_GROUND_DROP_ITEM                     = "Prefabs/Crop/GroundDropItem";
    // ドットアイコン
	public const string PREFAB_DOT_ICON								= "Prefabs/Common/UI/DotIcon";
	// 残り時間ゲージアイコン
	public const string PREFAB_WAIT_TIME_GAUGE						= "Prefabs/Common/UI/WaitTimeGauge";
	// 工房アイテム
	public const string PREFAB_WORK_SHOP_DROP_ITEM					= "Prefabs/Common/UI/WorkShopDropItem";
	// 移動可能UI
	public const string PREFAB_MOVE_OBJ_UI							= "Prefabs/Common/UI/MoveObjectUI";
	// 移動可能地面
	public const string PREFAB_MOVE_OBJ_GROUND						= "Prefabs/Common/UI/MoveObjectGround";

	// 領地拡張エリア
	public const string PREFAB_EXTEND_AREA 							= PATH_COMMON_BASE + "ExtendArea";
	// 工房取出しエリア
	public const string PREFAB_DROP_WORK_ITEM_AREA					= PATH_COMMON_BASE + "DropWorkItemArea";
	// 宝箱
	public const string PREFAB_TREASURE								= PATH_COMMON_BASE + "Treasure";

	// アナウンス
	public const string PREFAB_ANNOUNCE								= PATH_COMMON_BASE + "UI/Announce";

	// イベント時のオブジェクト
	public const string PREFAB_EVENT_BG								= PATH_COMMON_BASE + "UI/EventBg";

	// 手
	public const string PREFAB_HAND									= PATH_COMMON_BASE + "HAND";

	// ジェイク
	public const string PREFAB_MOON_JAKE							= "Prefabs/Tutorial/MoonJake";

	// 特別画像
	public const string PREFAB_SPECIAL_IMG							= PATH_COMMON_BASE + "UI/SpecialImg";
	
	/**
	 * ウインドウプレハブ名
	 **/
	// 台詞ウインドウ
	public const string PREFAB_TALK_WINDOW							= PATH_RESIDENT_WINDOW_BASE+"TalkWindow";
	// スクロールウィンドウ
	public const string PREFAB_COMMON_SCROLL_WINDOW					= PATH_WINDOW_BASE+"CommonScrollWindow";
	// 共通ウインドウ
	public const string PREFAB_COMMON_WINDOW						= PATH_WINDOW_BASE+"CommonWindow";
	// 共通ストレージウィンドウ
	public const string PREFAB_COMMON_STORAGE_WINDOW				= PATH_WINDOW_BASE+"CommonStorageWindow";

	// 鍵クエストウインドウ
	public const string PREFAB_KEY_QUEST_WINDOW						= PATH_WINDOW_BASE+"KeyQuestWindow";
	// ランダムクエストウインドウ
	public const string PREFAB_RANDOM_QUEST_WINDOW					= PATH_WINDOW_BASE+"RandomQuestWindow";
	// 人クエストウインドウ
	public const string PREFAB_PEOPLE_QUEST_WINDOW					= PATH_WINDOW_BASE+"PeopleQuestWindow";
	// チームクエストウインドウ
	public const string PREFAB_TEAM_QUEST_WINDOW					= PATH_WINDOW_BASE+"TeamQuestWindow";
	// チームクエスト確認ウインドウ
	public const string PREFAB_TEAM_QUEST_CONFIRM_WINDOT			= PATH_WINDOW_BASE+"TeamQuestConfirmWindow";

	// サイロウインドウ
	public const string PREFAB_SILO_WINDOW							= PATH_WINDOW_BASE+"SiloWindow";

	// ストレージウインドウ
	public const string PREFAB_STORAGE_WINDOW						= PATH_WINDOW_BASE+"StorageWindow";


	// ショップウィンドウ
	public const string PREFAB_SHOP_WINDOW							= PATH_WINDOW_BASE+"ShopWindow";
	// レベルアップウインドウ
	public const string PREFAB_LVUP_WINDOW							= PATH_WINDOW_BASE+"LvUpWindow";
	// 工房ウインドウ
	public const string PREFAB_WORK_WINDOW							= PATH_WINDOW_BASE+"WorkWindow";
	// 共通ウインドウ
	public const string PREFAB_WORK_NOTIFY_WINDOW					= PATH_WINDOW_BASE+"WorkNotifyWindow";

	// 共通お知らせウィンドウ
	public const string PREFAB_COMMON_NOTIFY_WINDOW					= PATH_WINDOW_BASE+"CommonNotifyWindow";
	// ストレージ満杯ウィンドウ
	public const string PREFAB_STORAGE_FULL_WINDOW					= PATH_WINDOW_BASE+"StorageFullWindow";

	// 設定ウィンドウ
	public const string PREFAB_SETTING_WINDOW						= PATH_WINDOW_BASE+"SettingWindow";

	// 拡張ウィンドウ
	public const string PREFAB_EXTEND_WINDOW						= PATH_WINDOW_BASE+"ExtendWindow";

	// 釣果ウィンドウ
	public const string PREFAB_FISHING_RESULT_WINDOW				= PATH_WINDOW_BASE+"FishingResultWindow";

	// ほこらウィンドウ
	public const string PREFAB_HOKORA_WINDOW 						= PATH_WINDOW_BASE+"HokoraWindow";

	// 図鑑ウィンドウ
	public const string PREFAB_COLLECTING_WINDOW					= PATH_WINDOW_BASE+"CollectingWindow";
	// 図鑑魚ページ
	public const string PREFAB_COLLECTING_FISH_PAGE					= PATH_WINDOW_BASE+"CollectingFishPage";
	// 図鑑人ページ
	public const string PREFAB_COLLECTING_PEOPLE_PAGE				= PATH_WINDOW_BASE+"CollectingPeoplePage";
	// 図鑑アイテム欄
	public const string PREFAB_COLLECTING_ACHIEVE_ITEM				= PATH_WINDOW_BASE+"CollectingAchieveItem";
	// 図鑑報酬獲得ウィンドウ
	public const string PREFAB_GET_ACHIEVE_WINDOW					= PATH_WINDOW_BASE+"GetAchieveWindow";

	// 標識ウィンドウ
	public const string PREFAB_SIGNPOST_WINDOW						= PATH_WINDOW_BASE+"SignpostWindow";
	// 新着通知ウインドウ
	public const string PREFAB_NEWS_WINDOW							= PATH_WINDOW_BASE+"NewsWindow";
	
	// プレゼントウィンドウ
	public const string PREFAB_PRESENT_WINDOW						= PATH_WINDOW_BASE+"PresentWIndow";

	// 飛脚確認ウィンドウ
	public const string PREFAB_POST_CONFIRM_WINDOW					= PATH_WINDOW_BASE+"PostConfirmWindow";

	// 売却ウィンドウ
	public const string PREFAB_SALE_WINDOW							= PATH_WINDOW_BASE+"SaleWindow";

	// 購入ウィンドウ
	public const string PREFAB_BUY_WINDOW							= PATH_WINDOW_BASE+"BuyWindow";
	
	// 宝箱入手ウィンドウ
	public const string PREFAB_TREASURE_NOTIFY_WINDOW				= PATH_WINDOW_BASE+"TreasureNotifyWindow";

	// Webブラウザウィンドウ
	public const string PREFAB_WEB_VIEW_WINDOW						= PATH_WINDOW_BASE+"WebViewWindow";

	// 通信中メッセージウインドウ
	public const string PREFAB_NETWORK_MESSAGE_WINDOW				= PATH_WINDOW_BASE+"NetworkMessageWindow";

	// フレンド一覧ウィンドウ
	public const string PREFAB_FRIEND_LIST_WINDOW					= PATH_WINDOW_BASE+"FriendListWindow";

	// フレンド検索結果ウィンドウ
	public const string PREFAB_FRIEND_SEARCH_RESULT_WINDOW					= PATH_WINDOW_BASE+"FriendSearchResultWindow";

	// マーケットウィンドウ
	public const string PREFAB_MARKET_WINDOW						= PATH_WINDOW_BASE+"MarketWindow";
	// マーケットストリート数選択ウィンドウ
	public const string PREFAB_MARKET_STREET_SELECT_COUNT_WINDOW	= PATH_WINDOW_BASE+"MarketStreetSelectCountWindow";
	// マーケットストリートキャンセル確認ウィンドウ
	public const string PREFAB_MARKET_STREET_CANCEL_WINDOW			= PATH_WINDOW_BASE+"MarketStreetCancelWindow";
	// マーケットイベントウィンドウ
	public const string PREFAB_MARKET_EVENT_WINDOW					= PATH_WINDOW_BASE+"MarketEventWindow";
	// マーケットNPCの手紙ウィンドウ
	public const string PREFAB_MARKET_NPC_LETTER_WINDOW				= PATH_WINDOW_BASE+"MarketNpcLetterWindow";
	// マーケット金イベント通知ウィンドウ
	public const string PREFAB_MARKET_GOLD_NOTIFY_WINDOW			= PATH_WINDOW_BASE+"MarketGoldNotifyWindow";
	// マーケット共通ウィンドウ
	public const string PREFAB_MARKET_COMMON_WINDOW					= PATH_WINDOW_BASE+"MarketCommonWindow";

	// ネットワークエラーウインドウ
	public const string PREFAB_NETWORK_ERROR_WINDOW					= PATH_WINDOW_BASE+"NetworkErrorWindow";

	// 警告ウィンドウ
	public const string PREFAB_COMMONC_WARNING_WINDOW				= PATH_WINDOW_BASE+"CommonWarningWindow";

	/**
	 * 設定ウィンドウ系
	 **/
	// フレンドコード登録ウィンドウ
	public const string PREFAB_FRIEND_CODE_WINDOW					= PATH_WINDOW_SETTING+"FriendCodeWindow";
	// フレンドコード入力ウィンドウ
	public const string PREFAB_INPUT_CODE_WINDOW 					= PATH_WINDOW_SETTING+"InputCodeWindow";
	// 島名変更ウィンドウ
	public const string PREFAB_CHANGE_ISLAND_NAME_WINDOW 			= PATH_WINDOW_SETTING+"ChangeIslandNameWindow";
	// 引き継ぎウィンドウ
	public const string PREFAB_HAND_OFF_WINDOW 						= PATH_WINDOW_SETTING+"HandOffWindow";
	// プッシュ通知ウィンドウ
	public const string PREFAB_PUSH_WINDOW 							= PATH_WINDOW_SETTING+"PushWindow";

	// チュートリアルウィンドウ
	public const string PREFAB_TUTORIAL_WINDOW						= PATH_WINDOW_BASE+"TutorialWindow";

	// 規約ウィンドウ
	public const string PREFAB_KIYAKU_WINDOW						= PATH_WINDOW_BASE+"KiyakuWindow";

	// ユーザー作成ウィンドウ
	public const string PREFAB_CREATE_USER_WINDOW					= PATH_WINDOW_BASE+"CreateUserWindow";

	// 収穫ブーストキャンペーンウィンドウ
	public const string PREFAB_BOOST_EVENT_WINDOW					= PATH_WINDOW_BASE+"BoostEventWindow";

	// 図鑑スペシャル収穫ウィンドウ
	public const string PREFAB_COLLECTING_SPECIAL_WINDOW			= PATH_WINDOW_BASE+"CollectingSpecialWindow";
	
	// ミニゲーム中断ウィンドウ
	public const string PREFAB_MINI_GAME_ABORT_WINDOW				= PATH_WINDOW_BASE+"MiniGameAbortWindow";	
	
	// ゲーム終了確認ウィンドウ
	public const string PREFAB_EXIT_CONFIRM_WINDOW					= PATH_WINDOW_BASE+"ExitConfirmWindow";	


	// アイテムチップ
	public const string PREFAB_ITEM_TIP								= PATH_WINDOW_BASE+"ItemTip";

	// アイテムツールチップ
	public const string PREFAB_ITEM_TOOLTIP							= PATH_WINDOW_BASE+"ItemToolTip";

	// 注文アイテム
	public const string PREFAB_ORDER_ITEM							= PATH_WINDOW_BASE+"OrderItem";

	// 注文アイテムツールチップ
	public const string PREFAB_ORDER_ITEM_TOOLTIP					= PATH_WINDOW_BASE+"OrderItemToolTip";

	// ショップアイテム
	public const string PREFAB_SHOP_ITEM							= PATH_WINDOW_BASE+"ShopItem";

	// 新着アイテム
	public const string PREFAB_NEW_ITEM								= PATH_WINDOW_BASE+"NewItem";

	// 通知アイテム
	public const string PREFAB_NOTIFY_ITEM							= PATH_WINDOW_BASE+"NotifyItem";

	// 工房ツールチップ
	public const string PREFAB_WORK_TIP								= PATH_WINDOW_BASE+"WorkToolTip";

	// 拡張アイテム
	public const string PREFAB_EXTEND_ITEM							= PATH_WINDOW_BASE+"ExtendItem";

	// 飛脚新着アイテム
	public const string PREFAB_POST_NEWS_ITEM						= PATH_WINDOW_BASE+"PostNewsItem";

	// 飛脚プレゼントアイテム
	public const string PREFAB_POST_PRESENT_ITEM						= PATH_WINDOW_BASE+"PostPresentItem";

	// 販売アイテム
	public const string PREFAB_BUY_ITEM								= PATH_WINDOW_BASE+"BuyItem";

	// ネットフレンドリストアイテム
	public const string PREFAB_FRIEND_LIST_ICON						= PATH_WINDOW_BASE+"FriendListIcon";

	// ネットフレンドリストFBアイテム
	public const string PREFAB_FRIEND_LIST_FB_ICON					= PATH_WINDOW_BASE+"FriendListFbIcon";

	// マーケットアイテム
	public const string PREFAB_MARKET_ITEM							= PATH_WINDOW_BASE+"MarketItem";

	// ユーザー作成ウィンドウ
	public const string PREFAB_TITLE_CREATE_USER					= "Prefabs/Title/CreateUserWindow";

	// 通信尚出口ウィンドウ
	public const string PREFAB_DEBUG_NETWORK_CHECK_WINDOW			= "Prefabs/DebugNetworkCheckWindow";

	// 依頼助け
	public const string PREFAB_FRIEND_HELP							= "Prefabs/Building/FriendHelp";


	// エフェクトパス
	public const string PREFAB_PATH_EFFECT_ROOT						= "Prefabs/Effect/";
	
	// 煙
	public const string PREFAB_SMOKE								= PREFAB_PATH_EFFECT_ROOT + "EffectSmoke";

	// クエストエフェクト
	public const string EFFECT_QUEST_CLEAR							= PREFAB_PATH_EFFECT_ROOT + "EffectQuestClear";

	// レベルアップ
	public const string EFFECT_LV_UP								= PREFAB_PATH_EFFECT_ROOT + "EffectLvUp";

	// 紙吹雪エフェクト
	public const string EFFECT_KAMIFUBUKI							= PREFAB_PATH_EFFECT_ROOT + "EffectKamihubuki";

	// 成長ポイントエフェクト
	public const string EFFECT_GROW_POINT							= PREFAB_PATH_EFFECT_ROOT + "GrowPoint";

	// フェードイン
	public const string EFFECT_FADE_IN								= PREFAB_PATH_EFFECT_ROOT + "FadeIn";

	// フェードアウト
	public const string EFFECT_FADE_OUT								= PREFAB_PATH_EFFECT_ROOT + "FadeOut";

	// キャラクター穴に入る
	public const string EFFECT_CHAR_HOLE_IN							= PREFAB_PATH_EFFECT_ROOT + "CharHoleIn";

	// キャラクター穴から出る
	public const string EFFECT_CHAR_HOLE_OUT						= PREFAB_PATH_EFFECT_ROOT + "CharHoleOut";

	// 地方を渡る
	public const string EFFECT_NEXT_STAGE							= PREFAB_PATH_EFFECT_ROOT + "EffectNextStage";

	// 建設完了
	public const string EFFECT_BUILD_COMPLETE						= PREFAB_PATH_EFFECT_ROOT + "EffectBuildComplete";

	// １色つぶれたパネル
	public const string SCREEN_SOLID_PANEL							= PREFAB_PATH_EFFECT_ROOT + "ScreenSolidPanel";

	// ウキエフェクト
	public const string EFFECT_UKI									= PREFAB_PATH_EFFECT_ROOT + "EffectUki";

	// 魚が釣れた時のヒットエフェクト
	public const string EFFECT_FISH_HIT								= PREFAB_PATH_EFFECT_ROOT + "EffectFishHit";

	// 魚が寄ってくるエフェクト
	public const string EFFECT_FISH_APPROACH						= PREFAB_PATH_EFFECT_ROOT + "EffectFishApproach";

	// 釣り中のエフェクト
	public const string EFFECT_FISHING								= PREFAB_PATH_EFFECT_ROOT + "EffectFishing";

	// 宝箱開け
	public const string EFFECT_TREASURE_OPEN						= PREFAB_PATH_EFFECT_ROOT + "TreasureOpen";

	// ほこら交換
	public const string EFFECT_HOKORA_EXCHANGE						= PREFAB_PATH_EFFECT_ROOT + "HokoraExchange";

	// 鉱石待機エフェクト
	public const string EFFECT_MINE_IDLE							= PREFAB_PATH_EFFECT_ROOT + "EffectMineIdle";

	// 図鑑達成
	public const string EFFECT_ACHIEVE								= PREFAB_PATH_EFFECT_ROOT + "EffectAchieve";

	// お知らせキャラが着地時に出る
	public const string EFFECT_MOVE_END								= PREFAB_PATH_EFFECT_ROOT + "EffectMoveEnd";

	// あんが出てくる
	public const string EFFECT_AN_APPEAR							= PREFAB_PATH_EFFECT_ROOT + "EffectAnAppear";

	// 波紋が広がる
	public const string EFFECT_RIPPLE								= PREFAB_PATH_EFFECT_ROOT + "EffectRipple";

	// マーケット購入時のエフェクト
	public const string EFFECT_MARKET_BUY                           = PREFAB_PATH_EFFECT_ROOT + "EffectMarketBuy";
	
	// 天候エフェクト
	public const string EFFECT_WEATHER                              = PREFAB_PATH_EFFECT_ROOT + "EffectWeather";


	// 画像エフェクト
	public const string PREFAB_PATH_MATERIAL_ROOT					= "Materials/ImageEffect/";
	/// <summary>
	/// The result is "Materials/ImageEffect/CE_Weather". The prefix comes from
	/// PREFAB_PATH_MATERIAL_ROOT even though it points to a materials folder rather than prefabs.
	/// </summary>
	public const string MATERIAL_EFFECT_WEATHER						= PREFAB_PATH_MATERIAL_ROOT + "CE_Weather";

	//アタシススアイテム
	public const string ATLAS_ITEM									= PATH_ATLAS+"Item/";
	//アタシススツール
	public const string ATLAS_TOOL									= PATH_ATLAS+"Tool/";
	//アタシススコモン
	public const string ATLAS_COMMON								= PATH_ATLAS+"Common/";
	//アタシススショップ商品
	public const string ATLAS_SHOP_ITEM								= PATH_ATLAS+"ShopItem/";

	// 地面最大数
	public const	int GROUND_COUNT				= 3;
	
	// 畑エリアの左右の制限
	public static readonly CommonClass.Size FIELD_GROUND_OBJECT_SIZE = new CommonClass.Size(588,800);
	
	// 工房最大棚数
	public const int WORK_SHOP_MAX_RACK_COUNT = 9;
	
	// 工房アイテム作成最大数
	public const int WORK_SHOP_DROP_MAX_COUNT = 30;
	
	// エリア1単位のピクセル数
	public const int AREA_PIXEL_SIZE = 147*2;

	// スタンプ閾値
	public const int FISH_STAMP_BRONZE_RATE = 30;
	/// <summary>
	/// The thresholds rise 30, 60, 90, in the same order as BRONZE, SILVER and GOLD in
	/// CollectingStamp.
	/// </summary>
	public const int FISH_STAMP_SILVER_RATE = 60;
	/// <summary>
	/// A value at or above 90 passes all three thresholds, so a check that picks the highest stamp
	/// has to test GOLD first, or the lower thresholds would match before it.
	/// </summary>
	public const int FISH_STAMP_GOLD_RATE	= 90;

	// ランダムクエストの最大数
	public const	int MAX_RANDOM_QUEST_COUNT 		= 9;

	// 宝箱取得の時間(秒数)
	public const	float MY_ISLAND_TREASURE_INTERVAL		= 1800.0f;		// 自分の島
	/// <summary>
	/// Both islands use the same 1800-second interval, which is 30 minutes; it is a float, so whole
	/// numbers like this need the f suffix.
	/// </summary>
	public const	float FRIEND_ISLAND_TREASURE_INTERVAL	= 1800.0f;		// 友人の島
	// 宝箱を開ける時のオーブ数
	public const	int TREASURE_NORMAL_OPEN_USE_ORB		= 2;
	/// <summary>
	/// A rare chest costs 5 orbs against 2 for a normal one, matching MY_ISLAND_RARE and
	/// MY_ISLAND_NORMAL in TreasureNo.
	/// </summary>
	public const	int TREASURE_RARE_OPEN_USE_ORB			= 5;

	// 最大のマーケット棚
	public const	int MAX_MARKET_RACK_COUNT		= 10;
	// マーケット販売数
	public const	int MAX_MARKET_STREET_SELL_COUNT		= 10;
	// マーケットでもらえるフレンドポイントとピース
	public const	int MARKET_GET_FRIEND_POINT_COUNT	= 1;
	/// <summary>
	/// MARKET_GET_FRIEND_POINT_COUNT is 1 and this value is 10, while MARKET_FRIEND_POINT and
	/// MARKET_PIECE below are both 1.
	/// </summary>
	public const	int MARKET_GET_PIECE_COUNT			= 10;
	public const	int MARKET_FRIEND_POINT				= 1;
	public const	int MARKET_PIECE					= 1;

	/***
	 * 定数
	 **/
	// アイテム最大所持数
	public const int		MAX_ITEM_STORAGE_COUNT		= 9999;
	/// <summary>
	/// The per-item limit of 999 is one tenth of the 9999 storage limit on the line above.
	/// </summary>
	public const int		MAX_ITEM_COUNT				= 999;
	// 経験値最大所持数
	public const int		MAX_EXP						= 100000000;
	// 孵化アイテム空きスペースの中のアイテムサイズ係数
	public const float 		WORK_SHOP_DROP_ITEM_SIZE	= 0.8f;
	// クエスト報酬ドロップアイテム空きスペースの中のアイテムサイズ係数
	public const float 		DROP_ITEM_SIZE				= 0.84f;
	// ランダムクエスト冷却時間(発生してない作物の数)
	public const int		RANDOM_QUEST_COOL_TIME		= 599;

	// 救助の種類
	public const int		RESCUE_PRESENT_TYPE			= 7;

	// 地面の宝箱を落としていく時間感覚（秒）
	public const int		TREASURE_DROP_INTERVAL		= 30;

	// 畑の最大数
	public const int		MAX_FIELD_GROUND_COUNT		= 10;
	// 畑の開放単位
	public const int		FIELD_GROUND_OPEN_UNIT		= 2;

	// クエストタイプ
	public enum QuestStatus
	{
		/// <summary>
		/// NONE is 0, so a QuestStatus field that was never assigned reads as NONE.
		/// </summary>
		NONE,
		NORMAL,			// クエスト発生中
		COOL_TIME,		// クールタイム
	}

	/**
	 * ID
	 **/
	// 鍵クエスト
	public const string ID_KEY_QUEST							= "1010";
	// 人クエスト
	public const string ID_PEOPLE_QUEST							= "1020";
	// ランダムクエスト
	public const string ID_RANDOM_QUEST							= "1030";
	// ランダムクエストグループ
	public const string ID_RANDOM_QUEST_BUNDLE					= "1035";
	// チームクエスト
	public const string ID_TEAM_QUEST							= "1040";

	// 孵化（新品種）
	public const string ID_HOUSE_BUILD_COMPLETE					= "30501000";

	//メリア工房ID
	public const string ID_WORK_SHOP 							= "20310013";
	//ソー工房ID
	public const string ID_HOUSE 								= "20310010";

	//ホームID
	public const string ID_HOME 								= "20000001";
	//ストレージID
	public const string ID_STORAGE								= "20000002";
	//サイロID
	public const string ID_SILO									= "20000003";

	// 雨の鍵
	public const string ITEM_113								= "2022065001";
	// 雪の鍵
	public const string ITEM_114								= "2022065002";
	// 風の鍵
	public const string ITEM_115								= "2022065003";

	// ツルハシ
	public const string TOOL_AXE								= "2024002901";
	// 鎌
	public const string TOOL_SICKLE								= "2000000011";
	// はさみ
	public const string TOOL_SCISSORS							= "2000000012";
	// 笛
	public const string TOOL_WHISTLE							= "2000000013";
	// 助け呼びかけ
	public const string TOOL_HELP_BOARD							= "2000000014";

	// 畑畝ID
	public const string FIELD_RIDGE_ID							= "2030001001";

	// オーブ
	public const string ITEM_FREE_ORB							= "2000000001";
	/// <summary>
	/// Item IDs are strings, so they must be compared with string equality; numeric ordering or
	/// parsing does not apply to them.
	/// </summary>
	public const string ITEM_ORB								= "2000000000";
	// ゴールド
	public const string ITEM_GOLD								= "2000000002";
	// ピース
	public const string ITEM_PIECE								= "2025002901";

	// 装飾
	public const string ITEM_DECORATION							= "2032001";

	// マーケットストア
	public const string ITEM_MARKET_STORE						= "2000000401";
	// マーケットストリート
	public const string ITEM_MARKET_STREET						= "2000000402";


	/***
	 * Layer
	 **/
	// デフォルトレイヤー
	public const int LAYER_DEFAULT					= 0;
	// UIレイヤー
	public const int LAYER_UI						= 5;


	/***
	 * 描画順
	 **/
	// 建物の描画順
	public const int RENDER_QUEUE_BUILDING			= 3100;


	/***
	 * Animation
	 **/
	// メインアニメーション
	public const string TAKE001						= "Take 001";


	/*** 
	 * Color
	 **/
	// テキスト文字オーバーのデフォ色
	public const string	COLOR_RED					= "[FF4600]";
	// inspector表示より色落とし
	public const string	COLOR_BROWN					= "[4C2408]";
	// テキストデフォ色
	public const string	COLOR_WHITE					= "[FFFFFF]";
	// テキスト着せ替え色
	public const string	COLOR_BOOST					= "[C200EC]";

	// 画像参照
	// アクティブボタン
	public const string SPRITE_ACTIVE_BTN			= "btt_L_base_gr";
	// ノットアクティブボタン
	public const string SPRITE_NOT_ACTIVE_BTN		= "btt_L_base_bk";
	// ノットアクティブドット
	public const string SPRITE_NOT_ACTIVE_DOT		= "itm_fuki_pmk_0";
	// アクティブドット
	public const string SPRITE_ACTIVE_DOT			= "itm_fuki_pmk_1";


	//アクションで使用するアイテムのリスト
	//種
	public static readonly string[] ACTION_ITEM_SEED =
	{ 
		"2010011002",
		"2010011004",
		"2010011005",
		"2010011006",
		"2010011007",
		"2010011010",
		"2010011012",
		"2010011013",
		"2010011014"
	};
	//釣り
	public static readonly string[] ACTION_ITEM_FISHING =
	{ 
		ITEM_113,
		ITEM_114,
		ITEM_115
	};
	//採掘
	public static readonly string[] ACTION_ITEM_MINING =
	{ 
		"2024002902",
		"2024002903",
		"2022061003",
	};
	//伐採
	public static readonly string[] ACTION_ITEM_TREE =
	{ 
		TOOL_AXE
	};
	//採集
	public static readonly string[] ACTION_ITEM_COLLECT =
	{ 
		"2022061001",
		"2022061002"
	};

	// 図鑑報酬
	public enum AchieveAction
	{
		/// <summary>
		/// PLANT is fixed at 0, and every later member counts up by one to FRIEND_RESCUE at 31.
		/// Inserting a member in the middle would shift the numbers of all the members after it.
		/// </summary>
		PLANT		= 0,
		COLLECTING,
		LOGGING,
		MINING,
		FISHING,
		CRAFT,
		COOKING,
		MARKET_SELL_COUNT,
		MARKET_SELL_GOLD,
		KEY_QUEST_CLEAR,
		PEOPLE_QUEST_CLEAR,
		RANDOM_QUEST_CLEAR,
		TEAM_QUEST_CLEAR,
		/// <summary>
		/// The fourteen FRIEND_CHAR members take the values 13 to 26, so FRIEND_CHARnn equals 12 +
		/// nn; for example, FRIEND_CHAR05 is 17.
		/// </summary>
		FRIEND_CHAR01,
		FRIEND_CHAR02,
		FRIEND_CHAR03,
		FRIEND_CHAR04,
		FRIEND_CHAR05,
		FRIEND_CHAR06,
		FRIEND_CHAR07,
		FRIEND_CHAR08,
		FRIEND_CHAR09,
		FRIEND_CHAR10,
		FRIEND_CHAR11,
		FRIEND_CHAR12,
		FRIEND_CHAR13,
		FRIEND_CHAR14,
		/// <summary>
		/// EXTEND_AREA follows FRIEND_CHAR14 and is 27, with EXTEND_STORAGE 28, COLLECT_FISH 29 and
		/// BUY_DECORATION 30.
		/// </summary>
		EXTEND_AREA,
		EXTEND_STORAGE,
		COLLECT_FISH,
		BUY_DECORATION,
		FRIEND_RESCUE,
	}

	/// <summary>
	/// MATERIAL is 0 and QUEST is 1.
	/// </summary>
	public enum NotifyKind
	{
		MATERIAL,
		QUEST,
	}

	// 交換タイプ
	public enum TreasureNo
	{
		/// <summary>
		/// Numbering starts at 1, so MY_ISLAND_RARE is 2 and FRIEND_ISLAND_NORMAL is 3, while
		/// default(TreasureNo), which is 0, names no member.
		/// </summary>
		MY_ISLAND_NORMAL = 1,
		MY_ISLAND_RARE,
		FRIEND_ISLAND_NORMAL,
	}

	// 建物の状態
	public enum BuildingStatus
	{
		NORMAL,		// 通常
		BUILD,		// 建築中
		OPEN_WAIT,	// 解凍待ち
		/// <summary>
		/// NONE and OPEN are aliases of NORMAL, which is 0. A switch cannot list two of these names
		/// as separate case labels, and ToString on 0 may return any one of the three names.
		/// </summary>
		NONE = NORMAL, OPEN = NORMAL,	// 通常（開放済み）
	}

	/// <summary>
	/// GOLD is 0 and ORB is 1, the same numbers GOLD and ORB have in BuyKind.
	/// </summary>
	public enum PayType
	{
		GOLD,
		ORB,
	}


	// 依頼対象
	public enum ItemType
	{
		/// <summary>
		/// The members run 0 to 9 with no gaps. ItemKind uses the same numbers for its matching
		/// kinds 0 to 7 and for SYSTEM at 9, but has nothing at 8, where this enum has BY_PRODUCT.
		/// </summary>
		CROP_ITEM,	// 栽培アイテム
		COLLECTING_ITEM,	// 採集アイテム
		LOGGING_ITEM,	// 伐採アイテム
		FISHING_ITEM,	// 釣りアイテム
		MINING_ITEM,	// 採掘アイテム
		CRAFT_ITEM,		// 加工アイテム
		COOKING_ITEM,	// 調理アイテム
		RARE_ITEM,		// 珍味アイテム
		BY_PRODUCT,		// 副産物
		SYSTEM_ITEM,	// システムアイテム
	}

	// プレゼントの種類
	public enum PresentKind {
		/// <summary>
		/// NONE is fixed at 0, so an unassigned PresentKind reads as NONE, and DECORATION ends the
		/// list at 5.
		/// </summary>
		NONE = 0,
		GOLD,			// ゴールド
		ORB,			// オーブ
		PIECE,			// ピース
		ITEM,			// アイテム
		DECORATION,		// 装飾
	}

	// 地面種類
	public enum GroundType
	{
		NONE,
		FIELD,				// 畑
		ACTION_POINT,		// それ以外
		/// <summary>
		/// DEFAULT and NORMAL are both 0, like NONE, so a value read as NONE is also equal to
		/// DEFAULT and NORMAL.
		/// </summary>
		DEFAULT = NONE, NORMAL = NONE,	// 空き地
	}

	// 作物成長状態
	public enum CropGrowStatus
	{
		/// <summary>
		/// GROW is 0 and therefore the default value, while WAIT, though it is described as the
		/// stage before growing, is last at 4. This numeric order does not follow the growth
		/// sequence.
		/// </summary>
		GROW,		// 成長中
		COMPLETE,	// 収穫
		DESTROY,	// 枯れ状態
		DEATH,		// 生命体の場合の死
		WAIT,		// 成長準備中
	}

	// 建物の種類
	public enum	BuildType
	{
		NONE,		// なし
		BUILDING,	// 建物（1x1）
		TREE,		// ツリー（1x2 or 2x2）
		/// <summary>
		/// DEFAULT equals NONE, which is 0, while BUILDING is 1 and TREE is 2.
		/// </summary>
		DEFAULT = NONE,	// 空き
	}

	// 島の種類
	public enum IslandKind
	{
		MY_ISLAND,
		FRIEND_ISLAND,
		/// <summary>
		/// HOME and LEGINA_ISLAND are 0, the same as MY_ISLAND, and FRIEND_ISLAND is 1, so only two
		/// distinct values exist.
		/// </summary>
		HOME = MY_ISLAND, LEGINA_ISLAND = MY_ISLAND,	// 自分の島
	}

	/// <summary>
	/// Numbering starts at 1, giving GROUND 1, BUILDING 2 and DECORARION 3, and 0 names no member.
	/// </summary>
	public enum MoveType
	{
		GROUND = 1,
		BUILDING,
		DECORARION,
	}

	/// <summary>
	/// The members run from 0 for EXP to 5 for POST.
	/// </summary>
	public enum MoveUIObjectKind
	{
		EXP,
		GOLD,
		ORB,
		PIECE,
		STOCK,
		POST,
	}

	// ショップ種類
	public enum ShopKind
	{
		/// <summary>
		/// This enum also starts at 1, but here BUILDING is 1 and DECORARION is 3, while in
		/// MoveType BUILDING is 2. Casting between the two by number therefore does not map the
		/// names one to one.
		/// </summary>
		BUILDING = 1,
		CROP,
		DECORARION,
	}

	// 購入時に種類
	public enum BuyKind
	{
		/// <summary>
		/// PIECE is 2 and ITEM is 3; the first two members share their numbers with PayType.
		/// </summary>
		GOLD,
		ORB,
		PIECE,
		ITEM,
	}
	
	// デイタイム
	public enum DayTime
	{
		DAYTIME,
		NIGHT,
		/// <summary>
		/// MORNING is an alias of DAYTIME at 0, so only DAYTIME and NIGHT are distinct values.
		/// </summary>
		MORNING = DAYTIME,
	}

	// 釣果スタンプ
	public enum CollectingStamp
	{
		/// <summary>
		/// NONE is 0, so a fish without a stamp needs no assignment, and GOLD is the highest value
		/// at 3.
		/// </summary>
		NONE,
		BRONZE,
		SILVER,
		GOLD,
		
	}

	// マーケットアイテム状態
	public enum MarketItemStatus
	{
		EMPTY,
		SELL,
		BUY,
		/// <summary>
		/// NONE is an alias of EMPTY at 0, so a new, unassigned status counts as empty.
		/// </summary>
		NONE = EMPTY,
	}

	// アクションアイテム種類（SelectItemBalloonのitemKind：0種 2釣り 3採掘 4伐採 5採集）
	public enum ItemKindKey
	{
		/// <summary>
		/// Nothing is numbered 1, so casting 1 to this enum gives an unnamed value and
		/// Enum.IsDefined returns false for it. The five names match the five ACTION_ITEM_ arrays
		/// above.
		/// </summary>
		SEED,
		FISHING = 2,
		MINING,
		TREE,
		COLLECT,
	}
	
	// アイテム種類（マスターのkind）
	public enum ItemKind { CROP, GATHERING, FELLING, FISHING, MINING, PROCESSING, COOKING, RARE, SYSTEM = 9 }

	// セーブの種類（SavePlayerDataのeditType）
	public static class SAVE_NONCE { public const int PLAYER_DATA = 0; }

	// 天気
	public enum Weather
	{
		/// <summary>
		/// NONE is last at 4, so default(Weather) is SUNNY, not NONE, and a Weather field that was
		/// never assigned reads as sunny.
		/// </summary>
		SUNNY,
		RAINY,
		LIGHTNING_STORM,
		CLOUDY,
		NONE,		// 天候なし
	}
}
