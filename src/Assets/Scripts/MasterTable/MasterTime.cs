/*
 * Exposes one row as a day of the week plus four integer time columns, converting to and from the
 * stored text on every access.
 */
using UnityEngine;

public class MasterTime : MasterData
{
    /// <summary>
    /// The day is stored as its enum integer, so Wednesday is written as "3". Reading back uses
    /// Enum.ToObject, which does no range check, so "9" yields an undefined DayOfWeek value rather
    /// than an error.
    /// </summary>
    public System.DayOfWeek DayOfWeek
    {
        set { data["day_of_week"] = ((int)value).ToString(); }
        get { return (System.DayOfWeek)System.Enum.ToObject(typeof(System.DayOfWeek), int.Parse(data["day_of_week"])); }
    }

    public int Time1
    {
        set { data["time1"] = value.ToString(); }
        get { return int.Parse(data["time1"]); }
    }

    public int Time2
    {
        set { data["time2"] = value.ToString(); }
        get { return int.Parse(data["time2"]); }
    }

    public int Time3
    {
        set { data["time3"] = value.ToString(); }
        get { return int.Parse(data["time3"]); }
    }

    public int Time4
    {
        set { data["time4"] = value.ToString(); }
        get { return int.Parse(data["time4"]); }
    }
}
