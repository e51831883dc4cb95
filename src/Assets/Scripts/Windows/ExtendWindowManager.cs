/*
 * Shows a confirmation window for one of three expansions (an area of the current scene, the
 * storage, or the silo) and applies it when the player confirms. SetData picks the mode and fills
 * the labels; for storage and silo it also loads the next level's material needs, while for an
 * area SetAreaName does this. Both paths fill two parallel lists of item ids and counts and then
 * call CreateItem, which spawns one grid entry per material and hands off to UpdateWindow.
 * UpdateWindow marks each material as met or short and enables OK only when all are met, and
 * UseOrb can buy the shortfall of one material. OkBtnClick spends the materials, applies the
 * expansion, saves outside tutorials and closes, with isOkClick and isSave keeping CloseWindow
 * from closing midway.
 */
using UnityEngine;

public class ExtendWindowManager : WindowBase
{
    public GameObject storageTitle;
    public GameObject title;
    public UILabel detailLabel;
    public GameObject okBtn;
    public UISprite okBtnSprite;
    public UILabel okBtnLabel;
    public UIGrid grid;

    public string areaName;

    /// <summary>
    /// Parallel to itemCountList: entry i is the id of a required material and itemCountList[i] is
    /// how many of it are needed.
    /// </summary>
    private System.Collections.Generic.List<string> itemIdList;
    private System.Collections.Generic.List<int> itemCountList;
    /// <summary>
    /// Holds the "UseOrb" child of each grid entry in creation order, so an index here matches the
    /// same index in the two material lists.
    /// </summary>
    private System.Collections.Generic.List<GameObject> orbBtnList;

    /// <summary>
    /// Chosen in SetData and read by OkBtnClick to decide which expansion to apply.
    /// </summary>
    private WindowType windowType;

    /// <summary>
    /// True from the OK click until the save callback (or the tutorial branch) runs.
    /// </summary>
    private bool isSave = false;
    /// <summary>
    /// Set once by the OK click or the first close request; after that OkBtnClick and CloseWindow
    /// return at once.
    /// </summary>
    private bool isOkClick = false;

    public enum WindowType
    {
        AREA,
        STORAGE,
        SILO,
    }

