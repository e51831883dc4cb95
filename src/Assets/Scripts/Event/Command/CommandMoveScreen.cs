/*
 * Pans the main camera to a target position as an event command, with three kinds: START lifts the
 * horizontal limit, MOVE glides the camera, and END restores the limit. All working state is
 * static, so every instance shares it and it survives between frames; -1 in a parameter field
 * means it has not been parsed yet. For MOVE, Exec runs once from the event and then again every
 * frame through Update. Each pass calls Init, LimitCheck and RegulateSpeed and then adds one
 * frame's step. When neither axis moves any more, the move state is cleared and CommandEnd resets
 * the parameters and calls Finish.
 */
using UnityEngine;
using System;

/// <summary>
/// 「画面移動」命令
/// </summary>
public class CommandMoveScreen : EventCommand {
    public enum MoveScreenKind : int
    {
        START,
        MOVE,
        END,
    }

    /// <summary>
    /// Id is the class name with the base class's Tag text removed, so renaming the class changes
    /// the Id.
    /// </summary>
    public static readonly string Id = typeof(CommandMoveScreen).Name.Replace(Tag, string.Empty);

    /// <summary>
    /// kind and the five parameters below start at -1 and are set back to -1 by CommandEnd. A field
    /// that is -1 gets re-read from param on the next pass.
    /// </summary>
    private static int kind = -1;
    private static float posX = -1;
    private static float speedX = -1;
    private static float posY = -1;
    private static float speedY = -1;
    private static int wait = -1;
    private static MainCameraManager m = null;
    /// <summary>
    /// Vector3.zero stands for "no start recorded"; Init captures the camera position only while
    /// this is zero.
    /// </summary>
    private static Vector3 start_pos = Vector3.zero;
    private static Transform mainCamera = null;
    private static Vector2 speed_regulate = Vector2.zero;
    /// <summary>
    /// Direction per axis: +1, -1 or 0. Both zero means the direction has not been worked out for
    /// the current move.
    /// </summary>
    private static int dirX = 0;
    private static int dirY = 0;
    private const float REGULATE_POS_PER = 0.15f;
    private const float REGULATE_SPEEDPER = 0.2f;

    /// <summary>
    /// Update
    /// </summary>
    public override void Update() {
        // Only a running MOVE needs per-frame work. START and END finish inside a single Exec
        // call.
        if (kind == (int)MoveScreenKind.MOVE)
        {
            Exec();
        }
    }

    /// <summary>
    /// 実行
    /// </summary>
    public override void Exec()
    {
        // kind is parsed only on the first pass, so later frames of the same MOVE skip re-reading
        // param.
        kind = kind != -1 ? kind : int.Parse(param[0]); //画面移動の種類

        switch (kind)
        {
            case (int)MoveScreenKind.START: // 画面制限の解除
                // The status is set to Wait here, but CommandEnd switches it back to Command at
                // once, because kind is not MOVE.
                eventManager.Status = EventManager.StatusType.Wait;
                CommonFunc.cameraLimitFlg = true;

                CommandEnd();
                break;

            case (int)MoveScreenKind.MOVE: // 画面の移動
                // Init runs every frame. The parameters are parsed once, but the camera objects
                // are looked up again each time.
                Init();
                LimitCheck();

                // The sign of target minus current position fixes the direction on the first frame
                // only. Example: target x 200 with the camera at 50 gives diffX 150, so dirX = 1.
                if (dirX == 0 && dirY == 0) {
                   float diffX = posX - m.CameraPositionNGUI.x;
                   dirX = diffX != 0 ? (int)(diffX / Mathf.Abs(diffX)) : 0; // 画面移動の方向。右方向を正

                   float diffY = posY - m.CameraPositionNGUI.y;
                   dirY = diffY != 0 ? (int)(diffY / Mathf.Abs(diffY)) : 0; // 画面移動の方向。上方向を正
                } 

                Vector2 regulate = RegulateSpeed();

                // Speed times Time.deltaTime makes the step per second rather than per frame.
                Vector3 add_vec = new Vector3(regulate.x * dirX * Time.deltaTime, regulate.y * dirY * Time.deltaTime, 0);

                // 目的値を超えていたら、ベクトルを0にする。
                if (dirX > 0 && Math.Floor(m.CameraPositionNGUI.x) >= Math.Floor(posX)) add_vec.x = 0;
                // Both sides go through Math.Floor, so an axis counts as arrived once the camera
                // reaches the target's whole part. Example: moving right with posX 199.9, a camera
                // at 199.2 already stops.
                if (dirX < 0 && Math.Floor(m.CameraPositionNGUI.x) <= Math.Floor(posX)) add_vec.x = 0;
                if (dirY > 0 && Math.Floor(m.CameraPositionNGUI.y) >= Math.Floor(posY)) add_vec.y = 0;
                if (dirY < 0 && Math.Floor(m.CameraPositionNGUI.y) <= Math.Floor(posY)) add_vec.y = 0;
                mainCamera.localPosition += add_vec; // フレーム毎の座標加算

                // 完了判定
                if (add_vec == Vector3.zero)
                {
                    // 座標、速度、方向のリセット
                    start_pos = Vector3.zero;
                    // Clearing start, speed and direction lets the next MOVE command capture a
                    // fresh start and direction.
                    speed_regulate = Vector2.zero;
                    dirX = 0;
                    dirY = 0;

                    CommandEnd();
                }

                break;

            case (int)MoveScreenKind.END: // 画面制限の設定
                eventManager.Status = EventManager.StatusType.Wait;
                CommonFunc.cameraLimitFlg = false;

                CommandEnd();
                break;

            default:
                CommandEnd();
                break;
        }
    }

