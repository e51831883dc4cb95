/*
 * Shows the catch result: fish sprite, name, an area background, a collection stamp and the size
 * as three digit sprites. SetData stores the catch, grants any new-stamp orb bonus at once and
 * starts ResultAnim. ResultAnim waits until WindowTweenAnimEnd clears windowTweenFlg; until then
 * DoUpdate keeps randomizing the digits. It then shakes the window, shows the real size and stamp,
 * and clears isWait so a click closes the window. On fade-out the experience star and item effect
 * spawn at the fish object.
 */
using UnityEngine;
using System.Collections;

public class FishingResultWindowManager : WindowBase
{
    public UILabel resultLabel;
    public UISprite fishSprite;
    public UISprite stampSprite;
    public UISprite bgAreaSprite;
    public Transform sizeTran;
    public UISprite[] sizeSprite;
    public Transform orbTran;
    public UILabel orbCountLabel;
    public GameObject flashObj;

    private GameObject fishObject;
    private string itemId;
    private int exp;
    private bool newStampFlg;
    private int size;
    private CommonConst.CollectingStamp stamp;

    /// <summary>
    /// isWait stays true until ResultAnim finishes, blocking click-to-close.
    /// </summary>
    private bool isWait = true;
    /// <summary>
    /// Cleared by WindowTweenAnimEnd; ResultAnim polls it every 0.1 s, and while it is true
    /// DoUpdate rolls the digits.
    /// </summary>
    private bool windowTweenFlg = true;

    public void SetData(string fishId, int size, GameObject fishObject, string itemId, int exp,
        CommonConst.CollectingStamp nowFishStamp, bool newStampFlg)
    {
        this.fishObject = fishObject;
        this.itemId = itemId;
        this.exp = exp;
        this.newStampFlg = newStampFlg;
        this.size = size;
        this.stamp = nowFishStamp;

        MasterFish masterFish = MasterDataCenter.getMasterFish[fishId];
        this.fishSprite.spriteName = masterFish.SpriteName;
        this.resultLabel.text = string.Format(LocalizeManager.LoadText("FISHINGTEXT_4_FishingSuccessText"), MasterDataCenter.getMasterFishText[masterFish.Id].Name);

        if (Application.loadedLevelName == "AreaForest")
        {
            this.bgAreaSprite.spriteName = "sakana_bg1";
        }
        else if (Application.loadedLevelName == "AreaBeach")
        {
            this.bgAreaSprite.spriteName = "sakana_bg2";
        }

        this.stampSprite.gameObject.SetActive(false);

        if (nowFishStamp == CommonConst.CollectingStamp.GOLD)
        {
            this.stampSprite.spriteName = "hanko_big";
        }
        else if (nowFishStamp == CommonConst.CollectingStamp.SILVER)
        {
            this.stampSprite.spriteName = "hanko_middle";
        }
        else if (nowFishStamp == CommonConst.CollectingStamp.BRONZE)
        {
            this.stampSprite.spriteName = "hanko_small";
        }
        else
        {
            this.stampSprite.gameObject.SetActive(false);
        }

        // A new stamp of NONE leaves orbCount at 0. The orbs are added here at once, while the HUD
        // refresh comes later in ResultAnim.
        int orbCount = 0;
        if (newStampFlg)
        {
            if (nowFishStamp == CommonConst.CollectingStamp.BRONZE)
            {
                orbCount = int.Parse(MasterDataCenter.getMasterCollectingFishBonus["bronze"].OrbCount);
            }
            else if (nowFishStamp == CommonConst.CollectingStamp.SILVER)
            {
                orbCount = int.Parse(MasterDataCenter.getMasterCollectingFishBonus["silver"].OrbCount);
            }
            else if (nowFishStamp == CommonConst.CollectingStamp.GOLD)
            {
                orbCount = int.Parse(MasterDataCenter.getMasterCollectingFishBonus["gold"].OrbCount);
            }

            this.orbCountLabel.text = orbCount.ToString();

            PlayerDataCenter.PlayerData.AddFreeOrb(orbCount);
        }

        StartCoroutine(this.ResultAnim());
    }

    public void Start()
    {
        CommonFunc.gameState = CommonFunc.GameState.NORMAL;
    }

    /// <summary>
    /// Exp and item effects spawn at the fish object before the base fade-out handling.
    /// </summary>
    public override void OnFadeOutComplete()
    {
        CommonFunc.CreateExpStar(this.fishObject, this.exp, true);
        CommonFunc.CreateEffectItem(this.fishObject, this.itemId, 1, false, false);

        base.OnFadeOutComplete();
    }

