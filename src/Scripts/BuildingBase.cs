/*
 * Runs a placed building through its build states, keyed on areaData.BuildingStatus. Each Update
 * swaps in a scaffold model while the status is BUILD, moves it to OPEN_WAIT once the elapsed time
 * reaches buildTime, and then calls BuildComplete to show the completion model. UseOrb jumps
 * straight to that step. OpenBuilding starts OpenBuildingAnim, which fades the meshes, calls
 * BuildingEnd to set NORMAL and clears openAnim. On the home island a long tap instead hands the
 * object to the move UI. SetAreaData must run for build timing to work, because buildTime is set
 * nowhere else.
 */
using UnityEngine;
using System.Collections;

public class BuildingBase : MonoBehaviour {

    /// <summary>
    /// Status changes made here go to this object, which is filled either directly by SetAreaData
    /// or by the stage lookup in setData.
    /// </summary>
    protected AreaData areaData;
    protected string areaNo;
    protected int objSize;
    protected string itemId;
    /// <summary>
    /// Only SetAreaData sets this. If only setData has run it stays 0, and a BUILD status turns
    /// into OPEN_WAIT on the very next Update.
    /// </summary>
    private int buildTime;              //建築にかかる時間
    /// <summary>
    /// Points at the spawned completion effect while OpenBuilding's animation runs. The coroutine
    /// destroys that effect but leaves the field set.
    /// </summary>
    private Transform completeEffectTran;
    /// <summary>
    /// Set when a long tap starts a move and cleared only by MoveEnd, so a second long tap during a
    /// move does nothing.
    /// </summary>
    protected bool longTapFlg;
    /// <summary>
    /// True from OpenBuilding until OpenBuildingAnim finishes. While set, Update neither rebuilds
    /// the scaffold nor calls BuildComplete, even though the status is still OPEN_WAIT until
    /// BuildingEnd runs.
    /// </summary>
    private bool openAnim;

    private void Awake(){
    }

    /// <summary>
    /// 建物のデータをセットする(ShopItemScript.csのClickedEvent()のみ)
    /// </summary>
    public void SetAreaData(AreaData areaData)
    {
        this.areaData = areaData;

        //建築にかかる時間を取得
        MasterBuilding tmpData = MasterDataCenter.getMasterBuilding[areaData.BuildingId];
        // The parsed value is compared with CommonFunc.GetNowTime() minus BuildStartTime, so it
        // must use the same unit. int.Parse throws if the master value is not an integer.
        buildTime = int.Parse(tmpData.BuildTime);
    }

    /// <summary>
    /// まったく共通なデータを一括してセットする
    /// </summary>
    public void setData(string areaNo, int objSize, string itemId)
    {
        this.itemId = itemId;
        this.areaNo = areaNo;
        this.objSize = objSize;
        // Looks up the area in the current scene's stage data by areaNo. This does not touch
        // buildTime.
        areaData = PlayerDataCenter.StageData(Application.loadedLevelName).GetAreaData(areaNo);
    }

    /// <summary>
    /// オブジェクトがLongTap状態の時に実行される(モードが切り替わるその瞬間のみ発火)
    /// </summary>
    public virtual void OnLongTapEvent(){
        // The guards run in order: wrong island, already moving, and MysteryProgress below 7 (for
        // example 6 returns, 7 passes). Any one of them leaves the object untouched.
        if(CommonFunc.islandKind != CommonFunc.IslandKind.HOME)
        {
            return;
        }
        //すでに移動状態だったら、何もしない(madriラフ獲得チュートリアル用)
        if (CommonFunc.gameState == CommonFunc.GameState.MOVE_ITEM)
        {
            return;
        }

        //ミステリー進行状態が7未満だったら、何もしない。
        if(PlayerDataCenter.PlayerData.MysteryProgress < 7)
        {
            return;
        }

        // The dragItem check keeps a building from being picked up while some other item is being
        // dragged.
        if (!longTapFlg && CommonFunc.dragItem == null)
        {
            SoundManager.Instance.PlaySe(SoundManager.SeName.MoveBuilding, 1f, 1f); 
            longTapFlg = true;
            TouchEventManager.MouseUpCheckSkipFlg = true;
            TouchEventManager.DragFlg = true;
            // OnFinishMove is handed over as the callback, so the render queue drops once the move
            // completes.
            MoveObject tmpMoveObject = CommonFunc.SetMoveObjectUI(gameObject, OnFinishMove);
            tmpMoveObject.GetComponent<MoveObject>().SetData(false, CommonConst.ShopKind.BUILDING, CommonConst.MoveType.BUILDING, this.gameObject.name, this.objSize);
            tmpMoveObject.GetComponent<MoveObject>().SetBuildData(true, this.areaNo, 0);

            // The rename comes after SetData, so MoveObject was given the object's previous name.
            gameObject.name = "MoveBuilding";
            StartCoroutine(CommonFunc.GetSceneRootTran().GetComponent<TouchEventManager>().MoveBuilding());
        }
    }

