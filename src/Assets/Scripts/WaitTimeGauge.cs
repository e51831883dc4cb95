/*
 * Drives a countdown gauge for something the player is waiting on: a crop, a fruit tree, a ground
 * action, a building or the mystery quest cool time. The player can pay orbs to finish the wait at
 * once. One of the Set*Data methods must run first; it records the wait type, the start time and
 * the duration, fills the name label and picks the matching orb label updater. Update then
 * refreshes the fill, the remaining time and the orb cost every frame, and destroys the gauge when
 * the wait is over. UseOrb recomputes the cost, shortens the wait in the matching data and
 * destroys the gauge, or opens the orb shop when the balance is short.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using Pathfinding.Serialization.JsonFx;

public class WaitTimeGauge : MonoBehaviour
{
    public UISprite waitTimeGauge;
    public UILabel nameLabel;
    public UILabel waitTimeLabel;
    public UILabel needCrystalCountLabel;

    public float leftWidth = 350;
    public float rightWidth = 680;

    /// <summary>
    /// Chooses both the orb cost formula and the shortening action taken in UseOrb.
    /// </summary>
    private enum WaitType
    {
        CROP,
        TREE,
        GROUND,
        BUILDING,
        MYSTERY_QUEST
    }

    private WaitType type;
    private FieldRidgeManager fieldRidgeManager;
    private TreeManager treeManager;
    private FishingManager fishingManager;
    private int partitionNo;
    private string cropId;
    private GameObject targetObject;
    /// <summary>
    /// startTime is a timestamp and nowTime is the time elapsed since it. endTime acts as a
    /// duration from startTime, because the remaining time is taken as endTime minus nowTime.
    /// </summary>
    private int startTime;
    private int nowTime;
    private int endTime;

    /// <summary>
    /// Each Set*Data method sets this to the label updater for its wait type. Update skips it while
    /// it is null, which is the case before any Set call.
    /// </summary>
    private Action UpdateOrbLabel;

    /// <summary>
    /// Multiplier passed only to the ground action cost formula; it stays 1 unless
    /// SetGroundActionData supplies another value.
    /// </summary>
    private float _timeorbfuctor = 1f;

    void Start()
    {
    }

    /// <summary>
    /// Configures the gauge for the mystery quest cool time and draws the fill immediately, before
    /// the first Update.
    /// </summary>
    public void SetMysteryQuestData(int startTime, int endTime)
    {
        type = WaitType.MYSTERY_QUEST;
        nameLabel.text = LocalizeManager.LoadText("MYSTERYQUESTTEXT_0_MysteryQuestOrbUITitle");

        this.startTime = startTime;
        this.endTime = endTime;

        UpdateFillAmout();
        UpdateOrbLabel = UpdateMysteryQuestOrbLabel;
    }

    public void UpdateMysteryQuestOrbLabel()
    {
        needCrystalCountLabel.text = CalcOrbNeedMysteryQuest(endTime - nowTime).ToString();
    }

    /// <summary>
    /// Used for a crop on a field ridge. The field ridge is kept so UseOrb can reach its crop
    /// manager, area and partition when shortening.
    /// </summary>
    public void SetCropData(FieldRidgeManager fieldRidgeManager, string cropId, int startTime, int endTime)
    {
        type = WaitType.CROP;
        this.fieldRidgeManager = fieldRidgeManager;
        this.cropId = cropId;
        nameLabel.text = MasterDataCenter.getMasterItemText[cropId].Name;

        this.startTime = startTime;
        this.endTime = endTime;

        UpdateFillAmout();
        UpdateOrbLabel = UpdateCropOrbLabel;
    }

    public void UpdateCropOrbLabel()
    {
        needCrystalCountLabel.text = CalcOrbNeedItem(cropId, endTime - nowTime).ToString();
    }

    /// <summary>
    /// Takes the start time and duration straight from the tree manager's PlantTime and GrowTime.
    /// </summary>
    public void SetTreeData(TreeManager treeManager)
    {
        type = WaitType.TREE;
        this.treeManager = treeManager;
        cropId = treeManager.ItemId;
        nameLabel.text = MasterDataCenter.getMasterItemText[cropId].Name;

        this.startTime = treeManager.PlantTime;
        this.endTime = treeManager.GrowTime;

        UpdateFillAmout();
        UpdateOrbLabel = UpdateTreeOrbLabel;
    }

    public void UpdateTreeOrbLabel()
    {
        needCrystalCountLabel.text = CalcOrbNeedTree(cropId, endTime - nowTime).ToString();
    }

    /// <summary>
    /// The caller supplies the display name and the cost factor. targetObject receives the UseOrb
    /// message when the player pays.
    /// </summary>
    public void SetGroundActionData(GameObject obj, string name, int startTime, int endTime, Single timeorbfuctor)
    {
        type = WaitType.GROUND;
        targetObject = obj;
        nameLabel.text = name;

        this.startTime = startTime;
        this.endTime = endTime;

        UpdateFillAmout();

        this._timeorbfuctor = timeorbfuctor;

        UpdateOrbLabel = UpdateGroundActionOrbLabel;
    }

    public void UpdateGroundActionOrbLabel()
    {
        needCrystalCountLabel.text = calcOrbNeedGroundAction(cropId, endTime - nowTime).ToString();
    }

    /// <summary>
    /// The building's item id is stored in cropId, so the cost lookup and the later build-end push
    /// both key on it.
    /// </summary>
    public void SetBuildingData(GameObject obj, MasterBuilding masterBuilding, int startTime, int endTime)
    {
        type = WaitType.BUILDING;
        targetObject = obj;
        nameLabel.text = MasterDataCenter.getMasterItemText[masterBuilding.ItemId].Name;
        cropId = masterBuilding.ItemId;

        this.startTime = startTime;
        this.endTime = endTime;

        UpdateFillAmout();
        UpdateOrbLabel = UpdateBuildingOrbLabel;
    }

    public void UpdateBuildingOrbLabel()
    {
        needCrystalCountLabel.text = CalcOrbNeedBuilding(cropId, endTime - nowTime).ToString();
    }

    /// <summary>
    /// Returns the candidate nearest to baseAreaNo as measured by GetAreaDistance. On a tie the
    /// earlier entry is kept, since only a strictly smaller distance replaces it, and an empty list
    /// yields an empty string. Example: base "R02" with candidates "R050" and "L011" gives
    /// distances 3 and 2, so "L011" is returned.
    /// </summary>
    public string GetSetAreaNo(List<string> emptyAreaList, string baseAreaNo)
    {
        string retName = string.Empty;
        int areaDist = 999;
        if (emptyAreaList.Count != 0)
        {
            for (int i = 0; i < emptyAreaList.Count; i++)
            {
                int tempAreaDist = GetAreaDistance(baseAreaNo, emptyAreaList[i]);
                if (tempAreaDist < areaDist)
                {
                    areaDist = tempAreaDist;
                    retName = emptyAreaList[i];
                }
            }
        }
        return retName;
    }

    /// <summary>
    /// Maps each name to a point on one line from the two digits after its first character. Names
    /// starting with L map to zero and below, so L01 is 0 and L03 is -2; any other name keeps its
    /// number. The distance is the absolute difference, e.g. L02 (-1) to R01 (1) is 2.
    /// </summary>
    public int GetAreaDistance(string areaName1, string areaName2)
    {
        int val1 = 0;
        int val2 = 0;
        if (areaName1.IndexOf("L") == 0)
        {
            val1 = (int.Parse(areaName1.Substring(1, 2)) - 1) * -1;
        }
        else
        {
            val1 = int.Parse(areaName1.Substring(1, 2));
        }
        if (areaName2.IndexOf("L") == 0)
        {
            val2 = (int.Parse(areaName2.Substring(1, 2)) - 1) * -1;
        }
        else
        {
            val2 = int.Parse(areaName2.Substring(1, 2));
        }
        int areaDist = Mathf.Abs(val1 - val2);
        return areaDist;
    }

    /// <summary>
    /// Computes the cost with the same helper the label uses, so the player pays the amount shown
    /// for this frame's remaining time.
    /// </summary>
    public void UseOrb()
    {
        int orbCount = 0;
        if (type == WaitType.CROP)
        {
            orbCount = CalcOrbNeedItem(cropId, endTime - nowTime);
        }
        else if (type == WaitType.TREE)
        {
            orbCount = CalcOrbNeedTree(cropId, endTime - nowTime);
        }
        else if (type == WaitType.GROUND)
        {
            orbCount = calcOrbNeedGroundAction(cropId, endTime - nowTime);
        }
        else if (type == WaitType.BUILDING)
        {
            orbCount = CalcOrbNeedBuilding(cropId, endTime - nowTime);
        }
        else if (type == WaitType.MYSTERY_QUEST)
        {
            orbCount = CalcOrbNeedMysteryQuest(endTime - nowTime);
        }

        // オーブ使用
        if (PlayerDataCenter.PlayerData.Orb >= orbCount)
        {
            // 短縮させる
            if (type == WaitType.CROP && fieldRidgeManager.CropManager != null)
            {
                CropManager cropManager = fieldRidgeManager.CropManager;
                // Backdates the grow start by the full grow time plus one second so the crop reads
                // as finished. The saved ground data and the crop manager both get the same value.
                int tempEndTime = CommonFunc.GetNowTime() - int.Parse(MasterDataCenter.getMasterItem[cropManager.CropId].Time) - 1;
                PlayerDataCenter.StageData(Application.loadedLevelName).GetAreaData(fieldRidgeManager.AreaNo).GetGround(fieldRidgeManager.PartitionNo).GrowStartTime = tempEndTime;
                cropManager.SetPosition(fieldRidgeManager.AreaNo, fieldRidgeManager.PartitionNo, tempEndTime);
                PlayerDataCenter.PlayerData.UseOrb(orbCount);
                SingletonMonoBehaviour<AnalysisManager>.Instance.SendEvent(AnalysisManager.EventType.USE_ORB, "UseOrb", "shortening of time", "Crop", cropId, orbCount);

                // The crop notification time is recomputed because this crop's end time has just
                // changed.
                int endtime = CommonFunc.CalcCropGrowEndTime();
                PlayerDataCenter.CropUpdatePushTime(endtime);

                // 収穫可能になったら次の畑を探す
                List<string> emptyAreaList = new List<string>();
                // Collects fields in open, editable areas whose crops are still growing. Each
                // entry is the area number followed by its partition digit, and only partitions 0
                // to 2 are checked.
                Dictionary<string, AreaData> areaData = PlayerDataCenter.StageData(Application.loadedLevelName).GetAreaDataList();
                StageData stageData = PlayerDataCenter.StageData(Application.loadedLevelName);
                foreach (string areaNo in areaData.Keys)
                {
                    if (areaData[areaNo].IsOpen &&
                        !stageData.noEditAreaList.Contains(areaNo))
                    {
                        for (int partitionNo = 0; partitionNo < 3; partitionNo++)
                        {
                            Ground ground = areaData[areaNo].GetGround(partitionNo);
                            if (ground.GroundType == CommonConst.GroundType.FIELD &&
                                !string.IsNullOrEmpty(ground.CropId))
                            {
                                int growEndTime = ground.GrowStartTime + int.Parse(MasterDataCenter.getMasterItem[ground.CropId].Time);
                                if (growEndTime > CommonFunc.GetNowTime())
                                {
                                    emptyAreaList.Add(areaNo + partitionNo.ToString());
                                }
                            }
                        }
                    }
                }
                // The nearest still-growing field receives OnClickEvent. Splitting the name back
                // relies on area numbers being three characters and partitions one digit. If no
                // such field is left, only the OK sound plays.
                string emptyName = GetSetAreaNo(emptyAreaList, fieldRidgeManager.AreaNo);
                if (!string.IsNullOrEmpty(emptyName))
                {
                    string areaNo = emptyName.Substring(0, 3);
                    int partitionNo = int.Parse(emptyName.Substring(3, 1));
                    Transform objTran = CommonFunc.GetSceneRootTran().FindChild("GroundObject/FieldRidge" + areaNo + partitionNo);

                    // During this tutorial step, a pointing hand is placed on the next field.
                    if (CommonFunc.TutorialNo == "3015100012" && objTran != null)
                    {
                        CommonFunc.CreateHand(objTran.transform, new Vector3(210, 0, 0), false);
                    }

                    if (objTran != null)
                    {
                        objTran.SendMessage("OnClickEvent", SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
                    // SE再生
                    SoundManager.Instance.PlaySe(SoundManager.SeName.Ok);
                }
            }
            else if (type == WaitType.TREE)
            {
                // SE再生
                SoundManager.Instance.PlaySe(SoundManager.SeName.Ok);
                // Uses the same backdating as for crops, based on the tree master grow time. The
                // tree's ground data is read from the AreaHome stage.
                int tempEndTime = CommonFunc.GetNowTime() - int.Parse(MasterDataCenter.getMasterTree[treeManager.ItemId].GrowTime) - 1;
                PlayerDataCenter.StageData("AreaHome").GetAreaData(treeManager.AreaNo).GrowStartTime = tempEndTime;
                treeManager.SetPosition(treeManager.AreaNo, tempEndTime, treeManager.HarvestCount);
                PlayerDataCenter.PlayerData.UseOrb(orbCount);
                SingletonMonoBehaviour<AnalysisManager>.Instance.SendEvent(AnalysisManager.EventType.USE_ORB, "UseOrb", "shortening of time", "fruitTree", cropId, orbCount);
            }
            else if (type == WaitType.GROUND)
            {
                // SE再生
                SoundManager.Instance.PlaySe(SoundManager.SeName.Ok);
                // The ground object handles its own shortening when it gets the UseOrb message; no
                // error occurs if it has no receiver.
                targetObject.SendMessage("UseOrb", SendMessageOptions.DontRequireReceiver);

                PlayerDataCenter.PlayerData.UseOrb(orbCount);
                SingletonMonoBehaviour<AnalysisManager>.Instance.SendEvent(AnalysisManager.EventType.USE_ORB, "UseOrb", "shortening of time", "Collection", string.Empty, orbCount);
            }
            else if (type == WaitType.BUILDING)
            {
                // SE再生
                SoundManager.Instance.PlaySe(SoundManager.SeName.Ok);
                targetObject.SendMessage("UseOrb", SendMessageOptions.DontRequireReceiver);
                PlayerDataCenter.PlayerData.UseOrb(orbCount);
                SingletonMonoBehaviour<AnalysisManager>.Instance.SendEvent(AnalysisManager.EventType.USE_ORB, "UseOrb", "shortening of time", "Construction", cropId, orbCount);
                // Resets the build-end push for this building with a time of 0.
                PlayerDataCenter.SetBuildEndPush(cropId, 0);
            }
            else if (type == WaitType.MYSTERY_QUEST)
            {
                SoundManager.Instance.PlaySe(SoundManager.SeName.Ok);
                // Setting the cool time to zero ends the wait.
                PlayerDataCenter.PlayerData.MysteryQuestEndCoolTime = 0;
                PlayerDataCenter.PlayerData.UseOrb(orbCount);

                // クエストボードがあればクールタイム終了を通知する
                if (GameObject.Find("QuestBoard") != null)
                {
                    GameObject.Find("QuestBoard").GetComponent<QuestBoardController>().MysteryQuestCoolTimeEnd();
                }
            }
            // Reached after any branch. If a crop's field ridge has no crop manager, no branch
            // above matches, so no orbs are spent but the gauge is still destroyed.
            CommonFunc.UpdateUI();
            Destroy(gameObject);
        }
        else
        {
            // SE再生
            SoundManager.Instance.PlaySe(SoundManager.SeName.WindowClose);
            // With too few orbs nothing is shortened; the close sound plays and the orb purchase
            // window opens.
            CommonFunc.CreateBuyWindow(CommonConst.BuyKind.ORB);
        }
    }

    /// <summary>
    /// The fill is elapsed time over duration. For example, a wait started 60 seconds ago with a
    /// 240 second duration gives 0.25.
    /// </summary>
    private void UpdateFillAmout()
    {
        nowTime = CommonFunc.GetNowTime() - startTime;
        waitTimeGauge.fillAmount = (float)nowTime / (float)endTime;
    }

    void Update()
    {
        // Crop and tree gauges run only once cropId is set, while ground, building and mystery
        // quest gauges run as soon as their type is set. Before any Set call the type is CROP and
        // cropId is null, so nothing runs.
        if (cropId != null || type == WaitType.GROUND || type == WaitType.BUILDING || type == WaitType.MYSTERY_QUEST)
        {
            nowTime = CommonFunc.GetNowTime() - startTime;
            UpdateFillAmout();
            // ラベル更新
            int timeRemain = endTime - nowTime;
            waitTimeLabel.text = CommonFunc.GetTimeString(timeRemain);

            if (UpdateOrbLabel != null)
            {
                UpdateOrbLabel();
            }

            // 終了していたら、時間を表示しなくする
            if (nowTime >= endTime)
            {
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// The helpers below pass the remaining seconds to the shared orb cost formulas in CommonFunc.
    /// Each passes its own id, and ground actions and the mystery quest also pass a factor.
    /// </summary>
    private int CalcOrbNeedItem(string _cropId, float _timeRemain)
    {
        int orbCount = CommonFunc.CalcOrbShortCutTimeForItem(_timeRemain, _cropId);
        return orbCount;
    }

    private int CalcOrbNeedTree(string _cropId, float _timeRemain)
    {
        int orbCount = CommonFunc.CalcOrbShortCutTimeForTree(_timeRemain, _cropId);
        return orbCount;
    }
    private int CalcOrbNeedBuilding(string _cropId, float _timeRemain)
    {
        int orbCount = CommonFunc.CalcOrbShortCutTimeForBuilding(_timeRemain, _cropId);
        return orbCount;
    }

    private int calcOrbNeedGroundAction(string _id, float _timeRemain)
    {
        int orbCount = CommonFunc.CalcOrbShortCutTimeForGroundAction(_timeRemain, _id, _timeorbfuctor);
        return orbCount;
    }

    private int CalcOrbNeedMysteryQuest(float _timeRemain)
    {
        int orbCount = CommonFunc.CalcOrbShortCutTimeForMysteryQuest(_timeRemain, 1.0f);
        return orbCount;
    }
}
