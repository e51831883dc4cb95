/*
 * Builds a popup balloon of selectable items anchored to a clicked scene object and pages through
 * the list four at a time. SetData places the balloon, filters master item data by item kind and
 * player progress into showItemList, creates one page dot per page and draws the first page.
 * ShowSeedPage fills the four slots for currentPage, adds tutorial hand and ripple effects, and
 * highlights the current dot. OnChangeClick advances currentPage, wrapping around, and redraws.
 * SetData must run before either of the other two, since both read showItemList, maxPage and
 * itemKind set there.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SelectItemBalloon : MonoBehaviour
{

    /// <summary>
    /// The four slot objects reused on every page; ShowSeedPage indexes them 0 to 3, so at least
    /// four entries are needed.
    /// </summary>
    public GameObject[] itemList;
    public GameObject btnChange;

    public UIGrid pageGrid;

    /// <summary>
    /// One-based page index; ShowSeedPage turns it into a start index of (currentPage - 1) * 4.
    /// </summary>
    private int currentPage;
    private int maxPage;

    /// <summary>
    /// Ordered item ids chosen by SetData; each page shows a slice of four.
    /// </summary>
    List<string> showItemList;

    private int itemKind;

    private Dictionary<string, MasterItem> masterItemList;
    /// <summary>
    /// The scene object the balloon was opened for, kept so tutorial ripples in ShowSeedPage can
    /// attach to it.
    /// </summary>
    private GameObject obj;

    // Use this for initialization
    void Start()
    {
    }

    public void SetData(GameObject obj, int itemKind, Vector3 pos)
    {
        currentPage = 1;
        maxPage = 1;

        this.obj = obj;
        // Parenting to the object first makes pos an offset in the object's local space; that
        // world position is then mapped to UI coordinates before the balloon moves under the UI
        // root.
        this.transform.parent = obj.transform;
        this.transform.localPosition = pos;

        Vector3 uiPos = CommonFunc.GetMainToUIPos(this.transform.position);
        this.transform.parent = GameObject.Find("UI Root").transform;
        this.transform.position = uiPos;
        this.transform.localScale = Vector3.one;
        CommonFunc.FixUILayout(this.gameObject, 700, 200, 700, 200);
        CommonFunc.ChangeBalloon(this.gameObject);

        showItemList = new List<string>();

        this.itemKind = itemKind;
        masterItemList = MasterDataCenter.getMasterItem;

        Dictionary<string, int> playerItemList = PlayerDataCenter.PlayerItemData.GetItemList;

        // These kinds are listed in rank order up to the first locked entry; any other kind takes
        // the else branch, which lists by level or ownership with no locked preview.
        if (itemKind == 0 || itemKind == 5 || itemKind == 3 || itemKind == 2)
        {
            List<KeyValuePair<string, int>> tmpSortList = new List<KeyValuePair<string, int>>();

            if (itemKind != 3)
            {
                foreach (string key in masterItemList.Keys)
                {
                    MasterItem item = masterItemList[key];

                    // Both fields are parsed for every master item, whatever its kind, so a
                    // non-numeric value in any item throws here.
                    int lv = int.Parse(item.Lv);
                    int queststate = int.Parse(item.MysteryProgress);

                    if (int.Parse(item.ItemKind) == itemKind)
                    {
                        //種Ver.UP3のレベル判定が違うので種は特殊判定にする
                        if ((CommonFunc.TutorialNo != null && itemKind == 0))
                        {
                            // While a tutorial number is set, only this one seed enters the list,
                            // and it is ranked by Lv rather than by quest progress.
                            if (key == "2010011005")
                            {
                                tmpSortList.Add(new KeyValuePair<string, int>(key, lv));
                            }
                        }
                        else if (CommonFunc.TutorialNo != null && itemKind == 5)//チュートリアル中の収穫ツールはレベルソートなし
                        {
                            if (key == "2022061001" || key == "2022061002")//鶏と羊の牧草のみ
                            {
                                tmpSortList.Add(new KeyValuePair<string, int>(key, lv));
                            }
                        }
                        else if (itemKind == 0)//種
                        {
                            // Outside tutorials, seeds are ranked by MysteryProgress, so the
                            // unlock pass below compares them with the player's mystery progress
                            // instead of level.
                            tmpSortList.Add(new KeyValuePair<string, int>(key, queststate));

                        }
                        else
                        {
                            tmpSortList.Add(new KeyValuePair<string, int>(key, lv));
                        }
                    }
                }
                if (itemKind != 3)
                {
                    // Sorts ascending by rank, with ties ordered by id string; for example
                    // (A,3),(B,1),(C,1) becomes B, C, A.
                    Comparison<KeyValuePair<string, int>> comp = (a, b) =>
                    {
                        if (a.Value == b.Value)
                        {
                            return a.Key.CompareTo(b.Key);
                        }
                        return a.Value - b.Value;
                    };

                    tmpSortList.Sort(comp);
                }
            }
            else//削岩機のみ特別処理
            {
                // Kind 3 uses these three fixed ids in this order, unsorted; a missing key throws
                // KeyNotFoundException.
                tmpSortList.Add(new KeyValuePair<string, int>("2024002902", int.Parse(masterItemList["2024002902"].Lv)));
                tmpSortList.Add(new KeyValuePair<string, int>("2024002903", int.Parse(masterItemList["2024002903"].Lv)));
                tmpSortList.Add(new KeyValuePair<string, int>("2022061003", int.Parse(masterItemList["2022061003"].Lv)));
            }

            // Adds every unlocked item, then adds the first locked one and stops, so the next item
            // to unlock is previewed. For example, player Lv 5 with ranks 1, 3, 7, 9 shows the
            // first three and drops the last. Items without a function-release entry are skipped
            // with a warning and do not end the loop.
            foreach (KeyValuePair<string, int> data in tmpSortList)
            {

                if (itemKind != 0)
                {
                    if (MasterDataCenter.getMasterFunctionReleaseItemCondition.ContainsKey(data.Key))
                    {
                        if (data.Value <= PlayerDataCenter.PlayerData.Lv)
                        {
                            showItemList.Add(data.Key);
                        }
                        else if (data.Value > PlayerDataCenter.PlayerData.Lv)
                        {
                            showItemList.Add(data.Key);
                            break;
                        }
                    }
                    else
                    {
                        Debug.LogWarning("Item" + data.Key + "の機能解放データがありません");
                    }
                }
                else //種のみ特別処理
                {
                    // '#6'で実装されたジャーニー番と種の機能解放条件が別軸になるよう記述
                    if (MasterDataCenter.getMasterFunctionReleaseItemCondition.ContainsKey(data.Key))
                    {

                        // A seed whose rank equals the current mystery progress and whose event id
                        // is not "-1" ends the list while the player is waiting on the key or
                        // mystery quest event, so it is shown as the locked preview even though
                        // its progress has been reached.
                        if (data.Value == PlayerDataCenter.PlayerData.MysteryProgress
                            && MasterDataCenter.getMasterFunctionReleaseItemCondition.ContainsKey(data.Key)
                            && MasterDataCenter.getMasterFunctionReleaseItemCondition[data.Key].EventId != "-1")
                        {
                            if (PlayerDataCenter.PlayerData.EventStatus == CommonFunc.EventState.WAIT_KEYQUEST_BEFORE_EVENT
                                || PlayerDataCenter.PlayerData.EventStatus == CommonFunc.EventState.WAIT_MYSTERY_QUEST)
                            {
                                showItemList.Add(data.Key);
                                break;
                            }
                        }

                        // Otherwise seeds follow the same unlocked-then-one-locked rule, compared
                        // with MysteryProgress.
                        if (data.Value <= PlayerDataCenter.PlayerData.MysteryProgress)
                        {
                            showItemList.Add(data.Key);
                        }
                        else if (data.Value > PlayerDataCenter.PlayerData.MysteryProgress)
                        {
                            showItemList.Add(data.Key);
                            break;
                        }

                    }
                    else
                    {
                        Debug.LogWarning("Item" + data.Key + "の機能解放データがありません");
                    }
                }
            }
        }
        else
        {
            // Outside a friend's island and with this system open, one of two fixed ids is put
            // first, chosen by the object's TreeManager.IsHelp, so the object must carry a
            // TreeManager on this path.
            if (CommonFunc.islandKind != CommonConst.IslandKind.FRIEND_ISLAND &&
                CommonFunc.SystemOpenCheckSystem("6010300001"))
            {

                if (obj.GetComponent<TreeManager>().IsHelp)
                {
                    showItemList.Add("2000000013");
                }
                else if (!obj.GetComponent<TreeManager>().IsHelp)
                {
                    showItemList.Add("2000000014");
                }
            }

            foreach (string key in masterItemList.Keys)
            {
                MasterItem item = masterItemList[key];

                int lv = int.Parse(item.Lv);

                if (int.Parse(item.ItemKind) == itemKind)
                {
                    // An item with Lv 0 appears only if the player owns it; others appear once
                    // their level is reached or when owned. Order follows dictionary enumeration.
                    if ((lv != 0 && lv <= PlayerDataCenter.PlayerData.Lv) || playerItemList.ContainsKey(key))
                    {
                        showItemList.Add(key);
                    }
                }
            }
        }

        // Nine items give ceil(2.25) = 3 pages; an empty list gives 0 pages and no dots.
        maxPage = Mathf.CeilToInt((float)showItemList.Count / 4.0f);

        // The arrow button appears only when there is more than one page, that is, five or more
        // items.
        if (showItemList.Count < 5)
        {
            btnChange.SetActive(false);
        }
        else
        {
            btnChange.SetActive(true);
        }

        //種ページの生成
        for (int i = 0; i < maxPage; i++)
        {


            // One dot per page in page order; ShowSeedPage colors them by child order.
            GameObject pageObj = GameObject.Instantiate(ResourceManager.Load("Prefabs/Common/UI/DotIcon")) as GameObject;
            pageObj.transform.parent = pageGrid.transform;
            pageObj.transform.localScale = Vector3.one;
        }

        pageGrid.Reposition();

        ShowSeedPage();

        // With a single page the dot row is hidden.
        if (maxPage == 1)
        {
            pageGrid.gameObject.SetActive(false);
        }
    }

    //種ページを表示
    public void ShowSeedPage()
    {
        string tutoNo;
        tutoNo = CommonFunc.TutorialNo;
        int i = 0;
        // Slot listCount shows index (currentPage - 1) * 4 + listCount; for nine items on page 3,
        // slot 0 shows index 8 and slots 1 to 3 are hidden.
        for (int listCount = 0; listCount < 4; listCount++)
        {
            i = (currentPage - 1) * 4 + listCount;
            if (i < showItemList.Count)
            {
                itemList[listCount].SetActive(true);
                itemList[listCount].GetComponent<SelectItem>().SetData(showItemList[i]);
                // Slot names are set by kind; a kind not listed here keeps the slot's previous
                // name.
                if (itemKind == 0)
                {
                    itemList[listCount].name = "Seed";
                }
                else if (itemKind == 2)
                {
                    itemList[listCount].name = "Lure";
                }
                else if (itemKind == 3)
                {
                    itemList[listCount].name = "MiningTool";
                }
                else if (itemKind == 4)
                {
                    itemList[listCount].name = "TreeTool";
                }
                else if (itemKind == 5)
                {
                    itemList[listCount].name = "CollectTool";
                }
            }
            else
            {
                itemList[listCount].SetActive(false);
            }
        }

        int num = 0;
        //種、釣り竿、ツリーツールの追加時、ハンドと波紋の追加処理
        if (tutoNo == "3015100011")
        {

            // Points the hand at the first slot, then puts a ripple on every ground object whose
            // name contains either marker, that has no ripple yet and no crop.
            CommonFunc.CreateHand(itemList[0].transform, new Vector3(200, 0, 0), true);

            Transform objTran = CommonFunc.GetSceneRootTran().FindChild("GroundObject");
            List<Transform> obj = new List<Transform>();
            foreach (Transform tran in objTran)
            {
                if (tran.gameObject.name.IndexOf("hatake") != -1 || tran.gameObject.name.IndexOf("FieldRidge") != -1)
                {
                    obj.Add(tran);
                }
            }
            for (int index = 0; index < obj.Count; index++)
            {
                // Every matched transform must carry a FieldRidgeManager, or GetComponent returns
                // null and the CropManager read throws.
                if (obj[index] != null & obj[index].FindChild("EffectRipple") == null && obj[index].GetComponent<FieldRidgeManager>().CropManager == null)
                {
                    CommonFunc.CreateRipple(obj[index], new Vector3(0, 0, 0), false);
                }
            }
        }
        else if (tutoNo == "3015100040")
        {
            CommonFunc.CreateHand(itemList[0].transform, new Vector3(200, 0, 0), true);

            // Checking for an existing EffectRipple child keeps repeated page redraws from
            // stacking ripples.
            if (this.obj.transform.FindChild("EffectRipple") == null)
            {
                CommonFunc.CreateRipple(this.obj.transform, new Vector3(0, 80, 0), false);
            }
        }
        else if (tutoNo == "3015100042")
        {
            // This tutorial step points the hand at the second slot instead of the first.
            CommonFunc.CreateHand(itemList[1].transform, new Vector3(200, 0, 0), true);

            if (this.obj.transform.FindChild("EffectRipple") == null)
            {
                CommonFunc.CreateRipple(this.obj.transform, new Vector3(0, 80, 0), false);
            }
        }

        //現在のページに色を付ける
        num = 1;
        // Assumes pageGrid's children are exactly the dots made in SetData, in order; num counts
        // from 1 to match currentPage.
        foreach (Transform tran in pageGrid.transform)
        {
            if (num == currentPage)
            {
                tran.GetComponent<UISprite>().spriteName = "itm_fuki_pmk_1";
            }
            else
            {
                tran.GetComponent<UISprite>().spriteName = "itm_fuki_pmk_0";
            }
            num++;
        }
    }

    //右に行くボタンを押したとき
    public void OnChangeClick()
    {
        SoundManager.Instance.PlaySe(SoundManager.SeName.TabChangeArrowPush, 1f, 1f);
        // With three pages the sequence is 1, 2, 3, 1.
        currentPage++;

        if (currentPage > maxPage)
        {
            currentPage = 1;
        }
        ShowSeedPage();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
