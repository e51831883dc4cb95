/*
 * Holds the game's fixed identifiers as public string constants: tutorial step ids, tutorial
 * target names and item ids, system and UI ids, character ids, building level ids, area gate and
 * expansion ids, and shop tab ids. Callers read the fields by name and compare against them;
 * nothing here computes anything. Most values are ten-digit numeric strings, and a few are plain
 * names. Five static readonly arrays repeat groups of the individual constants in order, so a
 * caller can pick an id by position instead of naming each one. Several ids appear under two names
 * with the same value.
 */
using UnityEngine;

/// <summary>
/// Every member is a public const string or a public static readonly string array, so callers read
/// them through the class name and never need an instance. Const values are copied into each caller
/// at compile time, so changing one means rebuilding every assembly that uses it.
/// </summary>
public class CommonConstSystem
{
	/// <summary>
	/// Tutorial step ids all start with "30151" and no two are equal. Declaration order is not
	/// numeric order, so do not assume that a later field has a larger value.
	/// </summary>
	public const string TUTORIAL_HARVEST_CROP = "3015100000";
	public const string TUTORIAL_QUEST_DELIVERY = "3015100001";
	public const string TUTORIAL_MYSTERY_METER = "3015100002";
	public const string TUTORIAL_BUY_FIELD_RIDGE = "3015100010";
	public const string TUTORIAL_PLANT_SEED = "3015100011";
	/// <summary>
	/// This id, "3015100003", sits numerically between MYSTERY_METER ("...002") and BUY_FIELD_RIDGE
	/// ("...010"), although it is declared after PLANT_SEED ("...011").
	/// </summary>
	public const string TUTORIAL_HARVEST_CROP2 = "3015100003";
	public const string TUTORIAL_TIME_SHORT_CUT = "3015100012";
	public const string TUTORIAL_FISHING = "3015100020";
	public const string TUTORIAL_BUILD = "3015100030";
	public const string TUTORIAL_BUILD_OPEN = "3015100031";
	public const string TUTORIAL_COLLECTING = "3015100040";
	public const string TUTORIAL_COLLECTING_GET = "3015100041";
	public const string TUTORIAL_COLLECTING2 = "3015100042";
	public const string TUTORIAL_COLLECTING_GET2 = "3015100043";
	public const string TUTORIAL_LOGGING = "3015100050";
	public const string TUTORIAL_MINING = "3015100060";
	public const string TUTORIAL_KEY_QUEST = "3015100071";
	public const string TUTORIAL_KEY_QUEST_ORDER = "3015100074";
	public const string TUTORIAL_PEOPLE_QUEST = "3015100080";
	public const string TUTORIAL_BUILD_MARKET = "3015100081";
	public const string TUTORIAL_FRIEND_POINT = "3015100082";
	public const string TUTORIAL_RANDOM_QUEST = "3015100090";
	public const string TUTORIAL_TEAM_QUEST = "3015100100";
	public const string TUTORIAL_CRAFTING = "3015100110";
	public const string TUTORIAL_CRAFTING_SHORT_CUT = "3015100111";
	public const string TUTORIAL_COOKING = "3015100120";
	public const string TUTORIAL_MARKET_SHOP = "3015100130";
	public const string TUTORIAL_MARKET_STREET = "3015100140";
	public const string TUTORIAL_EXTEND_AREA = "3015100150";
	public const string TUTORIAL_EXTEND_SILO = "3015100160";
	public const string TUTORIAL_EXTEND_STORAGE = "3015100161";
	public const string TUTORIAL_HOKORA = "3015100170";
	public const string TUTORIAL_TREE = "3015100180";
	public const string TUTORIAL_MOVE_FOREST = "3015100190";
	public const string TUTORIAL_MOVE_TOWN = "3015100200";
	public const string TUTORIAL_BUILD_HOUSE = "3015100210";
	public const string TUTORIAL_BUY_GATE = "3015100220";
	public const string TUTORIAL_MOVE_AREA1 = "3015100240";
	public const string TUTORIAL_MOVE_AREA2 = "3015100250";
	public const string TUTORIAL_MOVE_AREA3 = "3015100260";
	public const string TUTORIAL_MOVE_AREA4 = "3015100270";
	public const string TUTORIAL_MOVE_AREA5 = "3015100280";
	public const string TUTORIAL_HOKORA_TAP = "3015100290";
	public const string TUTORIAL_MOON_JAKE = "3015100300";
	/// <summary>
	/// This value differs from the other tutorial ids at its seventh digit ("3015101301" against
	/// "301510xxxx"), so a prefix test on "301510" would not match it.
	/// </summary>
	public const string TUTORIAL_GAMELOOP = "3015101301";
	