    public void Update()
    {
        //建築中だったら
        if(areaData != null)
        {
            if (areaData.BuildingStatus == CommonConst.BuildingStatus.BUILD)
            {
                //建築時間をオーバーしたら
                if ((CommonFunc.GetNowTime() - areaData.BuildStartTime) >= buildTime)
                {
                    // The second block below sees OPEN_WAIT in this same frame and creates the
                    // completion model right away.
                    areaData.BuildingStatus = CommonConst.BuildingStatus.OPEN_WAIT;
                }
                else
                {
                    //建築中モデルの生成
                    if (!openAnim && transform.FindChild("BuildBuilding") == null)
                    {
                        // The "BuildBuilding" name check above stops a new scaffold from being
                        // created every frame. openAnim blocks it during the open animation.
                        GameObject emObj = Instantiate(ResourceManager.Load("Prefabs/Building/bild_01")) as GameObject;

                        //既存のモデルをすべて非表示
                        foreach (Transform tran in transform)
                        {
                            // Every other child, including the building model, is hidden until
                            // OpenBuildingAnim turns them all back on.
                            if (tran.name != "MoveEndEffect")
                            {   //ムーブエフェクトは消さない
                               tran.gameObject.SetActive(false);
                            }
                        }

                        emObj.transform.parent = transform;

                        // Size 1 objects use a 0.63 scale. Every other size uses unit scale.
                        // BuildComplete and OpenBuildingAnim apply the same rule.
                        if (objSize == 1)
                        {
                            emObj.transform.localScale = new Vector3(0.63f, 0.63f, 0.63f);
                        }
                        else
                        {
                            emObj.transform.localScale = Vector3.one;
                        }
                        emObj.transform.localPosition = Vector3.zero;
                        emObj.name = "BuildBuilding";
                    }
                }
            }
        }
        //open_waitだったら
        if (areaData != null)
        {
            // The FindChild check stops BuildComplete from running again each frame once its model
            // exists.
            if (areaData.BuildingStatus == CommonConst.BuildingStatus.OPEN_WAIT && !openAnim)
            {
                if (transform.FindChild("BuildComplete") == null)
                {
                    BuildComplete();
                }
            }
        }
    }

