/*
 * Runs scripted events. LoadEventData builds a list of command entries from master event data for
 * an id, then Update takes one entry per frame while status is Command, adds a component named
 * after its command id, initialises it with the entry's parameters and executes it. Progress
 * pauses while a talk event is on or a tracked character animation is still playing, and
 * EventKeepFlg holds the index and the current command instance in place. When the list runs out,
 * IsEvent is cleared and the black event background is removed. While IsEvent holds, Update also
 * drives sound-effect repetition through static fields and watches for taps on a view image.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public sealed class EventManager : MonoBehaviour
{
    // staticなのでシーンチェンジしても保持され、
    // シナリオ再生中かどうか判別可能
    public static bool IsEvent { get; set; }

    /// <summary>
    /// プログレス表示
    /// </summary>
    public enum StatusType
    {
        None,
        Command,
        Wait
    }

    /// <summary>
    /// コマンド紐付く
    /// </summary>
    private static EventCommand command;


    public StatusType Status
    {
        get { return status; }
        set { status = value; }
    }
    private StatusType status;


    /// <summary>
    /// Index of the next entry to execute; ResetCommands sets it back to 0.
    /// </summary>
    private int commandIdx;
    private List<CommandDTO> commandDTOs = new List<CommandDTO>();
    public List<EventCommand> Commands
    {
        get { return commands; }
        set { commands = value; }
    }
    private List<EventCommand> commands = new List<EventCommand>();

    /// <summary>
    /// 生成時の状態
    /// </summary>    
    public void Awake()
    {
        // 初期プログレス
        status = StatusType.None;

    }

    public void ResetCommands()
    {
        commandDTOs.Clear();
        this.status = StatusType.None;
        this.commandIdx = 0;
    }

    /// <summary>
    /// CreateEvent appends to the existing list, so without ResetCommands first the new commands
    /// follow any left over from an earlier event.
    /// </summary>
    public void LoadEventData(string no)
    {
        IsEvent = true;

        this.CreateEvent(no);

        // Set only after the list is built, so Update starts stepping through a complete list.
        status = StatusType.Command;
    }

    /// <summary>
    /// 毎回更新処理
    /// </summary>    
    public void Update()
    {
        switch (status)
        {
            case StatusType.Command:
                this.DoSqCommand();
                break;

            default:

                break;
        }

        if (IsEvent)
        {
            this.SEController();
            this.ViewImage();
        }
    }
    /// <summary>
    /// Shared sound-effect state: the effect replays while the loop flag is set or while
    /// se_played_count does not exceed se_playing_count, and 999 keeps the counted case inactive.
    /// </summary>
    public static bool se_loop_flag;
    public static int se_played_count = 999;
    public static int se_playing_count;
    public static SoundManager.SeName se_name = SoundManager.SeName.None;

    #region イベント系
    /// <summary>
    /// コマンドを取り出す
    /// </summary>
    public void DoSqCommand()
    {
        CommandDTO dto = null;

        if (this.commandIdx < this.commandDTOs.Count)
        {
            // イベント背景を生成（背景黒塗り）
            if (CommonFunc.GetUIRoot().transform.FindChild("EventBg") == null)
            {
                // The background is created once under the UI root and kept across scene loads;
                // later events only reactivate it.
                GameObject _eventbg = Instantiate(ResourceManager.Load("Prefabs/Common/UI/EventBg")) as GameObject;
                _eventbg.transform.parent = CommonFunc.GetUIRoot().transform;
                _eventbg.transform.localScale = Vector3.one;
                _eventbg.transform.localPosition = Vector3.zero;
                _eventbg.name = "EventBg";
                DontDestroyOnLoad(_eventbg);
            }
            else
            {
                CommonFunc.GetUIRoot().transform.FindChild("EventBg").gameObject.SetActive(true);
            }

            // Returning before the entry is fetched leaves the index unchanged, so the same entry
            // is retried next frame.
            if (CommonFunc.talkEventOnFlg)
            {
                return;
            }

            if (CommonFunc.animationChar != string.Empty)
            {
                var playObj = GameObject.Find("EventCharactor/" + CommonFunc.animationChar + "/" + CommonFunc.animationChar.ToLower());
                Animation playCharAnime = playObj.transform.GetComponent<Animation>();
                // Waits for the tracked clip to finish, then clears the name so the check stops
                // applying.
                if (playCharAnime.IsPlaying(CommonFunc.animationState)) { return; }
                CommonFunc.animationChar = string.Empty;
            }

            dto = this.commandDTOs[this.commandIdx];

            if (!CommonFunc.EventKeepFlg)
            {
                // The component type is resolved from EventCommand.Tag followed by the command id;
                // with the keep flag set, the previous instance stays in the static field and is
                // run again.
                EventManager.command = (EventCommand)this.gameObject.AddComponent(System.Type.GetType(EventCommand.Tag + dto.CommandId));
            }

            // シナリオ実行中にインスタンスをプロパティに保持しておくとマネージャーを消した時にコマンドクラスも消えてしまう。
            // シナリオ情報格納リスト動的追加
            this.commands.Add(command);

            // Init must come before Exec so the command has its manager and parameters when it
            // runs.
            EventManager.command.Init(this, dto.Param);
            EventManager.command.Exec();

            // Without advancing, the keep flag makes the same entry run again next frame.
            if (!CommonFunc.EventKeepFlg) this.commandIdx++;
        }
        else
        {
            IsEvent = false;

            // The cleanup depends on the background still existing; once it is destroyed, the
            // later frames that reach this branch do nothing.
            if (GameObject.Find("EventBg") != null)
            {
                // クエストの情報を更新
                if (PlayerDataCenter.PlayerData.MysteryProgress >= 7)
                {
                    CommonFunc.UpdateQuest();
                    CommonFunc.GetUIRoot().SendMessage("ShowUI", true, SendMessageOptions.DontRequireReceiver);
                }

                CommonFunc.gameState = CommonFunc.GameState.NORMAL;
                Destroy(GameObject.Find("EventBg"));
            }
        }
    }

    /// <summary>
    /// イベントを作る
    /// </summary>
    /// <param name="no">プランID</param>
    private void CreateEvent(string no)
    {
        Debug.Log("-------Event Load : " + no + "------\n" + commandDTOs.Count + " " + status);

        // イベントリストを取得
        List<MasterEvent> eventList = MasterDataCenter.getMasterEvent[no];

        // リストの要素数分ループ
        for (int i = 0; i < eventList.Count; i++)
        {
            // A Tutorial entry is replaced by the commands of the event whose id is the first 10
            // characters of its parameter, and only when that id starts with "301010"; any other
            // Tutorial entry adds nothing.
            if (eventList[i].Command == "Tutorial")
            {
                string _tutorialIndex = eventList[i].Param.Substring(0, 10);
                if (_tutorialIndex.Substring(0,6) == "301010")
                {
                    List<MasterEvent> eventList_ = MasterDataCenter.getMasterEvent[_tutorialIndex];
                    for (int j = 0; j < eventList_.Count; j++)
                    {
                        this.commandDTOs.Add(new CommandDTO
                        {
                            CommandId = eventList_[j].Command,
                            ParamStr = eventList_[j].Param
                        });
                    }
                }
            }
            else
            {
                // リストの中身
                this.commandDTOs.Add(new CommandDTO
                {
                    CommandId = eventList[i].Command,
                    ParamStr = eventList[i].Param
                });
            }
        }
    }

    /// <summary>
    /// When shakeScreenFlg is set, shifts the main camera's x by sin(frameCount)/30 on each call,
    /// at most about 0.033 units either way; does nothing when there is no camera manager.
    /// </summary>
    private void ShakeScreen()
    {
        if (CommonFunc.GetMainCameraManager() == null) return;
        if (CommonFunc.shakeScreenFlg)
        {
            float shakeAngle = 1f;
            float shakeAmp = 30f;

            CommonFunc.GetMainCameraManager().transform.position = new Vector3(CommonFunc.GetMainCameraManager().transform.position.x + Mathf.Sin(Time.frameCount * shakeAngle) / shakeAmp,
                                                                     CommonFunc.GetMainCameraManager().transform.position.y,
                                                                     CommonFunc.GetMainCameraManager().transform.position.z);
        }
        else
        {
            CommonFunc.GetMainCameraManager().transform.position = new Vector3(CommonFunc.GetMainCameraManager().transform.position.x,
                                                                    CommonFunc.GetMainCameraManager().transform.position.y,
                                                                    CommonFunc.GetMainCameraManager().transform.position.z);
        }
    }

    private void SEController()
    {
        SoundManager soundManager = CommonFunc.GetSoundManager();
        AudioClip seAudioClip = soundManager.getSeAudioClip(se_name);

        // Counted trace: with se_playing_count 2 and se_played_count 1, the effect plays at 1 and
        // at 2, then at 3 the else branch stops it and restores 999.
        if ((se_played_count <= se_playing_count) || se_loop_flag) // se_played_count == 1 SEが再生された回数を示す
        {
            // A new play starts only after the previous one has stopped, so repetitions run back
            // to back.
            if (!soundManager.checkSeClipPlaying(seAudioClip)) // AudioClipからAudioSourceのAudioClipが抽出され、再生しているかを返す
            {
                SoundManager.Instance.PlaySe(seAudioClip.name, 1.0f, 1.0f);
                se_played_count++;
            }
        }
        else
        {
            // SEの停止
            if (se_name != SoundManager.SeName.None)
            {
                // Stopping is skipped when no effect name is set.
                soundManager.StopSe(seAudioClip.name);
                se_played_count = 999; // 無効値を改めて入れる
            }
        }
    }

    private void ViewImage()
    {
        // Runs only while view_image_state is 1; a hit sets it to 2 and raises the skip flag.
        if (CommonFunc.view_image_state != 1) { return; }
        // タッチされたときに画面をみえるようにする。
        if (Input.GetMouseButton(0))
        {
            RaycastHit2D[] hits;
            // Casts from the touch point's world position along +z and collects every 2D collider
            // hit, so a match is found even beneath other colliders.
            hits = Physics2D.RaycastAll(CommonFunc.GetMainCamera().GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
            for (int i = 0; i < hits.Length; i++)
            {
                if (hits[i].transform.gameObject.name == "ViewImage")
                {
                    CommonFunc.view_image_state = 2;
                    CommonFunc.view_image_skip = true;
                }
            }
        }
    }
    #endregion
}
