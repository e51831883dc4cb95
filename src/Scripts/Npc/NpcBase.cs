/*
 * Drives a 2D NPC built from a model hierarchy. It turns the NPC left or right by toggling the
 * "_LFlip" and "_RFlip" renderers and mirroring the root's scale, and it handles blinking,
 * animation choice through AnimationControlNpc, and straight-line walks with alternating footstep
 * sounds. Awake must find the eye objects and build the flip lists before anything else uses them.
 * Start sets the depth from the object's name and takes movement limits from a parent
 * CharacterManager. Each Update blinks, lets EmotionUpdate pick random behaviour from the master
 * data given to SetMasters, and moves toward the target until ArrivedAtTargetPosition fires the
 * pending callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NpcBase : MonoBehaviour
{
    public const string ModelNameNpcBodyL = "body_LFlip";
    public const string ModelNameNpcBodyR = "body_RFlip";
    public const string ModelNameNpcEyesOpen = "body/head/eye_open";
    public const string ModelNameNpcEyesClose = "body/head/eye_close";
    public const string ModelSuffixLFlip = "_LFlip";
    public const string ModelSuffixRFlip = "_RFlip";
    /// <summary>
    /// Local z spacing per index step in SetZindex.
    /// </summary>
    public const int ZindexUnitSize = 30;

    /// <summary>
    /// While true, Update pins the NPC in place and skips EmotionUpdate; it clears itself once the
    /// "joy" clip stops playing.
    /// </summary>
    private bool _interrupt = false;

    private const int ZOffset = -100;

    [SerializeField]
    protected GameObject charactorModelRoot;
    [SerializeField]
    private GameObject balloon;

    /// <summary>
    /// Looked up in PlayerDataCenter.NpcList by this object's name without "(Clone)"; it stays null
    /// when no entry exists.
    /// </summary>
    NpcData my;


    protected GameObject CharactorModelRoot
    {
        get
        {
            return charactorModelRoot;
        }
        set
        {
            charactorModelRoot = value;
        }
    }

    // タイマーと目標位置
    Vector3 velocity = Vector3.zero;
    /// <summary>
    /// Position at the moment the current walk began; Update measures the travelled distance from
    /// here.
    /// </summary>
    Vector3 startPosition = Vector3.zero;

    Vector3 targetPosition = Vector3.zero;
    const float THRESHOLD_ARRIVED = 0.5f;
    const float THRESHOLD_CHECK_ARRIVE = 40f;

    /// <summary>
    /// Vertical band into which the random walk and dash targets are clamped.
    /// </summary>
    const float UPPER_LIMIT_LOCAL_POSITION_Y = 0f;
    const float LOWER_LIMIT_LOCAL_POSITION_Y = -300f;

    bool _isRunning;

    /// <summary>
    /// Horizontal movement bounds, taken from a parent CharacterManager in Start or defaulting to
    /// plus or minus 1600.
    /// </summary>
    private int _rightLimt;
    private int _leftLimt;

    // 足音
    private int footstepsSeTimer;
    /// <summary>
    /// Alternates between 0 and 1 so that the two footstep sounds take turns.
    /// </summary>
    private int footstepsSeType;
    /// <summary>
    /// Counted in frames, not seconds: a footstep plays every 13 frames while the NPC walks.
    /// </summary>
    private int footstepsSeTimerMax = 12;
    private float footstepsSeVolume = 1f;
    private float footstepsSePitchMin = 0.5f;
    private float footstepsSePitchMax = 3f;

    private bool _enableFaceAnimation = true;

    public bool EnableFaceAnimation
    {
        get
        {
            return _enableFaceAnimation;
        }
        set
        {
            _enableFaceAnimation = value;
        }
    }

    // 目標到達してるかどうか、向き
    bool targetArrived = true;
    /// <summary>
    /// True while the NPC is idle; EmotionUpdate starts a new random action only when this is true.
    /// </summary>
    public bool IsTargetArrived { get { return targetArrived; } }

    protected Vector3 originalScale;
    protected GameObject charactorRoot;
    protected GameObject bodyL;
    protected GameObject bodyR;

    protected List<GameObject> listLFlipGameObjects;
    protected List<GameObject> listRFlipGameObjects;

    /// <summary>
    /// Invoked with the new facing after every flip; subclasses use it to swap side-specific parts.
    /// </summary>
    public Action<bool> callbackFlipDidChange;

    private bool enableEmotion = true;
    public bool EnableEmotion
    {
        get
        {
            return enableEmotion;
        }
        set
        {
            enableEmotion = value;
        }
    }

    // 目を開く
    protected GameObject eyesOpen;
    // 目を閉じる
    protected GameObject eyesClose;

    // 目のアニメーションの時間系
    float faceEyesAnimationTimer = 0f;
    // 目を開いてる時間
    float faceEyesAnimationEyesOpenSec = 0f;
    // 目を閉じてる時間
    float faceEyesAnimationEyesCloseSec = 0f;

    // 表情アニメーションを処理するかどうか
    protected bool faceAnimationEnable = false;

    // アニメーション制御
    private AnimationControlNpc animationControl;

    // 動くアニメーション系
    float moveTimer = 0f;
    /// <summary>
    /// Idle delay before the next random action, taken from _action.time by ResetMoveTimer.
    /// </summary>
    float nextMoveTime = 0f;

    // 向き
    private void SetBodyDirectionRight(bool r = true)
    {
        if (bodyL != null)
        {
            bodyL.SetActive(!r);
        }
        if (bodyR != null)
        {
            bodyR.SetActive(r);
        }
        listLFlipGameObjects.ForEach((o) => { o.SetActive(!r); });
        listRFlipGameObjects.ForEach((o) => { o.SetActive(r); });

        // Facing right mirrors the model root by negating the original x scale, while facing left
        // restores it.
        float x = r ? -1.0f : 1.0f;
        charactorModelRoot.transform.localScale = new Vector3(x * originalScale.x, originalScale.y, originalScale.z);
        if (callbackFlipDidChange != null)
        {
            callbackFlipDidChange(r);
        }
    }
    public void BodyRFlip()
    {
        SetBodyDirectionRight(true);
    }
    public void BodyLFlip()
    {
        SetBodyDirectionRight(false);
    }
    public bool IsFlipR()
    {
        // Reads the facing from bodyR's own active flag, which SetBodyDirectionRight keeps in
        // step.
        return bodyR.activeSelf;
    }
    public bool IsFlipL()
    {
        return !IsFlipR();
    }

    // ZIndex設定
    public void SetZindex(int z)
    {
        // Example: an index of 3 gives a z of 3 * 30 - 100 = -10; a larger index gives a larger
        // local z.
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x,
                                                        gameObject.transform.localPosition.y,
                                                        z * ZindexUnitSize + ZOffset);
    }

    // 目の開閉
    private void SetEyesOpen(bool o = true)
    {
        eyesOpen.SetActive(o);
        eyesClose.SetActive(!o);
    }
    private bool IsEyesOpen
    {
        // Uses activeInHierarchy, so the eyes count as closed while any parent is inactive.
        get { return eyesOpen.activeInHierarchy; }
    }
    public void OpenEyes()
    {
        SetEyesOpen(true);
    }
    public void CloseEyes()
    {
        SetEyesOpen(false);
    }
    // 目の切り替えアニメーションで目の開閉が両方有効だったら元に戻しておく
    public void EyesAllActive()
    {
        eyesOpen.SetActive(true);
        eyesClose.SetActive(true);
        eyesOpen.transform.localScale = Vector3.one;
        eyesClose.transform.localScale = Vector3.one;
    }

    // 表情アニメーションの設定
    private void SetFaceAnimationEnable(bool set)
    {
        faceAnimationEnable = set;
        if (faceAnimationEnable)
        {
            // The timer restarts with the eyes open, so the next blink comes a full open period
            // later.
            faceEyesAnimationTimer = 0f;
            OpenEyes();
        }
        else
        {
            faceEyesAnimationTimer = 0f;
            // With the face animation off, both eye objects are shown at unit scale instead of one
            // being hidden.
            EyesAllActive();
        }
    }
    private void FaceAnimationLoop()
    {
        if (!faceAnimationEnable)
        {
            faceEyesAnimationTimer = 0f;
            EyesAllActive();
            return;
        }
        // Eyes stay open for 3 s and closed for 0.2 s, the values set in Awake; each switch
        // restarts the timer.
        faceEyesAnimationTimer += Time.deltaTime;
        if (IsEyesOpen)
        {
            if (faceEyesAnimationTimer > faceEyesAnimationEyesOpenSec)
            {
                CloseEyes();
                faceEyesAnimationTimer = 0f;
            }
        }
        else
        {
            if (faceEyesAnimationTimer > faceEyesAnimationEyesCloseSec)
            {
                OpenEyes();
                faceEyesAnimationTimer = 0f;
            }
        }
    }

    // アニメーションの開始
    public enum AnimationTypeNpc
    {
        None,
        Idle,
        Stand,
        Walk,
        Joy,
        Ask,
        Count,
        Some
    }

    public void SetAnimation(AnimationTypeNpc t, int count = 0, string action_name = "")
    {
        if (animationControl == null) { return; }
        switch (t)
        {
            case AnimationTypeNpc.None:
                break;
            case AnimationTypeNpc.Idle:
                SetFaceAnimationEnable(true);
                animationControl.Idle();
                break;
            case AnimationTypeNpc.Stand:
                SetFaceAnimationEnable(true);
                animationControl.Stand();
                break;
            case AnimationTypeNpc.Walk:
                SetFaceAnimationEnable(true);
                animationControl.Walk();
                break;
            case AnimationTypeNpc.Joy:
                SetFaceAnimationEnable(false);
                // startAnime is passed as a callback; when it is called with a clip name, it waits
                // for that clip to end and then returns the NPC to Stand.
                animationControl.Joy(count, startAnime);
                break;
            case AnimationTypeNpc.Ask:
                SetFaceAnimationEnable(false);
                animationControl.Ask(count);
                break;
            default:
                // Count, Some and any other value land here and do nothing unless an action name
                // is given.
                if (action_name == string.Empty)
                {
                    return;
                }
                SetFaceAnimationEnable(false);
                animationControl.Some(count, action_name);
                break;
        }
    }

    IEnumerator AnimationSurveillance(string animationName, System.Action _endOfAnimation)
    {
        // Yields one frame at a time until the named clip stops playing, then runs the supplied
        // callback once.
        while (animationControl.Animation.IsPlaying(animationName))
        {
            yield return null;
        }

        _endOfAnimation();
    }

    public void startAnime(string n)
    {
        StartCoroutine(AnimationSurveillance(n, endOfAnime));
    }

    public void endOfAnime()
    {
        SetAnimation(AnimationTypeNpc.Stand);
    }

    public void SetStandAnimation()
    {
        animationControl.Stand();
    }

    public void SetAnimation(string animationString)
    {
        // Each position matches the enum order, so "idle" maps to 1 (Idle) and "ask" maps to 5
        // (Ask). Index 0 is skipped, and a string that matches nothing is ignored.
        string[] names = { string.Empty,
                         "idle", "stand",
                         "walk", "joy", "ask",
                         };
        for (int i = 1; i < names.Length; ++i)
        {
            if (names[i] == animationString)
            {
                AnimationTypeNpc type = (AnimationTypeNpc)i;
                SetAnimation(type);
                return;
            }
        }
    }

    // 目的地を指定
    public void SetTargetPositon(Vector2 target2d, float speed = 200f)
    {
        targetArrived = false;

        startPosition = transform.localPosition;
        // The target depth comes from y: Mathf.Lerp clamps t, so y = 0 gives z = 320, y = -25
        // gives 125, and y = -50 or lower gives -70.
        targetPosition = new Vector3(target2d.x, target2d.y, Mathf.Lerp(320f, -70f, -target2d.y / 50f));


        // 単位ベクトル化
        Vector3 direction = (targetPosition - gameObject.transform.localPosition).normalized;
        velocity = direction * speed;
        // 移動アニメ設定
        SetAnimation(AnimationTypeNpc.Walk);
        // The NPC faces right only when moving toward positive x; purely vertical moves face left.
        SetBodyDirectionRight((velocity.x > 0));
    }

    private Action<string> callback = null;
    private string callbackParam;

    public void SetTargetPositon(Vector2 target2d, Action<string> callback, string callbackParam = "", float speed = 200f)
    {
        // The callback is stored before the move starts. The plain overload does not clear it, so
        // a pending callback also fires at the end of a later move.
        this.callback = callback;
        this.callbackParam = callbackParam;
        // Update computes the travelled distance from moveTimer, so the timer has to restart at
        // zero before the move begins.
        ResetMoveTimer();
        SetTargetPositon(target2d, speed);
    }
    protected virtual void Awake()
    {
        originalScale = gameObject.transform.localScale;
        charactorRoot = gameObject;
        listLFlipGameObjects = new List<GameObject>();
        listRFlipGameObjects = new List<GameObject>();
        // Only mesh renderers whose names end in "_RFlip" or "_LFlip" join the flip lists; other
        // renderers are never toggled by facing changes.
        MeshRenderer[] renderers = charactorModelRoot.transform.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer renderer in renderers)
        {
            if (renderer.gameObject.name.EndsWith(ModelSuffixRFlip))
            {
                listRFlipGameObjects.Add(renderer.gameObject);
            }
            else if (renderer.gameObject.name.EndsWith(ModelSuffixLFlip))
            {
                listLFlipGameObjects.Add(renderer.gameObject);
            }
        }
        eyesOpen = charactorModelRoot.transform.FindChild(ModelNameNpcEyesOpen).gameObject;
        eyesClose = charactorModelRoot.transform.FindChild(ModelNameNpcEyesClose).gameObject;

        // A random head start of 0 to 3 s puts each instance at a different point in its blink
        // cycle.
        faceEyesAnimationTimer = 3f * UnityEngine.Random.value;
        faceEyesAnimationEyesOpenSec = 3f;
        faceEyesAnimationEyesCloseSec = 0.2f;
        faceAnimationEnable = true;

        animationControl = new AnimationControlNpc(charactorModelRoot);

        ResetMoveTimer();
        targetArrived = true;
        // Starting with the target at the current position means Update does not move the NPC
        // until a target is set.
        targetPosition = transform.localPosition;
        BodyLFlip();
        OpenEyes();
    }
    protected virtual void Start()
    {
        // Example: the name "Char05(Clone)" becomes "05", which parses to 5 and gives a z of 50.
        // Names that do not parse keep their scene z.
        string zIndex = this.name.Replace("Char", string.Empty);
        zIndex = zIndex.Replace("(Clone)", string.Empty);

        int zIndexNum = 0;
        if (int.TryParse(zIndex, out zIndexNum))
        {
            SetZindex(zIndexNum);
        }
        if (PlayerDataCenter.NpcList != null && PlayerDataCenter.NpcList.ContainsKey(this.name.Replace("(Clone)", string.Empty)))
        {
            this.my = PlayerDataCenter.NpcList[this.name.Replace("(Clone)", string.Empty)];
        }

        CharacterManager cm;
        cm = GetComponentInParent<CharacterManager>();

        if (cm != null)
        {
            this._rightLimt = cm.RightLimitMovement;
            this._leftLimt = cm.LeftLimtMovement;
        }
        else
        {
            this._rightLimt = 1600;
            this._leftLimt = -1600;
        }

        // マウスで反応するように
        BoxCollider2D collider = this.gameObject.AddComponent<BoxCollider2D>();
        // The click box is 200 by 310 and sits 125 above the pivot, roughly covering the body.
        collider.size = new Vector2(200, 310);
        collider.offset = new Vector2(0, 125);

        SetStandAnimation();
    }

    protected virtual void Update()
    {
        if (_interrupt)
        {
            targetArrived = true;
            targetPosition = this.gameObject.transform.localPosition;
            if (!animationControl.isPlaying("joy"))
            {
                _interrupt = false;
            }
        }

        if (this.EnableFaceAnimation)
        {
            FaceAnimationLoop();
        }
        if (enableEmotion)
        {
            if (!_interrupt)
            {
                EmotionUpdate();
            }
        }
        else
        {
            targetArrived = true;
        }

        if (!targetArrived)
        {
            // Example: at speed 200 after 1.5 s, the NPC is 300 units along its path. It stops on
            // the first frame that this reaches the full start-to-target length, and then snaps
            // exactly onto the target.
            Vector3 totalDistance = targetPosition - startPosition;

            // 移動量
            Vector3 distance = velocity * moveTimer;

            // 現在位置を設定
            transform.localPosition = startPosition + distance;

            // 目標位置まで来たか距離で判定
            if (distance.magnitude >= totalDistance.magnitude)
            {
                if (_isRunning)
                {
                    _isRunning = false;
                }
                targetArrived = true;
                transform.localPosition = targetPosition;
                targetPosition = this.gameObject.transform.localPosition;
                ArrivedAtTargetPosition();
            }

            // The first footstep plays on the first moving frame whose decremented counter drops
            // below 0; after that, one plays every 13 frames with a random pitch between 0.5 and
            // 3.
            if (--footstepsSeTimer < 0)
            {
                footstepsSeTimer = footstepsSeTimerMax;
                float pitch = UnityEngine.Random.Range(footstepsSePitchMin, footstepsSePitchMax);
                if (footstepsSeType == 0)
                {
                    SoundManager.Instance.PlaySe(SoundManager.SeName.CharaMove01, footstepsSeVolume, pitch);
                    footstepsSeType = 1;
                }
                else
                {
                    SoundManager.Instance.PlaySe(SoundManager.SeName.CharaMove02, footstepsSeVolume, pitch);
                    footstepsSeType = 0;
                }
            }
        }

    }

    public void OnClickEvent()
    {
        // Names containing "Event" notify EventQuestManager before the other checks, so event
        // characters still report the click.
        if (this.name.Contains("Event"))
        {
            SingletonMonoBehaviour<EventQuestManager>.Instance.NotificationEventCharacter(this.name);
        }
        _interrupt = false;

        #region マビノギ
        // Below a progress of 7, clicks stop here and no dash happens.
        if (PlayerDataCenter.PlayerData.MysteryProgress < 7)
        {
            return;
        }
        #endregion

        // イベントキャラクターはクリック無効
        if (this.name.Contains("Event_"))
        {
            return;
        }

        // Only one dash at a time: _isRunning stays set until a move ends in Update.
        if (!_isRunning)
        {
            _isRunning = true;
            ResetMoveTimer();
            const float RUN_Y_RANGE = 50f;
            string lr = UnityEngine.Random.Range(0, 2) == 1 ? "R" : "L";

            float runPosX = 0f;

            if (lr == "R")
            {
                // The dash is 588 units and turns around if it would reach the limit. Example: at
                // x = 1200 with a right limit of 1600, 1600 <= 1788, so it runs left to 612.
                if (_rightLimt <= this.transform.localPosition.x + 588f)
                {
                    runPosX = this.transform.localPosition.x - 588f;
                }
                else
                {
                    runPosX = this.transform.localPosition.x + 588f;
                }
            }
            else
            {
                if (_leftLimt >= this.transform.localPosition.x - 588f)
                {
                    runPosX = this.transform.localPosition.x + 588f;
                }
                else
                {
                    runPosX = this.transform.localPosition.x - 588f;
                }
            }

            // Both walk and dash targets pick y between -50 and 0, so the NPC stays near the
            // ground line.
            float runPosY = UnityEngine.Random.Range(0f, -RUN_Y_RANGE);
            runPosY = Mathf.Clamp(runPosY, LOWER_LIMIT_LOCAL_POSITION_Y, UPPER_LIMIT_LOCAL_POSITION_Y);

            SetTargetPositon(new Vector2(runPosX, runPosY), 400f);
        }
    }

    protected virtual void ArrivedAtTargetPosition()
    {
        if (callback != null)
        {
            callback(callbackParam);
            // The callback is cleared after its call so that it fires only once per move.
            callback = null;
        }
        if (!_interrupt)
        {
            SetStandAnimation();
        }
    }

    void ResetMoveTimer()
    {
        moveTimer = 0.0f;
        if (_action != null)
        {
            // An action time of -1 means no idle delay, so the next random action can start on the
            // following frame.
            if (_action.time == -1)
            {
                nextMoveTime = 0;
            }
            else
            {
                nextMoveTime = _action.time;
            }
        }
    }

    float GetGroundLimit(int lr)
    {
        // Returns +2000 for zero or positive lr and -2000 for negative lr.
        return 2000f * ((lr >= 0) ? 1 : -1);

    }

    MasterCharaActionPattern _action = null;
    MasterCharaPosition _pos = null;

    protected void EmotionUpdate()
    {
        moveTimer += Time.deltaTime;
        if (moveTimer > nextMoveTime && IsTargetArrived)
        {
            // Random.value times 6 gives 0 to 5. A result of 0 is turned into 3 (Walk), so walking
            // is drawn about twice as often as any other action. Example: 0.7 gives 4 (Joy), which
            // runs only if action_flag[3] is true.
            int act = (int)(UnityEngine.Random.value * (int)AnimationTypeNpc.Count);
            if (act == 0)
            {
                act = 3;
            }
            // action_flag is indexed from zero by act - 1; when no master data has been set,
            // nothing new starts but the timer still resets.
            if (_action != null && _action.action_flag[act - 1])
            {
                if (act == 3)
                {
                    const float RUN_Y_RANGE = 50f;

                    float runPosX = 0f;
                    // _pos must be set whenever _action is set, because walking reads it here.
                    if (_pos.point_type1 == 1)
                    {
                        if (my != null && my.IsHouse == true)
                        {
                            // A house NPC picks x within plus or minus pos_x1 around offset; other
                            // first-point NPCs go to x 0 or near pos_x2, or anywhere between the
                            // limits when range is -1.
                            runPosX = UnityEngine.Random.Range(-_pos.pos_x1 + _pos.offset, _pos.pos_x1 + _pos.offset);
                        }
                        else if (_pos.point_type2 == 1)
                        {
                            runPosX = 0f;
                        }
                        else if (_action.range != -1)
                        {
                            runPosX = UnityEngine.Random.Range(_pos.pos_x2 - _action.range, _pos.pos_x2 + _action.range);
                        }
                        else
                        {
                            runPosX = UnityEngine.Random.Range(this._leftLimt, this._rightLimt);
                        }
                    }
                    else
                    {
                        if (_action.range != -1)
                        {
                            runPosX = UnityEngine.Random.Range(_pos.pos_x1 - _action.range, _pos.pos_x1 + _action.range);
                        }
                        else
                        {
                            runPosX = UnityEngine.Random.Range(this._leftLimt, this._rightLimt);
                        }
                    }

                    float runPosY = UnityEngine.Random.Range(0f, -RUN_Y_RANGE);
                    runPosY = Mathf.Clamp(runPosY, LOWER_LIMIT_LOCAL_POSITION_Y, UPPER_LIMIT_LOCAL_POSITION_Y);

                    SetTargetPositon(new Vector2(runPosX, runPosY), 200f);
                }
                else
                {
                    SetAnimation((AnimationTypeNpc)act);
                }
            }
            // The timer restarts even after a walk target is set, so the walk is measured from
            // this frame.
            ResetMoveTimer();
        }
    }

    public GameObject ShowCharaBalloon(CharactorBalloon.CharaBalloonType ballonType, CharactorBalloon.EventType eventType)
    {
        GameObject ballon = null;

        // The balloon is found by its "charaBallon" child name, so repeated calls update a single
        // balloon instead of stacking new ones.
        if (this.transform.FindChild("charaBallon") != null)
        {
            ballon = this.transform.FindChild("charaBallon").gameObject;
            ballon.GetComponent<CharactorBalloon>().SetMark(ballonType, eventType);
        }
        else
        {
            ballon = Instantiate(ResourceManager.Load("Prefabs/Common/UI/CharaBalloon")) as GameObject;
            ballon.GetComponent<CharactorBalloon>().SetMark(ballonType, eventType);
            // Naming the new object "charaBallon" is what lets later ShowCharaBalloon and
            // DestroyBalloon calls find it.
            ballon.name = "charaBallon";
            ballon.transform.parent = this.transform;
            ballon.transform.localScale = new Vector3(120, 120, 1);
            ballon.transform.localPosition = new Vector3(0, 340, -4);
        }

        return ballon;
    }

    public void DestroyBalloon()
    {
        if (this.transform.FindChild("charaBallon") != null)
        {
            Destroy(this.transform.FindChild("charaBallon").gameObject);
        }

    }

    public void SetMasters(MasterCharaActionPattern action, MasterCharaPosition pos)
    {
        // These masters drive EmotionUpdate: _action controls timing, allowed actions and walk
        // range, and _pos supplies walk anchor points.
        _action = action;
        _pos = pos;
    }
}
