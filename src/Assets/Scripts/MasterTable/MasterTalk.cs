/*
 * Stores one talk row as three strings (a number, a command and its parameter) with no parsing, so
 * interpreting the command is left to callers.
 */
using UnityEngine;

public class MasterTalk : MasterData
{
    public string No
    {
        set { data["no"] = value; }
        get { return data["no"]; }
    }

    public string Command
    {
        set { data["command"] = value; }
        get { return data["command"]; }
    }

    public string Param
    {
        set { data["param"] = value; }
        get { return data["param"]; }
    }
}
