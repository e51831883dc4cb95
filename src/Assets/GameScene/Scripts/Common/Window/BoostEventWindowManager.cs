/*
 * Fills the boost event window once, on Awake. The title and subtitle come from the operation
 * boost text table under keys "-1" and "-2". The detail label lists one line for each network
 * boost that is currently active.
 */
using UnityEngine;

public class BoostEventWindowManager : WindowBase
{
    public UILabel titleLabel;
    public UILabel subTitleLabel;
    public UILabel detailLabel;

    void Awake()
    {
        titleLabel.text = MasterDataCenter.getMasterOperationBoostText["-1"].Text;
        subTitleLabel.text = MasterDataCenter.getMasterOperationBoostText["-2"].Text;

        // Each active boost adds its text in the order checked below. Every entry except the
        // harvest rare drop ends with a newline. When no boost is active, the label is set to an
        // empty string.
        string detailText = string.Empty;

        // クエストゴールドアップ
        if (CommonFunc.IsNetworkBoost(NetworkEventManager.NetworkBoostType.QuestGold))
        {
            detailText += MasterDataCenter.getMasterOperationBoostText["1"].Text + "\n";
        }        
        // クエスト経験値アップ
        if (CommonFunc.IsNetworkBoost(NetworkEventManager.NetworkBoostType.QuestExp))
        {
            detailText += MasterDataCenter.getMasterOperationBoostText["2"].Text + "\n";
        }        
        // クエスト絆アップ
        if (CommonFunc.IsNetworkBoost(NetworkEventManager.NetworkBoostType.QuestNPCHeart))
        {
            detailText += MasterDataCenter.getMasterOperationBoostText["3"].Text + "\n";
        }        
        // クエスト欠片アップ
        if (CommonFunc.IsNetworkBoost(NetworkEventManager.NetworkBoostType.QuestPiece))
        {
            detailText += MasterDataCenter.getMasterOperationBoostText["4"].Text + "\n";
        }        
        // 家畜レアドロ
        if (CommonFunc.IsNetworkBoost(NetworkEventManager.NetworkBoostType.HarvestRareDrop))
        {
            detailText += MasterDataCenter.getMasterOperationBoostText["5"].Text;
        }

        detailLabel.text = detailText;
    }
	
    protected override void DoUpdate()
    {
    }
}
