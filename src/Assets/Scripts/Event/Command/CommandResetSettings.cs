using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 設定リセット
/// </summary>
public class CommandResetSettings : EventCommand
{
    public static readonly string Id = typeof(CommandResetSettings).Name.Replace(Tag, string.Empty);

    /// <summary>
    /// 実行
    /// </summary>
    public override void Exec()
    {
        CommonFunc.shakeScreenFlg = false;
        StartCoroutine(this.ResetExe());
    }

    private IEnumerator ResetExe()
    {
        eventManager.Status = EventManager.StatusType.Wait;

        CloudMoveManager cmmController = CommonFunc.GetCloudMoveManager().GetComponent<CloudMoveManager>();

        // SEの再生状態をリセット
        EventManager.se_playing_count = 0;
        EventManager.se_played_count = 999;
        EventManager.se_loop_flag = false;

        // SEを全て停止
        CommonFunc.GetSoundManager().StopSeAll();

        CommonFunc.GetMainCameraManager().SetCameraOrthographicSize(1.0f);
        CommonFunc.cameraLimitFlg = false;

        if (CommonFunc.GetSceneRootTran().FindChild("Effect") != null)
        {
            // 破片になる演出が残っているので、発生したタイミングで必ず消す処理
            GameObject effect = CommonFunc.GetSceneRootTran().FindChild("Effect").gameObject; //エフェクトを獲得
            Destroy(effect);
        }

        // ミステリー進行度が6の場合、MoonJakeを削除
        if ((PlayerDataCenter.PlayerData.MysteryProgress == 6) && (CommonFunc.GetSceneRootTran().FindChild("MoonJake") != null))
        {
            GameObject moon_jake = CommonFunc.GetSceneRootTran().FindChild("MoonJake").gameObject;
            Destroy(moon_jake);
        }

        System.DateTime serverTime = NetworkManager.GetNetworkDateTime();
        System.DayOfWeek dow = serverTime.DayOfWeek;
        int daytime = Mathf.FloorToInt(serverTime.Hour / 6);

        // 曜日時間帯iconのリセット
        if (CommonFunc.SystemOpenCheckSystem("6010000020"))
        {
            PlayerDataCenter.DayTime = MasterDataCenter.getMasterTime[(int)dow, daytime];
        }

        // mysteryquestのidを検索する
        string mysteryQuestId = null;

        MasterKeyQuest t;
        if (PlayerDataCenter.PlayerData.KeyQuest != null && MasterDataCenter.getMasterKeyQuest.TryGetValue(PlayerDataCenter.PlayerData.KeyQuest, out t))
        {
            mysteryQuestId = t.MysteryquestId;
        }

        // mysteryQuestのIdがnullでなく、かつ、PlayerData.EventStatus（イベント状態）がWAIT_MYSTERY_QUESTであれば天気リセットはなし
        if (!string.IsNullOrEmpty(mysteryQuestId) && PlayerDataCenter.PlayerData.EventStatus == CommonFunc.EventState.WAIT_MYSTERY_QUEST)
        {
            PlayerDataCenter.Weather = CommonConst.Weather.SUNNY; // ミステリー依頼を受けた後の掲示板はセリフが変わらないので、天気IDが変わると掲示板が違う表示になってしまう対策。(バグ3487対応)
        }
        else
        {
            NetworkManager.RequestAreaChange((b, w) =>
            {
                PlayerDataCenter.Weather = w;
                EnvironmentEffectManager.SetupEnvironment(CommonConst.Weather.NONE);
                cmmController.CloudReception();
            });
        }

        // キャラクター及び移動状態のリセット
        SetChara();

        yield return new WaitForSeconds(0.5f);

        // BGMのリセット
        CommonFunc.GetGameMain().GetComponent<SoundBgm>().BgmDefaultSetUp();

        // 移動後のBGMの再生
        if (PlayerDataCenter.Weather == CommonConst.Weather.SUNNY)
        {
            CommonFunc.PlaySceneBgm();
        }
        else // 晴れ以外
        {
            CommonFunc.PlaySubBgm();
        }

        // UI 表示切り替え
        CommonFunc.GetUIRoot().SendMessage("ShowUI", true, SendMessageOptions.DontRequireReceiver);

        yield return new WaitForSeconds(0.5f);
        eventManager.Status = EventManager.StatusType.Command;
        Finish();
    }

