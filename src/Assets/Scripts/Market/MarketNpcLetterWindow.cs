/*
 * Shows a letter from a market NPC, with that NPC's icon and the item and count it hands over,
 * then plays a reward effect and closes itself. SetData must run first: it fills the labels and
 * stores the item id and count that DoUpdate uses later. DoUpdate ignores input until a short
 * timer has run. After that, Escape closes the window at once, while a click starts one of two
 * effects, chosen by item id. One effect closes the window through its MoveEnd callback and the
 * other through the AchieveOrbMoveEnd coroutine. openFlg makes sure only one of these close paths
 * ever starts.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

/**
 * マーケットイベント登場時の所見ウィンドウ.
 */
public class MarketNpcLetterWindow : WindowBase
{

    /// <summary>
    /// Set as soon as a close path starts, so later Escape presses or clicks in DoUpdate are
    /// ignored.
    /// </summary>
    private bool openFlg = false;

    public UILabel letterLabel;
    public UISprite npcIcon;
    public UISprite itemSprite;
    public UILabel itemLabel;
    public UILabel countLabel;
    public GameObject achieveOrbCurve;

    /// <summary>
    /// Seconds counted since the window opened. Input is accepted only once this reaches waitTime.
    /// </summary>
    private float nowTime = 0;

    private float waitTime = 1;
    private float closeWaitTime = 2;

    private int count;
    private string itemId;

    private GameObject orbObj;

    void Awake()
    {
        this.enableEscBtnFlg = false;
        this.bgCommonTween.enabled = false; //閉じるアニメを殺す
    }

    public void SetData(string text, string npcId, string itemId, int count, bool isAchieve = false)
    {
        this.itemId = itemId;
        this.count = count;

        letterLabel.text = text;
        // The NPC id loses its "Char" prefix to build the sprite name, e.g. "Char03" becomes
        // "NPC_qb_p03_1".
        npcIcon.spriteName = "NPC_qb_p" + npcId.Replace("Char", string.Empty) + "_1";
        if (!isAchieve)
        {
            countLabel.text = CommonFunc.GetBoostFontColorNGUITag(NetworkEventManager.NetworkBoostType.QuestPiece, "[4C2408]") + "x" + count;
        }
        else
        {
            countLabel.text = "[4C2408]x" + count;
        }

        // Only these ids set a texture here. Any other id leaves itemSprite as the prefab has it.
        if (itemId == "2025002901")
        {
            CommonFunc.SetItemTexture(itemSprite, "ic_negai");
        }
        else if (itemId == "2000000000" || itemId == "2000000001")
        {
            CommonFunc.SetItemTexture(itemSprite, "ic_orb");
        }
        itemLabel.text = MasterDataCenter.getMasterItemText[itemId].Name;

        // The window's object name decides this, so the achievement variant of the prefab moves
        // its count label lower.
        if (this.name == "AchieveNpcLetterWindow")
        {
            this.countLabel.transform.localPosition = new Vector3(0, -193, 0);
        }
    }

    protected override void DoUpdate()
    {
        // The timer stops just past waitTime, so nowTime does not grow for as long as the window
        // stays open.
        if (nowTime <= waitTime)
        {
            nowTime += Time.deltaTime;
        }

        // Escape skips the reward effect and closes right away.
        if (Input.GetKeyUp(KeyCode.Escape) && nowTime >= waitTime && openFlg == false)
        {
            openFlg = true;
            CommonFunc.UpdateUI();
            CloseWindow();
        }

        if (Input.GetMouseButtonUp(0) && nowTime >= waitTime && openFlg == false)
        {
            openFlg = true;
            // Raising the threshold lets the timer keep running up to closeWaitTime while the
            // effect plays.
            waitTime = closeWaitTime;

            if (itemId == "2025002901")
            {

                // Builds a flying-item effect under UI Root, enlarges its star and moves its count
                // label before it starts moving.
                GameObject EffObj = Instantiate(ResourceManager.Load("Prefabs/Common/UI/EffectItem"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                EffObj.name = "EffectItem";
                EffObj.transform.parent = GameObject.Find("UI Root").transform;
                EffObj.transform.localScale = Vector3.one;
                EffObj.transform.Find("Star").GetComponent<UISprite>().SetRect(0, 0, 256, 256);
                EffObj.transform.Find("Star").transform.localPosition = Vector3.zero;
                EffObj.transform.Find("Count").transform.localPosition = EffObj.transform.Find("Count").transform.localPosition + new Vector3(40, -20, 0);
                // Lifts the storage gauge panel so the item flying toward it is drawn against the
                // gauge.
                CommonFunc.getUIController().storageGauge.GetComponent<UIPanel>().depth = 24;

                EffectItem effectItem = EffObj.GetComponent<EffectItem>();
                effectItem.SetItem("2025002901", count, true);
                // MoveEnd runs when the effect reaches ItemMovePoint, and it updates and closes
                // the window.
                effectItem.SetCallBack(MoveEnd);
                EffObj.layer = 5;
                // A high depth and render queue put the effect in front of the letter window's
                // panels.
                EffObj.GetComponent<UIPanel>().depth = 50;
                EffObj.GetComponent<UIPanel>().startingRenderQueue = 7000;
                effectItem.Move(GameObject.Find("ItemMovePoint").transform.position);
            }
            else
            {
                // All other ids fly an orb payment effect from the item icon along the
                // achieveOrbCurve path.
                CommonFunc.CreateEffectQuestClearPayment(itemSprite.transform.position, EffectQuestClearPayment.Kind.ORB, count, achieveOrbCurve, null, false);
                orbObj = CommonFunc.GetUIRoot().transform.Find("Anchor_TopRight/GameObject/Orb/").gameObject;
                UIPanel obj_uipanel = null;
                // Adds a UIPanel to the top-right orb display only if it lacks one, then raises
                // its depth.
                if (orbObj.GetComponent<UIPanel>() == null) obj_uipanel = orbObj.AddComponent<UIPanel>();
                else obj_uipanel = orbObj.GetComponent<UIPanel>();
                obj_uipanel.depth = 50;
                // Turning the object off and on again reruns its enable handling with the new
                // panel depth in place.
                orbObj.SetActive(false);
                orbObj.SetActive(true);
                StartCoroutine(this.AchieveOrbMoveEnd());
            }
        }
    }

    public void MoveEnd()
    {
        CommonFunc.UpdateUI();
        CloseWindow();
    }

    /// <summary>
    /// The timeline is 2 s for the orb flight, a UI refresh, 0.5 s more, then the orb depth goes
    /// back to 0 before the window closes.
    /// </summary>
    public IEnumerator AchieveOrbMoveEnd()
    {
        yield return new WaitForSeconds(2f);

        CommonFunc.UpdateUI();
        yield return new WaitForSeconds(0.5f);
        orbObj.GetComponent<UIPanel>().depth = 0;
        CloseWindow();
        yield return new WaitForSeconds(0.5f);
    }
}
