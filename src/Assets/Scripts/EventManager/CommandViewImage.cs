/*
 * Shows a full-width picture during an event: it slides in from one edge, holds, and slides out
 * the opposite way. All state is static and the phase lives in CommonFunc.view_image_state, so
 * each Exec call runs one step of the current phase and timers advance by Time.deltaTime per call.
 * On the first step Init parses the parameters and starts loading a PNG from StreamingAssets; once
 * loaded, the picture is placed off screen and tweened to the centre. CommandEnd destroys the
 * picture, resets the shared state and finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


/// <summary>
/// イベント時に画像を表示するようにする
/// </summary>
public class CommandViewImage : EventCommand
{

    //下・上・左・右
    enum MoveType : int
    {
        NONE = 0,
        UNDER = 1,
        UPPER = 2,
        LEFT = 3,
        RIGHT = 4,
    };

    enum MoveState : int
    {
        BEFORE = 0,
        STAY = 1,
        AFTER = 2,
        END = 3,
    };
    
	public static readonly string Id = typeof(CommandViewImage).Name.Replace(Tag, string.Empty);


    private static GameObject view_image = null;
    private static float BASE_TIME = 1.0f;

    private static float timer = 0.0f;

    private static int kind;                            //画像の動きの種類
    private static string file_name;                    //表示するファイル名
    private static float time;                          //表示している時間
    private static float speed;                         //移動速度
    private static UnityEngine.Vector3 from_vec;    //スタート位置       
    private static UnityEngine.Vector3 to_vec;      //元の位置に戻る

    private static WWW www = null;
    private static Texture pic = null;

    /// <summary>
    /// 0 means not loaded, 1 loading, 2 texture ready and view_image built; Init branches on it.
    /// </summary>
    private static int set_flag = 0;


	#region 初期化
	public override void Exec()
	{

        switch(CommonFunc.view_image_state)
        {
            case 0:
                MoveBefore();
                break;

            case 1:
                MoveStay();
                break;

            case 2:
                MoveAfter();
                break;

            default:
                break;
        }

    }

    public void Init()
    {
        //初期化
        CommonFunc.EventKeepFlg = true;
        CommonFunc.view_image_skip = false;

        // param: [0] move kind (MoveType), [1] file name, [2] hold time, [3] move duration, read
        // only when the kind is not NONE.
        kind = int.Parse(param[0]);
        file_name = param[1];
        time = float.Parse(param[2]);
        if (kind != (int)MoveType.NONE)
        {
            speed = float.Parse(param[3]);
        }
        else
        {
            speed = 0.0f;
        }

        if (set_flag == 0)
        {
            //パスから内容をDLする
            StartCoroutine("SetParam");
        }
        else if (set_flag == 2)
        {
            //引っ張ってきた情報から画像を配置する
            switch (kind)
            {
                case (int)MoveType.UNDER:
                    from_vec = new UnityEngine.Vector3(0, view_image.GetComponent<UITexture>().height * -1.2f, 0);
                    break;
                case (int)MoveType.UPPER:
                    from_vec = new UnityEngine.Vector3(0, view_image.GetComponent<UITexture>().height * 1.2f, 0);
                    break;
                case (int)MoveType.LEFT:
                    from_vec = new UnityEngine.Vector3(view_image.GetComponent<UITexture>().width * -1.2f, 0, 0);
                    break;
                case (int)MoveType.RIGHT:
                    from_vec = new UnityEngine.Vector3(view_image.GetComponent<UITexture>().width * 1.2f, 0, 0);
                    break;
                case (int)MoveType.NONE:
                    from_vec = new UnityEngine.Vector3(0, 0, 0);
                    break;
            }

            // Start and exit positions lie 1.2 times the picture size off centre on opposite
            // sides; a 2048-wide picture on a 1920x1080 screen is 1152 high, so UNDER starts at y
            // -1382.4 and leaves at y +1382.4.
            to_vec = from_vec * -1;
        }

    }
    #endregion

    #region テクスチャを貼る
    public IEnumerator SetParam()
    {
        set_flag = 1;


		//StreamingAssetsから画像を取ってくる
        var path = Application.streamingAssetsPath + "/Image/" + file_name +".png";

        www = new WWW(path);

        // The yield waits for the load to complete before the texture is read.
        yield return www;

        pic = www.texture;
        set_flag = 2;


        //ビュー画像の生成
        view_image = new GameObject();
        view_image.name = "ViewImage";
        view_image.transform.parent = CommonFunc.GetUIRoot().transform;
        view_image.transform.localScale = Vector3.one;

        view_image.AddComponent<UITexture>();
        view_image.GetComponent<UITexture>().mainTexture = pic;
        view_image.GetComponent<UITexture>().width = 2048;
        // Width is fixed at 2048 and height follows the screen aspect ratio.
        view_image.GetComponent<UITexture>().height = (int)((float)2048 * ((float)Screen.height / (float)Screen.width));


        view_image.AddComponent<BoxCollider2D>();
        view_image.AddComponent<BoxCollider2D>().size = new Vector2(view_image.GetComponent<UITexture>().width, view_image.GetComponent<UITexture>().height);

        view_image.AddComponent<CommandViewImage>();
    }
    #endregion

    #region 各動きの実装

    /// <summary>
    /// 移動前
    /// </summary>
    void MoveBefore()
    {
        timer += Time.deltaTime;

        if (!CommonFunc.view_image_movenow)
        {

            // Init runs on every step until the move starts; while the texture is still loading,
            // view_image is null and the step returns early, but timer has already advanced.
            Init();

            if (view_image == null)
                return;

            view_image.transform.localPosition = from_vec;
           

            CommonFunc.view_image_movenow = true;

            iTween.MoveTo(view_image, iTween.Hash("x", 0, "y", 0, "easeType", "linear", "time", BASE_TIME * speed, "islocal", true));
        }

        // With kind NONE speed is 0, so this phase ends on its first step and the tween takes no
        // time.
        if (timer >= (BASE_TIME * speed))
        {
            timer = 0.0f;
            CommonFunc.view_image_state = (int)MoveState.STAY;
            CommonFunc.view_image_movenow = false;

        }

    }

    /// <summary>
    /// 静止
    /// </summary>
    void MoveStay()
    {

        timer += Time.deltaTime;

        // Holds for time seconds, or ends at once when view_image_skip is set, clearing it again.
        if(timer >= (BASE_TIME * time) || CommonFunc.view_image_skip == true)
        {
            timer = 0.0f;
            CommonFunc.view_image_state = (int)MoveState.AFTER;
            CommonFunc.view_image_movenow = false;
            CommonFunc.view_image_skip = false;
        }

    }

    /// <summary>
    /// 移動後
    /// </summary>
    void MoveAfter()
    {
        timer += Time.deltaTime;

        if (!CommonFunc.view_image_movenow)
        {

            // Timer restarts when the exit tween starts, so the exit lasts speed seconds from
            // here.
            timer = 0.0f;
            CommonFunc.view_image_movenow = true;
            iTween.MoveTo(view_image,iTween.Hash("x", to_vec.x, "y", to_vec.y, "easeType", "linear", "time", BASE_TIME * speed, "islocal", true));
        }

        if (timer >= (BASE_TIME * speed))
        {
            timer = 0.0f;
            CommandEnd();
        }
    }

    /// <summary>
    /// コマンド終了処理
    /// </summary>
    void CommandEnd()
    {
        //ビューイメージ削除
        Destroy(view_image);

        CommonFunc.view_image_movenow = false;

        // Resetting set_flag and the phase to BEFORE lets the next image command load its own
        // picture.
        from_vec = UnityEngine.Vector3.zero;
        to_vec = Vector3.zero;

        //初期化
        CommonFunc.EventKeepFlg = false;
        CommonFunc.view_image_skip = false;
        set_flag = 0;
        CommonFunc.view_image_state = (int)MoveState.BEFORE;

		Finish();
    }

    #endregion
}
