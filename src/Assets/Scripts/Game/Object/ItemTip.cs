/*
 * Tells a tap from a long press on an item icon. The press tracking is armed only for an object
 * named MarketStreetSelectItem. OnPressEvent resets the shared flags and timer, and Update
 * advances them each frame. Releasing before 0.3 s opens the market selection through
 * ShowSelectWindow. Holding past 0.3 s creates one tooltip that follows the item, registers it
 * with the enclosing silo or storage window and hands it to the drag system.
 */
using UnityEngine;

/// <summary>ツールチップコンポーネント</summary>
public class ItemTip : MonoBehaviour {

    private string itemId;

    /// <summary>アイテムID</summary>
    public string ItemId
    {
        get { return itemId; }
        set { itemId = value; }
    }
    
    /// <summary>
    /// Press state shared by OnPressEvent and Update. tapTime counts seconds held; isToolTip
    /// records that this press already produced its tooltip.
    /// </summary>
    private bool isPress = false;
    private float tapTime = 0;
    private bool isToolTip = false;

    /// <summary>
    /// 押したらカウントスタート
    /// </summary>
    public void OnPressEvent()
    {
        if (this.gameObject.name == "MarketStreetSelectItem")
        {
            isPress = true;
            isToolTip = false;
            tapTime = 0;
        }
    }

    void Update()
    {
        // GetMouseButtonUp(0) reacts to any release of the primary button or touch, not only a
        // release over this item.
        if (isPress && Input.GetMouseButtonUp(0))
        {
            isPress = false;
            isToolTip = false;
            // A release at 0.2 s opens the window. A release at 0.5 s opens nothing, because the
            // tooltip appeared past 0.3 s. A release at exactly 0.3 s does neither.
            if (tapTime < 0.3f)
            {
                ShowSelectWindow();
            }
        }
        else if (isPress)
        {
            tapTime += UnityEngine.Time.deltaTime;
            if (tapTime > 0.3f && !isToolTip)
            {
                // Set before creating the tooltip so that later frames of the same press do not
                // create another one.
                isToolTip = true;

                //移動音
                if (transform.parent.parent.GetComponent<SiloWindowManager>() != null)
                {
                    // The owning window is looked up two levels up by type. The move sound and the
                    // tooltip registration happen only when a silo or storage window is found
                    // there.
                    SoundManager.Instance.PlaySe(SoundManager.SeName.MoveBuilding, 1.0f, 1.0f);
                    transform.parent.parent.GetComponent<SiloWindowManager>().SetToolTipObj(this.gameObject);
                }
                else if (transform.parent.parent.GetComponent<StorageWindowManager>() != null)
                {
                    SoundManager.Instance.PlaySe(SoundManager.SeName.MoveBuilding, 1.0f, 1.0f);
                    transform.parent.parent.GetComponent<StorageWindowManager>().SetToolTipObj(this.gameObject);
                }
                GameObject obj = CommonFunc.CreateToolTip(transform, itemId, true, true);
                // Targeting this item makes ItemToolTip follow it. Calling SetPos at once places
                // the tooltip before its first Update.
                obj.GetComponent<ItemToolTip>().target = transform;
                obj.GetComponent<ItemToolTip>().SetPos();
                CommonFunc.SetDragItem(obj);
            }
        }
    }

    //=========================================================================
    //	About元売りストリートウィンドウ
    //====

    /// <summary>元売りストリートの商品選択ウィンドウ表示</summary>
    public void ShowSelectWindow()
    {
        // NOTE: 元売りストリートのみ、選択処理を持っているので、判別して処理を作っている
        if (this.gameObject.name == "MarketStreetSelectItem")
        {
            // The window manager is expected exactly four parents up. Changing the prefab
            // hierarchy breaks this lookup.
            CommonStorageWindowManager commonStorageWindowManager = this.gameObject.transform.parent.parent.parent.parent.GetComponent<CommonStorageWindowManager>();

            // 閉じる処理に入りかけているのと、ウィンドウのアニメーションをタップしている瞬間に
            // このウィンドウを表示してしまうとアニメーション処理と衝突してしまうのでここで処理を抜いている
            if (commonStorageWindowManager.isClose)
            {
                return;
            }

            // NOTE: Item.MasterがIsSell:0データならば、ウィンドウ開かない
            if (MasterDataCenter.getMasterItem[itemId].IsSell == "0")
            {
                // The not-for-sale check comes before the stock check, so an item whose master
                // IsSell is "0" shows the no-sale message even when the player owns it.
                GameObject obj = CommonFunc.CreateWindow("Prefabs/Common/Window/MarketCommonWindow", "MarketCommonWindow", SoundManager.SeName.WindowOpen);
                obj.GetComponent<MarketCommonWindowManager>().SetText(LocalizeManager.LoadText("MARKETSYSTEMTEXT_15_MarketNoSellTitle"), LocalizeManager.LoadText("MARKETSYSTEMTEXT_16_MarketNoSellText"), LocalizeManager.LoadText("MARKETSYSTEMTEXT_7_MarketMyshopNgPopupButton"));
                return;
            }

            // NOTE: PlayerInventoryDataに個数が1つ以上入っていれば
            if (PlayerDataCenter.PlayerItemData.GetItemCount(itemId) > 0)
            {
                // 元売りストリートの商品選択ウィンドウ
                GameObject obj = CommonFunc.CreateWindow("Prefabs/Common/Window/MarketStreetSelectCountWindow", "MarketStreetSelectCountWindow", SoundManager.SeName.WindowOpen);
                // Owned items open the count window with a starting count of 1; unowned items get
                // the popup below instead.
                obj.GetComponent<MarketStreetSelectCountWindow>().SetData(itemId, 1);
            }
            else
            {
                // 元売りストリートのポップアップ
                GameObject obj = CommonFunc.CreateWindow("Prefabs/Common/Window/MarketCommonWindow", "MarketCommonWindow", SoundManager.SeName.WindowOpen);
                obj.GetComponent<MarketCommonWindowManager>().SetText(LocalizeManager.LoadText("MARKETSYSTEMTEXT_5_MarketMyshopNgPopupTitle"), LocalizeManager.LoadText("MARKETSYSTEMTEXT_6_MarketMyshopNgPopupText"), LocalizeManager.LoadText("MARKETSYSTEMTEXT_7_MarketMyshopNgPopupButton"));
                return;
            }
        }
    }

    /// <summary>商品選択</summary>
    public void SelectItem()
    {
    }
}