	/// <summary>
	/// These values mix letters and digits instead of following the ten-digit id format above, so
	/// they cannot be parsed as numbers the way the ids can.
	/// </summary>
	public const string TUTORIAL_FIELDRIDGE_NAME1 = "FieldRidgeR030";
	public const string TUTORIAL_COLLECTING_POINT_NAME = "s-f2";
	public const string TUTORIAL_COLLECTING_POINT_NAME2 = "s-f1";
	public const string TUTORIAL_BUILD_NAME = "mach15";
	public const string TUTORIAL_BUILD_HOUSE_NAME = "house_04_01";
	
	/// <summary>
	/// Tutorial item ids start with "20", which keeps them apart from the "3015" tutorial step ids
	/// and the "60" system ids in this class.
	/// </summary>
	public const string TUTORIAL_ITEM_HOUSE04 = "2031001010";
	public const string TUTORIAL_ITEM_MACH15 = "2031001315";
	public const string TUTORIAL_ITEM_SEED = "2010011005";
	public const string TUTORIAL_ITEM_COLLECTING_TOOL = "2022061001";
	public const string TUTORIAL_ITEM_COLLECTING_TOOL2 = "2022061002";
	public const string TUTORIAL_ITEM_FOREST_GATE = "2031001401";
	
	/// <summary>
	/// These three ids fall in the "60100000xx" range, the same range as SHOW_TEAM_QUEST, NEWS and
	/// PRESENT further down.
	/// </summary>
	public const string SYSTEM_TIME = "6010000020";
	public const string SYSTEM_WEATHER = "6010000021";
	public const string SYSTEM_MOVE_AREA = "6010000022";
	
	/// <summary>
	/// These three values are identical to SYSTEM_KEY_QUEST, SYSTEM_PEOPLE_QUEST and
	/// SYSTEM_RANDOM_QUEST. An equality test cannot tell the paired names apart, and one switch
	/// statement cannot use both names of a pair as case labels because C# rejects duplicate
	/// constant cases.
	/// </summary>
	public const string SYSTEM_SHOW_KEY_QUEST = "6010200002";
	public const string SYSTEM_SHOW_PEOPLE_QUEST = "6010200003";
	public const string SYSTEM_SHOW_RANDOM_QUEST = "6010200004";
	
	/// <summary>
	/// Unlike the three SHOW_ ids above, this one is not equal to its non-SHOW partner.
	/// SYSTEM_TEAM_QUEST is "6010200005", and this is "6010000026".
	/// </summary>
	public const string SYSTEM_SHOW_TEAM_QUEST = "6010000026";
	public const string SYSTEM_NEWS = "6010000027";
	public const string SYSTEM_PRESENT = "6010000028";

