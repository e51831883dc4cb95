/*
 * Shakes the main camera with a ping-pong TweenPosition while an earthquake sound plays. The
 * pattern chooses a horizontal shake that runs until an END command, or a diagonal shake lasting
 * about 1 to 4 seconds. Update fades the sound out over the last half-second of that time.
 * CommandEnd snaps the camera back to its saved position, removes the tween, resets the clock and
 * returns control. All shake state is static, so an END relies on the tween and camera position
 * left by an earlier START.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 「画面が揺れる処理」命令
/// </summary>
public class CommandShakeScreen : EventCommand
{
    private enum ShakeKind : int
    {
        START,
        END,
    }

    private enum ShakePattern : int
    {
        NORMAL,

        SECOND_1,
        SECOND_2,
        SECOND_3,
        SECOND_4,
    }

    public static readonly string Id = typeof(CommandShakeScreen).Name.Replace(Tag, string.Empty);

    /// <summary>
    /// Shake amplitudes are given in pixels and converted with CameraPixelToNGUIRatio.
    /// </summary>
    private static float SHAKE_X = 25 / CommonConst.CameraPixelToNGUIRatio; // 画面の揺れ X
    private static float SHAKE_Y = 10 / CommonConst.CameraPixelToNGUIRatio; // 画面の揺れ Y
    /// <summary>
    /// Length in seconds of the volume fade at the end of a shake.
    /// </summary>
    private static float FADE_TIME = 0.5f;

    private static int kind = 0;
    private static int pattern = 0;
    private static TweenPosition quake_anime;
    private static Vector3 camera_pos;

    /// <summary>
    /// Seconds since the shake began. It is reset to 0 only by CommandEnd.
    /// </summary>
    private static float time = 0;

    public override void Update()
    {
        base.Update();
        time += Time.deltaTime;

        // The pattern number doubles as the shake length in seconds. Example: pattern 2 at time
        // 1.7 sets the volume to (2 - 1.7) × 2 = 0.6.
        if (pattern - time <= FADE_TIME && pattern - time >= 0)
        {
            CommonFunc.GetSoundManager().changeAudioVolume(
                SoundManager.SeName.Earthquake,
                ((float)pattern - time) * (1.0f / FADE_TIME));
        }
    }
        
    /// <summary>
    /// 実行
    /// </summary>
    public override void Exec()
    {
        // Both values are parsed again on every Exec, including END.
        kind = int.Parse(param[0]); //画面が揺れる処理の種類
        pattern = int.Parse(param[1]); //画面が揺れる回数
       
        switch (kind)
        {
            case (int)ShakeKind.START: // Shake開始
                eventManager.Status = EventManager.StatusType.Wait;
                // The camera position is saved so every tween target is an offset from it and
                // CommandEnd can put the camera back.
                camera_pos = CommonFunc.GetMainCameraManager().CameraPosition;//元のカメラ位置を取得

                SoundManager.Instance.PlaySe(SoundManager.SeName.Earthquake, 1.0f, 1.0f);
                StartCoroutine(Shake());
                break;

            case (int)ShakeKind.END: // 強制Shake停止
                SoundManager.Instance.StopSe(SoundManager.SeName.Earthquake);
                CommandEnd();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Shake処理
    /// </summary>
    private IEnumerator Shake()
    {       
        // A fresh tween is added to the camera for each START and destroyed in CommandEnd. Each
        // swing lasts 0.05 seconds.
        quake_anime = CommonFunc.GetMainCamera().gameObject.AddComponent<TweenPosition>();
        quake_anime.PlayForward();
        quake_anime.duration = 0.05f;
        quake_anime.style = UITweener.Style.PingPong;
        // These are two pairs of opposite corners of the shake box, giving the two diagonal swings
        // the patterns alternate.
        Vector3 from_01 = new Vector3(SHAKE_X,  SHAKE_Y, 0) + camera_pos;
        Vector3 from_02 = new Vector3(SHAKE_X, SHAKE_Y * -1, 0) + camera_pos;
        Vector3 to_01 = new Vector3(SHAKE_X * -1, SHAKE_Y * -1, 0) + camera_pos;
        Vector3 to_02 = new Vector3(SHAKE_X * -1, SHAKE_Y, 0) + camera_pos;

        switch (pattern)
        {
            case (int)ShakePattern.NORMAL:
                // NORMAL hands control back at once and never ends itself, so the side-to-side
                // shake lasts until END.
                eventManager.Status = EventManager.StatusType.Command;

                quake_anime.from = new Vector3(SHAKE_X, 0, 0) + camera_pos;
                quake_anime.to = new Vector3(SHAKE_X * -1, 0, 0) + camera_pos;
                break;

            // Each diagonal holds for 0.5 seconds. SECOND_1 has two swings, about 1 second;
            // SECOND_2, SECOND_3 and SECOND_4 have 4, 6 and 8 swings.
            case (int)ShakePattern.SECOND_1:
                quake_anime.from = from_01;
                quake_anime.to = to_01;
                yield return new WaitForSeconds(0.5f);
                
                quake_anime.from = from_02;
                quake_anime.to = to_02;
                yield return new WaitForSeconds(0.5f);
                
                // Setting from and to to the saved position stills the camera for one swing before
                // cleanup.
                quake_anime.from = camera_pos;
                quake_anime.to = camera_pos;
                yield return new WaitForSeconds(0.05f);
                SoundManager.Instance.StopSe(SoundManager.SeName.Earthquake);
                CommandEnd();

                break;

            case (int)ShakePattern.SECOND_2:
                quake_anime.from = from_01;
                quake_anime.to = to_01;
                yield return new WaitForSeconds(0.5f);

                quake_anime.from = from_02;
                quake_anime.to = to_02;
                yield return new WaitForSeconds(0.5f);

                quake_anime.from = from_01;
                quake_anime.to = to_01;
                yield return new WaitForSeconds(0.5f);

                quake_anime.from = from_02;
                quake_anime.to = to_02;
                yield return new WaitForSeconds(0.5f);

                quake_anime.from = camera_pos;
                quake_anime.to = camera_pos;
                yield return new WaitForSeconds(0.05f);
                SoundManager.Instance.StopSe(SoundManager.SeName.Earthquake);
                CommandEnd();

                break;

            case (int)ShakePattern.SECOND_3:
                quake_anime.from = from_01;
                quake_anime.to = to_01;
                yield return new WaitForSeconds(0.5f);

                quake_anime.from = from_02;
                quake_anime.to = to_02;
                yield return new WaitForSeconds(0.5f);

                quake_anime.from = from_01;
                quake_anime.to = to_01;
                yield return new WaitForSeconds(0.5f);

                quake_anime.from = from_02;
                quake_anime.to = to_02;
                yield return new WaitForSeconds(0.5f);

                quake_anime.from = from_01;
                quake_anime.to = to_01;
                yield return new WaitForSeconds(0.5f);

                quake_anime.from = from_02;
                quake_anime.to = to_02;
                yield return new WaitForSeconds(0.5f);

                quake_anime.from = camera_pos;
                quake_anime.to = camera_pos;
                yield return new WaitForSeconds(0.05f);
                SoundManager.Instance.StopSe(SoundManager.SeName.Earthquake);
                CommandEnd();

                break;

            case (int)ShakePattern.SECOND_4:
                quake_anime.from = from_01;
                quake_anime.to = to_01;
                yield return new WaitForSeconds(0.5f);

                quake_anime.from = from_02;
                quake_anime.to = to_02;
                yield return new WaitForSeconds(0.5f);

                quake_anime.from = from_01;
                quake_anime.to = to_01;
                yield return new WaitForSeconds(0.5f);

                quake_anime.from = from_02;
                quake_anime.to = to_02;
                yield return new WaitForSeconds(0.5f);

                quake_anime.from = from_01;
                quake_anime.to = to_01;
                yield return new WaitForSeconds(0.5f);

                quake_anime.from = from_02;
                quake_anime.to = to_02;
                yield return new WaitForSeconds(0.5f);

                quake_anime.from = from_01;
                quake_anime.to = to_01;
                yield return new WaitForSeconds(0.5f);

                quake_anime.from = from_02;
                quake_anime.to = to_02;
                yield return new WaitForSeconds(0.5f);

                quake_anime.from = camera_pos;
                quake_anime.to = camera_pos;
                yield return new WaitForSeconds(0.05f);
                CommandEnd();

                break;

            default:
                // An unknown pattern ends straight away.
                CommandEnd();
                break;
        }
    }


    /// <summary>
    /// コマンド終了
    /// </summary>
    private void CommandEnd()
    {
        // The talk-event flag is cleared whenever a shake ends.
        CommonFunc.talkEventOnFlg = false;
        quake_anime.from = camera_pos;
        quake_anime.to = camera_pos;
        // Sample at factor 1 places the camera on the saved position immediately, before the tween
        // is destroyed.
        quake_anime.Sample(1f, true);
        time = 0;
        Destroy(quake_anime);
        eventManager.Status = EventManager.StatusType.Command;
        Finish();
    }
}
