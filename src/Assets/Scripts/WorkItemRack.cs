/*
 * Controls one rack slot in the workshop window. It shows the item queued in the slot, and slot 0
 * also shows the remaining craft time and the orb cost to finish it. Dropping a workshop item on a
 * rack checks the queue limit, materials, orbs and seeds, then consumes the materials, queues the
 * item and starts the building's making animation. Other entry points buy a new rack slot with
 * orbs, finish the front item at once for orbs, and make a slot glow while a dragged item hovers.
 * SetData with the workshop id and rack number must be called first, because these methods look up
 * the workshop's saved data by that id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WorkItemRack : MonoBehaviour
{
    /// <summary>工房ウィンドウマネージャースクリプト</summary>
    public WorkWindowManager workWindowManager;

    private GameObject icon;

    /// <summary>
    /// These stay null when the prefab has no AddRack or WaitTime child.
    /// </summary>
    private GameObject addRack;
    private GameObject waitTimeObj;
    private UILabel waitTimeLabel;
    private UILabel orbCountLabel;
    /// <summary>追加するのに必要なオーブ数</summary>
    private int addRackOrbCount;
    /// <summary>
    /// workShopId keys every lookup of the workshop's saved data. rackNo 0 is the only slot that
    /// shows a countdown.
    /// </summary>
    private string workShopId;
    private int rackNo;
    private string workItemId;
    /// <summary>
    /// nowTime is the craft start timestamp and createTime is the item's craft duration from the
    /// item master, both in the units of CommonFunc.GetNowTime.
    /// </summary>
    private int nowTime;
    private int createTime;

    /// <summary>
    /// True while the glow is on. Update turns it off once the drag ends or the pointer leaves a
    /// rack.
    /// </summary>
    private bool isShine;
    private GameObject shineObj;
    private GameObject openEffectObj;

    /// <summary>
    /// The Shine, OpenRack and Icon children must exist, since they are fetched without a check.
    /// The icon and the add-rack overlay start hidden.
    /// </summary>
    void Awake()
    {
        // Transformの取得
        shineObj = transform.FindChild("Shine").gameObject;
        openEffectObj = transform.FindChild("OpenRack").gameObject;
        isShine = false;

        icon = transform.FindChild("Icon").gameObject;
        icon.SetActive(false);
        if (transform.FindChild("AddRack") != null)
        {
            addRack = transform.FindChild("AddRack").gameObject;
            addRack.SetActive(false);
        }
        if (transform.FindChild("WaitTime") != null)
        {
            waitTimeObj = transform.FindChild("WaitTime").gameObject;
            waitTimeLabel = waitTimeObj.transform.FindChild("WaitTimeText").GetComponent<UILabel>();
            orbCountLabel = waitTimeObj.transform.FindChild("UseOrb/OrbCount").GetComponent<UILabel>();
        }
    }

    public void SetData(string workShopId, int rackNo, string workItemId, int nowTime = 0)
    {
        this.workShopId = workShopId;
        this.rackNo = rackNo;
        SetData(workItemId, nowTime);
        // The tutorial ripple is added to slot 0 only once; an existing EffectRipple child
        // prevents a second one.
        if (CommonFunc.TutorialNo == "3015100110" &&
            rackNo == 0 &&
            transform.FindChild("EffectRipple") == null)
        {
            CommonFunc.CreateRipple(transform, new Vector3(0, 0, 0));
        }
    }

    /// <summary>
    /// A nowTime of 0 means the craft starts now. A null item id hides the icon and leaves
    /// createTime unchanged. Otherwise the craft duration is read from the item master and the
    /// item's texture is shown.
    /// </summary>
    public void SetData(string workItemId, int nowTime = 0)
    {
        this.nowTime = nowTime;
        if (this.nowTime == 0)
        {
            this.nowTime = CommonFunc.GetNowTime();
        }
        this.workItemId = workItemId;
        if (workItemId != null)
        {
            createTime = int.Parse(MasterDataCenter.getMasterItem[workItemId].Time);
            CommonFunc.SetItemTexture(icon.GetComponent<UISprite>(), workItemId);
            icon.SetActive(true);
        }
        else
        {
            icon.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the price to unlock this slot and dims the background to half alpha. It requires the
    /// AddRack child, unlike HideAddRack, which checks for it.
    /// </summary>
    public void ShowAddRack(int orbCount)
    {
        addRackOrbCount = orbCount;
        addRack.transform.FindChild("OrbCount").GetComponent<UILabel>().text = addRackOrbCount.ToString();
        transform.FindChild("Bg").GetComponent<UISprite>().color = new Vector4(1, 1, 1, 0.5f);
        addRack.SetActive(true);
    }

    public void HideAddRack()
    {
        if (addRack != null)
        {
            addRack.SetActive(false);
            transform.FindChild("Bg").GetComponent<UISprite>().color = new Vector4(1, 1, 1, 1);
        }
    }

    public void Update()
    {
        // Only slot 0 counts down, using remaining = createTime - (now - nowTime). For example, a
        // 300 second item started 120 seconds ago shows 180 seconds and its orb cost. At zero or
        // below the wait-time panel hides. Slot 0 therefore needs the WaitTime child.
        if (rackNo == 0 && workItemId != null && workItemId != string.Empty)
        {
            int useTime = CommonFunc.GetNowTime() - nowTime;
            useTime = createTime - useTime;
            if (useTime > 0)
            {
                waitTimeLabel.text = CommonFunc.GetTimeString(useTime);
                orbCountLabel.text = CalcOrbNeed(workItemId, useTime).ToString();
                waitTimeObj.SetActive(true);
            }
            else
            {
                waitTimeObj.SetActive(false);
            }
        }
        else if (waitTimeObj != null)
        {
            waitTimeObj.SetActive(false);
        }

        // Here isStop true means the glow stays on. That happens only while an item is being
        // dragged and a ray from the UI camera through the mouse hits an object named
        // WorkItemRack.
        if (isShine)
        {
            bool isStop = true;

            if (CommonFunc.dragItem == null)
            {
                // ドラッグアイテムがなければ光るのを止める
                isStop = false;
            }
            else
            {
                Ray ray = new Ray();
                RaycastHit hit = new RaycastHit();
                ray = CommonFunc.GetUICamera().GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);

                if (Physics.Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity))
                {
                    // Rayが何かに当たったら
                    if (hit.collider.gameObject.name != "WorkItemRack")
                    {
                        isStop = false;
                    }
                }
                else
                {
                    // 当たらなかったら
                    isStop = false;
                }
            }

            if (!isStop)
            {
                isShine = false;
                shineObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// For a dragged workshop item, asks the window to light up the slot at index createItemCount,
    /// the first slot after the queued items. This happens only while the queue has a free rack.
    /// </summary>
    public void DragItemHover(GameObject hoverItem)
    {
        if (hoverItem.name.IndexOf("SelectWorkItem") != -1)
        {
            int rackCount = PlayerDataCenter.GetWorkShopData(workShopId).RackCount;
            int createItemCount = PlayerDataCenter.GetWorkShopData(workShopId).CreateItemList.Count;
            if (createItemCount < rackCount)
            {
                workWindowManager.ShineRack(createItemCount);
            }
        }
    }

    public void Shine()
    {
        // Playing the tween forward and then rewinding it restarts the fade from its first frame
        // whenever the glow turns on.
        if (!shineObj.activeSelf)
        {
            isShine = true;
            shineObj.SetActive(true);
            shineObj.GetComponent<TweenAlpha>().PlayForward();
            shineObj.GetComponent<TweenAlpha>().ResetToBeginning();
        }
    }

    /// <summary>
    /// Handles a drop of a workshop item on this rack. The checks run in order: free rack, queue
    /// limit, materials and orbs, then seeds. Each failing check returns before anything is
    /// consumed.
    /// </summary>
    public void DropItem(GameObject dropItem)
    {
        Dictionary<string, MasterItem> itemData = MasterDataCenter.getMasterItem;

        if (dropItem.name.IndexOf("SelectWorkItem") != -1)
        {
            int rackCount = PlayerDataCenter.GetWorkShopData(workShopId).RackCount;
            int createItemCount = PlayerDataCenter.GetWorkShopData(workShopId).CreateItemList.Count;
            if (createItemCount < rackCount)
            {
                // Items in the create list and the drop list together are capped at 30. Reaching
                // the cap shows a warning and nothing else.
                if (PlayerDataCenter.GetWorkShopData(workShopId).DropItemList.Count + PlayerDataCenter.GetWorkShopData(workShopId).CreateItemList.Count >= 30)
                {
                    CommonFunc.CreateCommonWarningWindow(LocalizeManager.LoadText("PROCESSINGTEXT_5_ProcessingErrorTitle"),
                                                         LocalizeManager.LoadText("PROCESSINGTEXT_6_ProcessingErrorText"),
                                                         LocalizeManager.LoadText("PROCESSINGTEXT_7_ProcessingButtonConfirm"));
                    return;
                }

                // Drop object names are "SelectWorkItem" followed by the item id. That prefix is
                // 14 characters long, so the rest of the name is the id.
                string workItemId = dropItem.name.Substring(14, dropItem.name.Length - 14);

                Dictionary<string, int> itemList = PlayerDataCenter.PlayerItemData.GetItemList;
                MasterItem masterItem = itemData[workItemId];
                Dictionary<string, int> useItemData = new Dictionary<string, int>();
                // The first material is always required. Materials 2 to 4 count only when their id
                // is not "0".
                useItemData.Add(masterItem.MaterialId1, int.Parse(masterItem.MaterialNum1));
                if (masterItem.MaterialId2 != "0")
                {
                    useItemData.Add(masterItem.MaterialId2, int.Parse(masterItem.MaterialNum2));
                }
                if (masterItem.MaterialId3 != "0")
                {
                    useItemData.Add(masterItem.MaterialId3, int.Parse(masterItem.MaterialNum3));
                }
                if (masterItem.MaterialId4 != "0")
                {
                    useItemData.Add(masterItem.MaterialId4, int.Parse(masterItem.MaterialNum4));
                }

                bool isEnough = true;
                bool isOrbEnough = false;

                List<string> notItemList = new List<string>();
                List<int> notItemCountList = new List<int>();
                // Two material ids are treated as orbs and checked against the orb balance. Every
                // other id must be held in at least the required amount.
                foreach (string id in useItemData.Keys)
                {
                    // オーブ
                    if (id == "2000000000" || id == "2000000001")
                    {
                        if (PlayerDataCenter.PlayerData.Orb < useItemData[id])
                        {
                            notItemList.Add(id);
                            notItemCountList.Add(useItemData[id]);
                            isEnough = false;
                            isOrbEnough = true;
                        }
                    }
                    else if (!itemList.ContainsKey(id) || itemList[id] < useItemData[id])
                    {
                        if (id != "2000000000" && id != "2000000001")
                        {
                            notItemList.Add(id);
                            notItemCountList.Add(useItemData[id]);
                            isEnough = false;
                        }
                    }
                }

                // isOrbEnough is set when orbs are short, and that case takes precedence: the orb
                // purchase window opens instead of the missing-material window.
                if (!isEnough)
                {
                    // オーブ足りない場合
                    if (isOrbEnough)
                    {
                        CommonFunc.CreateBuyWindow(CommonConst.BuyKind.ORB);
                        return;
                    }

                    // 素材が足りない場合
                    GameObject window = CommonFunc.CreateNotifyWindow(LocalizeManager.LoadText("PROCESSINGTEXT_2_ProcessingErrorTitle"), // ただいま材料が不足しております
                                                                      LocalizeManager.LoadText("PROCESSINGTEXT_3_ProcessingErrorText"), // クリスタルで穴埋めすることが可能です。
                                                                      LocalizeManager.LoadText("PROCESSINGTEXT_4_ProcessingButtonUseOrb"), // クリスタルで穴埋めする
                                                                      notItemList, notItemCountList, CommonConst.BuyKind.ITEM, 0f, CommonConst.NotifyKind.MATERIAL);

                    // The notify window receives the missing ids with their required counts.
                    // Through the callback, it also receives the workshop and item ids of this
                    // craft.
                    window.GetComponent<CommonNotifyWindowManager>().SetWorkShopCallBack(workShopId, workItemId);
                }
                else
                {
                    // 種チェック
                    List<string> dayActionItemList = new List<string>();
                    dayActionItemList.AddRange(CommonConst.ACTION_ITEM_SEED);

                    Dictionary<string, AreaData> areaData = PlayerDataCenter.StageData("AreaHome").GetAreaDataList();

                    foreach (string itemKey in useItemData.Keys)
                    {
                        // A seed material that would drop to exactly 0 triggers a warning unless
                        // some ground in AreaHome already has that seed as its crop. The break
                        // only leaves the partition loop, but the flag stays set. The notice
                        // window then receives this craft through its callback, and nothing is
                        // consumed here.
                        if (dayActionItemList.Contains(itemKey) &&
                            PlayerDataCenter.PlayerItemData.GetItemCount(itemKey) - useItemData[itemKey] == 0)
                        {
                            // 残り0になる場合は畑に植えてあるか確認
                            bool isSeedNotice = false;
                            foreach (string areaNo in areaData.Keys)
                            {
                                AreaData areaDataObj = areaData[areaNo];
                                Ground ground = null;
                                for (int i = 0; i < 3; i++)
                                {
                                    ground = areaDataObj.GetGround(i);
                                    if (ground.CropId == itemKey)
                                    {
                                        isSeedNotice = true;
                                        break;
                                    }
                                }
                            }
                            if (!isSeedNotice)
                            {
                                // 種告知ウィンドウを開く
                                GameObject window = CommonFunc.CreateWindow("Prefabs/Common/Window/WorkNotifyWindow", "WorkNotiryWindow", SoundManager.SeName.WindowOpen, false);
                                window.GetComponent<WorkNotifyWindow>().SetData(itemKey);
                                window.GetComponent<WorkNotifyWindow>().SetCallBack(workShopId, workItemId);
                                return;
                            }
                        }
                    }

                    // 分析
                    SingletonMonoBehaviour<AnalysisManager>.Instance.SendEvent(AnalysisManager.EventType.WORK_FACILITY, MasterDataCenter.getMasterItemText[workShopId].Name, MasterDataCenter.getMasterItemText[workItemId].Name);

                    // 消費処理
                    foreach (string id in useItemData.Keys)
                    {
                        // Orbs are spent from the balance and other materials are removed from the
                        // inventory, all before the item is queued.
                        if (id == "2000000000" || id == "2000000001")
                        {
                            PlayerDataCenter.PlayerData.UseOrb(useItemData[id]);
                        }
                        else
                        {
                            CommonFunc.RemoveItem(id, useItemData[id]);
                        }
                    }
                    CommonFunc.UpdateUI();

                    // 製作アイテムリスト
                    PlayerDataCenter.GetWorkShopData(workShopId).CreateItem(workItemId);

                    // 表示
                    SetData(workItemId);
                    // Item master kind 5 counts as crafting for achievements; every other kind
                    // counts as cooking.
                    if (int.Parse(MasterDataCenter.getMasterItem[workItemId].Kind) == 5)
                    {
                        // 製作実績
                        CommonFunc.AddAchieve(CommonConst.AchieveAction.CRAFT);
                    }
                    else
                    {
                        // 調理実績
                        CommonFunc.AddAchieve(CommonConst.AchieveAction.COOKING);
                    }

                    // 該当工房を探す
                    string prefabName = MasterDataCenter.getMasterBuilding[workShopId].PrefabName;
                    Transform buildingList = CommonFunc.GetSceneRootTran().FindChild("Building");
                    Transform building = null;
                    // A building matches only when its object name equals the master prefab name
                    // and its WorkShopBase id equals this workshop, which tells apart two
                    // workshops of the same kind. If none matches, the animation is skipped.
                    foreach (Transform child in buildingList)
                    {
                        if (child.name == prefabName &&
                            child.GetComponent<WorkShopBase>().WorkShopId == workShopId)
                        {
                            building = child;
                            break;
                        }
                    }

                    if (building != null)
                    {
                        AnimationControlBuilding animationBuilding = building.gameObject.GetComponentInChildren<AnimationControlBuilding>();
                        animationBuilding.Making();
                    }

                    // The craft push time is recomputed after the queue changes.
                    int endtime = CommonFunc.CalcCraftEndTime();
                    PlayerDataCenter.CraftUpdatePushTime(endtime);

                    workWindowManager.UpdateWindow();

                    // In this tutorial step, the first successful craft ends the tutorial and
                    // closes the window.
                    if (CommonFunc.TutorialNo != null && CommonFunc.TutorialNo == "3015100110")
                    {
                        CommonFunc.EndTutorial();
                        Destroy(workWindowManager.gameObject);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rack purchase is blocked during any tutorial and works only while the add-rack overlay is
    /// shown. With too few orbs, the orb purchase window opens instead.
    /// </summary>
    public void AddRack()
    {
        if (CommonFunc.TutorialNo != null)
        {
            return;
        }

        if (addRack != null && addRack.activeSelf && PlayerDataCenter.PlayerData.Orb >= addRackOrbCount)
        {
            SoundManager.Instance.PlaySe(SoundManager.SeName.Ok);
            PlayerDataCenter.PlayerData.UseOrb(addRackOrbCount);
            PlayerDataCenter.GetWorkShopData(workShopId).AddRack();            
            CommonFunc.UpdateUI();
            workWindowManager.UpdateWindow();

            // エフェクト再生
            openEffectObj.SetActive(true);
        }
        else if (addRack != null && addRack.activeSelf && PlayerDataCenter.PlayerData.Orb < addRackOrbCount)
        {
            CommonFunc.CreateBuyWindow(CommonConst.BuyKind.ORB);
        }
    }

    /// <summary>
    /// Finishes the front item of the queue at once. The orb cost is based on this rack's remaining
    /// time and computed the same way as the label.
    /// </summary>
    public void CreateWorkItem()
    {
        int useTime = CommonFunc.GetNowTime() - nowTime;
        useTime = createTime - useTime;
        int orbCount = CalcOrbNeed(workItemId, useTime);
        if (PlayerDataCenter.PlayerData.Orb >= orbCount)
        {
            SoundManager.Instance.PlaySe(SoundManager.SeName.MachineComplete);

            // オーブを消費
            PlayerDataCenter.PlayerData.UseOrb(orbCount);

            // リストの先頭をドロップリストに入れる
            WorkShopData workShopData = PlayerDataCenter.GetWorkShopData(workShopId);

            // The front item is added to the drop list and dropped at the last drop index before
            // CreateEndItem removes it, so index 0 must still be that item here. Reversing the
            // order would drop the next queued item instead.
            PlayerDataCenter.GetWorkShopData(workShopId).AddDropItem(workShopData.CreateItemList[0]);
            CommonFunc.WorkItemDrop(workShopData.CreateItemList[0], workShopId, PlayerDataCenter.GetWorkShopData(workShopId).DropItemList.Count - 1);

            int nowTime = CommonFunc.GetNowTime();

            // アイテムを作れた前提なので、0番目は削除しておく
            PlayerDataCenter.GetWorkShopData(workShopId).CreateEndItem(nowTime);

            // 工房ウィンドウを更新
            workWindowManager.UpdateWindow();

            // 工房を待機状態に戻す処理
            if (PlayerDataCenter.GetWorkShopData(workShopId).CreateItemList.Count == 0)
            {
                // 該当工房を探す
                string prefabName = MasterDataCenter.getMasterBuilding[workShopId].PrefabName;
                // When the queue is empty, the building returns to idle and its making sound
                // stops. Here the animation component is looked up on a child with the same name
                // as the prefab.
                Transform buildingList = CommonFunc.GetSceneRootTran().FindChild("Building");
                Transform building = null;
                foreach (Transform child in buildingList)
                {
                    if (child.name == prefabName &&
                        child.GetComponent<WorkShopBase>().WorkShopId == workShopId)
                    {
                        Debug.LogWarning(child.GetComponent<WorkShopBase>().WorkShopId + " : " + workShopId);
                        building = child.FindChild(prefabName);
                        break;
                    }
                }

                if (building != null)
                {
                    building.GetComponent<AnimationControlBuilding>().Idle();
                    SoundManager.Instance.StopMachineMakingSe(prefabName);
                }
            }

            int endtime = CommonFunc.CalcCraftEndTime();
            PlayerDataCenter.CraftUpdatePushTime(endtime);

            CommonFunc.UpdateUI();

            // In this tutorial step, the window closes after the item is finished.
            if (CommonFunc.TutorialNo != null && CommonFunc.TutorialNo == "3015100111")
            {
                Destroy(workWindowManager.gameObject);
            }
        }
        else
        {
            CommonFunc.CreateBuyWindow(CommonConst.BuyKind.ORB);
        }        
    }

    /// <summary>
    /// Uses the same item cost formula as crop gauges, with the remaining seconds as input; a zero
    /// or negative remaining time is passed on unchanged.
    /// </summary>
    private int CalcOrbNeed(string _itemId, float _timeRemain)
    {
        int orbCount = CommonFunc.CalcOrbShortCutTimeForItem(_timeRemain, _itemId);
        return orbCount;
    }
}
