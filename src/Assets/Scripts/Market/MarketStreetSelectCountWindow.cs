/*
 * Lets the player choose how many of an item to put up for sale in the currently selected market
 * slot, and then places the order. SetData reads the unit sell price and any sale multiplier from
 * a running market event. CountUp and CountDown change the amount, and DoUpdate repeats them
 * faster and faster while the button is held. BtnOk removes the items and writes the order into
 * slot MarketItem.selectNo. It then picks a random unlocked NPC as the buyer and rolls a purchase
 * delay from the time-zone master. The delay is scaled by the NPC's taste in items, given a
 * minimum and adjusted by the event's speed. Finally it records the purchase time, redraws the
 * market window and destroys both the selection windows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 品物と購入限界数を表示するウィンドウクラス
/// </summary>
public class MarketStreetSelectCountWindow : WindowBase
{
    public UISprite itemSprite;
    public UILabel goldLabel;
    public UILabel countLabel;
    public UILabel playerCountLabel;

    private string itemId;
    private int count;
    private int sellItemGold;
    /// <summary>
    /// Multiplier applied to the unit price. It stays 1 when no event lists the item.
    /// </summary>
    private int sellEventRate;
    private MarketWindowManager marketWindowManager;

    private string eventId;
    private MasterMarketStreetEvent masterMarketStreetEvent;
    private Dictionary<string, int> eventItemIdList;

    /// <summary>
    /// Hold-to-repeat state: which button is held, the time since the last step and the current
    /// step interval.
    /// </summary>
    private bool isCountUp;
    private bool isCountDown;
    private float nowMoveTime;
    private float countMoveSpeed = 0.8f;

    public void SetData(string itemId, int count = 1)
    {
        // Reset on every SetData so an earlier event item's rate does not carry over.
        sellEventRate = 1;
        this.itemId = itemId;
        this.count = count;

        CommonFunc.SetItemTexture(itemSprite, itemId);

        sellItemGold = Int32.Parse(MasterDataCenter.getMasterItem[itemId].SellGold);

        // マーケットイベント用
        marketWindowManager = CommonFunc.GetUIRoot().transform.Find("MarketWindow").GetComponent<MarketWindowManager>();
        eventId = marketWindowManager.EventId;
        if (eventId != null)
        {
            eventItemIdList = new Dictionary<string, int>();
            masterMarketStreetEvent = MasterDataCenter.getMasterMarketStreetEvent[eventId];

            // The event can boost up to five items, and the first match wins. For example,
            // SellGold 20 with ItemGold2 "2" gives 40 per unit.
            if( masterMarketStreetEvent.ItemId1 == itemId ){
                sellEventRate = Int32.Parse(masterMarketStreetEvent.ItemGold1);
            }
            else if ( masterMarketStreetEvent.ItemId2 == itemId ){
                sellEventRate = Int32.Parse(masterMarketStreetEvent.ItemGold2);
            }
            else if ( masterMarketStreetEvent.ItemId3 == itemId ){
                sellEventRate = Int32.Parse(masterMarketStreetEvent.ItemGold3);
            }
            else if ( masterMarketStreetEvent.ItemId4 == itemId ){
                sellEventRate = Int32.Parse(masterMarketStreetEvent.ItemGold4);
            }
            else if ( masterMarketStreetEvent.ItemId5 == itemId ){
                sellEventRate = Int32.Parse(masterMarketStreetEvent.ItemGold5);
            }

            Debug.Log("イベントアイテム数:"+eventItemIdList.Count);
        }

        playerCountLabel.text = PlayerDataCenter.PlayerItemData.GetItemCount(itemId).ToString();
        UpdateUI();
    }

    /// <summary>
    /// The amount is capped by the number owned and by 10. With 15 owned, going from 10 to 11 is
    /// clamped straight back to 10 with no sound. Reaching the owned count clears isCountUp, which
    /// stops repeating.
    /// </summary>
    public void CountUp()
    {
        isCountUp = true;
        int iCount = PlayerDataCenter.PlayerItemData.GetItemCount(itemId);
        if (count < iCount)
        {
            count++;
            if (count > 10)
            {
                count = 10;
            }
            else
            {
                SoundManager.Instance.PlaySe(SoundManager.SeName.TabChangeArrowPush);
            }
            UpdateUI();
        }
        else
        {
            isCountUp = false;
        }
    }

    /// <summary>
    /// Never goes below 1. Reaching 1 clears isCountDown, which stops repeating.
    /// </summary>
    public void CountDown()
    {
        isCountDown = true;
        if (count > 1)
        {
            SoundManager.Instance.PlaySe(SoundManager.SeName.TabChangeArrowPush);
            count--;
            UpdateUI();
        }
        else
        {
            isCountDown = false;
        }
    }

    protected override void DoUpdate()
    {
        // Each repeat shortens the next interval by 30%: 0.8 s, 0.56 s, 0.392 s and so on, so a
        // long hold speeds up.
        if (isCountDown || isCountUp)
        {
            nowMoveTime += Time.deltaTime;

            if (nowMoveTime >= countMoveSpeed)
            {
                countMoveSpeed *= 0.7f;
                nowMoveTime = 0;
                if (isCountUp)
                {
                    CountUp();
                }
                else
                {
                    CountDown();
                }
            }
        }

        // Any mouse release ends the hold and restores the starting interval.
        if (Input.GetMouseButtonUp(0))
        {
            isCountDown = false;
            isCountUp = false;
            countMoveSpeed = 0.8f;
            nowMoveTime = 0;
        }
    }

    public void UpdateUI()
    {
        countLabel.text = String.Format(LocalizeManager.LoadText("MARKETSYSTEMTEXT_9_MarketMyshopNumberSell"), count);
        // The same product is stored in BtnOk, e.g. 20 × 2 × 3 = 120.
        goldLabel.text = (sellItemGold * sellEventRate * count).ToString();
    }

    public void BtnOk()
    {
        SoundManager.Instance.PlaySe(SoundManager.SeName.ExpandStrage);

        GameObject uiRootObj = CommonFunc.GetUIRoot();

        // 品物を減らす
        CommonFunc.RemoveItem(itemId, count);

        // NPCに注文する処理
        PlayerDataCenter.GetMarketStreetData()[MarketItem.selectNo].SetData(itemId, count, sellItemGold * sellEventRate * count);

        // NPCのランダム選択処理
        List<string> sList = new List<string>();
        // Character keys are built from the list position, so index 0 becomes "Char01". Only
        // characters that pass the open check become possible buyers.
        for (int i = 0; i < CommonConstSystem.SYSTEM_MY_SHOP_CHAR_LIST.Length; i++)
        {
            // キャラクターが製作済みならば抽選用リストへ
            string charKey = "Char" + String.Format("{0:d2}", (i + 1));
            if (CommonFunc.SystemOpenCheckSystem(CommonConstSystem.SYSTEM_MY_SHOP_CHAR_LIST[i]))
            {
                sList.Add(charKey);
            }
        }

        // NPCのランダム
        string storeNpc = sList[UnityEngine.Random.Range(0, sList.Count)];

        // レート判定
        Dictionary<string, MasterMarketNpcTimeZone> mstTime = MasterDataCenter.getMasterMarketNpcTimeZone;
        float randam = 0f;
        // The tiers are tried in order. A tier is used when its Rate is below a roll from 0 to 99,
        // so a Rate of 30 picks tier 1 on 69 of the 100 rolls. The +1 makes MaxTime inclusive,
        // because integer Random.Range excludes its upper bound.
        if (Int32.Parse(mstTime["1"].Rate) < UnityEngine.Random.Range(0, 100))
        {
            randam = UnityEngine.Random.Range(Int32.Parse(mstTime["1"].MinTime), (Int32.Parse(mstTime["1"].MaxTime) + 1));
        }
        else if (Int32.Parse(mstTime["2"].Rate) < UnityEngine.Random.Range(0, 100))
        {
            randam = UnityEngine.Random.Range(Int32.Parse(mstTime["2"].MinTime), (Int32.Parse(mstTime["2"].MaxTime) + 1));
        }
        else
        {
            randam = UnityEngine.Random.Range(Int32.Parse(mstTime["3"].MinTime), (Int32.Parse(mstTime["3"].MaxTime) + 1));
        }

        Debug.Log(storeNpc + ":" + CommonFunc.GetTimeString((int)randam));

        // NPCの選択した品物が以下のときに時間短縮
        // NPCが好きなアイテム：50％
        // NPCが普通：20％
        // NPCが嫌い：0％
        bool isHeart = false;
        // Pads the character number into the master key, e.g. "Char03" becomes "0000000003".
        string npcKey = "00000000" + storeNpc.Replace("Char", string.Empty);

        var masterNpc = MasterDataCenter.getMasterMarketNpc[npcKey];
        // For example, a rolled 600 s becomes 300 s for a liked item and 480 s for a neutral one,
        // and stays 600 s for a hated one.
        if (itemId == masterNpc.LikeItem1 || itemId == masterNpc.LikeItem2 || itemId == masterNpc.LikeItem3 || itemId == masterNpc.LikeItem4 || itemId == masterNpc.LikeItem5)
        {
            randam = (randam * 0.5f);
            isHeart = true;
            Debug.Log("好物！" + CommonFunc.GetTimeString((int)randam));
        }
        else if (itemId == masterNpc.HateItem1 || itemId == masterNpc.HateItem2 || itemId == masterNpc.HateItem3 || itemId == masterNpc.HateItem4 || itemId == masterNpc.HateItem5)
        {
            Debug.Log("嫌い" + CommonFunc.GetTimeString((int)randam));
        }
        else
        {
            randam = (randam * 0.8f);
            Debug.Log("普通" + CommonFunc.GetTimeString((int)randam));
        }

        // 短縮の下限は3分
        if (randam < 3 * 60)
        {
            randam = (3 * 60);
        }

        // 注文速度比のイベント効果
        if (masterMarketStreetEvent != null)
        {
            // BuySpeedOffset is a percentage of the delay, so 50 halves it.
            randam *= (float.Parse(masterMarketStreetEvent.BuySpeedOffset) / 100f);
            Debug.Log("イベントによる速度補正 : " + masterMarketStreetEvent.BuySpeedOffset + "%");
        }

        Debug.LogWarning(CommonFunc.GetTimeString((int)randam) + "後に" + storeNpc + "が購入します");

        Debug.Log(((int)(CommonFunc.GetNowTime() + randam)) + " Set ");
        // The purchase moment is stored as an absolute time, now plus the delay in seconds, both
        // here and in the slot data.
        PlayerDataCenter.MarketStreetUpdatePushTime(MarketItem.selectNo, storeNpc, itemId, (CommonFunc.GetNowTime() + (int)randam));

        MarketStreetData selectMarketStreetData = PlayerDataCenter.GetMarketStreetData()[MarketItem.selectNo];
        selectMarketStreetData.SetBuyNpcData(storeNpc, (int)(CommonFunc.GetNowTime() + randam), isHeart);

        // ハート補正、経験値補正、発見チップ補正
        if (isHeart && eventId != null)
        {
            selectMarketStreetData.SetEventData(Int32.Parse(masterMarketStreetEvent.HeartRate), Int32.Parse(masterMarketStreetEvent.HeartValue), Int32.Parse(masterMarketStreetEvent.PieceRate));
        }

        // Tips：ウィンドウの閉じる順序を誤ると、その後のUI操作時に不具合。
        uiRootObj.transform.Find("MarketWindow/BgCommon").gameObject.SetActive(true);
        GameObject obj = uiRootObj.transform.Find("MarketWindow").gameObject;
        if (obj != null)
        {
            MarketWindowManager wMgr = obj.GetComponent<MarketWindowManager>();
            wMgr.UpdateStore();
        }

        //選択ウィンドウを削除
        Destroy(uiRootObj.transform.Find("CommonScrollWindow").gameObject);
        Destroy(gameObject);
    }
}