	/// <summary>
	/// A static readonly array instead of const, because C# allows const only for primitive and
	/// string values, not arrays. It holds the same 16 values as SYSTEM_CHAR_01 to SYSTEM_CHAR_16,
	/// in that order, so index i is SYSTEM_CHAR_(i+1). For example, [0] is "6030000001" and [15] is
	/// "6030000016". Length is 16, because the trailing comma adds no element. Keep this array and
	/// the named constants in step when editing either.
	/// </summary>
	public static readonly string[] SYSTEM_CHAR_LIST = {
		"6030000001", "6030000002", "6030000003", "6030000004", "6030000005", "6030000006", "6030000007", "6030000008",
		"6030000009", "6030000010", "6030000011", "6030000012", "6030000013", "6030000014", "6030000015", "6030000016",
	};

	/// <summary>
	/// Holds the 14 values of SYSTEM_MY_SHOP_CHAR_01 to _14 in order, so index 13 is "6065001014",
	/// the last valid index.
	/// </summary>
	public static readonly string[] SYSTEM_MY_SHOP_CHAR_LIST = {
		"6065001001", "6065001002", "6065001003", "6065001004", "6065001005", "6065001006", "6065001007",
		"6065001008", "6065001009", "6065001010", "6065001011", "6065001012", "6065001013", "6065001014",
	};

	/// <summary>
	/// Holds the three home building level ids, so index = level - 1. For example, [2] is
	/// SYSTEM_HOME_BUILDING_LV03, "6070100003".
	/// </summary>
	public static readonly string[] SYSTEM_HOME_LIST = {
		"6070100001", "6070100002", "6070100003",
	};

	/// <summary>
	/// Holds the five storage building level ids, LV01 to LV05. Index 4 is "6070200015", and index
	/// 5 would throw IndexOutOfRangeException.
	/// </summary>
	public static readonly string[] SYSTEM_STORAGE_LIST = {
		"6070200011", "6070200012", "6070200013", "6070200014", "6070200015",
	};

	/// <summary>
	/// Holds the five silo building level ids in level order, so [0] is "6070200051" (LV01) and [4]
	/// is "6070200055" (LV05).
	/// </summary>
	public static readonly string[] SYSTEM_SILO_LIST = {
		"6070200051", "6070200052", "6070200053", "6070200054", "6070200055",
	};
	

	/// <summary>
	/// Ids in the "60101000xx" range, numbered 01 to 06 in declaration order.
	/// </summary>
	public const string SYSTEM_UI_STORAGE = "6010100001";
	public const string SYSTEM_UI_GOLD = "6010100002";
	public const string SYSTEM_UI_ORB = "6010100003";
	public const string SYSTEM_UI_PIECE = "6010100004";
	public const string SYSTEM_UI_SHOP = "6010100005";
	public const string SYSTEM_UI_MENU = "6010100006";
	
	/// <summary>
	/// Ids in the "60101001xx" range, numbered 01 to 08 in declaration order.
	/// </summary>
	public const string SYSTEM_UI_MAP = "6010100101";
	public const string SYSTEM_UI_QUEST = "6010100102";
	public const string SYSTEM_UI_FRIEND = "6010100103";
	public const string SYSTEM_UI_RECOMMEND = "6010100104";
	public const string SYSTEM_UI_FAVORITE = "6010100105";
	public const string SYSTEM_UI_FOLLOWER = "6010100106";
	public const string SYSTEM_UI_SEARCH_ISLAND = "6010100107";
	public const string SYSTEM_UI_SETTING = "6010100108";
	
	/// <summary>
	/// Setting ids in the "60101002xx" range, numbered 01 to 08 in declaration order.
	/// </summary>
	public const string SYSTEM_SETTING_CHANGE_ISLAND_NAME = "6010100201";
	public const string SYSTEM_SETTING_DATA_HIKITSUGI = "6010100202";
	public const string SYSTEM_SETTING_FACEBOOK = "6010100203";
	public const string SYSTEM_SETTING_HELP = "6010100204";
	public const string SYSTEM_SETTING_BGM = "6010100205";
	public const string SYSTEM_SETTING_SE = "6010100206";
	public const string SYSTEM_SETTING_PUSH_LOCAL = "6010100207";
	public const string SYSTEM_SETTING_PUSH_SERVER = "6010100208";

