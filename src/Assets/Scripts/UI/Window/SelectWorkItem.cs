/*
 * Shows one recipe item in the work window and lets the player drag a copy of it with a tooltip.
 * SetData stores the id, shows its icon and enables the collider. DragWorkItem clones this object,
 * hands the clone to the drag system, attaches a tooltip filled from master and player data, and
 * hides this icon. Update removes tooltips from dragged copies once the pointer moves more than 10
 * units from the drag start, and clears the drag flag on mouse release. SetData must run first,
 * since DragWorkItem reads itemId and Update reads windowTran.
 */
using UnityEngine;

public class SelectWorkItem : MonoBehaviour
{

    private string itemId;

    public GameObject icon;

    /// <summary>
    /// Set only on the dragged clone, pointing back to the slot it was copied from.
    /// </summary>
    public GameObject originalItem;

    public WorkWindowManager workWindowManager;

    private Vector3 dragStartPos;

    private Transform windowTran;

    private bool isDrag;

    public void SetData(string itemId)
    {
        this.itemId = itemId;

        //アイコンの表示
        CommonFunc.SetItemTexture(icon.GetComponent<UISprite>(), itemId);
        icon.SetActive(true);

        GetComponent<BoxCollider>().enabled = true;

        // Looked up by name under the UI root; Update searches its children for dragged copies.
        windowTran = CommonFunc.GetUIRoot().transform.FindChild("WorkWindow");

    }

    void Awake()
    {

    }


    void Update()
    {

        // Acts only between DragWorkItem and mouse release, while the button is held and a start
        // position has been recorded.
        if (isDrag && dragStartPos != Vector3.zero && Input.GetMouseButton(0))
        {
            // ドラッグ中にツールチップが出っぱなしだとたまに残ってしまうの抑止。
            float distanceLimitUntilHidden = 10.0f;
            if (Mathf.Abs(Vector3.Distance(dragStartPos, Input.mousePosition)) > distanceLimitUntilHidden)
            {
                foreach (Transform tran in windowTran)
                {
                    // Dragged clones are named "SelectWorkItem" plus the id in DragWorkItem, so
                    // this prefix matches them.
                    if (tran.name.IndexOf("SelectWorkItem") == 0)
                    {
                        if (tran.transform.FindChild("WorkToolTip(Clone)") != null)
                        {
                            Destroy(tran.transform.FindChild("WorkToolTip(Clone)").gameObject);
                        }
                    }
                }
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            isDrag = false;
        }
    }


    //レシピアイテムをドラッグしたとき

    public void DragWorkItem()
    {
        isDrag = true;
        workWindowManager.DragFlg = true;
        //レシピアイテムをコピー
        GameObject item = GameObject.Instantiate<GameObject>(this.gameObject);
        item.name = "SelectWorkItem" + itemId;
        item.GetComponent<BoxCollider>().enabled = false;
        item.transform.parent = this.transform.parent.parent;
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = new Vector3(0, 0, -1100);
        item.GetComponent<UIPanel>().startingRenderQueue = 4800;

        //コピーしたレシピアイテムをドラッグ状態にする
        CommonFunc.SetDragItem(item);
        item.GetComponent<SelectWorkItem>().originalItem = this.gameObject;

        //レシピアイテムのツールチップ生成
        GameObject obj = GameObject.Instantiate(ResourceManager.Load("Prefabs/Common/Window/WorkToolTip")) as GameObject;
        obj.transform.parent = item.transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = new Vector3(250, 0, 0);
        // Update measures the drag distance from this pointer position.
        dragStartPos = Input.mousePosition;

        //レシピのデータを取得
        MasterItem itemData = MasterDataCenter.getMasterItem[itemId];

        //各データを設定
        obj.transform.FindChild("Name").GetComponent<UILabel>().text = MasterDataCenter.getMasterItemText[itemId].Name;
        obj.transform.FindChild("Time").GetComponent<UILabel>().text = CommonFunc.GetTimeString(int.Parse(MasterDataCenter.getMasterItem[itemId].Time));
        int amount = PlayerDataCenter.PlayerItemData.GetItemCount(itemId);
        obj.transform.FindChild("StorageCount").GetComponent<UILabel>().text = amount.ToString();
        // Four material slots, each filled or hidden by SetMaterialData.
        SetMaterialData(obj, 1, itemData.MaterialId1, itemData.MaterialNum1);
        SetMaterialData(obj, 2, itemData.MaterialId2, itemData.MaterialNum2);
        SetMaterialData(obj, 3, itemData.MaterialId3, itemData.MaterialNum3);
        SetMaterialData(obj, 4, itemData.MaterialId4, itemData.MaterialNum4);
        // The source icon stays hidden while its copy is dragged.
        icon.SetActive(false);
    }


    //レシピのマテリアル情報を設定
    private void SetMaterialData(GameObject toolTip, int no, string itemId, string needCount)
    {
        // An empty id or "0" marks an unused slot, which is hidden.
        if (itemId != string.Empty && itemId != "0")
        {
            int amount = 0;

            //現在の持ち数の色を決める
            if (itemId == "2000000000" || itemId == "2000000001")
            {
                // For these two ids the owned amount comes from the player's Orb value rather than
                // the item inventory.
                amount = PlayerDataCenter.PlayerData.Orb;
            }
            else
            {
                amount = PlayerDataCenter.PlayerItemData.GetItemCount(itemId);
            }

            CommonFunc.SetItemTexture(toolTip.transform.FindChild("Item" + no + "/Icon").GetComponent<UISprite>(), itemId);

            string UseCount = "";
            // needCount must be numeric, or int.Parse throws. The owned amount gets the first NGUI
            // color tag when short, so owning 2 of 5 gives "[FF4600]2[4C2408]/5".
            if (amount < int.Parse(needCount))
            {
                UseCount = "[FF4600]" + amount;
            }
            else
            {
                UseCount = "[4C2408]" + amount.ToString();
            }
            toolTip.transform.FindChild("Item" + no + "/Count").GetComponent<UILabel>().text = UseCount + "[4C2408]" + "/" + needCount;
        }
        else
        {
            toolTip.transform.FindChild("Item" + no).gameObject.SetActive(false);
        }
    }
}
