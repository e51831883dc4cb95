/*
 * One row of the post office news list. SetData fills the title and date, chooses the read or
 * unread icon and toggles the important marker. BtnClick marks the entry as read in player data
 * and switches the row to the read icon.
 */
using UnityEngine;

/// <summary>郵便局ニュース管理</summary>
public class PostNewsItem : MonoBehaviour
{

    /// <summary>ボタン</summary>
    public GameObject btn;
    /// <summary>日付ラベル</summary>
    public UILabel dayLabel;
    /// <summary>タイトルラベル</summary>
    public UILabel titleLabel;
    /// <summary>背景スプライト</summary>
    public UISprite iconBgSprite;
    /// <summary>アイコンスプライト</summary>
    public UISprite iconSprite;
    /// <summary>重要ラベル</summary>
    public GameObject importantLabel;

    /// <summary>
    /// Used by BtnClick as the key into PlayerDataCenter.GetNewsList(), so it must match the entry
    /// this row shows.
    /// </summary>
    private int newsNo;

    /// <summary>
    /// データセット
    /// </summary>
    /// <param name="data">データ</param>
    public void SetData(int newsNo, string title, string url, string deliveryDate, bool isRead, bool isImportant)
    {
        this.newsNo = newsNo;
        titleLabel.text = title;
        dayLabel.text = deliveryDate;

        // 既読・未読の表示を分ける
        if (isRead)
        {
            iconBgSprite.spriteName = "mk_m_cha";
            iconSprite.spriteName = "mk_check";
        }
        else
        {
            iconBgSprite.spriteName = "mk_m_red";
            iconSprite.spriteName = "mk_excl";
        }

        // 重要があれば表示、なければ非表示
        if (isImportant)
        {
            importantLabel.SetActive(true);
        }
        else
        {
            importantLabel.SetActive(false);
        }
    }

    /// <summary>
    /// リンクへ飛ぶ
    /// </summary>
    public void BtnClick()
    {
        // Sets the flag whether or not it was already read, so repeated clicks change nothing
        // further.
        PlayerDataCenter.GetNewsList()[newsNo].IsRead = true;

        // 既読表示に変える
        iconBgSprite.spriteName = "mk_m_cha";
        iconSprite.spriteName = "mk_check";
    }
}
