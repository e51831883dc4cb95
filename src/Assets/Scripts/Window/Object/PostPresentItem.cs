/*
 * Shows one present entry in the post office list and handles receiving it. SetData must run
 * first: it stores the window manager and present data, fills the labels, computes the time left
 * and picks an icon by item ID category. BtnClick checks for multi-touch and the manager's waiting
 * state, then locks the button and saves player data. Inside the save callback it credits the
 * reward locally, then asks the server to mark the present received and refreshes the present
 * list. Each path inside that callback ends the manager's waiting state; a failed receive or a
 * full inventory also unlocks the button.
 */
using UnityEngine;
using System;

/// <summary>郵便局プレゼント管理</summary>
public class PostPresentItem : MonoBehaviour
{

    /// <summary>
    /// Set only in SetData, so BtnClick needs SetData to have run; it starts and ends the manager's
    /// waiting state around a receive.
    /// </summary>
    PresentWindowManager _windowManager;

    /// <summary>ボタン</summary>
    public GameObject btn;
    /// <summary>日付ラベル</summary>
    public UILabel dayLabel;
    /// <summary>タイトルラベル</summary>
    public UILabel titleLabel;
    /// <summary>説明ラベル</summary>
    public UILabel detailLabel;
    /// <summary>アイコンスプライト</summary>
    public UISprite iconSprite;

    /// <summary>
    /// Numeric form of the present ID, sent back to the server as the one receive index.
    /// </summary>
    private int id;
    /// <summary>プレゼントID</summary>
    public string PresentId { get { return presentData.id; } }
    private PresentData presentData;
    /// <summary>
    /// Cached copies of the item ID and amount, used by the receive and rollback branches.
    /// </summary>
    private string itemId;
    private int amount;

