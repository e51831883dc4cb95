/*
 * Builds the special-image album for one character. SetData creates one grid cell per
 * special-picture entry. Entries whose quest progress the character has reached show their image
 * and title from the character's atlas. The rest show a placeholder from the first atlas. Newly
 * reached entries are marked new and counted as viewed, and ShowImgView and HideImgView toggle a
 * full-size view.
 */
using UnityEngine;

using System.Collections.Generic;

public class CollectingSpecialWindowManager : WindowBase
{
    public UIAtlas[] specialAtlasList;

    public Transform gridTran;
    public GameObject imgViewObj;
    public UISprite imgViewSprite;

    UIAtlas charAtlas;

    public void ShowImgView(UIAtlas atlas, string imgName)
    {
        imgViewSprite.atlas = atlas;
        imgViewSprite.spriteName = imgName;
        imgViewObj.SetActive(true);
    }

    public void HideImgView()
    {
        SoundManager.Instance.PlaySe(SoundManager.SeName.WindowClose);
        imgViewObj.SetActive(false);
    }

    public void SetData(string charId)
    {
        List<MasterPictureBookSpecial> masterSpecialList = MasterDataCenter.getMasterPictureBookSpecial[charId];
        NpcData npcData = PlayerDataCenter.NpcList[charId];

        for (int i = 0; i < masterSpecialList.Count; i++)
        {

            // The three characters at index 7 of the quest id are parsed as the progress needed to
            // unlock this image.
            int progress = int.Parse(masterSpecialList[i].QuestId.Substring(7, 3));

            GameObject obj = Instantiate(ResourceManager.Load("Prefabs/Common/UI/SpecialImg")) as GameObject;

            obj.transform.parent = gridTran;
            obj.transform.localScale = Vector3.one;

            // The character number indexes the atlas list; entry 0 holds the locked placeholder
            // image.
            charAtlas = specialAtlasList[int.Parse(charId.Replace("Char", string.Empty))];
            string imgName = masterSpecialList[i].Image.Replace(".png", string.Empty);
            string titleName = string.Empty;
            bool specialOpenFlg = false;
            bool newFlg = false;

            if (npcData.PeopleQuestProgress >= progress)
            {
                titleName = MasterDataCenter.getMasterPictureBookSpecialText[masterSpecialList[i].TextId].Text;
                specialOpenFlg = true;
                // Entries at or past the viewed count are marked new, and the count is raised as
                // each is shown. Example: with a count of 1 and three unlocked entries, entries 1
                // and 2 become new and the count ends at 3.
                if (npcData.LookSpecialCount <= i)
                {
                    newFlg = true;
                    npcData.LookSpecialCount++;
                }
            }
            else
            {
                charAtlas = specialAtlasList[0];
                imgName = "sp_00_00";
            }

            obj.GetComponent<SpecialImg>().SetData(charAtlas, imgName, titleName, specialOpenFlg, newFlg);

        }

        // The grid is repositioned once, after every cell has been added.
        gridTran.GetComponent<UIGrid>().Reposition();
    }

    protected override void DoUpdate()
    {
    }
}
