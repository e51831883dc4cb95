/*
 * Appears when the player lacks gold or the piece item 2025002901 and offers to cover the
 * shortfall with orbs. SetData picks the texts for the kind, shows held versus needed, and
 * computes the orb cost. UseOrbClick spends the orbs, then either settles the gold or item and
 * closes, or opens the orb shop when orbs are short. CloseWindow sends the callback set by
 * SetCallBack only if orbs were spent, so both setters must run before the button is pressed.
 */
using UnityEngine;

/// <summary>
/// ショップゴールド取得
/// </summary>
public class MarketGoldNotifyWindow : WindowBase
{
    /// <summary>
    /// 表示するウィンドウの種類
    /// </summary>
    public enum WindowKind
    {
        GOLD,
        PIECE,
    }

    /// <summary>
    /// 最上
    /// </summary>
    public UILabel titleLabel;

    /// <summary>
    /// 説明
    /// </summary>
    public UILabel detailLabel;

    /// <summary>
    /// ボタンテキスト
    /// </summary>
    public UILabel btnLabel;

    /// <summary>
    /// アイコン
    /// </summary>
    public UISprite btnSprite;

    /// <summary>
    /// 必要数テキスト
    /// </summary>
    public UILabel orbCountLabel;

    /// <summary>
    /// オーブ購入ボタン
    /// </summary>
    public GameObject btnOrb;

    /// <summary>
    /// 不足アイテムのアイコン
    /// </summary>
    public UISprite notifyIcon;

    /// <summary>
    /// ゴールドの持っている数のテキスト
    /// </summary>
    public UILabel notifyCountLabel;
    /// <summary>
    /// Callback target and method name; SendMessage uses DontRequireReceiver, so a missing method
    /// is ignored.
    /// </summary>
    private GameObject callBackObj;
    
    private string methodName;
    
    /// <summary>
    /// Orb cost of the shortfall, computed by SetData and charged by UseOrbClick.
    /// </summary>
    private int orbCount;
    
    /// <summary>
    /// Set only after orbs are spent; it gates the callback in CloseWindow.
    /// </summary>
    private bool isUseOrb;
    
    private int needCount;
    
    private MarketGoldNotifyWindow.WindowKind windowKind;

    /// <summary>
    /// Makes CloseWindow run only once.
    /// </summary>
    private bool isClick;

    /// <summary>
    /// コールバック設定
    /// </summary>
    /// <param name="callBackObj">通知先オブジェクト</param>
    /// <param name="methodName">呼び出すメソッド名</param>
    public void SetCallBack(GameObject callBackObj, string methodName)
    {
        this.callBackObj = callBackObj;
        this.methodName = methodName;
    }

    /// <summary>
    /// データ設定
    /// </summary>
    /// <param name="itemId">アイテムID</param>
    /// <param name="needCount">必要数</param>
    /// <param name="kind">ウィンドウの種類</param>
    public void SetData(string itemId, int needCount, MarketGoldNotifyWindow.WindowKind kind)
    {

        this.needCount = needCount;
        this.windowKind = kind;
        int num = 0;

        if (this.windowKind == MarketGoldNotifyWindow.WindowKind.GOLD)
        {
            this.titleLabel.text = LocalizeManager.LoadText("MARKETSYSTEMTEXT_12_MarketNoGoldTitle");
            this.detailLabel.text = LocalizeManager.LoadText("MARKETSYSTEMTEXT_13_MarketNoGoldText");
            this.btnLabel.text = LocalizeManager.LoadText("MARKETSYSTEMTEXT_14_MarketNoGoldButton");

            // Gold is read as an int through its string form.
            int b = int.Parse(PlayerDataCenter.PlayerData.Gold.ToString());

            // Example: need 500 with 320 held passes 180 to the orb calculation.
            num = CommonFunc.CalcOrbToFillGold(needCount - b);

            CommonFunc.SetItemTexture(this.notifyIcon, "2000000002");
            // NGUI colour tags show the held count in FF4600 and the slash and needed count in
            // 4C2408, such as 320/500.
            this.notifyCountLabel.text = "[FF4600]" + PlayerDataCenter.PlayerData.Gold + "[4C2408]/" + needCount;
        }
        else
        {
            this.titleLabel.text = LocalizeManager.LoadText("SHRINETEXT_2_ShrineCautionTop");
            this.detailLabel.text = LocalizeManager.LoadText("SHRINETEXT_3_ShrineCautionText");
            this.btnLabel.text = LocalizeManager.LoadText("SHRINETEXT_4_ShrineCautionButton");

            int b = needCount - PlayerDataCenter.PlayerItemData.GetItemCount("2025002901");

            // Per-piece orb price times the missing count; example: need 10 with 7 held costs 3
            // times the price.
            num = CommonFunc.CalcOrbToBuyItem("2025002901", CommonConst.NotifyKind.MATERIAL) * b;

            CommonFunc.SetItemTexture(this.notifyIcon, "2025002901");
            this.notifyCountLabel.text = "[FF4600]" + PlayerDataCenter.PlayerItemData.GetItemCount("2025002901") + "[4C2408]/" + needCount;
        }

        this.orbCount = num;
        this.orbCountLabel.text = this.orbCount.ToString();
    }

