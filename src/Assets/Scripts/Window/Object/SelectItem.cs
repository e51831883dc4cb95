/*
 * A storage item icon. SetData sets the texture, the owned count and whether the item is locked by
 * level, by story progress or by the tutorial. DragItem detaches the icon from its slot, passes it
 * to the drag system and destroys the old slot.
 */
using UnityEngine;

/// <summary>ストレージ管理・アイテムコンポーネント</summary>
public class SelectItem : MonoBehaviour {
    
    /// <summary>数ラベル</summary>
    public UILabel countLabel;

    /// <summary>矢印</summary>
    public GameObject Arrow;

    /// <summary>アイコン</summary>
    public UISprite icon;

    /// <summary>次の解放アイテム表示</summary>
    public GameObject nextItem;

    private string itemId;

    /// <summary>アイテムID</summary>
    public string ItemId
    {
        get { return itemId; }
    }

    private int count;

    /// <summary>
    /// 数
    /// </summary>
    public int Count
    {
        get { return count; }
    }

    /// <summary>
    /// データをセットする
    /// </summary>
    public void SetData(string itemId)
    {
        this.itemId = itemId;
        
        CommonFunc.SetItemTexture(icon, itemId);
        MasterItem masterItem = null;
        // 2000000014 has no master entry, so masterItem stays null for it. The && below then
        // short-circuits before masterItem.Kind is read.
        if (itemId != "2000000014") masterItem = MasterDataCenter.getMasterItem[itemId];

        // NOTE: ゴールドの場合はMasterデータがなく、KeyError吐く。
        // また、種別が特殊アイテムとゴールドは、個別処理。
        if (itemId != "2000000014" && masterItem.Kind != "9" && CommonFunc.islandKind == 0)
        {
            // NOTE: PlayerDataCenterからの値取得に変更
            count = PlayerDataCenter.PlayerItemData.GetItemCount(itemId);
            // A count is shown only for items other than 2000000014, with Kind not "9", when
            // islandKind is 0.
            countLabel.text = count.ToString();

            // NOTE:特殊アイテムじゃなく、現在レベルが、解放レベルに満たないならば、解放条件を文章出力し、制御ロック
            if (masterItem.Kind != "0" && int.Parse(masterItem.Lv) > PlayerDataCenter.PlayerData.Lv)
            {
                // Level lock for kinds other than "0". For example, an unlock Lv of "10" at player
                // level 8 disables the collider, grays the icon and shows the unlock message with
                // 10.
                GetComponent<BoxCollider>().enabled = false;
                icon.color = new Vector4(0.3f, 0.3f, 0.3f, 1);
                nextItem.transform.FindChild("Label").GetComponent<UILabel>().text = string.Format(LocalizeManager.LoadText("GATHERINGTEXT_0_GatheringUnlock"), masterItem.Lv);
                nextItem.SetActive(true);
            }
            // Mishプログレス条件未達 or ライブイベント前HTMLイベント
            else if (masterItem.Kind == "0"
                && (int.Parse(masterItem.MysteryProgress) > PlayerDataCenter.PlayerData.MysteryProgress
                || int.Parse(masterItem.MysteryProgress) == PlayerDataCenter.PlayerData.MysteryProgress
                && MasterDataCenter.getMasterFunctionReleaseItemCondition.ContainsKey(itemId) && MasterDataCenter.getMasterFunctionReleaseItemCondition[itemId].EventId != "-1"
                && (PlayerDataCenter.PlayerData.EventStatus == CommonFunc.EventState.WAIT_KEYQUEST_BEFORE_EVENT
                    || PlayerDataCenter.PlayerData.EventStatus == CommonFunc.EventState.WAIT_MYSTERY_QUEST)))
            {
                // Kind "0" is locked when its MysteryProgress is above the player's. It is also
                // locked at equal progress when a release condition with EventId not "-1" exists
                // and the event status is one of the two waits; && binds tighter than ||. The
                // message shows the required progress + 1, so a requirement of 3 shows 4.
                GetComponent<BoxCollider>().enabled = false;
                icon.color = new Vector4(0.3f, 0.3f, 0.3f, 1);
                nextItem.transform.FindChild("Label").GetComponent<UILabel>().text = string.Format(LocalizeManager.LoadText("FARMINGTEXT_0_FarmingUnlock"), int.Parse(masterItem.MysteryProgress) + 1);
                nextItem.SetActive(true);
            }
            else
            {
                // Explicitly unlocks, undoing any lock left by an earlier SetData call on the same
                // object.
                GetComponent<BoxCollider>().enabled = true;
                icon.color = Color.white;
                nextItem.SetActive(false);
            }
        }
        else
        {
            // For 2000000014, Kind "9" or islandKind other than 0, the label is blanked. The
            // collider, icon color and nextItem are left as they were.
            count = 0;
            countLabel.text = string.Empty;
        }

        // NOTE: チュートリアル中はキー作物が収穫できないので操作させない
        if (CommonFunc.TutorialNo != null
            && itemId == "2022061002"
            && PlayerDataCenter.PlayerData.MysteryProgress < 6)
        {
            // Runs after the checks above, so during the tutorial it disables this item even when
            // the item was just unlocked, until MysteryProgress reaches 6.
            GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// ドラッグ開始
    /// </summary>
    public void DragItem()
    {
        // The item is moved up to its grandparent before the old parent is destroyed, so the
        // dragged icon is not destroyed with it.
        GameObject tmp = transform.parent.gameObject;
        transform.parent = transform.parent.parent;
        CommonFunc.SetDragItem(gameObject);
        // The collider is turned off and the arrow and count are hidden while the icon is being
        // dragged.
        GetComponent<BoxCollider>().enabled = false;
        Arrow.SetActive(false);
        countLabel.gameObject.SetActive(false);
        Destroy(tmp);
    }
}
