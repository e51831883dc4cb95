/*
 * Overlay effect that shows an item being received and then sends it to the UI; auto-save stays
 * off while it exists and is restored in OnDestroy. SetData picks the sprite and plays a tutorial
 * sound. After a timed wait, a release spawns an ExpStar that carries the item away. Once the star
 * is gone, HokoraWindow opens and the effect destroys itself; in the tutorial branch, the effect
 * ends through EndTutorial after two seconds instead.
 */
using UnityEngine;

public class HokoraExchange : MonoBehaviour {

    public UISprite itemSprite;
    public MeshRenderer whiteMesh;
    public GameObject overrayCamera;
    bool isPlayItemSe;
    float nowTime;
    bool isClick;
    public void Awake() {
        CommonFunc.IsAutoSave = false;
        CommonFunc.gameState = CommonFunc.GameState.EFFECT_OVERRAY;
    }
    string itemId;
    int count;
    CommonConst.PresentKind presentKind;
    public void SetData(string itemId, int count, CommonConst.PresentKind presentKind) {
        this.itemId = itemId;
        this.count = count;
        this.presentKind = presentKind;
              
        CommonFunc.SetItemTexture(itemSprite, itemId);
        // Item ids starting with "2032001" are drawn 2.5 times larger.
        if(itemId.IndexOf("2032001") == 0)
        {
            itemSprite.transform.localScale *= 2.5f;
        }
        whiteMesh.GetComponent<Renderer>().material.renderQueue = 3100;
        if (CommonFunc.TutorialNo == "3015100170") {
            SoundManager.Instance.PlaySe(SoundManager.SeName.DecPiece, 1.0f, 1.0f);
        }
    }

    bool isExpMove;
    /// <summary>
    /// Timeline from creation: the item sound plays once at 3 seconds, and releases are accepted
    /// from 4 seconds.
    /// </summary>
    float waitTime = 4.0f;
    float itemSeTime = 3.0f;
    bool isWait = true;
    public void Update() {
        nowTime += Time.deltaTime;
        if (!isPlayItemSe && nowTime >= itemSeTime) {
            isPlayItemSe = true;
            SoundManager.Instance.PlaySe(SoundManager.SeName.SeiraiNoHokora, 1.0f, 1.0f);
        }
        if (nowTime >= waitTime) {
            isWait = false;
        }
        // Only the first release after the wait counts; isClick blocks any later one.
        if (Input.GetMouseButtonUp(0) && !isWait && !isClick) {
            isClick = true;
            CommonFunc.UIWindow = null;

            // Maps the item sprite from the overlay camera's screen position into the UI camera's
            // world space, so the star starts where the item appears.
            Vector3 pos = overrayCamera.GetComponent<Camera>().WorldToScreenPoint(itemSprite.transform.position);
            pos = CommonFunc.GetUICamera().GetComponent<Camera>().ScreenToWorldPoint(pos);
            pos.z = -3;
            GameObject _star = Instantiate(ResourceManager.Load("Prefabs/Common/UI/ExpStar"), pos, Quaternion.identity) as GameObject;
            // The name "ExpStar" is what the per-frame check below looks for under the UI root.
            _star.name = "ExpStar";
                 
            _star.transform.parent = GameObject.Find("UI Root").transform;
            _star.transform.localScale = Vector3.one;
            ExpStarObject expStar = _star.GetComponent<ExpStarObject>();
            expStar.SetCallBack(MoveEnd);
            // Gold and orb show the count, while decoration and item hide the Value label and pass
            // 0. Any other kind leaves the star spawned but not moved.
            if(presentKind == CommonConst.PresentKind.GOLD) { 
                CommonFunc.SetItemTexture(_star.transform.FindChild("Icon").GetComponent<UISprite>(), itemId);
                expStar.SetData(count, CommonConst.MoveUIObjectKind.POST, false);
                expStar.MoveUIObj();
            } else if(presentKind == CommonConst.PresentKind.ORB) {
                CommonFunc.SetItemTexture(_star.transform.FindChild("Icon").GetComponent<UISprite>(), itemId);
                expStar.SetData(count, CommonConst.MoveUIObjectKind.POST, false);
                expStar.MoveUIObj();
            } else if (presentKind == CommonConst.PresentKind.DECORATION) {
                CommonFunc.SetItemTexture(_star.transform.FindChild("Icon").GetComponent<UISprite>(), itemId);      
                _star.transform.FindChild("Value").gameObject.SetActive(false);
                expStar.SetData(0, CommonConst.MoveUIObjectKind.POST, false);
                expStar.MoveUIObj();
            } else if (presentKind == CommonConst.PresentKind.ITEM) {
                CommonFunc.SetItemTexture(_star.transform.FindChild("Icon").GetComponent<UISprite>(), itemId);
                _star.transform.FindChild("Icon").GetComponent<UISprite>().MakePixelPerfect();
                _star.transform.FindChild("Value").gameObject.SetActive(false);
                expStar.SetData(0, CommonConst.MoveUIObjectKind.POST, false);
                expStar.MoveUIObj();
            }
            if (CommonFunc.TutorialNo == "3015100170") {
                transform.FindChild("Camera").gameObject.SetActive(false);
                Invoke("EndTutorial", 2f);
            } else {
                overrayCamera.SetActive(false);
                isExpMove = true;
                CommonFunc.gameState = CommonFunc.GameState.EFFECT_OVERRAY;
            }
        }
        if (isExpMove) {
            // Checked every frame until no child named "ExpStar" remains under the UI root; then
            // the window opens and the effect is destroyed.
            if (CommonFunc.GetUIRoot().transform.FindChild("ExpStar") == null) {
                isExpMove = false;
                CommonFunc.CreateWindow("Prefabs/Common/Window/HokoraWindow", "HokoraWindow", SoundManager.SeName.WindowOpen, false);

                Destroy(gameObject);
            }
        }
    }

    void EndTutorial() {
        CommonFunc.EndTutorial();;
        Destroy(gameObject);
    }

    public void OnDestroy() {
        CommonFunc.IsAutoSave = true;
    }
    /// <summary>
    /// Callback handed to the star through SetCallBack.
    /// </summary>
    public void MoveEnd() {
        SoundManager.Instance.PlaySe(SoundManager.SeName.GetExp, 1.0f, 1.0f);
        CommonFunc.UpdateUI();
    }
}
