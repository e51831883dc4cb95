/*
 * Shows one achievement as a read-only book page. The player's action count is compared with three
 * thresholds to pick the current stage. That stage chooses the cleared-stage stamp, the reward
 * shown, the target count and the description text. The progress gauge and count label are then
 * filled from it.
 */
using UnityEngine;


public class CollectingAchievePage : MonoBehaviour
{
    public UILabel pageLabel;
    public UILabel nameLabel;
    public UILabel detailLabel;
    public UILabel orbCountLabel;
    public UILabel actionCountLabel;
    public UISprite actionCountGauge;
    public UISprite stampSprite;
    
    int pageNo = 1;
    public int PageNo { get { return pageNo; } }

    public void SetPage(string actionId, int pageNo, int maxPageNo)
    {
        this.pageNo = pageNo;
        pageLabel.text = pageNo.ToString();

        MasterAchievement achieveList = MasterDataCenter.getMasterAchievement[actionId];
        MasterAchievementText achieve = null;

        int actionCount = PlayerDataCenter.GetAchieveData(actionId).Count;
        int targetCount = 0;

        // Example: thresholds 10/30/50 and 12 actions fall into the second stage. One stamp is
        // shown and the target becomes 30, so the gauge reads 12/30.
        if (actionCount < int.Parse(achieveList.Condition1))
        {
            // 1段階め
            stampSprite.spriteName = "";
            targetCount = int.Parse(achieveList.Condition1);
            orbCountLabel.text = achieveList.Orb1;
            achieve = MasterDataCenter.getMasterAchievementText[achieveList.Text1];
        }
        else if (actionCount < int.Parse(achieveList.Condition2))
        {
            // 2段階め
            stampSprite.spriteName = "stmp_achi1";
            targetCount = int.Parse(achieveList.Condition2);
            orbCountLabel.text = achieveList.Orb2;
            achieve = MasterDataCenter.getMasterAchievementText[achieveList.Text2];
        }
        else if (actionCount < int.Parse(achieveList.Condition3))
        {
            // 3段階め
            stampSprite.spriteName = "stmp_achi2";
            targetCount = int.Parse(achieveList.Condition3);
            orbCountLabel.text = achieveList.Orb3;
            achieve = MasterDataCenter.getMasterAchievementText[achieveList.Text3];
        }
        else
        {
            //3段階クリア済み
            stampSprite.spriteName = "stmp_achi3";
            // Past the last threshold the target stays at that threshold and the reward label
            // reads zero.
            targetCount = int.Parse(achieveList.Condition3);
            orbCountLabel.text = "0";
            achieve = MasterDataCenter.getMasterAchievementText[achieveList.Text4];
        }

        if (achieve != null)
        {
            nameLabel.text = achieve.Title;
            // The <%d> placeholder in the detail text is replaced by the coloured target count.
            detailLabel.text = achieve.Detail.Replace("<%d>", "[FF4600]" + targetCount + "[-]");
            actionCountGauge.fillAmount = (float)actionCount / (float)targetCount;
            actionCountLabel.text = actionCount + "/" + targetCount;
        }
    }
}
