/*
 * Waits until GameMain.InitLoadFlg is set, then reads the current scene's stage data to compute
 * horizontal movement limits and collects every NpcBase in the scene. From then on, each frame
 * reads the horizontal input axis and walks the first collected NPC left or right, flipping its
 * body toward the direction of travel. If none were found at start-up but this object has
 * children, it retries each frame by looking for objects tagged "Character".
 */
using UnityEngine;

using System.Collections.Generic;

public class CharacterManager : MonoBehaviour
{
    private float _updateTime;
    private int _charaCount;
    private StageData _stageData;
    private int _rightLimitMovement;
    private int _leftLimtMovement;
    private List<NpcBase> _npc = new List<NpcBase>();
    public int RightLimitMovement { get { return _rightLimitMovement; } }
    public int LeftLimtMovement { get { return _leftLimtMovement; } }

    /// <summary>
    /// Two-stage state machine: Init polls for the load flag, Update runs the per-frame logic.
    /// </summary>
    private enum Step
    {
        Init,
        Update,
    }
    private Step step;

    void Start()
    {
        step = Step.Init;
    }

    void Initialize()
    {
        _stageData = PlayerDataCenter.StageData(Application.loadedLevelName);
        // Strips the prefix letter and parses the remaining digits; int.Parse throws if what
        // remains is not an integer.
        int _rightLimit = int.Parse(_stageData.RightOpenArea.Replace("R", string.Empty));
        int _leftLimit = int.Parse(_stageData.LeftOpenArea.Replace("L", string.Empty));
        // Worked example: an "R2" right area gives 294*2+294 = 882, and an "L1" left area gives
        // -294+294-200 = -200.
        _rightLimitMovement = 294 * _rightLimit + 294;
        _leftLimtMovement = -294 * _leftLimit + 294 - 200;

        NpcBase[] people = FindObjectsOfType<NpcBase>();
        foreach (NpcBase obj in people)
        {
            _npc.Add(obj);
            Debug.Log(obj.name + this.ToString() + " Start");
        }
        // A count of zero here is what later triggers the tag-based retry in DoUpdate.
        _charaCount = people.Length;
    }

    void Update()
    {
        switch (step)
        {
            case Step.Init:
            {
                if (GameMain.InitLoadFlg)
                {
                    this.Initialize();
                    step = Step.Update;
                }
                break;
            }

            case Step.Update:
            {
                this.DoUpdate();
                break;
            }
        }
    }

    void DoUpdate()
    {
        _updateTime -= Time.deltaTime;

        // Retries only while nothing has been collected yet and this object has children.
        if (transform.childCount != 0 && _charaCount == 0)
        {
            GameObject[] _checkObject = GameObject.FindGameObjectsWithTag("Character");
            foreach (GameObject _obj in _checkObject)
            {
                _npc.Add(_obj.GetComponent<NpcBase>());

                Debug.Log("<color=red><b>" + _obj.name + "</b></color>");
            }

            _charaCount = _checkObject.Length;
            _updateTime = 1f;
        }

        if (_charaCount != 0)
        {
            float _moveSpeed = Input.GetAxis("Horizontal");

            // Any non-zero axis value moves the NPC; its sign chooses the flip, and x shifts by
            // the axis times 3 each frame, so full left input of -1 moves x by -3.
            if (Mathf.Abs(_moveSpeed) > 0f)
            {
                if (Mathf.Sign(_moveSpeed) < 0f) { _npc[0].BodyLFlip(); _npc[0].SetAnimation(NpcBase.AnimationTypeNpc.Walk, 0, string.Empty); _npc[0].transform.SetLocalPositionX(_npc[0].transform.localPosition.x + _moveSpeed * 3); }
                else { _npc[0].BodyRFlip(); _npc[0].SetAnimation(NpcBase.AnimationTypeNpc.Walk, 0, string.Empty); _npc[0].transform.SetLocalPositionX(_npc[0].transform.localPosition.x + _moveSpeed * 3); }
            }
        }
    }
}
