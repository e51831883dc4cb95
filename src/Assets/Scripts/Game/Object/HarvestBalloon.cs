/*
 * A harvest balloon that offers one tool icon. SetTool instantiates the HarvestTool prefab as a
 * child, textures it and sets the count label. During two tutorial steps it also adds a pointing
 * hand and ripple markers on the objects to harvest. DragHarvestTool passes the tool to the drag
 * system and removes the balloon. SetTool must run first, because tool is null until then.
 */
using UnityEngine;

///<summary>
///吹き出し管理
///</summary>

public class HarvestBalloon : MonoBehaviour {

    public UILabel countLabel;
    public GameObject rightBg;

    /// <summary>
    /// Created by SetTool; detached and given to the drag system by DragHarvestTool.
    /// </summary>
    GameObject tool;

    ///<summary>
    ///ツールをセットする
    ///</summary>
	public void SetTool(bool itemFlg, string spriteName, int count = 0, bool showCountText = false, bool leftBgFlg = false){
        tool = Instantiate(ResourceManager.Load("Prefabs/Common/UI/HarvestTool")) as GameObject;

        rightBg.SetActive(true);
        
        CommonFunc.SetItemTexture(tool.transform.FindChild("Sprite").GetComponent<UISprite>(), spriteName);
        tool.name = spriteName;
        tool.transform.parent = transform;
        tool.transform.localScale = Vector3.one;
        // A fixed local offset inside the balloon, in the balloon's own units.
        tool.transform.localPosition = new Vector3(-114, 145, 0);

        // In this tutorial step every FieldRidge object whose crop is fully grown gets a ripple.
        // The EffectRipple check keeps repeated calls from stacking ripples. Each object whose
        // name starts with FieldRidge is expected to carry a FieldRidgeManager.
        if (CommonFunc.TutorialNo == "3015100000")
        {
            CommonFunc.CreateHand(tool.transform, new Vector3(100.0f, 200.0f, 0.0f), true);
            Transform groundObject = CommonFunc.GetSceneRootTran().FindChild("GroundObject");
            foreach (Transform obj in groundObject)
            {
                // ピコピコエフェクトを配置
                // FieldRidgeであり、RippleEffectがなく、作物があり、作物が収穫可能な時
                if (obj.name.IndexOf("FieldRidge") == 0
                    && obj.FindChild("EffectRipple") == null
                    && obj.GetComponent<FieldRidgeManager>().CropManager != null
                    && obj.GetComponent<FieldRidgeManager>().CropManager.CropGrowStatus == CommonConst.CropGrowStatus.COMPLETE)
                {
                    CommonFunc.CreateRipple(obj, new Vector3(0.0f, 0.0f, 0.0f), false);
                }
            }
        }
        else if (CommonFunc.TutorialNo == "3015100050")
        {
            // This tutorial step points at large trees instead, and only those whose
            // LoggingManager area is R07.
            CommonFunc.CreateHand(tool.transform, new Vector3(260.0f, 0.0f, 0.0f), true);
            Transform groundObject = CommonFunc.GetSceneRootTran().FindChild("GroundObject");
            foreach (Transform obj in groundObject)
            {
                // ピコピコエフェクトを配置
                if (obj.name == "TreeLarge"
                    && obj.GetComponent<LoggingManager>().AreaName == "R07"
                    && obj.FindChild("EffectRipple") == null)
                {
                    CommonFunc.CreateRipple(obj, new Vector3(0.0f, 0.0f, 0.0f), false);
                }
            }
        }
        // The count label is shown only when asked; count defaults to 0, so enabling it without a
        // count shows "0".
        if (!showCountText)
        {
            countLabel.gameObject.SetActive(false);
        }
        else
        {
            countLabel.text = count.ToString();
            countLabel.gameObject.SetActive(true);
        }
	}

    public void DragHarvestTool()
    {
        // The tool is moved to the balloon's parent before the balloon is destroyed. Children are
        // destroyed with their parent, so without this the dragged tool would vanish.
        tool.transform.parent = transform.parent;
        if (tool.transform.FindChild("Hand") != null)
        {
            // The tutorial hand is removed so it does not travel with the dragged tool.
            Destroy(tool.transform.FindChild("Hand").gameObject);
        }
        
        CommonFunc.SetDragItem(tool);
        Destroy(this.gameObject);
    }
}
