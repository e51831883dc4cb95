/*
 * Gives the location of one treasure drop point as area, area number, partition and x/y
 * coordinates, each stored and returned as a string.
 */
using UnityEngine;

public class MasterTreasureDropPoint : MasterData
{
    public string Area {
        set { data["area"] = value; }
        get { return data["area"]; }
    }
    public string AreaNo {
        set { data["area_no"] = value; }
        get { return data["area_no"]; }
    }
    public string Partition {
        set { data["partition"] = value; }
        get { return data["partition"]; }
    }

    /// <summary>
    /// Unlike MasterTreePosition.pos, the coordinates are not parsed here, so callers must convert
    /// them.
    /// </summary>
    public string X {
        set { data["x"] = value; }
        get { return data["x"]; }
    }

    public string Y {
        set { data["y"] = value; }
        get { return data["y"]; }
    }
}