    /// <summary>
    /// 実行用ボタン
    /// </summary>
    public void UseOrbClick()
    {
        // The collider goes off first so repeated taps don't spend orbs twice.
        this.btnOrb.GetComponent<BoxCollider>().enabled = false;
        if (PlayerDataCenter.PlayerData.Orb >= this.orbCount)
        {
            this.isUseOrb = true;
            SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1, 1);
            PlayerDataCenter.PlayerData.UseOrb(this.orbCount);
            if (this.windowKind == MarketGoldNotifyWindow.WindowKind.GOLD)
            {
                if (orbCount > 0)
                {
                    // When orbs were charged, all held gold is used and the orbs cover the rest,
                    // so gold becomes 0. With a zero cost the full needCount is deducted instead.
                    PlayerDataCenter.PlayerData.AddGold(-PlayerDataCenter.PlayerData.Gold);
                }
                else
                {
                    PlayerDataCenter.PlayerData.AddGold(-this.needCount);
                }

                CommonFunc.UpdateUI();
                this.CloseWindow();
			}
            else
            {
                if (this.orbCount > 0)
                {
                    // Raises the held count to exactly needCount (7 held, need 10 adds 3). It then
                    // saves to the server and closes only in the save callback.
                    PlayerDataCenter.PlayerItemData.AddItem("2025002901", this.needCount - PlayerDataCenter.PlayerItemData.GetItemCount("2025002901"));
                    PlayerDataCenter.SavePlayerData(PlayerSaveAction.BuyMaterial, delegate(bool b){
                        Debug.Log("RequestUserSave : " + (b ? "Success" : "Failed"));
                        CommonFunc.UpdateUI();
                        this.CloseWindow();
                    });
                }
                else
                {
                    // With no orbs needed, needCount pieces are removed here directly.
                    PlayerDataCenter.PlayerItemData.RemoveItem("2025002901", this.needCount);
                    CommonFunc.UpdateUI();
                    this.CloseWindow();
                }
            }
        }
        else
        {
            // With too few orbs the orb shop opens and this window is destroyed without
            // CloseWindow, so no callback is sent.
            CommonFunc.CreateBuyWindow(CommonConst.BuyKind.ORB);
            Destroy(this.gameObject);
        }
    }

    protected override void DoUpdate()
    {

    }

    public override void CloseWindow()
    {
        if (this.isClick)
        {
            return;
        }

        this.isClick = true;

        // The callback fires only after UseOrbClick spent orbs; any other close just closes.
        if (this.isUseOrb)
        {
            this.callBackObj.SendMessage(this.methodName, SendMessageOptions.DontRequireReceiver);
        }


        base.CloseWindow();
    }

    /// <summary>
    /// フェード終了アニメーション後に呼ばれる処理
    /// </summary>
    public override void OnFadeOutComplete()
    {
        base.OnFadeOutComplete();
	}
}