    /// <summary>
    ///　オーブ支払い可能ゲージ表示メソッド
    /// </summary>
    protected void ShowWaitTimeGauge(){
        SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1f, 1f);
        // The gauge gets the start time and buildTime, so it works from the same timing data that
        // Update uses.
        WaitTimeGauge tmpWaitTimeGauge = CommonFunc.CreateWaitTimeGauge(transform, new Vector3(-300f, 450f, -30f));
        MasterBuilding tmpMasterBuilding = MasterDataCenter.getMasterBuilding[areaData.BuildingId];
        tmpWaitTimeGauge.SetBuildingData(this.gameObject, tmpMasterBuilding, areaData.BuildStartTime, buildTime);
        tmpWaitTimeGauge.UpdateBuildingOrbLabel();
    }

    /// <summary>
    /// ウエイトタイムゲージからオーブで即時建設が押されたとき
    /// </summary>
    public virtual void UseOrb()
    {
        //建築データを建築済みに
        areaData.BuildingStatus = CommonConst.BuildingStatus.OPEN_WAIT;
        // Calls BuildComplete directly instead of waiting for Update. Update then finds the
        // "BuildComplete" child and does not create a second one.
        BuildComplete();
    }
    
    /// <summary>
    /// 建築が完了したとき
    /// </summary>
    private void BuildComplete()
    {
        SoundManager.Instance.PlaySe(SoundManager.SeName.CompleteBuild, 1f, 1f);
        // This hides the scaffold as well, and the scaffold is destroyed further down. Only
        // "MoveObjUI" stays visible.
        foreach(Transform tran in transform){
            if (tran.gameObject.name != "MoveObjUI")
            {   //ムーブオブジェUIは消さない
                tran.gameObject.SetActive(false);
            }
        }

        GameObject comObj = Instantiate(ResourceManager.Load("Prefabs/Building/bild_02")) as GameObject;
        comObj.transform.parent = this.transform;

        if (objSize == 1)
        {
            comObj.transform.localScale = new Vector3(0.63f, 0.63f, 0.63f);
        }
        else
        {
            comObj.transform.localScale = Vector3.one;
        }

        comObj.transform.localPosition = new Vector3(0f, 0f, 0f);
        comObj.name = "BuildComplete";

        //建築中モデルはここで削除
        if (transform.FindChild("BuildBuilding") != null)
        {
            Destroy(transform.FindChild("BuildBuilding").gameObject);
        }

        //チュートリアル用の処理
        if (CommonFunc.TutorialNo == "3015100210")
        {   //収穫セリフ出たあとはこれ
            CommonFunc.CreateHand(transform, new Vector3(150f, 500f, 0f), false);
        }
        else if (CommonFunc.TutorialNo == "3015100030")
        {   //ホームの家一回目はすぐ終了
            CommonFunc.EndTutorial();
        }
        else if (CommonFunc.TutorialNo == "3015100081" && itemId == "2000000401")
        {   //強化結晶屋さん建築はここで手終わり
            CommonFunc.CreateHand(transform, new Vector3(150f, 500f, 0f), false);
        }
    }

    /// <summary>
    /// Returns false without side effects while an open is already running. Otherwise it spawns the
    /// effect, starts OpenBuildingAnim and returns true.
    /// </summary>
    public bool OpenBuilding()
    {
        //すでに完成演出中なら、リターン
        if (completeEffectTran != null)
        {
            // Unity reports destroyed objects as equal to null, so after the coroutine destroys
            // the effect this check no longer blocks a later open.
            return false;
        }
        //アニメーション再生中だったらリターン
        if ( openAnim )
        {
            return false;
        }

        //オープンアニメーションフラグ
        openAnim = true;

        // openAnim is already set at this point, which stops Update from re-creating models while
        // the effect is being built.
        SoundManager.Instance.PlaySe(SoundManager.SeName.BuildingOpen, 1f, 1f);

        //押したときのボタンスケールを切る。
        if (GetComponent<ButtonScale>() != null)
        {
            GetComponent<ButtonScale>().enabled = false;
        }

        GameObject eObj = Instantiate(ResourceManager.Load("Prefabs/Effect/EffectBuildComplete")) as GameObject;
        completeEffectTran = eObj.transform;

        foreach (Transform tran in eObj.transform)
        {
           // 3180 is above the 3100 that OnFinishMove applies to the building meshes, so the
           // effect renders after them.
           tran.GetComponent<Renderer>().material.renderQueue = 3180;
        }

        eObj.transform.parent = transform;
        eObj.transform.localScale = Vector3.one;
        eObj.transform.localPosition = new Vector3(0f, 35f, 0f);
        eObj.name = "BuildCompleteEffet";

        // The coroutine, not this method, clears openAnim and switches ButtonScale back on.
        StartCoroutine(OpenBuildingAnim());

        return true;
    }

    private IEnumerator OpenBuildingAnim()
    {
        //不要なモデルを消しておく
        foreach (Transform tran in transform)
        {
            // Turns back on every child hidden by BuildComplete or Update. The "BuildComplete"
            // model is the exception: it is hidden again and destroyed.
            tran.gameObject.SetActive(true);
            if (tran.name == "BuildComplete")
            {
                tran.gameObject.SetActive(false);
                Destroy(tran.gameObject);
            }
        }

        //メッシュレンダラーを取得しておく
        MeshRenderer[] mesh = gameObject.GetComponentsInChildren<MeshRenderer>();

        //FillRateを1に
        for (int i = 0; i < mesh.Length; i++)
        {//メッシュレンダラーに対応するマテリアルを取得
            // _FillRate starts at 1 and the loop below lowers it toward 0. The renderers are
            // collected after "BuildComplete" was deactivated, so its meshes are not included.
            mesh[i].material.SetFloat("_FillRate", 1f);
        }

        //チュートリアル用の処理
        if (CommonFunc.TutorialNo == "3015100031" || CommonFunc.TutorialNo == "3015100210" || CommonFunc.TutorialNo == "3015100081")
        {   //港のムービーの後、島１の建築物の後、ホーム畑の建築物の後のみ
            Transform handTran = transform.FindChild("Hand");
            if (handTran != null)
            {
                Destroy(handTran.gameObject);
            }
        }

        //建築物の完成時の魔法陣を出す
        transform.FindChild("BuildComplete/bild_02").GetComponent<Animation>().Play("select");

        float time = 0;
        // completeEffectTran must still exist here, and it must have a "glow_A" child.
        GameObject particle = completeEffectTran.FindChild("glow_A").gameObject;

        if (objSize == 1)
        {
            completeEffectTran.transform.localScale = new Vector3(0.63f, 0.63f, 0.63f);
        }
        else
        {
            completeEffectTran.transform.localScale = Vector3.one;
        }


        yield return new WaitForSeconds(0.5f);

        particle.SetActive(true);

        // Each step lowers _FillRate by 0.05 every 0.025 s, about ten steps in roughly a quarter
        // second. Renderers destroyed during the waits are skipped.
        while (time < 0.5f)
        {
            for (int i = 0; i < mesh.Length; i++)
            {
                if (mesh[i] != null)
                {
                    mesh[i].material.SetFloat("_FillRate", 1f - time);
                }
            }
            time += 0.05f;
            yield return new WaitForSeconds(0.025f);
        }

        // The loop stops with _FillRate still near 0.5, because 1 minus the last time below 0.5 is
        // about 0.55. This pass snaps every renderer to 0.
        for (int i = 0; i < mesh.Length; i++)
        {
            if (mesh[i] != null)
            {
                mesh[i].material.SetFloat("_FillRate", 0f);
            }
        }

        yield return new WaitForSeconds(0.1f);


        // The status becomes NORMAL here, before the 1.3 s wait, while openAnim stays true until
        // the coroutine ends.
        BuildingEnd();
        yield return new WaitForSeconds(1.3f);

        //チュートリアル用処理
        if (CommonFunc.TutorialNo == "3015100031" || CommonFunc.TutorialNo == "3015100210")
        {   //港の削除ムービーと、ホームの畑建築が終わったら終わり
            CommonFunc.EndTutorial();
        }
        else if (CommonFunc.TutorialNo == "3015100081")
        {   //強化結晶の建築終わり
            CommonFunc.AddTutorialAction(1);    //建築終わり行動を追加

            //建築物の報酬の受け取りがまだだったら
            if (CommonFunc.TutorialNowActionCount < 2 && itemId == "2000000401")
            {   
                CommonFunc.CreateHand(CommonFunc.GetSceneRootTran().FindChild("Building/market02"), new Vector3(150f, 400f, 0f), false);
            }
        }

        //押したときのボタンスケールを戻す
        if (GetComponent<ButtonScale>() != null)
        {
            // Re-enables the press scaling that OpenBuilding switched off.
            GetComponent<ButtonScale>().enabled = true;
        }

        //エフェクト削除
        Destroy(completeEffectTran.gameObject);

        //オープンアニメーションフラグ
        openAnim = false;
    }

    //建築エンド処理
    public void BuildingEnd()
    {
        // No other state is reset here. openAnim and the effect are cleaned up by
        // OpenBuildingAnim.
        areaData.BuildingStatus = CommonConst.BuildingStatus.NORMAL;
    }

    private void OnLongTapEventEnd()
    {
    
    }

    private void OnLogTapMove()
    {
    
    }

    private void MoveEnd()
    {
        // Only this method clears longTapFlg and re-enables OnLongTapEvent.
        longTapFlg = false;
    }

    public void Open()
    {
    }

    /// <summary>
    /// メッシュレンダラーのRenderQueue変更メソッド
    /// </summary>
    private void SetRenderQueueMeshRenderer(int q)
    {
        //名前をつける順番の関係で、メッシュレンダラーが配置されている子供オブジェクトの名前をつける前にこのメソッドが動く。
        MeshRenderer[] meshes = gameObject.transform.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer clr in meshes)
        {
            // Every mesh renderer under this object gets the same queue value q.
            clr.GetComponent<Renderer>().material.renderQueue = q;
        }
    }


	/// <summary>
	/// Drops the building meshes to queue 3100 once a move completes through the MoveObject
	/// callback.
	/// </summary>
	public void OnFinishMove()
	{
		//移動時間を経て移動完了状態(即時は除く)になったら、レンダリングキューを下げる
		SetRenderQueueMeshRenderer(3100);
	}


}
