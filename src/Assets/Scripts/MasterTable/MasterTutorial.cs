/*
 * Holds one tutorial row, exposing its id and text columns as strings over the inherited data map.
 */
using UnityEngine;

public class MasterTutorial : MasterData
{
    public string Id
    {
        set { data["id"] = value; }
        get { return data["id"]; }
    }

    public string Text
    {
        set { data["text"] = value; }
        get { return data["text"]; }
    }
}