    /// <summary>
    /// 初期処理
    /// </summary>
    private void Init()
    {
        // Parameter layout is 1 target x, 2 speed x, 3 target y, 4 speed y, 5 wait flag. Each
        // value is parsed only while it is still -1.
        posX = posX != -1 ? posX : float.Parse(param[1]); // 表示場所x座標
        speedX = speedX != -1 ? speedX : float.Parse(param[2]) / CommonConst.CameraPixelToNGUIRatio; // 移動速度x
        posY = posY != -1 ? posY : float.Parse(param[3]); // 表示場所y座標
        speedY = speedY != -1 ? speedY : float.Parse(param[4]) / CommonConst.CameraPixelToNGUIRatio; // 移動速度y
        wait = wait != -1 ? wait : int.Parse(param[5]); // 命令待ち処理


        // With wait 0 the event manager is held in Wait until the move completes. Other values
        // leave the status as it is here.
        if (wait == 0)
        {
            eventManager.Status = EventManager.StatusType.Wait;
        }

        mainCamera = GameObject.Find("MainCamera").transform; // camera
        m = CommonFunc.GetMainCameraManager(); // camera
        // The start is taken only once per move, because start_pos stays non-zero until the move
        // completes.
        if (start_pos == Vector3.zero) start_pos = m.CameraPositionNGUI;
    }

    /// <summary>
    /// 移動範囲の制限
    /// </summary>
    private void LimitCheck()
    {
        //「画面制限の解除」が行われていない場合は、x座標を固定する
        if (CommonFunc.cameraLimitFlg != true)
        {
            // x is clamped to the camera manager's limits, scaled by CameraPixelToNGUIRatio, only
            // while cameraLimitFlg is not true. That flag is set by START and cleared by END.
            if (posX >= m._maxLimitX * CommonConst.CameraPixelToNGUIRatio)
            {
                posX = m._maxLimitX * CommonConst.CameraPixelToNGUIRatio; //画面移動範囲の最大値（右側）
            }
            if (posX <= m._minLimitX * CommonConst.CameraPixelToNGUIRatio)
            {                
                posX = m._minLimitX * CommonConst.CameraPixelToNGUIRatio; //画面移動範囲の最小値（左側）
            }
        }

        // y is clamped in every case, whatever cameraLimitFlg holds.
        if (posY >= m._maxLimitY * CommonConst.CameraPixelToNGUIRatio) posY = m._maxLimitY * CommonConst.CameraPixelToNGUIRatio; // 画面移動範囲の最大値（上側）
        if (posY <= m._minLimitY * CommonConst.CameraPixelToNGUIRatio) posY = m._minLimitY * CommonConst.CameraPixelToNGUIRatio; // 画面移動範囲の最小値（下側）
    }

