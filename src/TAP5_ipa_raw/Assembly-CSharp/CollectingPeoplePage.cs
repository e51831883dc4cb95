/*
 * Fills one character page in the people book. It reads the player's data for that character, if
 * any. A housed character gets a name, a description chosen by heart level, heart icons, a gauge
 * towards the next quest threshold and an album button that flags unseen special images. A
 * character without a house is shown either unlocked or blacked out, depending on a system unlock
 * check. ShowAlbum opens the special-image window for the same character.
 */
using UnityEngine;

using System.Collections.Generic;

public class CollectingPeoplePage : MonoBehaviour
{
    [SerializeField] private UISprite _detileBg;

    public UILabel pageLabel;
    public UILabel nameLabel;
    public UILabel detailLabel;
    public UISprite charImg;
    public GameObject newObj;

    public Transform largeHeartGridTran;
    public Transform smallHeartGridTran;
    public UISprite heartGauge;
    public GameObject albumBtn;
    public GameObject albumNewBtn;

    NpcData npcData;

    bool systemOpenFlg;
    bool newFlg;
    string npcId;

    int pageNo = 1;
    public int PageNo { get { return pageNo; } }

    void Start()
    {
    }

    void OnDestroy()
    {
    }

    public void SetPage(string npcId, int pageNo, int maxPageNo)
    {
        this.npcId = npcId;

        MasterChara chara = MasterDataCenter.getMasterChara[npcId];
        Dictionary<string, MasterCharaProfileText> textList = MasterDataCenter.getMasterCharaProfileText;

        pageLabel.text = (pageNo + 1).ToString();
        this.pageNo = pageNo;

        int heartCount = 0;
        // The id with "Char" removed is reused as the sprite-name suffix and, parsed, as a list
        // index.
        string npcDataIdCut = npcId.Replace("Char", string.Empty);

        //プレイヤーが所持しているかどうか
        if (PlayerDataCenter.NpcList.ContainsKey(npcId))
        {
            npcData = PlayerDataCenter.NpcList[npcId];
            heartCount = npcData.Hart;
        }
        charImg.spriteName = "NPC_qb_p" + npcDataIdCut + "_1";

        // Only a character the player holds and who has a house counts as owned; everything else
        // takes the unowned branch.
        if (npcData != null && npcData.IsHouse)
        {
            systemOpenFlg = true;
            _detileBg.gameObject.SetActive(false);
            //所持している
            nameLabel.text = MasterDataCenter.getMasterCharaNameText[chara.Name].Name;

            //ハートの数で説明文が変わる
            if (heartCount < int.Parse(chara.Friend2))
            {
                detailLabel.text = textList[chara.Detail1].Detail;
            }
            else if (heartCount < int.Parse(chara.Friend3))
            {
                detailLabel.text = textList[chara.Detail2].Detail;
            }
            else if (heartCount < int.Parse(chara.Friend4))
            {
                detailLabel.text = textList[chara.Detail3].Detail;
            }
            else if (heartCount < int.Parse(chara.Friend5))
            {
                detailLabel.text = textList[chara.Detail4].Detail;
            }
            else if (heartCount >= int.Parse(chara.Friend5))
            {
                detailLabel.text = textList[chara.Detail5].Detail;
            }

            //img
            charImg.spriteName = "cgra_" + string.Format("{0:d2}", npcDataIdCut);

            List<KeyValuePair<string, int>> showList = CommonFunc.GetPeopleQuestShowList(npcId);
            //クエストクリア済み数の取得
            int progressCount = 0;
            int clearMinActiveHart = 0;
            int nextHart = 0;

            // The list is read in order and counting stops at the first threshold above the
            // current hearts. Example: thresholds 3/6/10 with 7 hearts give progress 2, last
            // cleared 6 and next 10.
            for (int i = 0; i < showList.Count; i++)
            {
                //キャラクターのイベントの一覧のハート数辞書一覧を見てプレイヤーのハート数が超えていたら、進捗カウントを＋１
                if (heartCount >= showList[i].Value)
                {
                    progressCount++;
                    //進行度
                    clearMinActiveHart = showList[i].Value;
                }
                else
                {
                    //超えてない場合はカウント終了でその時のハート数を次のハート数とする
                    nextHart = showList[i].Value;
                    break;
                }
            }
            //カウント済み数の取得ここまで

            //進捗を元に大きいハート用設定の時ステートを表示変更に切り替える
            int heartTensRound = Mathf.FloorToInt(progressCount / 10);
            int heartOdd = progressCount % 10;

            int count = 0;

            foreach (Transform tran in largeHeartGridTran)
            {
                if (heartTensRound > count)
                {
                    tran.gameObject.SetActive(true);
                }
                else
                {
                    tran.gameObject.SetActive(false);
                }
                count++;
            }

            count = 0;

            foreach (Transform tran in smallHeartGridTran)
            {
                if (heartOdd > count)
                {
                    tran.GetComponent<UISprite>().spriteName = "ic_heart_s1";
                }
                else
                {
                    tran.GetComponent<UISprite>().spriteName = "ic_heart_s2";
                }
                count++;
            }


            // nextHart stays zero when all thresholds are cleared, which shows a full gauge.
            // Otherwise the gauge fills from the last threshold: 7 hearts between 6 and 10 gives
            // 0.25.
            if (nextHart <= 0)
            {
                //最大の場合ゲージを満タンにする
                heartGauge.fillAmount = 1f;
            }
            else
            {
                heartGauge.fillAmount = (float)(heartCount - clearMinActiveHart) / (float)(nextHart - clearMinActiveHart);
            }

            //アルバムの項目をチェック
            int lookSpecialCount = npcData.LookSpecialCount;
            int heartCHeker = 0;

            List<MasterPictureBookSpecial> specialPictureBooks = MasterDataCenter.getMasterPictureBookSpecial[npcId];

            // The three characters at index 7 of each quest id are parsed as the quest progress
            // that unlocks that image.
            for (int i = 0; i < specialPictureBooks.Count; i++)
            {
                int progress = int.Parse(specialPictureBooks[i].QuestId.Substring(7, 3));
                if (npcData.PeopleQuestProgress >= progress)
                {
                    heartCHeker++;
                }
            }


            // More unlocked images than viewed ones means some are unseen, so the album's new
            // button is turned on.
            if (heartCHeker > lookSpecialCount)
            {
                albumNewBtn.SetActive(true);
            }
        }
        else
        {
            largeHeartGridTran.gameObject.SetActive(false);
            smallHeartGridTran.gameObject.SetActive(false);
            heartGauge.transform.parent.gameObject.SetActive(false);
            albumBtn.SetActive(false);

            // The id digits minus one index the shop character list; "Char03" checks entry 2.
            if (CommonFunc.SystemOpenCheckSystem(CommonConstSystem.SYSTEM_MY_SHOP_CHAR_LIST[int.Parse(npcDataIdCut) - 1]))
            {
                detailLabel.text = textList[chara.Detail].Detail;
                charImg.spriteName = "cgra_" + string.Format("{0:d2}", npcDataIdCut);
                nameLabel.text = MasterDataCenter.getMasterCharaNameText[chara.Name].Name;
                _detileBg.gameObject.SetActive(false);
                systemOpenFlg = true;
            }
            else
            {
                nameLabel.text = "？？？？？？";
                _detileBg.gameObject.SetActive(true);
                detailLabel.text = string.Empty;
                //未解禁
                charImg.spriteName = "cgra_" + string.Format("{0:d2}", npcDataIdCut) + "_bk";
            }
        }

        // The new marker needs an unlocked page and player data, and its first-look flag is
        // cleared once shown.
        if (systemOpenFlg && npcData != null && npcData.isFirstLook)
        {
            newFlg = true;
            foreach (Transform transform in newObj.transform)
            {
                // The marker's sprites get a high render queue so they draw over materials with
                // lower queues.
                transform.GetComponent<SpriteRenderer>().material.renderQueue = 4700;
            }

            newObj.SetActive(true);
            npcData.isFirstLook = false;
        }
        else
        {
            newObj.SetActive(false);
        }
    }

    public void ShowAlbum()
    {
        albumNewBtn.SetActive(false);
        SoundManager.Instance.PlaySe(SoundManager.SeName.Ok);
        GameObject window = CommonFunc.CreateWindow("Prefabs/Common/Window/CollectingSpecialWindow", "CollectingSpecialWndow", SoundManager.SeName.None, false);
        window.GetComponent<CollectingSpecialWindowManager>().SetData(npcId);
    }

    void OnDisable()
    {
        newObj.SetActive(false);
    }

    public bool NewFlg
    {
        get { return newFlg; }
    }
}
