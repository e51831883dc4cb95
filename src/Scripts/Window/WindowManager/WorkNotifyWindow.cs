/*
 * Asks the player to confirm using up a crop, either for processing or for delivery, and runs the
 * chosen action on OK. SetData sets the item icon, and one of the two SetCallBack overloads picks
 * the mode and the message. OkClick either tells the scene's SceneBase to process the item or
 * sends the stored method name to the caller's object. It then plays the close tween itself,
 * without the base CloseWindow delay. CancelClick closes the same way without running any action.
 */
using UnityEngine;
using System; 

/// <summary>
/// 加工通知ウィンドウ
/// </summary>
public class WorkNotifyWindow : WindowBase {
    //表示するアイテムの画像
    public UISprite itemSprite;
    //説明文
    public UILabel detailLabel;

    //コールバック
    private GameObject callBackObj;

    //作業の通知かどうか
    private NotifyType kind;

    /// <summary>
    /// Used only in WORK mode and passed to CallBackWorkShopNotify.
    /// </summary>
    private string workShopId;
    private string createItemId;

    /// <summary>
    /// Used only in DELIVERY mode: the object and method name that OkClick sends to.
    /// </summary>
    private GameObject windowObj;
    private string funcName;

    private bool isClick;

    /// <summary>
    /// WORK is this enum's zero value, so kind stays WORK until a SetCallBack call changes it.
    /// </summary>
    private enum NotifyType{
        WORK,
        DELIVERY,
    }

    /// <summary>
    /// データのセット
    /// </summary>
    public void SetData(string itemId) {
        CommonFunc.SetItemTexture(itemSprite, itemId);
    }

    /// <summary>
    /// コールバックのセット
    /// </summary>
    /// <param name="windowObj">Window object.</param>
    /// <param name="funcName">Func name.</param>
    public void SetCallBack(GameObject windowObj, string funcName) {
        kind = NotifyType.DELIVERY;
        this.windowObj = windowObj;
        this.funcName = funcName;
        detailLabel.text = "納品をすると、この作物を使い切ってしまいます。\nそれでも納品しますか？";
    }

    /// <summary>
    /// 加工用のコールバック
    /// </summary>
    public void SetCallBack(string workShopId, string createItemId) {
        kind = NotifyType.WORK;
        this.workShopId = workShopId;
        this.createItemId = createItemId;
        detailLabel.text = "加工を行うと、この作物を使い切ってしまいます。\nそれでも加工を行いますか？";
    }

    /// <summary>
    /// OKボタンクリック
    /// </summary>
    public void OkClick()
    {
        //連打防止
        if(isClick){
            return;
        }
        SoundManager.Instance.PlaySe(SoundManager.SeName.Ok,1.0f,1.0f);
        isClick = true;

        // The action runs before the close animation starts, so it happens even though the window
        // is still visible.
        if(kind == NotifyType.WORK) {
            var mainCloudScript = CommonFunc.GetSceneRootTran().GetComponent<SceneBase>();
            mainCloudScript.CallBackWorkShopNotify(workShopId, createItemId);
        }else {
            //親オブジェクトの指定関数を実行
            this.windowObj.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
        }

        //アニメーションが終ったらウインドウを閉じる
        EventDelegate.Set(bgCommonTween.onFinished, new EventDelegate.Callback(OnFadeOutComplete));
        // Same shrink and reverse fade as the base CloseWindowAnimation; the end of the fade calls
        // OnFadeOutComplete, which destroys the window.
        iTween.ScaleTo(windowTweener.gameObject , iTween.Hash("x", 0f, "y", 0f, "easeType", "easeInQuad", "time", 0.3f));
        bgCommonTween.PlayReverse();
    }

    /// <summary>
    /// Noボタンのクリック
    /// </summary>
	public void CancelClick()
	{
        //連打防止
        if(isClick){
            return;
        }
        //ウインドウを閉じるSE
        SoundManager.Instance.PlaySe(SoundManager.SeName.WindowClose,1.0f,1.0f);

        //アニメーションが終ったらウインドウを閉じる
        EventDelegate.Set(bgCommonTween.onFinished, new EventDelegate.Callback(OnFadeOutComplete));
        iTween.ScaleTo(windowTweener.gameObject , iTween.Hash("x", 0f, "y", 0f, "easeType", "easeInQuad", "time", 0.3f));
        bgCommonTween.PlayReverse();
	}

    /// <summary>
    /// ウインドウごとの更新
    /// </summary>
    protected override void DoUpdate()
    {
    }
}