    /// <summary>
    /// キャラクター修正
    /// </summary>
    private void SetChara()
    {
        if (CommonFunc.GetSceneRootTran().FindChild("EventCharactor") != null)
        {
            GameObject evCharactor = CommonFunc.GetSceneRootTran().FindChild("EventCharactor").gameObject; //イベントキャラクターを獲得

            if (evCharactor != null)
            {
                // GameObject destroy
                Destroy(evCharactor);
            }
        }
        // キャラクターの再表示
        CommonFunc.GetSceneRootTran().FindChild("Charactor").gameObject.SetActive(true);
        
        GameObject charas =  GameObject.Find("Charactor");
        if (charas != null)
        {
            // イベント用以外のキャラクター削除
            for (int i = 0; i < charas.transform.childCount; i++)
            {
                GameObject chara = charas.transform.GetChild(i).gameObject;
                if (!(chara.name.Contains("Event_")))
                {
                    Destroy(chara);
                }
            }
        }
        

        StageData thisStageData = PlayerDataCenter.StageData(Application.loadedLevelName);
        Dictionary<string, NpcData> npcList = PlayerDataCenter.NpcList;
        Dictionary<string, AreaData> areaList = PlayerDataCenter.StageData(Application.loadedLevelName).GetAreaDataList();

        int rNum = int.Parse(thisStageData.RightOpenArea.Replace("R", string.Empty));
        int lNum = int.Parse(thisStageData.LeftOpenArea.Replace("L", string.Empty));
        const int areaW = 294;
        const int areaH = 200;
        int RHouse = areaW * rNum + areaW; //定位置
        int LHouse = (areaW * -1) * lNum + areaW - areaH; //定位置
        Transform buildings = CommonFunc.GetSceneRootTran().gameObject.transform.FindChild("Building");

        foreach (string npcId in npcList.Keys)
        {
            // キャラクター表示の解放条件を満たしているかをチェック
            int systemIndex = int.Parse(npcId.Replace("Char", string.Empty)) - 1;
            if (systemIndex >= CommonConstSystem.SYSTEM_CHAR_LIST.Length || !(CommonFunc.SystemOpenCheckSystem(CommonConstSystem.SYSTEM_CHAR_LIST[systemIndex])))
            {
                continue;
            }

            // マスタにキャラクターがいなかったら表示しないので、チェックを行う
            if (!MasterDataCenter.getMasterCharaPosition.ContainsKey(npcId))
            {
                continue;
            }

            MasterCharaPosition mcp = MasterDataCenter.getMasterCharaPosition[npcId][PlayerDataCenter.PlayerData.MysteryProgress];

            // 準要人として配置される場合は一時的に上書き
            if (PlayerDataCenter.PlayerData.EventStatus == CommonFunc.EventState.KEYQUEST_BEFORE_EVENT)
            {
                mcp.secondary = true;
            }
            Debug.Log(mcp.meter_id + " " + mcp.area_id + " " + npcId + "\n" + mcp.secondary);

            //エリアが今の現在配置されているエリアかどうかをチェック
            if (mcp.area_id == Application.loadedLevelName)
            {
                MasterCharaActionPattern actPtn = MasterDataCenter.getMasterCharaActionPattern[mcp.action_pattern];
                int xRand = 0; //X座標
                int xPlace = 0; //建物座標
                mcp.offset = 0;
                if (mcp.point_type1 == 1) //エリア内の場合
                {
                    if (npcList[npcId].IsHouse) //キャラを配置する建物があるかどうかをチェック
                    {
                        foreach (string areaId in areaList.Keys)
                        {
                            if (npcList[npcId].HouseId == areaList[areaId].BuildingId) //建物IDとエリアデータの建物IDがあっているかチェック
                            {
                                // それぞれの建物の座標を取得する
                                string PrefabName = MasterDataCenter.getMasterBuilding[npcList[npcId].HouseId].PrefabName;
                                xPlace = (int)buildings.FindChild(PrefabName).localPosition.x;

                                if (Mathf.Sign(mcp.pos_x1) == -1) //マイナス座標をもっていた場合ランダムな配置
                                {
                                    xRand = UnityEngine.Random.Range(LHouse, RHouse);
                                }
                                else//正常に配置
                                {
                                    mcp.offset = xPlace;
                                    xRand = UnityEngine.Random.Range(((-mcp.pos_x1) + xPlace), (mcp.pos_x1 + xPlace));
                                }
                            }
                        }
                    }
                    else if (mcp.point_type2 == 2)//#AL7の建物はひとつなので絶対座標
                    {
                        xRand = mcp.pos_x2;
                    }
                    else //なにか入っていたら
                    {
                        Debug.LogWarning("MasterCharaPosition " + npcList[npcId].NpcId);
                        xRand = 0;
                    }
                }
                else if (mcp.point_type1 == 2) //エリア外の場合
                {
                    xRand = mcp.pos_x1;
                }
                CommonFunc.ShowChara(npcId, new Vector3(xRand, npcList[npcId].Pos.y, npcList[npcId].Pos.z), actPtn, mcp);
            }
        }

        // イベントパソコン立て看板の位置を必要に応じて移動する
        SingletonMonoBehaviour<EventQuestManager>.Instance.UpdateEventQuest();
        SingletonMonoBehaviour<EventQuestManager>.Instance.ReceptionSceneCange();
    }
}
