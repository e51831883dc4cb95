/*
 * Tracks treasure drops on the player's own island and on a friend's island: for each island, the
 * drop type, area and position, how many were collected today and when the next drop may appear,
 * plus the next daily reset time. Collecting or resetting a treasure clears its type and schedules
 * the next drop 30 minutes after network time. ResetTodayCount zeroes the counts and pending drops
 * and computes the next daily reset. Times are kept as strings in NetworkCommon.DateTimeFormat.
 */
using System;
using UnityEngine;
using Pathfinding.Serialization.JsonFx;

/// <summary>
/// With JsonOptIn, only members tagged JsonMember are written, so the private properties and public
/// wrappers below add no JSON keys.
/// </summary>
[JsonOptIn]
public class TreasureData
{
    /// <summary>
    /// Each one-letter field backs one private property below; for example, _r holds
    /// nextTreasureResetTime. The field name is its JSON key, so renaming a field stops it from
    /// being read from saves written under the old name.
    /// </summary>
    [JsonMember] private string _r;
    [JsonMember] private string _q;
    [JsonMember] private string _w;
    [JsonMember] private int _a;
    [JsonMember] private int _b;
    [JsonMember] private string _n;
    [JsonMember] private string _o;
    /// <summary>
    /// _x/_y and _i/_j store only the x and y of the two drop positions; z is not kept and reads
    /// back as 0.
    /// </summary>
    [JsonMember] private float _x;
    [JsonMember] private float _y;
    [JsonMember] private float _i;
    [JsonMember] private float _j;
    [JsonMember] private TreasureType _t;
    [JsonMember] private TreasureType _u;

    private string nextTreasureResetTime { get { return _r; } set { _r = value; } }
    private string nextMyIslandTreasureDropTime { get { return _q; } set { _q = value; } }
    private string nextFriendIslandTreasureDropTime { get { return _w; } set { _w = value; } }
    private int todayMyIslandGetTreasureCount { get { return _a; } set { _a = value; } }
    private int todayFriendIslandGetTreasureCount { get { return _b; } set { _b = value; } }
    private string myIslandTreasureDropAreaName { get { return _n; } set { _n = value; } }
    private string friendIslandTreasureDropAreaName { get { return _o; } set { _o = value; } }
    private TreasureType myIslandTreasureType { get { return _t; } set { _t = value; } }
    private TreasureType friendIslandTreasureType { get { return _u; } set { _u = value; } }

    private Vector3 myIslandTreasureDropAreaPos
    {
        get { return new Vector3(_x, _y, 0); }
        set { _x = value.x; _y = value.y; }
    }
    private Vector3 friendIslandTreasureDropAreaPos
    {
        get { return new Vector3(_i, _j, 0); }
        set { _i = value.x; _j = value.y; }
    }

    /// <summary>
    /// Drop area names, positions and types keep their field defaults: null, zero and NONE.
    /// </summary>
    public TreasureData ()
    {
        nextTreasureResetTime = null;
        nextMyIslandTreasureDropTime = null;
        nextFriendIslandTreasureDropTime = null;
        todayMyIslandGetTreasureCount = 0;
        todayFriendIslandGetTreasureCount = 0;
    }

    /// <summary>
    /// Collecting adds to today's count and starts the 30-minute wait before the next drop.
    /// </summary>
    public void GetMyIslandTreasure()
    {
        myIslandTreasureType = TreasureType.NONE;
        todayMyIslandGetTreasureCount++;
        SetNextDropTime(true);
    }

    /// <summary>
    /// Clears the drop like GetMyIslandTreasure but leaves today's count unchanged.
    /// </summary>
    public void ResetMyIslandTreasure()
    {
        myIslandTreasureType = TreasureType.NONE;
        SetNextDropTime(true);
    }

    public void GetFriendIslandTreasure()
    {
        friendIslandTreasureType = TreasureType.NONE;
        todayFriendIslandGetTreasureCount++;
        SetNextDropTime(false);
    }

    public void ResetFriendIslandTreasure()
    {
        friendIslandTreasureType = TreasureType.NONE;
        SetNextDropTime(false);
    }

