/*
 * Shows one achievement row and lets the player claim its orb reward. SetPage compares the
 * player's action count with three thresholds to find how many stages are cleared. It compares
 * that with how many rewards were already claimed to decide whether the claim button is live and
 * which reward it pays. GetAchieveReward pays one stage, opens the character's letter window,
 * saves, and calls SetPage again once the save callback runs. The next unclaimed stage, if any,
 * then becomes claimable.
 */
using UnityEngine;


public class CollectingAchieveItem : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel detailLabel;
    public GameObject getAchieveBtn;
    public UILabel orbCountLabel;
    public UILabel actionCountLabel;
    public UISprite actionCountGauge;
    public UISprite charSprite;
    public GameObject excl;

    string actionId;
    int orbCount;
    /// <summary>
    /// Blocks a second claim from repeated taps; only SetPage clears it, which happens after the
    /// save completes.
    /// </summary>
    bool isBtnClick;
    /// <summary>
    /// True only when more stages are cleared than rewarded; it decides between paying out and the
    /// beep.
    /// </summary>
    bool isActive;
    MasterAchievement achieveList;
    string letterText;
    
    public void SetPage(string actionId)
    {
        isBtnClick = false;
        this.actionId = actionId;

        achieveList = MasterDataCenter.getMasterAchievement[actionId];
        MasterAchievementText achieve = null;
        excl.SetActive(false);

        int actionCount = PlayerDataCenter.GetAchieveData(actionId).Count;
        int targetCount = 0;

        int clearCount = 0;
        charSprite.spriteName = "icon_custom_" + achieveList.CharId.Replace("Char", string.Empty) + "_001";

        // Example: thresholds 10/30/50 and 35 actions give clearCount 2 and target 50. The label
        // then shows the third reward, and the gauge fills to 35/50 = 0.7.
        if (actionCount < int.Parse(achieveList.Condition1))
        {
            //// 1段階め
            clearCount = 0;
            targetCount = int.Parse(achieveList.Condition1);
            orbCountLabel.text = achieveList.Orb1;
            achieve = MasterDataCenter.getMasterAchievementText[achieveList.Text1];
        }
        else if (actionCount < int.Parse(achieveList.Condition2))
        {
            //// 2段階め
            clearCount = 1;
            targetCount = int.Parse(achieveList.Condition2);
            orbCountLabel.text = achieveList.Orb2;
            achieve = MasterDataCenter.getMasterAchievementText[achieveList.Text2];
        }
        else if (actionCount < int.Parse(achieveList.Condition3))
        {
            //// 3段階め
            clearCount = 2;
            targetCount = int.Parse(achieveList.Condition3);
            orbCountLabel.text = achieveList.Orb3;
            achieve = MasterDataCenter.getMasterAchievementText[achieveList.Text3];
        }
        else
        {
            //3段階クリア済み
            clearCount = 3;
            // Once all three stages are cleared, the target stays at the last threshold, so the
            // gauge is full or past it.
            targetCount = int.Parse(achieveList.Condition3);
            orbCountLabel.text = "0";
            achieve = MasterDataCenter.getMasterAchievementText[achieveList.Text4];
        }

        //すでに報酬取得済みかどうか
        int getCount = PlayerDataCenter.GetAchieveData(actionId).GetCount;
        // Example: clearCount 2 with getCount 1 means stage two is cleared but unpaid. The label,
        // orbCount and letter switch to the second reward, overriding the stage text set above.
        if (getCount < clearCount)
        {
            //すでにクリアしているが報酬を貰っていないものがある場合はボタンを表示する
            getAchieveBtn.GetComponent<BoxCollider>().enabled = true;
            isActive = true;
            getAchieveBtn.GetComponent<UISprite>().spriteName = "btt_getitem";


            if (getCount == 0)
            {
                //1段階めの報酬をもらっていない
                orbCountLabel.text = achieveList.Orb1;
                orbCount = int.Parse(achieveList.Orb1);
                letterText = MasterDataCenter.getMasterAchievementText[achieveList.Text1].Mail;
            }
            else if (getCount == 1)
            {
                orbCountLabel.text = achieveList.Orb2;
                orbCount = int.Parse(achieveList.Orb2);
                letterText = MasterDataCenter.getMasterAchievementText[achieveList.Text2].Mail;
            }
            else if (getCount == 2)
            {
                orbCountLabel.text = achieveList.Orb3;
                orbCount = int.Parse(achieveList.Orb3);
                letterText = MasterDataCenter.getMasterAchievementText[achieveList.Text3].Mail;
            }

            // The new-mark is shown once and its flag cleared immediately, so it appears only on
            // the first display while a reward is pending.
            if (PlayerDataCenter.GetAchieveData(actionId).NewFlg)
            {
                PlayerDataCenter.GetAchieveData(actionId).NewFlg = false;
                excl.SetActive(true);
            }
        }
        else
        {
            //報酬をもらっている場合はボタンを無効表示にする
            getAchieveBtn.GetComponent<UISprite>().spriteName = "btt_getitem_bk";
            getAchieveBtn.GetComponent<BoxCollider>().enabled = true;
            isActive = false;
        }

        //ラベルに値を入れていく
        if (achieve != null)
        {
            nameLabel.text = achieve.Title;
            // The <%d> placeholder becomes the target count wrapped in an NGUI colour tag.
            detailLabel.text = achieve.Detail.Replace("<%d>", "[FF4600]" + targetCount + "[-]");
            actionCountGauge.fillAmount = (float)actionCount / (float)targetCount;
            actionCountLabel.text = actionCount + "/" + targetCount;
        }
    }

    /// <summary>
    /// 報酬を受け取る（プレゼントにおくる）
    /// </summary>
    public void GetAchieveReward()
    {
        // Multi-touch presses are ignored so a claim only comes from a single touch.
        if (Input.touchCount > 1)
            return;

        //無効な場合はそもそも渡さない
        if (!isActive)
        {
            SoundManager.Instance.PlaySe(SoundManager.SeName.BEEP);
            return;
        }

        if (!isBtnClick)
        {
            SoundManager.Instance.PlaySe(SoundManager.SeName.Ok);
            getAchieveBtn.GetComponent<UISprite>().spriteName = "btt_getitem_bk";
            getAchieveBtn.GetComponent<BoxCollider>().enabled = false;
            isBtnClick = true;
            // GetCount is raised by exactly one, so each press pays a single stage even if several
            // are pending.
            PlayerDataCenter.GetAchieveData(actionId).GetCount = PlayerDataCenter.GetAchieveData(actionId).GetCount + 1;
            PlayerDataCenter.PlayerData.AddFreeOrb(orbCount);
            GameObject npc = CommonFunc.CreateWindow("Prefabs/Common/Window/MarketNpcLetterWindow", "AchieveNpcLetterWindow");
            npc.GetComponent<MarketNpcLetterWindow>().SetData(letterText, achieveList.CharId, "2000000001", orbCount, true);

            // The row refreshes only after the save reports back, which also resets the click
            // guard.
            PlayerDataCenter.SavePlayerData(NetworkManager.Category.NEWS_LIST, delegate(bool b)
            {
                SetPage(actionId);
            });
        }
    }
}
