/*
 * Wraps one quest board row, exposing its id and char_id columns as string properties over the
 * inherited data map.
 */
using UnityEngine;

/// <summary>
/// 永続クエスト掲示板のマスタクラス
/// </summary>
public class MasterResidentQuestBoard : MasterData {
    public string Id {
        set { data["id"] = value; }
        get { return data["id"]; }
    }

    public string CharId {
        set { data["char_id"] = value; }
        get { return data["char_id"]; }
    }
}