    /// <summary>
    /// Example: a network time of 10:00 gives a next drop time of 10:30. Only the island chosen by
    /// isMyIsland is changed.
    /// </summary>
    private void SetNextDropTime(bool isMyIsland)
    {
        DateTime now = NetworkManager.GetNetworkDateTime();
        DateTime dt = now.AddMinutes(30.0);
        if (isMyIsland) nextMyIslandTreasureDropTime = dt.ToString(NetworkCommon.DateTimeFormat);
        if (!isMyIsland) nextFriendIslandTreasureDropTime = dt.ToString(NetworkCommon.DateTimeFormat);
    }

    /// <summary>
    /// Builds today's reset moment from the H:M:S text of NetworkManager.GetTimeTreasureReset and
    /// moves it to tomorrow if now is already past it. Example: with reset 05:00:00, now 09:00
    /// gives tomorrow 05:00, now 04:00 gives today 05:00, and exactly 05:00 stays today because the
    /// difference is 0. Int32.Parse throws on a non-numeric part, and fewer than three parts throw
    /// IndexOutOfRangeException.
    /// </summary>
    public void ResetTodayCount()
    {
        DateTime now = NetworkManager.GetNetworkDateTime();
        string[] resetTime = NetworkManager.GetTimeTreasureReset().Split(':');
        DateTime nextReset = new DateTime(now.Year, now.Month, now.Day, Int32.Parse(resetTime[0]), Int32.Parse(resetTime[1]), Int32.Parse(resetTime[2]));
        double second = (now - nextReset).TotalSeconds;
        if (second > 0.0) nextReset = nextReset.AddDays(1.0);
        nextTreasureResetTime = nextReset.ToString(NetworkCommon.DateTimeFormat);
        todayMyIslandGetTreasureCount = 0;
        todayFriendIslandGetTreasureCount = 0;
        // Drop times return to null, the same state as a new TreasureData.
        nextMyIslandTreasureDropTime = null;
        nextFriendIslandTreasureDropTime = null;
        myIslandTreasureType = TreasureType.NONE;
        friendIslandTreasureType = TreasureType.NONE;
    }


    public int TodayMyIslandGetTreasureCount { get { return this.todayMyIslandGetTreasureCount; } }
    public int TodayFriendIslandGetTreasureCount { get { return this.todayFriendIslandGetTreasureCount; } }
    public string NextTreasureResetTime { get { return this.nextTreasureResetTime; } }
    public string NextMyIslandTreasureDropTime { get { return this.nextMyIslandTreasureDropTime; } }
    public string NextFriendIslandTreasureDropTime { get { return this.nextFriendIslandTreasureDropTime; } set { this.nextFriendIslandTreasureDropTime = value; } }
    public string MyIslandTreasureDropAreaName { get { return this.myIslandTreasureDropAreaName; } set { this.myIslandTreasureDropAreaName = value; } }
    public string FriendIslandTreasureDropAreaName { get { return this.friendIslandTreasureDropAreaName; } set { this.friendIslandTreasureDropAreaName = value; } }
    public Vector3 MyIslandTreasureDropAreaPos { get { return this.myIslandTreasureDropAreaPos; } set { this.myIslandTreasureDropAreaPos = value; } }
    public Vector3 FriendIslandTreasureDropAreaPos { get { return this.friendIslandTreasureDropAreaPos; } set { this.friendIslandTreasureDropAreaPos = value; } }
    public TreasureType MyIslandTreasureType { get { return this.myIslandTreasureType; } set { this.myIslandTreasureType = value; } }
    public TreasureType FriendIslandTreasureType { get { return this.friendIslandTreasureType; } set { this.friendIslandTreasureType = value; } }

    /// <summary>
    /// Marks a drop as present (DROP) at the given area and position; only x and y of dropPos are
    /// kept.
    /// </summary>
    public void SetMyIslandTreasureData(string areaName, Vector3 dropPos)
    {
        this.myIslandTreasureType = TreasureType.DROP;
        this.myIslandTreasureDropAreaName = areaName;
        this.myIslandTreasureDropAreaPos = dropPos;
    }

    public void SetFriendIslandTreasureData(string areaName, Vector3 dropPos)
    {
        this.friendIslandTreasureType = TreasureType.DROP;
        this.friendIslandTreasureDropAreaName = areaName;
        this.friendIslandTreasureDropAreaPos = dropPos;
    }

    public enum TreasureType
    {
        NONE = 0,
        DROP,
    };
}
