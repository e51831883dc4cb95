/*
 * Fills one fish page in the collection book from fish master data and the player's caught-fish
 * record. Without a record the page shows unknown placeholders. With a record it shows the name,
 * the best size, a stamp by grade, a point background, an area mark, the recommended item and the
 * description. The new marker is shown once and cleared, and disabling the page hides it again.
 */
using UnityEngine;


public class CollectingFishPage : MonoBehaviour
{
    public UILabel pageLabel;
    public UILabel maxSizeLabel;
    public UILabel nameLabel;
    public UILabel detailLabel;
    public UISprite fishPointBg;
    public GameObject newObj;
    public UISprite stampSprite;
    public GameObject nonStamp;
    public UISprite reccomendSprite;
    public GameObject reccomendBg;
    public UISprite fishPointSprite;

    public CollectingFish collectingFish;
    int pageNo = 1;
    public int PageNo { get { return pageNo; } }
    public GameObject sizeLavel;

    void Start()
    {
    }

    void OnDestroy()
    {
    }

    public void SetPage(string fishId, int pageNo, int maxPageNo)
    {
        MasterFish fish = MasterDataCenter.getMasterFish[fishId];

        // The label shows the zero-based page number plus one.
        pageLabel.text = (pageNo + 1).ToString();
        this.pageNo = pageNo;

        collectingFish = PlayerDataCenter.CollectingFish(fishId);

        // No player record means the fish is not registered, so every field shows a placeholder.
        if (collectingFish == null)
        {
            //図鑑に登録されてない
            sizeLavel.SetActive(false);
            nameLabel.text = LocalizeManager.LoadText("PICTUREBOOKFISHTEXT_0_PictureBookFishNameUnknown");
            maxSizeLabel.text = "???" + LocalizeManager.LoadText("PICTUREBOOKFISHTEXT_2_PictureBookFishSizeRecord");
            detailLabel.transform.GetChild(0).gameObject.SetActive(true);
            stampSprite.spriteName = "fnull_stmp";
            fishPointBg.spriteName = "fgra_00";
            reccomendSprite.spriteName = "";
            fishPointSprite.spriteName = "";
            reccomendBg.SetActive(false);
        }
        else
        {
            //図鑑に登録済み
            nonStamp.SetActive(false);
            sizeLavel.SetActive(true);
            nameLabel.text = MasterDataCenter.getMasterFishText[fish.Id].Name;
            stampSprite.gameObject.SetActive(true);

            CommonConst.CollectingStamp stamp = PlayerDataCenter.CollectingFish(fishId).Stamp;
            // The gold, silver and bronze grades map to big, middle and small stamps; any other
            // grade shows no stamp.
            if (stamp == CommonConst.CollectingStamp.GOLD)
                stampSprite.spriteName = "hanko_big";
            else if (stamp == CommonConst.CollectingStamp.SILVER)
                stampSprite.spriteName = "hanko_middle";
            else if (stamp == CommonConst.CollectingStamp.BRONZE)
                stampSprite.spriteName = "hanko_small";
            else
                stampSprite.spriteName = "";

            detailLabel.transform.GetChild(0).gameObject.SetActive(false);
            maxSizeLabel.text = collectingFish.MaxSize + LocalizeManager.LoadText("PICTUREBOOKFISHTEXT_2_PictureBookFishSizeRecord");
            newObj.SetActive(collectingFish.NewFlg);
            // The point background is the fish sprite name with "gfish" swapped for "fgra".
            fishPointBg.spriteName = fish.SpriteName.Replace("gfish", "fgra");
            // Literal backslash-n sequences in the master text become real line breaks.
            detailLabel.text = MasterDataCenter.getMasterFishText[fish.Id].Detail.Replace("\\n", "\n");
            reccomendSprite.spriteName = MasterDataCenter.getMasterItem[fish.RecommendItem].IconName;
            // The mark is wood when the fish's area resolves to the forest scene; every other area
            // gets the sea mark.
            fishPointSprite.spriteName = CommonFunc.GetSceneStr(fish.Area) == "AreaForest" ? "mk_wood" : "mk_sea";
            reccomendBg.SetActive(true);

            // The flag is cleared after showing, so the next SetPage for this fish hides the
            // marker.
            if (collectingFish.NewFlg)
            {
                newObj.SetActive(true);
                collectingFish.NewFlg = false;
            }
        }
    }

    /// <summary>
    /// The marker is only hidden when a record was loaded.
    /// </summary>
    void OnDisable()
    {
        if (collectingFish != null)
        {
            newObj.SetActive(false);
        }
    }
}
