/*
 * A reward star that shows a value, flies to a UI element and then destroys itself. Call SetData
 * first to fix the value, the label and the destination kind. MoveUIObj tweens the star to the
 * post, a currency counter or the shop button, and MoveUIObjEnd plays a sound, runs the registered
 * callback and destroys it. MoveExp adds the value as experience right away, then tweens the star
 * to the experience gauge, bracketed by UIController.MoveStartExp and MoveEndExp. iTween calls
 * both end methods by name through its oncomplete message, so renaming them breaks completion.
 */
using UnityEngine;

///<summary>経験値用星オブジェクト</summary>
public class ExpStarObject : MonoBehaviour {

    /// <summary>値</summary>
    public int value;
    /// <summary>スプライト</summary>
    public UISprite sprite;
    /// <summary>値テキスト</summary>
    public UILabel valueText;
    /// <summary>移動先のUIオブジェクト種別</summary>
    public CommonConst.MoveUIObjectKind objKind;
    /// <summary>
    /// Optional, and invoked only at the end of the MoveUIObj path. MoveExp never calls it.
    /// </summary>
    private System.Action callBack;    

    /// <summary>
    /// コールバックを登録
    /// </summary>
    /// <param name="callBack">コールバック</param>
    public void SetCallBack(System.Action callBack)
    {
        this.callBack = callBack;
    }

    /// <summary>
    /// 値、移動先をセット（ブースト中は倍率をかける）
    /// </summary>
    /// <param name="value">値</param>
    /// <param name="objKind">移動先のUIオブジェクト種別</param>
    /// <param name="boostFlg">ブースト中か</param>
    public void SetData(int value, CommonConst.MoveUIObjectKind objKind, bool boostFlg)
    {
        this.objKind = objKind;
        if (boostFlg) { // ブースト中
            // The boost scale multiplies the value, which is then rounded up. For example 5 × 1.5
            // = 7.5 gives 8, so the stored value and the label include the boost.
            this.value = Mathf.CeilToInt((float)value * CommonFunc.GetBoostScale(NetworkEventManager.NetworkBoostType.QuestExp));
            // Under boost the label starts with the boost color tag from CommonFunc instead of a
            // plain white tag.
            valueText.text = CommonFunc.GetBoostFontColorNGUITag(NetworkEventManager.NetworkBoostType.QuestExp, "[FFFFFF]") + "+" + this.value;
        } else {
            this.value = value;
            valueText.text = "[FFFFFF]+" + this.value;
        }
    }
    
    /// <summary>
    /// 指定のUIオブジェクトへ移動
    /// </summary>
    public void MoveUIObj()
    {
        //移動の演出
        Vector3 target = Vector3.zero;

        // If objKind matches none of these branches, target stays Vector3.zero and the star flies
        // to the origin. The post is a scene object, so its world position is converted into UI
        // space; the other targets are already UI transforms.
        if(objKind == CommonConst.MoveUIObjectKind.POST){
            target = CommonFunc.GetSceneRootTran().FindChild("Building/Post/Post/Present").position;
            target = CommonFunc.GetMainToUIPos(target);
        }
        else if(objKind == CommonConst.MoveUIObjectKind.GOLD){
            target = CommonFunc.GetUIRoot().transform.FindChild("Anchor_TopRight/GameObject/Gold/Gold").position;
        }
        else if(objKind == CommonConst.MoveUIObjectKind.ORB){
            target = CommonFunc.GetUIRoot().transform.FindChild("Anchor_TopRight/GameObject/Orb/Orb").position;
        }
        else if(objKind == CommonConst.MoveUIObjectKind.PIECE){
            target = CommonFunc.GetUIRoot().transform.FindChild("Anchor_TopRight/GameObject/Piece/Piece").position;
        }
        else if(objKind == CommonConst.MoveUIObjectKind.STOCK){
            target = CommonFunc.GetUIRoot().transform.FindChild("Anchor_BottomLeft/BtnShop").position;
        }

        //移動開始
        iTween.MoveTo(this.gameObject, iTween.Hash(
            "x", target.x,
            "y", target.y,
            "easeType", "easeInOutQuad",
            "time", 1,
            "delay", 0.0,
            "oncompletetarget", this.gameObject, "oncomplete", "MoveUIObjEnd"));
        //スケールを0に
        iTween.ScaleTo(this.gameObject, iTween.Hash(
            "x", 0, 
            "y", 0,
            "easeType", "easeInOutQuad",
            "time", 0.25f,
            "delay", 0.75f));
    }

    /// <summary>
    /// オブジェクト移動終了
    /// </summary>
    public void MoveUIObjEnd()
    {
        //移動終了したら移動音
        if (objKind == CommonConst.MoveUIObjectKind.ORB ||
            objKind == CommonConst.MoveUIObjectKind.GOLD ||
            objKind == CommonConst.MoveUIObjectKind.PIECE)
        {
            // Only ORB, GOLD and PIECE arrivals play the sound; POST and STOCK arrive silently.
            // Both tweens tween x and y only, and the 0.25 s shrink starts at 0.75 s, so it ends
            // together with the 1 s move.
            SoundManager.Instance.PlaySe(SoundManager.SeName.GetExp, 1f, 1f);
        }

        if (callBack != null)
        {
            callBack();
        }

        //生成したオブジェクトを破棄
        Destroy(this.gameObject, 0.3f);
    }    

    /// <summary>
    /// 経験値を溜める
    /// </summary>
    public void MoveExp()
    {
        Vector3 target = CommonFunc.GetUIRoot().transform.FindChild("Anchor_TopCenter/ExpGauge/StarMovePoint").position;
        // Experience is added and the level-up check runs when the flight starts, not when the
        // star arrives. A level-up window can therefore already exist by the time MoveExpEnd runs.
        CommonFunc.AddExp(value, false);
        CommonFunc.LvUpCheck();
        // Tells the UI controller that this star is in flight; MoveExpEnd reports its arrival with
        // MoveEndExp using the same object.
        CommonFunc.GetUIRoot().GetComponent<UIController>().MoveStartExp(this.gameObject);
        //移動開始
        iTween.MoveTo(this.gameObject, iTween.Hash(
            "x", target.x,
            "y", target.y,
            "easeType", "easeInOutQuad",
            "time", 1,
            "delay", 0,
            "oncompletetarget", this.gameObject, "oncomplete", "MoveExpEnd"));
        //スケールを0に
        iTween.ScaleTo(this.gameObject, iTween.Hash(
            "x", 0,
            "y", 0,
            "easeType", "easeInOutQuad",
            "time", 0.25f,
            "delay", 0.75f));
    }

    /// <summary>
    /// 経験値が溜まった時
    /// </summary>
    public void MoveExpEnd()
    {
        //Lvアップの演出がないときだけ音鳴らす
        if (CommonFunc.GetUIRoot().transform.FindChild("LvUpWindow") == null)
        {
            // The sound is skipped while a LvUpWindow child exists under the UI root, for example
            // one opened by the LvUpCheck made in MoveExp.
            SoundManager.Instance.PlaySe(SoundManager.SeName.GetExp, 1f, 1f);
        }
        CommonFunc.GetUIRoot().GetComponent<UIController>().MoveEndExp(this.gameObject);
        // Destroyed immediately, unlike the 0.3 s delayed destroy at the end of MoveUIObj.
        Destroy(this.gameObject);
    }
    
    void OnDestroy()
    {
    }
}
