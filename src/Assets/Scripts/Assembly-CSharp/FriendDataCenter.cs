/*
 * Static holder for friend-visit state: the last friend island loaded from the server, that
 * friend's tree status list and the friend list array, plus wrappers around the NetworkManager
 * requests that fill them. Most requests share one busy flag, so only one of the list fetch, add,
 * search and load calls can be in flight at a time. A guarded call made while the flag is set
 * reports failure through its callback at once and returns false. The data getters read
 * _friendData, so Init or a successful LoadFriendData must run before them. CreateDummyData fills
 * the home stage of that data with a fixed layout.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class FriendDataCenter
{
    /// <summary>
    /// Null until LoadTreeStatus succeeds. Each success replaces the whole list, and a failure
    /// leaves the previous list in place.
    /// </summary>
    private static List<TreeStatus> areaHomeTreeStatusList;
    /// <summary>
    /// Friend island data read by getPlayerData, getNpcList and getStageData. It stays null until
    /// Init or a successful LoadFriendData, so those getters hit a null reference if called
    /// earlier.
    /// </summary>
    private static PlayerDataCore _friendData = null;
    /// <summary>
    /// Cache of the last friend array. Each read of FriendDataList overwrites it from
    /// NetworkManager.FriendDataArray, so a value given to the setter only lasts until the next
    /// read.
    /// </summary>
    private static FriendData[] _friendList;

    /// <summary>
    /// Busy flag shared by the guarded requests. It is set just before each request is sent and
    /// cleared in that request's callback.
    /// </summary>
    private static bool _loadingFriendData;

    public static PlayerData getPlayerData
    {
        get { return _friendData.playerData; }
    }

    public static Dictionary<string, NpcData> getNpcList
    {
        get { return _friendData.npcData; }
    }

    /// <summary>
    /// Logs every stage entry with its key before looking up sceneName, so each call writes one log
    /// line per stage.
    /// </summary>
    public static StageData getStageData(string sceneName)
    {
        foreach (KeyValuePair<string, StageData> kvs in _friendData.stageDataList) {
            Debug.Log(kvs.Key + "\n" + kvs.Value);
        }
        return _friendData.stageDataList[sceneName];
    }
    public static Dictionary<string, StageData> StageDataList()
    {
        return null;
    }
    public static void SetStageData(string sceneName, StageData stageData)
    {
    }

    /// <summary>
    /// Returns the list stored by the last successful LoadTreeStatus, or null if none has succeeded
    /// yet.
    /// </summary>
    public static List<TreeStatus> GetTreeStatusList( string srageId = "AreaHome")
    {
        return areaHomeTreeStatusList;
    }
    /// <summary>
    /// Exposes the same object the other getters read, including a friend island swapped in by
    /// LoadFriendData.
    /// </summary>
    public static PlayerDataCore LoadedFriendData
    {
        get
        {
            return _friendData;
        }
    }

    /// <summary>
    /// Reading pulls the current array from NetworkManager and caches it, so the getter reflects
    /// NetworkManager rather than an earlier set.
    /// </summary>
    public static FriendData[] FriendDataList
    {
        get
        {
            _friendList = NetworkManager.FriendDataArray;
            return _friendList;
        }
        set
        {
            _friendList = value;
        }
    }
    /// <summary>
    /// Replaces any loaded friend data with an empty PlayerDataCore holding a fresh PlayerData, so
    /// getPlayerData works without a server load. Whatever LoadFriendData stored before is dropped.
    /// </summary>
    public static void Init()
    {
        _friendData = new PlayerDataCore();

        _friendData.playerData = new PlayerData();
    }
    public static bool GetFavoriteFriendList(int index, int count, System.Action<bool, FriendData[]> _onFinish)
    {
        count = 90;
        index = 0;
        // If another guarded request is running, the callback gets (false, null) right away and
        // nothing is sent.
        if (_loadingFriendData)
        {
            _onFinish(false, null);
            return false;
        }

        // Set before the request goes out, so a second call made before the reply arrives is
        // refused.
        _loadingFriendData = true;
        NetworkManager.RequestFriendList((b, f) =>
        {
            // Cleared before _onFinish runs, so the callback itself can start the next guarded
            // request.
            _loadingFriendData = false;
            _onFinish(b, f);
        });
        return true;
    }
    /// <summary>
    /// Same guarded pattern as GetFavoriteFriendList, sending the recommended-friend request
    /// instead.
    /// </summary>
    public static bool GetRecommendFriendList(int index, int count, System.Action<bool, FriendData[]> _onFinish)
    {
        count = 90;
        index = 0;
        if (_loadingFriendData)
        {
            _onFinish(false, null);
            return false;
        }

        _loadingFriendData = true;
        NetworkManager.RequestRecommendFriendList((b, f) =>
        {
            _loadingFriendData = false;
            _onFinish(b, f);
        });
        return true;
    }
    /// <summary>
    /// Same guarded pattern, fetching the follower list.
    /// </summary>
    public static bool GetFollowerList(int index, int count, System.Action<bool, FriendData[]> _onFinish)
    {
        count = 90;
        index = 0;
        if (_loadingFriendData)
        {
            _onFinish(false, null);
            return false;
        }

        _loadingFriendData = true;
        NetworkManager.RequestFollowerList((b, f) =>
        {
            _loadingFriendData = false;
            _onFinish(b, f);
        });
        return true;
    }

    /// <summary>
    /// Guarded like the list fetches: if busy, _onFinish(false) runs immediately and no add request
    /// is sent.
    /// </summary>
    public static bool AddFriend(FriendData _f, System.Action<bool> _onFinish)
    {
        if (_loadingFriendData)
        {
            _onFinish(false);
            return false;
        }

        _loadingFriendData = true;
        NetworkManager.RequestFriendAdd(_f, (b =>
        {
            _loadingFriendData = false;
            _onFinish(b);
        }));
        return true;
    }

    /// <summary>
    /// When busy, the callback receives null and no search request is sent.
    /// </summary>
    public static bool SearchFriend(string code, System.Action<FriendData> _onFinish)
    {
        if (_loadingFriendData)
        {
            _onFinish(null);
            return false;
        }

        _loadingFriendData = true;
        NetworkManager.RequestFriendSearch(code, s =>
        {
            _loadingFriendData = false;
            _onFinish(s);
        });
        return true;
    }

    /// <summary>
    /// Not guarded by the busy flag, and it reports nothing back to the caller. On success it asks
    /// NetworkManager to refresh the friend list; on failure it only logs an error.
    /// </summary>
    public static void RemoveFriend(FriendData friend)
    {
        NetworkManager.RequestFriendRemove(friend, (b =>
        {
            if (b)
            {
                NetworkManager.UpdateFriendList();
            }
            else
            {
                Debug.LogError("Remove Friend Error");
            }
        }));
    }


    /// <summary>
    /// Always returns true; success and the texture arrive only through _onFinish.
    /// </summary>
    public static bool GetFacebookIcon(string facebook_icon_url, System.Action<bool, Texture2D> _onFinish)
    {
        NetworkManager.RequestFacebookIcon(facebook_icon_url, (b, data) =>
        {
            _loadingFriendData = false;
            _onFinish(b, data);
        });
        return true;
    }



    /// <summary>
    /// Lets UI check whether a guarded request is running before calling one, which avoids the
    /// immediate refusal.
    /// </summary>
    public static bool IsLoadingFriendData
    {
        get
        {
            return _loadingFriendData;
        }
    }

    public static void PrepareLoadFriend(string cid, string sid)
    {
    }
    /// <summary>
    /// Guarded load of one friend's island. It returns false, after calling _onFinish(false), when
    /// another guarded request is busy.
    /// </summary>
    public static bool LoadFriendData(FriendData f, System.Action<bool> _onFinish)
    {
        if (_loadingFriendData)
        {
            _onFinish(false);
            return false;
        }

        _loadingFriendData = true;
        NetworkManager.RequestFriendLoad(f, (b, p) =>
        {
            _loadingFriendData = false;
            // On success the loaded core replaces _friendData, so every getter in this class then
            // reads the friend's data. On failure the previous data stays.
            if (b)
            {
                _friendData = p;
            }
            _onFinish(b);
        });
        return true;
    }


    /// <summary>
    /// Not guarded; the caller's callback is handed straight to NetworkManager.
    /// </summary>
    public static void Like(FriendData friend, System.Action<bool> _onFinish)
    {
        NetworkManager.RequestLikeThisIsland(friend, _onFinish);
    }

    /// <summary>
    /// Not guarded. _onFinesh is called with the flag only when the request succeeds; on failure it
    /// never runs, so a caller waiting on it gets no answer.
    /// </summary>
    public static void isLike(FriendData friend, System.Action<bool> _onFinesh)
    {
        NetworkManager.RequestIsLike(friend, (bool success, bool flag) =>
        {
            if (success)
            {
                _onFinesh(flag);
            }
        });
    }

    public static void GetLikeCount(FriendData friend, System.Action<int> _onFinish)
    {
        // A failed request reports 0, the same value as an island with no likes.
        NetworkManager.RequestGetLikeCount(friend, (b, i) => { if (b) _onFinish(i); else _onFinish(0); });
    }

    /// <summary>
    /// Not guarded. _onFinish always runs with the request result, after the list is stored on
    /// success or an error is logged on failure.
    /// </summary>
    public static void LoadTreeStatus(FriendData f, System.Action<bool> _onFinish)
    {
        NetworkManager.RequestCutDownList(f, (b, l) =>
        {
            if (b)
            {
                areaHomeTreeStatusList = l;
            }
            else
            {
                Debug.LogError("LoadTreeStatus Failed.");
            }
            _onFinish(b);
        });
        return;
    }
    public static void AddNpc(string charaId, string areaName, Vector3 pos)
    {
    }
    public static void CreateFrinendIslandFromLoadedFriendData()
    {
    }

    /// <summary>
    /// Builds a fixed test layout in the AreaHome stage of the current friend data. Init or
    /// LoadFriendData must have set _friendData first, and its stage list must contain AreaHome.
    /// NPCs are placed 200 units apart along x, from -1200 to 1400.
    /// </summary>
    public static void CreateDummyData()
    {
        AddNpc("Char01", "AreaHome", new Vector3(0f, 0f, 0f));
        AddNpc("Char02", "AreaHome", new Vector3(200f, 0f, 0f));
        AddNpc("Char03", "AreaHome", new Vector3(400f, 0f, 0f));
        AddNpc("Char04", "AreaHome", new Vector3(600f, 0f, 0f));
        AddNpc("Char05", "AreaHome", new Vector3(800f, 0f, 0f));
        AddNpc("Char06", "AreaHome", new Vector3(1000f, 0f, 0f));
        AddNpc("Char07", "AreaHome", new Vector3(1200f, 0f, 0f));
        AddNpc("Char08", "AreaHome", new Vector3(1400f, 0f, 0f));
        AddNpc("Char09", "AreaHome", new Vector3(-200f, 0f, 0f));
        AddNpc("Char10", "AreaHome", new Vector3(-400f, 0f, 0f));
        AddNpc("Char11", "AreaHome", new Vector3(-600f, 0f, 0f));
        AddNpc("Char12", "AreaHome", new Vector3(-800f, 0f, 0f));
        AddNpc("Char13", "AreaHome", new Vector3(-1000f, 0f, 0f));
        AddNpc("Char14", "AreaHome", new Vector3(-1200f, 0f, 0f));

        // Later steps edit this object directly, so the layout lands in the stage data held by
        // _friendData.
        StageData _areaHomeStageData = getStageData("AreaHome");

        // The edit-locked areas come from the master row for AreaHome.
        MasterArea master = MasterDataCenter.getMasterArea["AreaHome"];
        _areaHomeStageData.LeftOpenArea = "L15";
        _areaHomeStageData.RightOpenArea = "R15";
        // NoEditArea is a colon-separated list; for example, "L01:R01" adds L01 and R01. Entries
        // are appended, so running this twice lists each one twice.
        string[] areaNames = (master.NoEditArea).Split(':');
        for (int i = 0; i < areaNames.Length; i++) {
            _areaHomeStageData.noEditAreaList.Add(areaNames[i]);
        }

        // Grounds 0 to 2 of R03, R04, L04 and L05 become fields, each given its own crop id.
        AreaData area = _areaHomeStageData.GetAreaData("R03");
        area.GetGround(0).GroundType = CommonConst.GroundType.FIELD;
        area.GetGround(0).CropId = "2010011001";
        area.GetGround(1).GroundType = CommonConst.GroundType.FIELD;
        area.GetGround(1).CropId = "2010011002";
        area.GetGround(2).GroundType = CommonConst.GroundType.FIELD;
        area.GetGround(2).CropId = "2010011003";
        area = _areaHomeStageData.GetAreaData("R04");
        area.GetGround(0).GroundType = CommonConst.GroundType.FIELD;
        area.GetGround(0).CropId = "2010011004";
        area.GetGround(1).GroundType = CommonConst.GroundType.FIELD;
        area.GetGround(1).CropId = "2010011005";
        area.GetGround(2).GroundType = CommonConst.GroundType.FIELD;
        area.GetGround(2).CropId = "2010011006";
        area = _areaHomeStageData.GetAreaData("L04");
        area.GetGround(0).GroundType = CommonConst.GroundType.FIELD;
        area.GetGround(0).CropId = "2010011007";
        area.GetGround(1).GroundType = CommonConst.GroundType.FIELD;
        area.GetGround(1).CropId = "2010011008";
        area.GetGround(2).GroundType = CommonConst.GroundType.FIELD;
        area.GetGround(2).CropId = "2010011009";
        area = _areaHomeStageData.GetAreaData("L05");
        area.GetGround(0).GroundType = CommonConst.GroundType.FIELD;
        area.GetGround(0).CropId = "2010011010";
        area.GetGround(1).GroundType = CommonConst.GroundType.FIELD;
        area.GetGround(1).CropId = "2010011011";
        area.GetGround(2).GroundType = CommonConst.GroundType.FIELD;
        area.GetGround(2).CropId = "2010011012";


        // The second argument alternates between true and false across pairs of areas that share a
        // building id.
        _areaHomeStageData.GetAreaData("L01").SetBuilding("2031001001", true);
        _areaHomeStageData.GetAreaData("R01").SetBuilding("2031001001", false);
        _areaHomeStageData.GetAreaData("L02").SetBuilding("QuestBoard", false);
        _areaHomeStageData.GetAreaData("L03").SetBuilding("QuestBoard", true);
        _areaHomeStageData.GetAreaData("L04").SetBuilding("2000000008", false);
        _areaHomeStageData.GetAreaData("L05").SetBuilding("2000000008", true);
        _areaHomeStageData.GetAreaData("R02").SetBuilding("Post", true);
        _areaHomeStageData.GetAreaData("R03").SetBuilding("2000000003", true);
        _areaHomeStageData.GetAreaData("R04").SetBuilding("2000000003", false);
        _areaHomeStageData.GetAreaData("R05").SetBuilding("ForestEntrance", true);
        _areaHomeStageData.GetAreaData("R06").SetBuilding("2031001301", true);
        _areaHomeStageData.GetAreaData("R07").SetBuilding("2031001301", false);
        _areaHomeStageData.GetAreaData("R08").SetBuilding("2031001302", true);
        _areaHomeStageData.GetAreaData("R09").SetBuilding("2031001302", false);
        _areaHomeStageData.GetAreaData("R10").SetBuilding("2031001305", true);
        _areaHomeStageData.GetAreaData("R11").SetBuilding("2031001305", false);
        _areaHomeStageData.GetAreaData("L06").SetBuilding("2031001040", false);
        _areaHomeStageData.GetAreaData("L07").SetBuilding("2031001040", true);
        _areaHomeStageData.GetAreaData("L08").SetBuilding("2031001043", false);
        _areaHomeStageData.GetAreaData("L09").SetBuilding("2031001043", true);
        // Written after SetBuilding for L09, so this status is the last value set on that area.
        _areaHomeStageData.GetAreaData("L09").BuildingStatus = CommonConst.BuildingStatus.OPEN_WAIT;

        // Tree areas. L12 and L14 also get a harvest count of 3, and L12 calls PleaseHelp after
        // its count is set.
        _areaHomeStageData.GetAreaData("R12").SetTree("2030001002", false);
        _areaHomeStageData.GetAreaData("R13").SetTree("2030001002", false);
        _areaHomeStageData.GetAreaData("R14").SetTree("2030001002", true);
        _areaHomeStageData.GetAreaData("L10").SetTree("2030001002", false);
        _areaHomeStageData.GetAreaData("L11").SetTree("2030001002", false);
        _areaHomeStageData.GetAreaData("L12").SetTree("2030001002", true);
        _areaHomeStageData.GetAreaData("L12").HarvestCount = 3;
        _areaHomeStageData.GetAreaData("L12").PleaseHelp();
        _areaHomeStageData.GetAreaData("L13").SetTree("2030001004", false);
        _areaHomeStageData.GetAreaData("L14").SetTree("2030001004", true);
        _areaHomeStageData.GetAreaData("L14").HarvestCount = 3;

    }
}