	/// <summary>
	/// Ids in the "60102000xx" range. The first three duplicate the SYSTEM_SHOW_ constants declared
	/// above.
	/// </summary>
	public const string SYSTEM_KEY_QUEST = "6010200002";
	public const string SYSTEM_PEOPLE_QUEST = "6010200003";
	public const string SYSTEM_RANDOM_QUEST = "6010200004";
	/// <summary>
	/// "6010200005" is used only by this name in the class; no SHOW_ constant shares it.
	/// </summary>
	public const string SYSTEM_TEAM_QUEST = "6010200005";
	public const string SYSTEM_EVENT = "6010200006";
	public const string SYSTEM_EVENT_TALK = "6010200007";
	public const string SYSTEM_MYSTERY_METER = "6010200008";
	public const string SYSTEM_MARKET = "6010200009";
	/// <summary>
	/// Declared between MARKET ("...009") and COLLECT_PEOPLE ("...010") even though its value,
	/// "...044", belongs with the "...040" to "...049" group further down. Searching by value order
	/// will not find it there.
	/// </summary>
	public const string SYSTEM_MARKET_STREET = "6010200044";
	public const string SYSTEM_COLLECT_PEOPLE = "6010200010";
	public const string SYSTEM_COLLECT_ACHIEVE = "6010200011";
	public const string SYSTEM_COLLECT_FISH = "6010200012";
	public const string SYSTEM_TREASURE = "6010200013";
	public const string SYSTEM_HOKORA = "6010200014";
	public const string SYSTEM_ACHIEVE = "6010200015";
	public const string SYSTEM_FIELDRIDGE = "6010200016";
	public const string SYSTEM_TREE = "6010200017";
	public const string SYSTEM_HARVEST = "6010200018";
	public const string SYSTEM_HARVEST_TREE = "6010200019";
	public const string SYSTEM_FISHING = "6010200020";
	public const string SYSTEM_COLLECTING = "6010200021";
	public const string SYSTEM_LOGGING = "6010200022";
	public const string SYSTEM_MINING = "6010200023";
	public const string SYSTEM_CRAFTING = "6010200024";
	public const string SYSTEM_COOKING = "6010200025";
	public const string SYSTEM_RARE_DROP = "6010200026";
	public const string SYSTEM_PRODUCT_DROP = "6010200027";
	public const string SYSTEM_BUILDING = "6010200028";
	public const string SYSTEM_STORAGE = "6010200029";
	public const string SYSTEM_SILO = "6010200030";
	public const string SYSTEM_DECORATION = "6010200031";
	public const string SYSTEM_AREA_HOME = "6010200032";
	public const string SYSTEM_AREA_FOREST = "6010200033";
	public const string SYSTEM_AREA_TOWN = "6010200034";
	public const string SYSTEM_AREA_BEACH = "6010200035";
	public const string SYSTEM_AREA_MINE = "6010200036";
	public const string SYSTEM_AREA_REMAINS = "6010200037";
	public const string SYSTEM_AREA_MAP = "6010200038";

	/// <summary>
	/// Declared on its own, but "6010200039" follows AREA_MAP ("...038") in sequence.
	/// </summary>
	public const string SYSTEM_EXTEND_AREA = "6010200039";

	/// <summary>
	/// These three ids, "...040" to "...042", together with MARKET_STREET ("...044") and the block
	/// below ("...045" to "...049"), make up the "601020004x" group. "...043" is not used by any
	/// field in this class.
	/// </summary>
	public const string SYSTEM_OPERATION_EVENT = "6010200040";
	public const string SYSTEM_EVENT_QUEST = "6010200041";
	public const string SYSTEM_BOOST_EVENT = "6010200042";
	
