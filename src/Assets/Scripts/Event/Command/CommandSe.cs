/*
 * Sets up or stops a looping or counted sound effect through EventManager's static fields and
 * finishes in the same call.
 */
using UnityEngine;

using System;
/// <summary>
/// SE
/// </summary>
public class CommandSe : EventCommand
{
    public static readonly string Id = typeof(CommandSe).Name.Replace(Tag, string.Empty);

    public enum BgmKind : int
    {
        PLAY,
        STOP,
    }

    /// <summary>
    /// 実行
    /// </summary>
    public override void Exec()
    {
        string se_name = param[0];
        int se_kind = int.Parse(param[1]);
        int se_reference = int.Parse(param[2]);

        // Enum.Parse throws on a name that is not in SoundManager.SeName.
        SoundManager.SeName se = (SoundManager.SeName)Enum.Parse(typeof(SoundManager.SeName), se_name);

        // The repeat count is capped at 999. A count of 0 sets the loop flag instead.
        if (se_reference > 999) se_reference = 999;
        else if (se_reference == 0) EventManager.se_loop_flag = true;

        switch (se_kind)
        {
            case (int)BgmKind.PLAY:
                // PLAY only records the name and count; no sound call is made here.
                EventManager.se_played_count = 0;
                EventManager.se_playing_count = se_reference;
                EventManager.se_name = se;
                Debug.Log("Play SE : " + se);
                break;

            case (int)BgmKind.STOP:
                // STOP stops the named effect and puts the counters into the stopped state: played
                // 999, playing 0, loop off.
                EventManager.se_played_count = 999;
                EventManager.se_playing_count = 0;
                EventManager.se_loop_flag = false;
                SoundManager.Instance.StopSe(se_name);
                Debug.Log("Stop SE : " + se);
                break;

            default:
                break;
        }

        Finish();
    }
}
