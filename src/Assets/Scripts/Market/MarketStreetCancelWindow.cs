/*
 * Confirms cancelling an item that is listed for sale in one market slot, at a cost of orbs.
 * SetData(no) loads the slot's data and shows the item, its count and the gold the whole stack
 * would sell for. UseOrbClick checks, in order, that the slot is still for sale, that the player
 * has enough orbs and that the item fits back into the silo or storage. Only after all three
 * checks does it spend the orb, return the items, replace the slot with an empty MarketStreetData
 * and redraw the market window. A player short of orbs is sent to the orb buy window instead, and
 * the market window is closed.
 */
using System;
using UnityEngine;

/// <summary>
/// NPCから注文中に、売却を中止する場合のウィンドウ
/// </summary>
public class MarketStreetCancelWindow : WindowBase
{
    public UISprite itemSprite;
    public UILabel goldLabel;
    public UILabel countLabel;

    /// <summary>
    /// Slot index into the market street data, kept so UseOrbClick can overwrite the same slot.
    /// </summary>
    private int no;
    private string itemId;
    private int count;
    private int sellItemGold;
    private MarketStreetData marketStreetData;

    /// <summary>
    /// Cost in orbs of a single cancellation.
    /// </summary>
    int orbCount = 1;

    public void SetData(int no)
    {
        this.no = no;

        marketStreetData = PlayerDataCenter.GetMarketStreetData()[no];
        itemId = marketStreetData.ItemId;
        count = marketStreetData.Count;

        CommonFunc.SetItemTexture(itemSprite, itemId);

        sellItemGold = Int32.Parse(MasterDataCenter.getMasterItem[itemId].SellGold);
        countLabel.text = String.Format(LocalizeManager.LoadText("MARKETSYSTEMTEXT_9_MarketMyshopNumberSell"), count);
        // Total shown is unit sell price times count, e.g. 30 gold × 4 = 120.
        goldLabel.text = ((sellItemGold * count)).ToString();
    }

    public void UseOrbClick()
    {
        //注文が既に完了してたら購入出来ない仕様に。
        if (marketStreetData.ItemStatus != CommonConst.MarketItemStatus.SELL)
        {
            SoundManager.Instance.PlaySe(SoundManager.SeName.WindowClose);
            Destroy(gameObject, 0.1f);
            return;
        }

        // Silo and storage capacity are checked only when the orb balance covers the cost.
        if (PlayerDataCenter.PlayerData.Orb >= orbCount)
        {
            int cancelCount = marketStreetData.Count;
            PlayerItemData itemData = PlayerDataCenter.PlayerItemData;
            bool isFull = false;
            // Items of Kind "0" go back to the silo and all others to storage. For example,
            // SiloMax 50 with 48 held and 3 to return gives 51 > 50, so the full window opens.
            if (MasterDataCenter.getMasterItem[marketStreetData.ItemId].Kind == "0")
            {
                if (itemData.SiloMax < (itemData.GetSiloItemCount() + cancelCount))
                {
                    isFull = true;
                    CommonFunc.CreateStorageFullWindow(false);
                    Destroy(gameObject, 0.1f);
                    return;
                }
            }
            else
            {
                if (itemData.StorageMax < (itemData.GetStorageItemCount() + cancelCount))
                {
                    isFull = true;
                    CommonFunc.CreateStorageFullWindow(true);
                    Destroy(gameObject, 0.1f);
                    return;
                }
            }

            if (!isFull)
            {
                SoundManager.Instance.PlaySe(SoundManager.SeName.HarvestTree);
                // The orb is spent before the items are returned.
                PlayerDataCenter.PlayerData.UseOrb(orbCount);
                CommonFunc.AddItem(marketStreetData.ItemId, marketStreetData.Count, true);

                //キャンセルする
                PlayerDataCenter.GetMarketStreetData()[no] = new MarketStreetData();
                CommonFunc.UpdateUI();

                //再描画
                GameObject obj = CommonFunc.GetUIRoot().transform.Find("MarketWindow").gameObject;
                if (obj != null)
                {
                    MarketWindowManager wMgr = obj.GetComponent<MarketWindowManager>();
                    wMgr.UpdateStore();
                }

                Destroy(gameObject);
            }

        }
        else
        {
            // Without enough orbs the market window is removed together with this one, leaving the
            // buy window open.
            CommonFunc.CreateBuyWindow(CommonConst.BuyKind.ORB);
            if (CommonFunc.GetUIRoot().transform.Find("MarketWindow") != null)
            {
                Destroy(CommonFunc.GetUIRoot().transform.Find("MarketWindow").gameObject);
            }
            Destroy(gameObject);
        }
    }


    /// <summary>
    /// Empty body that satisfies the abstract per-frame hook.
    /// </summary>
    protected override void DoUpdate()
    {
    }
}