	/// <summary>
	/// This id has the "6070600" prefix of the building id family instead of the "6010200" prefix
	/// of its neighbours, so a range check over "60102000xx" to "60102000xx" would not include it.
	/// </summary>
	public const string SYSTEM_SIGNPOST = "6070600013";
	public const string SYSTEM_MYSTERY_QUEST = "6010200045";
	public const string SYSTEM_MINI_GAME = "6010200046";
	public const string SYSTEM_MARKET_EVENT = "6010200047";
	public const string SYSTEM_MARKET_STREET_EVENT = "6010200048";
	public const string SYSTEM_BOTTLE_EVENT = "6010200049";

	/// <summary>
	/// These two values are their own field names, not numeric ids. Comparisons against them match
	/// only that exact text.
	/// </summary>
	public const string SYSTEM_WORKSHOP_WINDOW = "SYSTEM_WORKSHOP_WINDOW";
	public const string SYSTEM_HOUSE_CLICK = "SYSTEM_HOUSE_CLICK";

	/// <summary>
	/// Ids in the "60103000xx" range, numbered 01 to 05 in declaration order.
	/// </summary>
	public const string SYSTEM_FRIEND = "6010300001";
	public const string SYSTEM_ISLAND_VISIT = "6010300002";
	public const string SYSTEM_FACEBOOK = "6010300003";
	public const string SYSTEM_FRIEND_FELLING = "6010300004";
	public const string SYSTEM_IINE = "6010300005";

	/// <summary>
	/// These 16 named ids repeat the entries of SYSTEM_CHAR_LIST. Use the names for a fixed
	/// character and the array for looping or indexing.
	/// </summary>
	public const string SYSTEM_CHAR_01 = "6030000001";
	public const string SYSTEM_CHAR_02 = "6030000002";
	public const string SYSTEM_CHAR_03 = "6030000003";
	public const string SYSTEM_CHAR_04 = "6030000004";
	public const string SYSTEM_CHAR_05 = "6030000005";
	public const string SYSTEM_CHAR_06 = "6030000006";
	public const string SYSTEM_CHAR_07 = "6030000007";
	public const string SYSTEM_CHAR_08 = "6030000008";
	public const string SYSTEM_CHAR_09 = "6030000009";
	public const string SYSTEM_CHAR_10 = "6030000010";
	public const string SYSTEM_CHAR_11 = "6030000011";
	public const string SYSTEM_CHAR_12 = "6030000012";
	public const string SYSTEM_CHAR_13 = "6030000013";
	public const string SYSTEM_CHAR_14 = "6030000014";
	public const string SYSTEM_CHAR_15 = "6030000015";
	public const string SYSTEM_CHAR_16 = "6030000016";

	/// <summary>
	/// These 14 named ids repeat the entries of SYSTEM_MY_SHOP_CHAR_LIST, in the same order.
	/// </summary>
	public const string SYSTEM_MY_SHOP_CHAR_01 = "6065001001";
	public const string SYSTEM_MY_SHOP_CHAR_02 = "6065001002";
	public const string SYSTEM_MY_SHOP_CHAR_03 = "6065001003";
	public const string SYSTEM_MY_SHOP_CHAR_04 = "6065001004";
	public const string SYSTEM_MY_SHOP_CHAR_05 = "6065001005";
	public const string SYSTEM_MY_SHOP_CHAR_06 = "6065001006";
	public const string SYSTEM_MY_SHOP_CHAR_07 = "6065001007";
	public const string SYSTEM_MY_SHOP_CHAR_08 = "6065001008";
	public const string SYSTEM_MY_SHOP_CHAR_09 = "6065001009";
	public const string SYSTEM_MY_SHOP_CHAR_10 = "6065001010";
	public const string SYSTEM_MY_SHOP_CHAR_11 = "6065001011";
	public const string SYSTEM_MY_SHOP_CHAR_12 = "6065001012";
	public const string SYSTEM_MY_SHOP_CHAR_13 = "6065001013";
	public const string SYSTEM_MY_SHOP_CHAR_14 = "6065001014";

