/*
 * Event command that grants a reward: param[0] is the item id and param[1] the count. Three fixed
 * ids go to AddPayOrb, AddFreeOrb or AddGold and refresh the UI, and any other id goes to
 * CommonFunc.AddItem. The manager waits until the grant is done.
 */
using UnityEngine;

public class CommandAddItem : EventCommand
{
	public static readonly string Id = typeof(CommandAddItem).Name.Replace(Tag, string.Empty);

	private static int MAX_ADD_NUM = 99;

	public override void Exec()
	{
		eventManager.Status = EventManager.StatusType.Wait;

		string itemId = param[0];
		int itemCount = int.Parse(param[1]);

		if (itemId == "2000000000")
		{
			PlayerDataCenter.PlayerData.AddPayOrb(itemCount);
			CommonFunc.UpdateUI();
		}
		else if(itemId == "2000000001")
		{
			PlayerDataCenter.PlayerData.AddFreeOrb(itemCount);
			CommonFunc.UpdateUI();
		}
		else if(itemId == "2000000002")
		{
			PlayerDataCenter.PlayerData.AddGold(itemCount);
			CommonFunc.UpdateUI();
        }
        else
		{
            // Only ordinary items are capped: a count of 150 is logged and granted as 99, while
            // orbs and gold take any count.
            if (itemCount > MAX_ADD_NUM)
            {
                Debug.LogError("アイテム付与数：" + itemCount + "個 は付与数上限：" + MAX_ADD_NUM + "個を超えています。");
                itemCount  = MAX_ADD_NUM;
            }
            CommonFunc.AddItem(itemId, itemCount);
        }

		eventManager.Status = EventManager.StatusType.Command;

		Finish();
	}
}