    public void WindowTweenAnimEnd()
    {
        this.windowTweenFlg = false;
    }

    private IEnumerator ResultAnim()
    {
        while (this.windowTweenFlg)
        {
            yield return new WaitForSeconds(0.1f);
        }

        SoundManager.Instance.PlaySe(SoundManager.SeName.AchievementStamp, 1.0f, 1.0f);

        // Three tweens with 0.1 s staggered delays move x to -0.05, then 0.025, then back to 0, a
        // short shake.
        iTween.MoveTo(this.windowTweener.gameObject, iTween.Hash("x", -0.05f, "easeType", "easeInOutQuad", "time", 0.1f, "delay", 0.0f));
        iTween.MoveTo(this.windowTweener.gameObject, iTween.Hash("x", 0.025f, "easeType", "easeInOutQuad", "time", 0.1f, "delay", 0.1f));
        iTween.MoveTo(this.windowTweener.gameObject, iTween.Hash("x", 0.0f, "easeType", "easeInOutQuad", "time", 0.1f, "delay", 0.2f));

        this.flashObj.SetActive(true);

        // Right-aligns the size across three sprites: 57 hides the first sprite and shows 5 and 7;
        // 7 shows only the last; sizes above 999 show only the first three digits.
        string str = this.size.ToString();
        if (str.Length > 2)
        {
            this.sizeSprite[0].spriteName = "number_" + str.Substring(0, 1);
            this.sizeSprite[1].spriteName = "number_" + str.Substring(1, 1);
            this.sizeSprite[2].spriteName = "number_" + str.Substring(2, 1);
        }
        else if (str.Length > 1)
        {
            this.sizeSprite[0].gameObject.SetActive(false);
            this.sizeSprite[1].spriteName = "number_" + str.Substring(0, 1);
            this.sizeSprite[2].spriteName = "number_" + str.Substring(1, 1);
        }
        else
        {
            this.sizeSprite[0].gameObject.SetActive(false);
            this.sizeSprite[1].gameObject.SetActive(false);
            this.sizeSprite[2].spriteName = "number_" + str.Substring(0, 1);
        }

        // Every child of sizeTran is tinted with a fixed color per stamp tier.
        foreach (Transform tran in this.sizeTran)
        {
            if (this.stamp == CommonConst.CollectingStamp.GOLD)
            {
                tran.GetComponent<UISprite>().color = new Vector4(255.0f / 255.0f, 35.0f / 255.0f, 14.0f / 255.0f, 255.0f / 255.0f);
            }
            else if (this.stamp == CommonConst.CollectingStamp.SILVER)
            {
                tran.GetComponent<UISprite>().color = new Vector4(203.0f / 255.0f, 234.0f / 255.0f, 0.0f / 255.0f, 255.0f / 255.0f);
            }
            else if (this.stamp == CommonConst.CollectingStamp.BRONZE)
            {
                tran.GetComponent<UISprite>().color = new Vector4(22.0f / 255.0f, 255.0f / 255.0f, 81.0f / 255.0f, 255.0f / 255.0f);
            }
            else
            {
                tran.GetComponent<UISprite>().color = new Vector4(27.0f / 255.0f, 201.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
            }
        }

        // The orb display and sound appear only for a new stamp, 0.7 s after the stamp; the HUD
        // updates 1 s later.
        if (this.stamp != CommonConst.CollectingStamp.NONE)
        {
            this.stampSprite.gameObject.SetActive(true);

            yield return new WaitForSeconds(0.7f);

            if (this.newStampFlg)
            {
                this.orbTran.gameObject.SetActive(true);

                SoundManager.Instance.PlaySe(SoundManager.SeName.AddOrb, 1.0f, 1.0f);

                yield return new WaitForSeconds(1.0f);

                CommonFunc.UpdateUI();
            }
        }

        this.isWait = false;
    }

    /// <summary>
    /// While the window tween runs, all three digits change to random 0 to 9 each frame as a
    /// rolling effect.
    /// </summary>
    protected override void DoUpdate()
    {
        if (this.windowTweenFlg)
        {
            for (int i = 0; i < this.sizeSprite.Length; i++)
            {
                this.sizeSprite[i].spriteName = "number_" + Random.Range(0, 10);
            }
        }

        // After ResultAnim ends, any left mouse press or tap closes the window.
        if (!this.isWait)
        {
            if (Input.GetMouseButtonDown(0))
            {
                this.CloseWindow();
            }
        }
    }
}