	/// <summary>
	/// Same values as SYSTEM_HOME_LIST. The level number is the final digit, so LV02 is
	/// "6070100002" and SYSTEM_HOME_LIST[1].
	/// </summary>
	public const string SYSTEM_HOME_BUILDING_LV01 = "6070100001";
	public const string SYSTEM_HOME_BUILDING_LV02 = "6070100002";
	public const string SYSTEM_HOME_BUILDING_LV03 = "6070100003";

	/// <summary>
	/// Same values as SYSTEM_STORAGE_LIST: "6070200011" for LV01 up to "6070200015" for LV05.
	/// </summary>
	public const string SYSTEM_STORAGE_BUILDING_LV01 = "6070200011";
	public const string SYSTEM_STORAGE_BUILDING_LV02 = "6070200012";
	public const string SYSTEM_STORAGE_BUILDING_LV03 = "6070200013";
	public const string SYSTEM_STORAGE_BUILDING_LV04 = "6070200014";
	public const string SYSTEM_STORAGE_BUILDING_LV05 = "6070200015";
	
	/// <summary>
	/// Same values as SYSTEM_SILO_LIST: "6070200051" for LV01 up to "6070200055" for LV05. They
	/// share the "60702000" prefix with the storage ids but never equal them.
	/// </summary>
	public const string SYSTEM_SILO_BUILDING_LV01 = "6070200051";
	public const string SYSTEM_SILO_BUILDING_LV02 = "6070200052";
	public const string SYSTEM_SILO_BUILDING_LV03 = "6070200053";
	public const string SYSTEM_SILO_BUILDING_LV04 = "6070200054";
	public const string SYSTEM_SILO_BUILDING_LV05 = "6070200055";

	/// <summary>
	/// These two tab ids share the "607020" prefix with the storage and silo building ids but end
	/// in "111" and "112", so they collide with none of the level ids.
	/// </summary>
	public const string SYSTEM_STORAGE_TAB_FOOD = "6070200111";
	public const string SYSTEM_STORAGE_TAB_ETC = "6070200112";

	/// <summary>
	/// Each area block follows one layout: gate ids end in "001" upward, and expansion ids end in
	/// "1" followed by the two-digit level. Home runs from LV01 "6040100101" to LV19 "6040100119".
	/// The fifth digit changes per area: 1 home, 2 forest, 3 town, 4 beach, 5 mine, 6 remains.
	/// </summary>
	public const string SYSTEM_AREA_HOME_GATE_TO_FOREST = "6040100001";
	public const string SYSTEM_AREA_HOME_GATE_TO_TOWN = "6040100002";
	public const string SYSTEM_AREA_HOME_EXPAND_LV01 = "6040100101";
	public const string SYSTEM_AREA_HOME_EXPAND_LV02 = "6040100102";
	public const string SYSTEM_AREA_HOME_EXPAND_LV03 = "6040100103";
	public const string SYSTEM_AREA_HOME_EXPAND_LV04 = "6040100104";
	public const string SYSTEM_AREA_HOME_EXPAND_LV05 = "6040100105";
	public const string SYSTEM_AREA_HOME_EXPAND_LV06 = "6040100106";
	public const string SYSTEM_AREA_HOME_EXPAND_LV07 = "6040100107";
	public const string SYSTEM_AREA_HOME_EXPAND_LV08 = "6040100108";
	public const string SYSTEM_AREA_HOME_EXPAND_LV09 = "6040100109";
	public const string SYSTEM_AREA_HOME_EXPAND_LV10 = "6040100110";
	public const string SYSTEM_AREA_HOME_EXPAND_LV11 = "6040100111";
	public const string SYSTEM_AREA_HOME_EXPAND_LV12 = "6040100112";
	public const string SYSTEM_AREA_HOME_EXPAND_LV13 = "6040100113";
	public const string SYSTEM_AREA_HOME_EXPAND_LV14 = "6040100114";
	public const string SYSTEM_AREA_HOME_EXPAND_LV15 = "6040100115";
	public const string SYSTEM_AREA_HOME_EXPAND_LV16 = "6040100116";
	public const string SYSTEM_AREA_HOME_EXPAND_LV17 = "6040100117";
	public const string SYSTEM_AREA_HOME_EXPAND_LV18 = "6040100118";
	public const string SYSTEM_AREA_HOME_EXPAND_LV19 = "6040100119";

