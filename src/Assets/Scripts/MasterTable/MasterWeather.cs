/*
 * Lists four integer weather values for one day of the week, parsing the stored text on each read
 * and formatting the integer on each write.
 */
using UnityEngine;

public class MasterWeather : MasterData
{
    /// <summary>
    /// Uses the same encoding as MasterTime: the day is stored as its enum integer, 0 for Sunday up
    /// to 6 for Saturday, and is read back without a range check.
    /// </summary>
    public System.DayOfWeek DayOfWeek
    {
        set { data["day_of_week"] = ((int)value).ToString(); }
        get { return (System.DayOfWeek)System.Enum.ToObject(typeof(System.DayOfWeek), int.Parse(data["day_of_week"])); }
    }
    public int weather1
    {
        set { data["weather1"] = value.ToString(); }
        get { return int.Parse(data["weather1"]); }
    }
    public int weather2
    {
        set { data["weather2"] = value.ToString(); }
        get { return int.Parse(data["weather2"]); }
    }
    public int weather3
    {
        set { data["weather3"] = value.ToString(); }
        get { return int.Parse(data["weather3"]); }
    }
    public int weather4
    {
        set { data["weather4"] = value.ToString(); }
        get { return int.Parse(data["weather4"]); }
    }



}
