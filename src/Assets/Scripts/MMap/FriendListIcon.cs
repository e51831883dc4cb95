/*
 * Drives one friend entry: it fills the island name and level labels from a FriendData, loads the
 * avatar through FriendDataCenter.GetFacebookIcon with AttachIcon as the callback, and falls back
 * to defaultTeture when there is no URL. The stored friendData is what ClickFriend later hands to
 * the AreaHome scene. Move starts an endless coroutine that makes the icon drift and bob until the
 * object is disabled or destroyed.
 */
using UnityEngine;
using System.Collections;

public class FriendListIcon : MonoBehaviour
{
    public UILabel islandNameLabel;
    public UITexture icon;
    public UILabel lvLabel;
    public GameObject favoriteIcon;
    public Texture2D defaultTeture;

    public GameObject levelBg;
    public GameObject plate;

    public Transform facebookBtn;

    private FriendData friendData;

    /// <summary>
    /// Skipped when no button is wired, because ChangeFacebookBtn uses facebookBtn without a null
    /// check.
    /// </summary>
    public void Start()
    {
        if (this.facebookBtn != null)
        {
            ChangeFacebookBtn(FacebookManager.Instance.IsLogin());
        }
    }

    /// <summary>
    /// Hides name, level, level background and plate so only the picture shows; a null or empty URL
    /// goes straight to the default texture.
    /// </summary>
    public void SetDataForPlayer(string iconUrl)
    {
        this.islandNameLabel.gameObject.SetActive(false);
        this.lvLabel.gameObject.SetActive(false);
        this.levelBg.SetActive(false);
        this.plate.SetActive(false);

        if (!string.IsNullOrEmpty(iconUrl))
        {
            FriendDataCenter.GetFacebookIcon(iconUrl, AttachIcon);
        }
        else
        {
            SetDefaultTexture();
        }
    }

    /// <summary>
    /// The favorite marker is only switched on here and never off, so it relies on the prefab
    /// starting with it hidden.
    /// </summary>
    public void SetData(FriendData friendData)
    {
        this.friendData = friendData;
        this.islandNameLabel.text = friendData.IslandName;
        this.lvLabel.text = friendData.PlayerLv.ToString();

        if (this.favoriteIcon != null)
        {
            if (friendData.Favorite)
            {
                this.favoriteIcon.SetActive(true);
            }
        }

        if (!string.IsNullOrEmpty(friendData.FacebookIconUrl))
        {
            FriendDataCenter.GetFacebookIcon(friendData.FacebookIconUrl, AttachIcon);
        }
        else
        {
            SetDefaultTexture();
        }
    }

    public void MMapFriendFromat() {
        this.islandNameLabel.gameObject.SetActive(false);
        this.lvLabel.gameObject.SetActive(false);
        this.levelBg.SetActive(false);
        this.plate.SetActive(false);
    }

    /// <summary>
    /// Download callback: when flg is false the texture is left as it was, and the default is not
    /// applied.
    /// </summary>
    public void AttachIcon(bool flg, Texture2D tex)
    {
        if (flg)
        {
            this.icon.mainTexture = tex;
        }
    }

    /// <summary>
    /// Writes the island kind and friend into shared CommonFunc fields before switching scene.
    /// </summary>
    public void ClickFriend()
    {
        if (!CommonFunc.SystemOpenCheckSystem("6010300002"))
            return;

        CommonFunc.islandKind = CommonConst.IslandKind.FRIEND_ISLAND;
        CommonFunc.visitFriendData = this.friendData;
        CommonFunc.SceneChange("AreaHome");
    }

    public void FacebookBtnClick()
    {
        if (!CommonFunc.SystemOpenCheckSystem("6010300003"))
            return;
    }

    /// <summary>
    /// Needs facebookBtn to have a child named Label.
    /// </summary>
    public void ChangeFacebookBtn(bool flg)
    {
        if (flg)
        {
            this.facebookBtn.GetComponent<UISprite>().spriteName = "btt_L_base_gr";
            this.facebookBtn.FindChild("Label").GetComponent<UILabel>().text = "接続済";
        }
        else
        {
            this.facebookBtn.GetComponent<UISprite>().spriteName = "btt_L_base_bk";
            this.facebookBtn.FindChild("Label").GetComponent<UILabel>().text = LocalizeManager.LoadText("FRIENDTEXT_4_FriendConnect");
        }
    }

    public void Move()
    {
        StartCoroutine(this.MovePos());
    }

    /// <summary>
    /// Every 0.05 s, x moves by dx (0.05 to 0.2, random sign) and the phase by 1 to 3 degrees,
    /// wrapping past 360. y is posy + sin(phase) × height, so a height of 8 keeps y between 12 and
    /// 28. The start x comes from the int overload, giving -30 to 29; dx flips once x passes ±30,
    /// after that step has already crossed.
    /// </summary>
    private IEnumerator MovePos()
    {
        float rot = Random.Range(0, 360);
        float dx = Random.Range(0.05f, 0.2f);
        if (Random.Range(0, 2) == 0)
            dx *= -1;
        float posy = 20.0f;
        float height = Random.Range(5.0f, 10.0f);
        Transform tran = this.transform;
        tran.SetLocalPositionX(UnityEngine.Random.Range(-30, 30));

        while (true)
        {
            tran.AddLocalPositionX(dx);
            rot += Random.Range(1.0f, 3.0f);
            if (rot > 360.0f)
                rot -= 360.0f;
            float rad = rot * Mathf.PI / 180;

            tran.SetLocalPositionY(posy + Mathf.Sin(rad) * height);
            if (tran.localPosition.x > 30.0f)
            {
                dx *= -1;
            }
            else if (tran.localPosition.x < -30.0f)
            {
                dx *= -1;
            }

            yield return new WaitForSeconds(0.05f);
        }
    }

    private void SetDefaultTexture()
    {
        this.icon.mainTexture = this.defaultTeture;
    }
}