    /// <summary>
    /// データセット
    /// </summary>
    public void SetData(PresentWindowManager manager, PresentData presentData)
    {
        _windowManager = manager;

        this.presentData = presentData;
        // Int32.Parse throws on a non-numeric ID, so no label after this line is filled for such
        // data.
        id = Int32.Parse(presentData.id);
        titleLabel.text = presentData.Title + " × " + presentData.Amount;
        // Turns literal backslash-n pairs in the detail text into real line breaks.
        detailLabel.text = presentData.Detail.Replace("\\n", "\n");

        itemId = presentData.ItemId;
        amount = presentData.Amount;
        
        if (!string.IsNullOrEmpty(presentData.LimitDate))
        {
            // Time left is the limit date minus the current network time, e.g. a limit 3 days 5
            // hours ahead gives "3日5時間0分"; a limit already passed gives negative parts.
            TimeSpan timeSpan = NetworkCommon.ParseDate(presentData.LimitDate) - NetworkCommon.ParseDate(NetworkManager.GetNetworkTime());
            dayLabel.text = timeSpan.Days + "日" + timeSpan.Hours + "時間" + timeSpan.Minutes + "分";
        }
        else
        {
            // Presents without a limit date show "なし".
            dayLabel.text = "なし";
        }
        
        //ゴールド
        if (itemId == "2000000002")
        {
            iconSprite.spriteName = "ic_gold";
            iconSprite.MakePixelPerfect();
            iconSprite.transform.localScale = new Vector3(1.2f,1.2f, 1.2f);
        }
        //プレミアムなし星くず
        else if (itemId == "2000000000" ||
            //プレミアムありの星くず
            itemId == "2000000001")
        {
            // Both star dust IDs share the same icon.
            iconSprite.spriteName = "ic_orb";
            iconSprite.MakePixelPerfect();
            iconSprite.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        }
        //販売スタンド
        else if (itemId.IndexOf("2032001") == 0)
        {
            // The prefix test matches any ID that begins with "2032001"; unlike the other
            // branches, this one keeps the sprite's existing size and scale.
            CommonFunc.SetItemTexture(iconSprite, MasterDataCenter.getMasterDecoration[itemId].IconName);
        }
        //アイテム
        else
        {
            // Other items reset the scale to one, undoing the 1.2 used by the gold and star dust
            // branches when this item is reused.
            CommonFunc.SetItemTexture(iconSprite, itemId);
            iconSprite.MakePixelPerfect();
            iconSprite.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// 受け取る
    /// </summary>
    public void BtnClick()
    {
        // 2本指対策
        if (Input.touchCount > 1)
            return;

        // If the manager does not enter the waiting state, the click does nothing and the button
        // stays enabled.
        if (!_windowManager.noticeWaiting(true))
        {
            return;
        }

        SoundManager.Instance.PlaySe(SoundManager.SeName.GetExp, 1.0f, 1.0f);
        // ボタン入力制御
        btn.GetComponent<BoxCollider>().enabled = false;
        // The sprite swap goes with the disabled collider; the failure paths restore both.
        btn.GetComponent<UISprite>().spriteName = "btt_L_base_bk";
        // @memo:「プレゼントを受け取る」を知らせるセーブステータス
        // プレイヤーのPresent配列から要素を外す必要があるため、「プレゼントを受け取る」を知らせるために必要な更新値はPresentIndexですが、
        // セーブステータスとしては「プレイヤーデータ更新」に該当するため、PLAYER_DATAを使っている
        PlayerDataCenter.SavePlayerData(CommonConst.SAVE_NONCE.PLAYER_DATA, (c) =>
        {

            //ゴールド
            if (presentData.ItemId == "2000000002")
            {
                // The reward is credited locally before the server confirms it; the failure branch
                // below subtracts the same amounts again.
                PlayerDataCenter.PlayerData.AddGold(amount);
            }
            //プレミアムなし星くず
            else if (presentData.ItemId == "2000000001")
            {
                PlayerDataCenter.PlayerData.AddFreeOrb(presentData.Amount);
            }
            //プレミアムありの星くず
            else if (presentData.ItemId == "2000000000")
            {
                PlayerDataCenter.PlayerData.AddPayOrb(presentData.Amount);
            }
            //販売スタンド
            else if (itemId.IndexOf("2032001") == 0)
            {
                PlayerDataCenter.ShopData.AddStok(itemId, amount);
            }
            //アイテム
            else
            {
                //所持数を超えるアイテムを受け取れない
                if (!CommonFunc.AddItem(itemId, amount, true))
                {
                    // AddItem returning false means the item could not be added. The notice is
                    // shown and the button unlocked, then the method returns before any server
                    // call.
                    GameObject obj = CommonFunc.CreateWindow("Prefabs/Common/Window/PostConfirmWindow", "PostConfirmWindow", SoundManager.SeName.None);
                    obj.GetComponent<PostConfirmWindowManager>().SetData(string.Empty, LocalizeManager.LoadText("PRESENTTEXT_12_PresentPopupText"));
                    // ボタン入力制御解除
                    btn.GetComponent<BoxCollider>().enabled = true;
                    btn.GetComponent<UISprite>().spriteName = "btt_L_base_gr";
                    _windowManager.noticeWaiting(false);
                    return;
                }
            }

            // フレンドからのプレゼント
            if (presentData.Type == 7)
            {
                //アチーブメント：救援物資受取り
                CommonFunc.AddAchieve(CommonConst.AchieveAction.FRIEND_RESCUE, 1);
            }

            // Result text for the confirmation window; both star dust IDs use the name stored
            // under "2000000000".
            string detail = string.Empty;

            //ゴールド
            if (this.itemId == "2000000002")
            {
                detail = MasterDataCenter.getMasterItemText["2000000002"].Name + " ×" + amount;
            }
            //プレミアムなし星くず
            //プレミアムありの星くず
            else if (this.itemId == "2000000000" ||
                    this.itemId == "2000000001")
            {
                detail = MasterDataCenter.getMasterItemText["2000000000"].Name + " ×" + amount;
            }
            //販売スタンド
            else if (this.itemId.IndexOf("2032001") == 0)
            {
                detail = MasterDataCenter.getMasterItemText[this.itemId].Name + " ×" + amount;
            }
            //アイテム
            else
            {
                detail = MasterDataCenter.getMasterItemText[this.itemId].Name + " ×" + amount;
            }

            // The server request takes an array, here holding just this present's ID.
            string[] presentIndexs = { id.ToString() };

            // サーバーも今持っているプレゼントを更新しておいて欲しいので、Reciveコール
            NetworkManager.RequestPresentRecive(presentIndexs, (success) =>
            {
                // Only after the server accepts the receive is the present list refreshed and the
                // result window shown.
                if (success)
                {
                    NetworkManager.UpdatePresentList((updateds, data) =>
                    {
                        if (updateds)
                        {
                            // プレイヤーデータを保存しているのでアップデート
                            CommonFunc.UpdateUI();

                            GameObject obj = CommonFunc.CreateWindow("Prefabs/Common/Window/PostConfirmWindow", "PostConfirmWindow", SoundManager.SeName.None);
                            obj.GetComponent<PostConfirmWindowManager>().SetData(detail, LocalizeManager.LoadText("PRESENTTEXT_14_PresentResultText"));
                            _windowManager.noticeWaiting(false);
                        }
                        else
                        {
                            // pending通知終了
                            _windowManager.noticeWaiting(false);
                            // When the list refresh fails, the local credit is kept and the button
                            // stays disabled.
                            Debug.LogError("プレゼント個別受取エラー");
                        }
                    });
                }
                else
                {
                    // 受け取れなかったので、先に加えた分を戻す
                    if (presentData.ItemId == "2000000002")
                    {
                        // Rollback mirrors the crediting branches with negated amounts, so local
                        // totals return to their values from before the click.
                        PlayerDataCenter.PlayerData.AddGold(-amount);
                    }
                    else if (presentData.ItemId == "2000000001")
                    {
                        PlayerDataCenter.PlayerData.AddFreeOrb(-presentData.Amount);
                    }
                    else if (presentData.ItemId == "2000000000")
                    {
                        PlayerDataCenter.PlayerData.AddPayOrb(-presentData.Amount);
                    }
                    else if (itemId.IndexOf("2032001") == 0)
                    {
                        PlayerDataCenter.ShopData.AddStok(itemId, -amount);
                    }
                    else
                    {
                        CommonFunc.RemoveItem(itemId, amount);
                    }
                    // ボタン入力制御解除
                    btn.GetComponent<BoxCollider>().enabled = true;
                    btn.GetComponent<UISprite>().spriteName = "btt_L_base_gr";
                    // pending通知終了
                    _windowManager.noticeWaiting(false);
                    // After rollback the button is usable again, so the player can retry.
                    Debug.LogError("プレゼント個別受取エラー");
                }
            });
        });
    }
}
