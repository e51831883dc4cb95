/*
 * Maps a time value to an orb value. TimeInt is an integer view over the same time column, so
 * setting either property updates both.
 */
using UnityEngine;

public class MasterTableTimeOrb : MasterData {
    public string Time {
        set { data["time"] = value; }
        get { return data["time"]; }
    }

    public string Orb {
        set { data["orb"] = value; }
        get { return data["orb"]; }
    }

    public int TimeInt {
        set { Time = value.ToString(); }
        // Reads through Time, so stored text that is not an integer makes int.Parse throw.
        get { return int.Parse( Time ); } 
    }
}