    // 移動速度を計算する処理。
    // 移動開始直後は既定速度の0.2倍から既定速度まで徐々に上げ、終了直前は徐々に下げる。
    public Vector2 RegulateSpeed()
    {
        // now_rate is the fraction of the path done, from 0 at the start to 1 at the target. It
        // works in either direction because total_rate carries the sign.
        if (posX == start_pos.x) // 呼び出し時のxと移動先が同じであれば移動しない。
        {
            speed_regulate.x = 0;
        }
        else
        {
            float total_rate = posX - start_pos.x;
            float now_rate = (m.CameraPositionNGUI.x - start_pos.x) / total_rate;

            // Speeding up over the first 15% of the path. Example: start 0, target 200, speedX
            // 100; at x 15, now_rate is 0.075 and the lerp factor is 15/30 = 0.5, giving 60.
            if (now_rate > 0 && now_rate < REGULATE_POS_PER) // 移動開始から規定の移動量まで移動中
            {
                speed_regulate.x = Mathf.Lerp(speedX * REGULATE_SPEEDPER, speedX, (m.CameraPositionNGUI.x - start_pos.x) / (total_rate * REGULATE_POS_PER));
            }
            else if (speed_regulate.x <= speedX * REGULATE_SPEEDPER)
            {
                // On the very first frame now_rate is 0 and speed_regulate is 0, so this floor
                // sets 20% of speedX (20 in the example). Once the speed later drops to 20% or
                // below, it is held there.
                speed_regulate.x = speedX * REGULATE_SPEEDPER;
            }
            else if (now_rate > 1 - REGULATE_POS_PER && now_rate < 1) // 移動終了 - 規定の移動量まで移動中
            {
                // Slowing down over the last 15%. Example: at x 185 the factor is (185-170)/30 =
                // 0.5, the lerp gives 60, and the speed is 100 - 60 = 40.
                speed_regulate.x = speedX - Mathf.Lerp(speedX * REGULATE_SPEEDPER, speedX, (m.CameraPositionNGUI.x - (posX - (total_rate * REGULATE_POS_PER))) / (total_rate * REGULATE_POS_PER));
            }
            else
            {
                speed_regulate.x = speedX;
            }
        }

        // The y axis follows the same four cases as x, using posY, speedY and start_pos.y.
        if (posY == start_pos.y) // 呼び出し時のyと移動先が同じであれば移動しない。
        {
            speed_regulate.y = 0;
        }
        else
        {
            float total_rate = posY - start_pos.y;
            float now_rate = (m.CameraPositionNGUI.y - start_pos.y) / total_rate;

            if (now_rate > 0 && now_rate < REGULATE_POS_PER) // 移動開始から規定の移動量まで移動中
            {
                speed_regulate.y = Mathf.Lerp(speedY * REGULATE_SPEEDPER, speedY, (m.CameraPositionNGUI.y - start_pos.y) / (total_rate * REGULATE_POS_PER));
            }
            else if (speed_regulate.y <= speedY * REGULATE_SPEEDPER)
            {
                speed_regulate.y = speedY * REGULATE_SPEEDPER;
            }
            else if (now_rate > 1 - REGULATE_POS_PER && now_rate < 1) // 移動終了 - 規定の移動量まで移動中
            {
                speed_regulate.y = speedY - Mathf.Lerp(speedY * REGULATE_SPEEDPER, speedY, (m.CameraPositionNGUI.y - (posY - (total_rate * REGULATE_POS_PER))) / (total_rate * REGULATE_POS_PER));
            }
            else
            {
                speed_regulate.y = speedY;
            }
        }

        return speed_regulate;
    }

    /// <summary>
    /// コマンド終了
    /// </summary>
    private void CommandEnd()
    {
        // A MOVE with wait 1 never set Wait, so the status is left alone. Every other case hands
        // control back to the event manager.
        if (kind != (int)MoveScreenKind.MOVE || wait != 1)
        {
            eventManager.Status = EventManager.StatusType.Command;
        }

        // Resetting to -1 makes the next command read its own parameters instead of reusing these.
        kind = -1;
        posX = -1;
        speedX = -1;
        posY = -1;
        speedY = -1;
        wait = -1;

        Finish();
    }
}