	/// <summary>
	/// Forest has gates named toward home and mine, and 12 expansion levels ending at "6040200112".
	/// Home and mine each declare a gate named back toward forest, with its own distinct id.
	/// </summary>
	public const string SYSTEM_AREA_FOREST_GATE_TO_HOME = "6040200001";
	public const string SYSTEM_AREA_FOREST_GATE_TO_MINE = "6040200002";
	public const string SYSTEM_AREA_FOREST_EXPAND_LV01 = "6040200101";
	public const string SYSTEM_AREA_FOREST_EXPAND_LV02 = "6040200102";
	public const string SYSTEM_AREA_FOREST_EXPAND_LV03 = "6040200103";
	public const string SYSTEM_AREA_FOREST_EXPAND_LV04 = "6040200104";
	public const string SYSTEM_AREA_FOREST_EXPAND_LV05 = "6040200105";
	public const string SYSTEM_AREA_FOREST_EXPAND_LV06 = "6040200106";
	public const string SYSTEM_AREA_FOREST_EXPAND_LV07 = "6040200107";
	public const string SYSTEM_AREA_FOREST_EXPAND_LV08 = "6040200108";
	public const string SYSTEM_AREA_FOREST_EXPAND_LV09 = "6040200109";
	public const string SYSTEM_AREA_FOREST_EXPAND_LV10 = "6040200110";
	public const string SYSTEM_AREA_FOREST_EXPAND_LV11 = "6040200111";
	public const string SYSTEM_AREA_FOREST_EXPAND_LV12 = "6040200112";

	/// <summary>
	/// Town declares three gates, the most of any area here, and 16 expansion levels ending at
	/// "6040300116".
	/// </summary>
	public const string SYSTEM_AREA_TOWN_GATE_TO_HOME = "6040300001";
	public const string SYSTEM_AREA_TOWN_GATE_TO_BEACH = "6040300002";
	public const string SYSTEM_AREA_TOWN_GATE_TO_REMAINS = "6040300003";
	public const string SYSTEM_AREA_TOWN_EXPAND_LV01 = "6040300101";
	public const string SYSTEM_AREA_TOWN_EXPAND_LV02 = "6040300102";
	public const string SYSTEM_AREA_TOWN_EXPAND_LV03 = "6040300103";
	public const string SYSTEM_AREA_TOWN_EXPAND_LV04 = "6040300104";
	public const string SYSTEM_AREA_TOWN_EXPAND_LV05 = "6040300105";
	public const string SYSTEM_AREA_TOWN_EXPAND_LV06 = "6040300106";
	public const string SYSTEM_AREA_TOWN_EXPAND_LV07 = "6040300107";
	public const string SYSTEM_AREA_TOWN_EXPAND_LV08 = "6040300108";
	public const string SYSTEM_AREA_TOWN_EXPAND_LV09 = "6040300109";
	public const string SYSTEM_AREA_TOWN_EXPAND_LV10 = "6040300110";
	public const string SYSTEM_AREA_TOWN_EXPAND_LV11 = "6040300111";
	public const string SYSTEM_AREA_TOWN_EXPAND_LV12 = "6040300112";
	public const string SYSTEM_AREA_TOWN_EXPAND_LV13 = "6040300113";
	public const string SYSTEM_AREA_TOWN_EXPAND_LV14 = "6040300114";
	public const string SYSTEM_AREA_TOWN_EXPAND_LV15 = "6040300115";
	public const string SYSTEM_AREA_TOWN_EXPAND_LV16 = "6040300116";