    /// <summary>
    /// For AREA, only the texts and the tutorial hand are set here; the material list comes from
    /// SetAreaName, which the caller must also invoke for items to appear.
    /// </summary>
    public void SetData(WindowType type)
    {
        this.windowType = type;

        if (type == WindowType.AREA)
        {
            if (CommonFunc.TutorialNo == "3015100150")
            {
                CommonFunc.CreateHand(this.transform, new Vector3(410, -430, 0), true);
            }

            this.title.transform.FindChild("Title").GetComponent<UILabel>().text = LocalizeManager.LoadText("EXTENDAREATEXT_0_ExtendAreaTitle");
            this.okBtnLabel.text = LocalizeManager.LoadText("EXTENDAREATEXT_2_ExtendAreaButtonConfirm");
            this.detailLabel.text = LocalizeManager.LoadText("EXTENDAREATEXT_1_ExtendAreaText");
            this.title.SetActive(true);
        }
        else if (type == WindowType.STORAGE)
        {
            this.storageTitle.transform.FindChild("StorageGauge/Title").GetComponent<UILabel>().text = LocalizeManager.LoadText("STORAGETEXT_0");
            this.okBtnLabel.text = LocalizeManager.LoadText("STORAGETEXT_5"); ;
            this.detailLabel.text = LocalizeManager.LoadText("STORAGETEXT_8");

            this.storageTitle.SetActive(true);

            // Fills the gauge with current over capacity; for example 30 items out of 120 shows
            // "30/120" and a slider value of 0.25.
            int now = PlayerDataCenter.PlayerItemData.GetStorageItemCount();
            int max = PlayerDataCenter.PlayerItemData.StorageMax;
            this.storageTitle.transform.FindChild("StorageGauge/Count").GetComponent<UILabel>().text = now + "/" + max;
            this.storageTitle.transform.FindChild("StorageGauge/Gauge/GaugeSlider").GetComponent<UISlider>().value = (float)now / (float)max;

            // Master rows are keyed by level as a string, so a storage level of 3 looks up "4"; no
            // row means the maximum level has been reached.
            if (MasterDataCenter.getMasterExtendStorage.ContainsKey((PlayerDataCenter.PlayerItemData.StorageLv + 1).ToString()))
            {
                MasterExtendStorage extendStorage = MasterDataCenter.getMasterExtendStorage[(PlayerDataCenter.PlayerItemData.StorageLv + 1).ToString()];
                this.detailLabel.text = string.Format(LocalizeManager.LoadText("STORAGETEXT_4"), extendStorage.Amount);

                this.itemIdList = new System.Collections.Generic.List<string>();
                this.itemCountList = new System.Collections.Generic.List<int>();

                this.itemIdList.Add(extendStorage.Material1);
                this.itemCountList.Add(int.Parse(extendStorage.MaterialCount1));

                // A material id of "0" ends the list, so the third material is only read when the
                // second exists, giving one to three entries.
                if (extendStorage.Material2 != "0")
                {
                    this.itemIdList.Add(extendStorage.Material2);
                    this.itemCountList.Add(int.Parse(extendStorage.MaterialCount2));

                    if (extendStorage.Material3 != "0")
                    {
                        this.itemIdList.Add(extendStorage.Material3);
                        this.itemCountList.Add(int.Parse(extendStorage.MaterialCount3));
                    }
                }

                this.CreateItem();
            }
            else
            {
                // At the maximum level no grid entries are created and the OK button is greyed out
                // and its collider turned off so it cannot be pressed.
                this.detailLabel.text = "これ以上拡張できません";
                this.okBtnSprite.spriteName = "btt_L_base_bk";
                this.okBtn.GetComponent<BoxCollider>().enabled = false;
            }
        }
        else if (type == WindowType.SILO)
        {
            this.storageTitle.transform.FindChild("StorageGauge/Title").GetComponent<UILabel>().text = LocalizeManager.LoadText("GRANARYTEXT_0_GranaryTitle");
            this.okBtnLabel.text = LocalizeManager.LoadText("GRANARYTEXT_3_GranaryExtendButton");
            this.detailLabel.text = LocalizeManager.LoadText("GRANARYTEXT_1_GranaryButton");

            this.storageTitle.SetActive(true);

            int now = PlayerDataCenter.PlayerItemData.GetSiloItemCount();
            int max = PlayerDataCenter.PlayerItemData.SiloMax;
            this.storageTitle.transform.FindChild("StorageGauge/Count").GetComponent<UILabel>().text = now + "/" + max;
            this.storageTitle.transform.FindChild("StorageGauge/Gauge/GaugeSlider").GetComponent<UISlider>().value = (float)now / (float)max;

            // Same lookup as storage but on the silo table and SiloLv, so a silo level of 1 reads
            // row "2".
            if (MasterDataCenter.getMasterExtendSilo.ContainsKey((PlayerDataCenter.PlayerItemData.SiloLv + 1).ToString()))
            {
                MasterExtendSilo extendSilo = MasterDataCenter.getMasterExtendSilo[(PlayerDataCenter.PlayerItemData.SiloLv + 1).ToString()];
                this.detailLabel.text = string.Format(LocalizeManager.LoadText("GRANARYTEXT_2_GranaryExtendText"), extendSilo.Amount);

                this.itemIdList = new System.Collections.Generic.List<string>();
                this.itemCountList = new System.Collections.Generic.List<int>();

                this.itemIdList.Add(extendSilo.Material1);
                this.itemCountList.Add(int.Parse(extendSilo.MaterialCount1));

                if (extendSilo.Material2 != "0")
                {
                    this.itemIdList.Add(extendSilo.Material2);
                    this.itemCountList.Add(int.Parse(extendSilo.MaterialCount2));

                    if (extendSilo.Material3 != "0")
                    {
                        this.itemIdList.Add(extendSilo.Material3);
                        this.itemCountList.Add(int.Parse(extendSilo.MaterialCount3));
                    }
                }

                this.CreateItem();
            }
            else
            {
                this.detailLabel.text = "これ以上拡張できません";
                this.okBtnSprite.spriteName = "btt_L_base_bk";
                this.okBtn.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Rebuilds orbBtnList from scratch; each new prefab instance is parented to the grid, and its
    /// child "ExtendItem" gets the item id and icon.
    /// </summary>
    private void CreateItem()
    {
        this.orbBtnList = new System.Collections.Generic.List<GameObject>();

        for (int i = 0; i < this.itemIdList.Count; i++)
        {
            GameObject extendItem = Instantiate(ResourceManager.Load("Prefabs/Common/Window/ExtendItem")) as GameObject;
            extendItem.transform.parent = grid.gameObject.transform;
            extendItem.transform.localPosition = Vector3.zero;
            extendItem.transform.localScale = Vector3.one;

            extendItem.transform.FindChild("ExtendItem").GetComponent<ItemTip>().ItemId = this.itemIdList[i];
            CommonFunc.SetItemTexture(extendItem.transform.FindChild("ExtendItem").GetComponent<UISprite>(), this.itemIdList[i]);

            this.orbBtnList.Add(extendItem.transform.FindChild("UseOrb").gameObject);
        }

        // Lays out the new children before UpdateWindow walks them.
        this.grid.Reposition();
        
        this.UpdateWindow();
    }

    /// <summary>
    /// Builds the material list for an area from the master row keyed by the loaded scene name
    /// joined to areaName, then creates the grid entries.
    /// </summary>
    public void SetAreaName(string areaName)
    {
        this.areaName = areaName;
        
        // The dictionary indexer is used directly, so a scene and area pair with no master row
        // throws instead of showing an empty window.
        MasterExtendArea masterExtendArea = MasterDataCenter.getMasterExtendArea[Application.loadedLevelName + areaName];

        this.itemIdList = new System.Collections.Generic.List<string>();
        this.itemCountList = new System.Collections.Generic.List<int>();

        this.itemIdList.Add(masterExtendArea.Material1);
        this.itemCountList.Add(int.Parse(masterExtendArea.MaterialCount1));

        if (masterExtendArea.Material2 != "0")
        {
            this.itemIdList.Add(masterExtendArea.Material2);
            this.itemCountList.Add(int.Parse(masterExtendArea.MaterialCount2));

            if (masterExtendArea.Material3 != "0")
            {
                this.itemIdList.Add(masterExtendArea.Material3);
                this.itemCountList.Add(int.Parse(masterExtendArea.MaterialCount3));
            }
        }

        this.CreateItem();
    }

    /// <summary>
    /// Walks the grid's children in order and pairs the n-th child with index n of the material
    /// lists, so the grid must hold only the entries made by CreateItem, in the same order.
    /// </summary>
    private void UpdateWindow()
    {
        bool okFlg = true;
        int index = 0;
        foreach (Transform tran in grid.transform)
        {
            // A material is met when the player owns at least the required count; its orb button
            // is hidden and a check mark shown.
            if (PlayerDataCenter.PlayerItemData.GetItemCount(this.itemIdList[index]) >= this.itemCountList[index])
            {
                tran.FindChild("UseOrb").gameObject.SetActive(false);
                tran.FindChild("Check").gameObject.SetActive(true);
                tran.FindChild("Count").GetComponent<UILabel>().text = "[4C2408]" + PlayerDataCenter.PlayerItemData.GetItemCount(this.itemIdList[index]) + "/" + this.itemCountList[index];
            }
            else
            {
                okFlg = false;
                tran.FindChild("Check").gameObject.SetActive(false);
                GameObject useObj = tran.FindChild("UseOrb").gameObject;
                useObj.GetComponent<UIButtonMessage>().target = this.gameObject;
                useObj.gameObject.SetActive(true);
                // The owned count gets a different color prefix than the required count to mark
                // the shortfall.
                tran.FindChild("Count").GetComponent<UILabel>().text = "[FF4600]" + PlayerDataCenter.PlayerItemData.GetItemCount(itemIdList[index]) + "[4C2408]/" + itemCountList[index];

                // The orb cost is the per-unit price times the missing amount; for example needing
                // 5, owning 2 and a unit price of 3 shows 9.
                int diff = this.itemCountList[index] - PlayerDataCenter.PlayerItemData.GetItemCount(this.itemIdList[index]);

                int price = CommonFunc.CalcOrbToBuyItem(this.itemIdList[index], CommonConst.NotifyKind.MATERIAL) * diff;

                tran.FindChild("UseOrb/OrbCount").GetComponent<UILabel>().text = price.ToString();
            }

            index++;
        }

        // The OK button is enabled only if no material fell short, so a single short entry greys
        // it out.
        if (okFlg)
        {
            this.okBtnSprite.spriteName = "btt_L_base_gr";
            this.okBtn.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            this.okBtnSprite.spriteName = "btt_L_base_bk";
            this.okBtn.GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// Called by the UIButtonMessage on an orb button, whose target UpdateWindow points at this
    /// window; the button object is matched against orbBtnList to find which material to buy.
    /// </summary>
    public void UseOrb(GameObject obj)
    {
        for (int i = 0; i < this.orbBtnList.Count; i++)
        {
            if (this.orbBtnList[i] == obj)
            {
                int itemCount = PlayerDataCenter.PlayerItemData.GetStorageItemCount();
                // Purchase is refused when storage already holds 9999 or more items, with only a
                // log message.
                if (itemCount >= 9999)
                {
                    Debug.LogWarning("倉庫の保持数限界");
                    return;
                }

                // Recomputes the shortfall and price the same way UpdateWindow does, so the charge
                // matches the figure shown on the button.
                int diff = this.itemCountList[i] - PlayerDataCenter.PlayerItemData.GetItemCount(this.itemIdList[i]);

                int price = CommonFunc.CalcOrbToBuyItem(this.itemIdList[i], CommonConst.NotifyKind.MATERIAL) * diff;
                if (PlayerDataCenter.PlayerData.Orb >= price)
                {
                    SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1.0f, 1.0f);
                    PlayerDataCenter.PlayerData.UseOrb(price);
                    SingletonMonoBehaviour<AnalysisManager>.Instance.SendEvent(AnalysisManager.EventType.USE_ORB, new object[] { "Extend", obj.name, price });
                    // Adds exactly the missing amount, bringing the owned count up to the
                    // requirement, after which UpdateWindow shows the entry as met.
                    CommonFunc.AddItem(this.itemIdList[i], this.itemCountList[i] - PlayerDataCenter.PlayerItemData.GetItemCount(this.itemIdList[i]), false);

                    CommonFunc.UpdateUI();

                    this.UpdateWindow();
                }
                else
                {
                    // With too few orbs nothing is bought and the orb purchase window opens
                    // instead.
                    CommonFunc.CreateBuyWindow(CommonConst.BuyKind.ORB);
                }
            }
        }
    }

    /// <summary>
    /// Pressable only when UpdateWindow enabled the button; the isOkClick guard stops a second
    /// press from removing the materials twice.
    /// </summary>
    public void OkBtnClick()
    {
        if (this.isOkClick)
            return;

        SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1.0f, 1.0f);
        this.isSave = true;
        this.isOkClick = true;

        for (int i = 0; i < this.itemIdList.Count; i++)
        {
            // Materials are removed for every mode before the expansion is applied.
            CommonFunc.RemoveItem(this.itemIdList[i], this.itemCountList[i]);
        }

        if (this.windowType == WindowType.AREA)
        {
            StageData data = PlayerDataCenter.StageData(Application.loadedLevelName);

            string str, str2;
            // An area name starting with "L" expands the left side, otherwise the right. The two
            // names after the currently open area are worked out before the open call, and ground
            // objects whose AreaName matches either become active.
            if (this.areaName.Substring(0, 1) == "L")
            {
                str = CommonFunc.GetLeftAreaName(data.LeftOpenArea);
                str2 = CommonFunc.GetLeftAreaName(str);
                data.LeftAreaOpen();
            }
            else
            {
                str = CommonFunc.GetRightAreaName(data.RightOpenArea);
                str2 = CommonFunc.GetRightAreaName(str);
                data.RightAreaOpen();
            }

            Transform tran = CommonFunc.GetSceneRootTran().FindChild("GroundObject");
            foreach (Transform tr in tran)
            {
                if (tr.GetComponent<GroundActionBase>() != null)
                {
                    GroundActionBase obj = tr.GetComponent<GroundActionBase>();
                    if (obj.AreaName == str || obj.AreaName == str2)
                    {
                        obj.IsActive = true;
                    }
                }
            }

            // Only in the "AreaBeach" scene are objects under "SeeObject" activated by the same
            // rule.
            if (Application.loadedLevelName == "AreaBeach")
            {
                Transform tran2 = CommonFunc.GetSceneRootTran().FindChild("SeeObject");
                foreach (Transform tr in tran2)
                {
                    if (tr.GetComponent<GroundActionBase>() != null)
                    {
                        GroundActionBase obj = tr.GetComponent<GroundActionBase>();
                        if (obj.AreaName == str || obj.AreaName == str2)
                        {
                            obj.IsActive = true;
                        }
                    }
                }
            }

            CommonFunc.AddAchieve(CommonConst.AchieveAction.EXTEND_AREA, 1);

            // Outside a tutorial, progress is saved behind a loading overlay, and the window
            // closes and the area opens only in the callback, which runs whether the save
            // succeeded or failed; in a tutorial both happen at once.
            if (string.IsNullOrEmpty(CommonFunc.TutorialNo))
            {
                CommonFunc.CreateLoading(false);
                PlayerDataCenter.SavePlayerData(5, delegate(bool b)
                {
                    CommonFunc.DeleteLoading(false);
                    Debug.Log("RequestUserSave : " + (b ? "Success" : "Failed"));

                    this.isSave = false;
                    this.CloseWindowAnimation();
                    CommonFunc.GetSceneGroundManager().OpenArea(areaName);
                });
            }
            else
            {
                this.isSave = false;
                this.CloseWindowAnimation();
                CommonFunc.GetSceneGroundManager().OpenArea(areaName);
            }
        }
        else if (this.windowType == WindowType.STORAGE)
        {
            SoundManager.Instance.PlaySe(SoundManager.SeName.ExpandStrage, 1.0f, 1.0f);
            // Raises the storage level first, so UpdateBuilding sees the new level when it checks
            // extension conditions.
            PlayerDataCenter.PlayerItemData.UpdateStorageLv();

            this.UpdateBuilding(true);

            CommonFunc.AddAchieve(CommonConst.AchieveAction.EXTEND_STORAGE, 1);

            if (string.IsNullOrEmpty(CommonFunc.TutorialNo))
            {
                CommonFunc.CreateLoading(false);
                PlayerDataCenter.SavePlayerData(5, delegate(bool b)
                {
                    CommonFunc.DeleteLoading(false);
                    Debug.Log("RequestUserSave : " + (b ? "Success" : "Failed"));

                    this.isSave = false;
                    this.CloseWindowAnimation();
                });
            }
            else
            {
                this.isSave = false;
                this.CloseWindowAnimation();
            }
        }
        else if (this.windowType == WindowType.SILO)
        {
            SoundManager.Instance.PlaySe(SoundManager.SeName.ExpandStrage, 1.0f, 1.0f);
            // Same flow as storage but raises the silo level and updates the silo building; it
            // records the same achievement action as storage.
            PlayerDataCenter.PlayerItemData.UpdateSiloLv();

            this.UpdateBuilding(false);

            CommonFunc.AddAchieve(CommonConst.AchieveAction.EXTEND_STORAGE, 1);

            if (string.IsNullOrEmpty(CommonFunc.TutorialNo))
            {
                CommonFunc.CreateLoading(false);
                PlayerDataCenter.SavePlayerData(5, delegate(bool b)
                {
                    CommonFunc.DeleteLoading(false);
                    Debug.Log("RequestUserSave : " + (b ? "Success" : "Failed"));

                    this.isSave = false;
                    this.CloseWindowAnimation();
                });
            }
            else
            {
                this.isSave = false;
                this.CloseWindowAnimation();
            }
        }

        // Removes the tutorial hand created by SetData, if there is one.
        if (this.transform.FindChild("Hand") != null)
        {
            Destroy(this.transform.FindChild("Hand").gameObject);
        }
    }

    /// <summary>
    /// Advances the storage (isStorage true) or silo building in the home stage's area data once
    /// the new level meets its extension condition, and, in the home scene, replaces the building's
    /// object with the next one's prefab.
    /// </summary>
    public void UpdateBuilding(bool isStorage)
    {
        System.Collections.Generic.Dictionary<string, AreaData> areaDataList = PlayerDataCenter.StageData("AreaHome").GetAreaDataList();

        string prefabName = null;
        AreaData leftAreaData = null;
        MasterBuilding leftMasterBuilding = null;
        foreach (string key in areaDataList.Keys)
        {
            string buildingId = areaDataList[key].BuildingId;

            if (string.IsNullOrEmpty(buildingId))
                continue;

            // IndexOf returning 0 means the building id starts with the given prefix, which picks
            // storage or silo buildings.
            if (isStorage && buildingId.IndexOf("20000002") != 0)
                continue;
            else if (isStorage == false && buildingId.IndexOf("20000003") != 0)
                continue;

            MasterBuilding mBuilding = MasterDataCenter.getMasterBuilding[areaDataList[key].BuildingId];

            bool activeFlg = false;
            // With ExtensionCondition "1" the building qualifies once its ExtensionValue is at
            // most the level; for example a value of 2 qualifies at level 2 or higher.
            if (isStorage && mBuilding.ExtensionCondition == "1")
            {
                if (int.Parse(mBuilding.ExtensionValue) <= PlayerDataCenter.PlayerItemData.StorageLv)
                    activeFlg = true;
            }
            if (!isStorage && mBuilding.ExtensionCondition == "1")
            {
                if (int.Parse(mBuilding.ExtensionValue) <= PlayerDataCenter.PlayerItemData.SiloLv)
                    activeFlg = true;
            }

            // This returns from the whole method, not just this entry, so the first matching
            // building that fails the condition stops the loop and skips the scene object
            // replacement.
            if (!activeFlg)
                return;

            // prefabName is read before BuildingNextStep, so it names the object currently in the
            // scene that is to be replaced.
            prefabName = MasterDataCenter.getMasterBuilding[areaDataList[key].BuildingId].PrefabName;

            if (MasterDataCenter.getMasterBuilding[areaDataList[key].BuildingId].NextId != "0")
            {
                areaDataList[key].BuildingNextStep("AreaHome", MasterDataCenter.getMasterBuilding[areaDataList[key].BuildingId].NextId, true);

                if (areaDataList[key].BuildingLeftStartFlg)
                {
                    // areaName is reused here to hold the area key that setData receives for the
                    // new building object.
                    this.areaName = key;
                    leftAreaData = areaDataList[key];
                    // Read after BuildingNextStep, so it reflects whatever BuildingId the area
                    // data holds at that point.
                    leftMasterBuilding = MasterDataCenter.getMasterBuilding[leftAreaData.BuildingId];
                }
            }
        }

        // The scene object is swapped only when the home scene is loaded; otherwise only the saved
        // area data changes.
        if (leftMasterBuilding != null && Application.loadedLevelName == "AreaHome")
        {
            Transform buildingTran = CommonFunc.GetSceneRootTran().FindChild("Building/" + prefabName);
            if (buildingTran != null)
            {
                string leftPrefabName = leftMasterBuilding.PrefabName;
                // The new object takes the old one's parent and local position, and the old object
                // is then destroyed.
                GameObject obj = Instantiate(ResourceManager.Load("Prefabs/Building/" + leftPrefabName)) as GameObject;
                obj.transform.parent = buildingTran.transform.parent;
                obj.transform.localScale = Vector3.one;
                obj.name = leftPrefabName;
                if (obj.GetComponent<BuildingBase>() != null)
                {
                    obj.GetComponent<BuildingBase>().setData(this.areaName, int.Parse(leftMasterBuilding.Size), leftAreaData.BuildingId);
                    obj.GetComponent<BuildingBase>().SetAreaData(leftAreaData);
                }
                obj.transform.localPosition = buildingTran.localPosition;

                Destroy(buildingTran.gameObject);
            }
        }
    }

    /// <summary>
    /// Ignored after the OK click and while TutorialNo is non-null; unlike the save branches, which
    /// test for null or empty, only null lets the window close here.
    /// </summary>
    public override void CloseWindow()
    {
        if (this.isOkClick)
        {
            return;
        }

        if (CommonFunc.TutorialNo != null)
        {
            return;
        }

        // Set before the isSave check, so only the first close request that gets this far can
        // reach base.CloseWindow.
        this.isOkClick = true;

        if (this.isSave)
        {
            return;
        }

        base.CloseWindow();
    }

    /// <summary>
    /// Intentionally empty; this window has no per-frame work.
    /// </summary>
    protected override void DoUpdate()
    {

    }
}