	/// <summary>
	/// Beach has one gate, named toward town, and 11 expansion levels, "6040400101" to
	/// "6040400111".
	/// </summary>
	public const string SYSTEM_AREA_BEACH_GATE_TO_TOWN = "6040400001";
	public const string SYSTEM_AREA_BEACH_EXPAND_LV01 = "6040400101";
	public const string SYSTEM_AREA_BEACH_EXPAND_LV02 = "6040400102";
	public const string SYSTEM_AREA_BEACH_EXPAND_LV03 = "6040400103";
	public const string SYSTEM_AREA_BEACH_EXPAND_LV04 = "6040400104";
	public const string SYSTEM_AREA_BEACH_EXPAND_LV05 = "6040400105";
	public const string SYSTEM_AREA_BEACH_EXPAND_LV06 = "6040400106";
	public const string SYSTEM_AREA_BEACH_EXPAND_LV07 = "6040400107";
	public const string SYSTEM_AREA_BEACH_EXPAND_LV08 = "6040400108";
	public const string SYSTEM_AREA_BEACH_EXPAND_LV09 = "6040400109";
	public const string SYSTEM_AREA_BEACH_EXPAND_LV10 = "6040400110";
	public const string SYSTEM_AREA_BEACH_EXPAND_LV11 = "6040400111";

	/// <summary>
	/// Mine has one gate, named toward forest, and five expansion levels, the fewest here, ending
	/// at "6040500105".
	/// </summary>
	public const string SYSTEM_AREA_MINE_GATE_TO_FOREST = "6040500001";
	public const string SYSTEM_AREA_MINE_EXPAND_LV01 = "6040500101";
	public const string SYSTEM_AREA_MINE_EXPAND_LV02 = "6040500102";
	public const string SYSTEM_AREA_MINE_EXPAND_LV03 = "6040500103";
	public const string SYSTEM_AREA_MINE_EXPAND_LV04 = "6040500104";
	public const string SYSTEM_AREA_MINE_EXPAND_LV05 = "6040500105";

	/// <summary>
	/// Remains has one gate, named toward town, and 11 expansion levels, "6040600101" to
	/// "6040600111".
	/// </summary>
	public const string SYSTEM_AREA_REMAINS_GATE_TO_TOWN = "6040600001";
	public const string SYSTEM_AREA_REMAINS_EXPAND_LV01 = "6040600101";
	public const string SYSTEM_AREA_REMAINS_EXPAND_LV02 = "6040600102";
	public const string SYSTEM_AREA_REMAINS_EXPAND_LV03 = "6040600103";
	public const string SYSTEM_AREA_REMAINS_EXPAND_LV04 = "6040600104";
	public const string SYSTEM_AREA_REMAINS_EXPAND_LV05 = "6040600105";
	public const string SYSTEM_AREA_REMAINS_EXPAND_LV06 = "6040600106";
	public const string SYSTEM_AREA_REMAINS_EXPAND_LV07 = "6040600107";
	public const string SYSTEM_AREA_REMAINS_EXPAND_LV08 = "6040600108";
	public const string SYSTEM_AREA_REMAINS_EXPAND_LV09 = "6040600109";
	public const string SYSTEM_AREA_REMAINS_EXPAND_LV10 = "6040600110";
	public const string SYSTEM_AREA_REMAINS_EXPAND_LV11 = "6040600111";
	
	/// <summary>
	/// Shop tab ids step by ten ("...011", "...021", "...031", "...041"), so no two tabs share a
	/// value.
	/// </summary>
	public const string SYSTEM_SHOP_TAB_BUILDING = "6080000011";
	public const string SYSTEM_SHOP_TAB_TREE = "6080000021";
	public const string SYSTEM_SHOP_TAB_DECORATION = "6080000031";
	public const string SYSTEM_SHOP_TAB_STOCK = "6080000041";
}
