/*
 * Shows the placement overlay for an object being moved on a shop screen. SetData records the shop
 * kind and move type, builds a ground layer with one mark per free slot in the current stage, and
 * then arranges the arrow, size and button widgets for that type. ShowOkBtn, ShowCancelBtn and
 * ShowStockBtn toggle the buttons while the object is being placed. MoveEnd undoes the
 * scale-component change and destroys the ground layer, so it belongs after SetData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MoveObjectUI : MonoBehaviour {

	public UIPanel backEffectPanel;
	public GameObject okBtn;
	public GameObject cancelBtn;
	public GameObject stockBtn;
	public GameObject moveDir2;
	public GameObject moveDir4;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// 席情報セット
	/// </summary>
	/// <param name="shopKind">ショップ種類</param>
	/// <param name="moveType">動かすタイプ</param>
	/// <param name="size"></param>
	public void SetData(CommonConst.ShopKind shopKind, CommonConst.MoveType moveType, int size,bool isBuy) {
		this.shopKind = shopKind;
		this.moveType = moveType;
		// ShowMoveAbleArea reads shopKind and moveType, so both fields must be assigned before
		// this call.
		ShowMoveAbleArea();

		if (moveType == CommonConst.MoveType.GROUND) {
			moveDir4.SetActive(true);
			transform.SetLocalPositionY(-190);
		} else {
			moveDir2.SetActive(true);
			if (shopKind == CommonConst.ShopKind.DECORARION) {
				moveDir2.transform.SetLocalPositionY(-120);
			} else if (shopKind == CommonConst.ShopKind.CROP && moveType == CommonConst.MoveType.BUILDING){
				moveDir2.transform.SetLocalPositionY(-270);
			} else {
				moveDir2.transform.SetLocalPositionY(-430);
			}

			// size is 1-based: size 2 picks sizeObj[1], so size must lie between 1 and
			// sizeObj.Length or this index throws.
			sizeObj[size-1].SetActive(true);
			bgParent = sizeObj[size-1].transform.FindChild("Bg");

			// For decorations this overrides the arrow height chosen above, so -120 becomes -340;
			// crop buildings keep -270 because neither branch here matches them.
			if (shopKind == CommonConst.ShopKind.DECORARION) {
				// Queue 3190 sits just under the ground layer's 3200 set in ShowMoveAbleArea, and
				// the OK button panel's 6001 keeps the buttons above both.
				backEffectPanel.GetComponent<UIPanel>().startingRenderQueue = 3190;
				sizeObj[size-1].transform.localScale = new Vector3(0.5f, 1f, 0.5f);
				transform.SetLocalPositionY(0);
				moveDir2.transform.SetLocalPositionY(-340);
			}else if(shopKind == CommonConst.ShopKind.BUILDING){
				moveDir2.transform.SetLocalPositionY(-300);
			}

			// When an object that is already placed is moved, its own Ground tiles are moved under
			// the ground layer to mark where it stands now; MoveEnd's Destroy then removes them
			// along with that layer.
			if (!isBuy) {
				// 設置場所（自身）以外は消す
				for (int i = 0; i < size; i++) {
					Transform tmp = sizeObj[size-1].transform.FindChild("Ground" + (i + 1));
					if (tmp != null) {
						// Resets the parent's scale and stops ButtonScale from changing it during
						// the move; MoveEnd enables it again.
						transform.parent.localScale = new Vector3(1,1,1);
						if(transform.parent.GetComponent<ButtonScale>() != null){
							transform.parent.GetComponent<ButtonScale>().enabled = false;
						}
						tmp.parent = moveGroundObj.transform;
						if (shopKind == CommonConst.ShopKind.DECORARION) {
							tmp.localScale = new Vector3(0.5f, 1f, 0.5f);
						} else {
							tmp.localScale = Vector3.one;
						}
						tmp.SetLocalPositionY(0);
						tmp.name = "this";
					}
				}
			}
		}

		okBtn.transform.parent.GetComponent<UIPanel>().startingRenderQueue = 6001;
	}

	/// <summary>
	/// ショップ画面での動かせるグランドを表示する
	/// </summary>
	void ShowMoveAbleArea() {

		moveGroundObj = Instantiate(ResourceManager.Load("Prefabs/Common/UI/MoveObjectGround")) as GameObject;


		// With GROUND, neither branch assigns a parent, so the ground layer stays where
		// Instantiate put it.
		if (moveType == CommonConst.MoveType.BUILDING) {
			moveGroundObj.transform.parent = CommonFunc.GetSceneRootTran().FindChild("Building");
			moveGroundObj.transform.localPosition = Vector3.zero;
		}

		if (moveType == CommonConst.MoveType.DECORARION) {
			moveGroundObj.transform.parent = CommonFunc.GetSceneRootTran().FindChild("Decoration");
			moveGroundObj.transform.localPosition = Vector3.zero;
			moveGroundObj.transform.SetLocalPositionY(-30);
			moveGroundObj.GetComponent<UIPanel>().startingRenderQueue = 3200;
		}

		moveGroundObj.transform.localScale = Vector3.one;

		Transform origParent = moveGroundObj.transform;
		// Mark is the template for every slot marker; it is hidden at the end so that only the
		// copies stay visible.
		GameObject gameObject = moveGroundObj.transform.FindChild("Mark").gameObject;

		StageData nowStageData = PlayerDataCenter.StageData(Application.loadedLevelName);
		Dictionary<string, AreaData> areaDatalist = nowStageData.GetAreaDataList();

		if(shopKind == CommonConst.ShopKind.DECORARION){
			gameObject.transform.SetLocalScaleX(0.5f);
		}

		// Decorations get up to two markers per open area, one for each empty slot; other kinds
		// get one marker per open, editable area with nothing built on it.
		foreach (string areatmp in areaDatalist.Keys) {
			if(shopKind == CommonConst.ShopKind.DECORARION){
				// 解放チェック
				if(areaDatalist[areatmp].IsOpen){

					// デコレーション1がない場合
					if(!areaDatalist[areatmp].IsDecoration(0)){
						createCopy(gameObject, origParent, CommonFunc.GetDecrationPosition(areatmp, 0, 1));
					}

					// デコレーション2がない場合
					if(!areaDatalist[areatmp].IsDecoration(1)){
						createCopy(gameObject, origParent, CommonFunc.GetDecrationPosition(areatmp, 1, 1));
					}
				}
			}else{
				// 解放チェック
				if(areaDatalist[areatmp].IsOpen && !nowStageData.noEditAreaList.Contains(areatmp)  && areaDatalist[areatmp].BuildType == CommonConst.BuildType.NONE){ 
						createCopy(gameObject, origParent, CommonFunc.GetBuildingPosition(areatmp, 1));
				}
			}

		}
		gameObject.SetActive(false);
	}
	private void createCopy(GameObject org, Transform parent, Vector3 pos){
		GameObject copy = GameObject.Instantiate(org) as GameObject;
		copy.transform.parent = parent;
		// Reparenting keeps world scale by changing localScale, so it is reset here, and
		// decorations then get half width to match the template.
		copy.transform.localScale = Vector3.one;
		if(shopKind == CommonConst.ShopKind.DECORARION){
			copy.transform.SetLocalScaleX(0.5f);
		}
		copy.transform.localPosition = pos;
	}

	/**
	 * OKボタン表示<br />
	 * @param flg
	 */
	public void ShowOkBtn(bool flg){
		if (bgParent != null) {
			// Each Bg child sprite switches between its OK and NG variant by text replacement, so
			// a name ending in NG ends in OK when flg is true; Replace changes every occurrence in
			// the name.
			foreach(Transform chil in bgParent){
				var sprite = chil.GetComponent<UISprite>();
				if(flg){
					sprite.spriteName = sprite.spriteName.Replace("NG","OK");
				}else{
					sprite.spriteName = sprite.spriteName.Replace("OK","NG");
				}

			}
		}
		okBtn.SetActive(flg);
	}
	
	/**
	 * CANCELボタン表示<br />
	 * @param flg
	 */

	public void ShowCancelBtn(bool flg){
		cancelBtn.SetActive(flg);
	}
	
	public void ShowStockBtn(bool flg){
		stockBtn.SetActive(flg);
	}
	
	private CommonConst.MoveType moveType;
	private CommonConst.ShopKind shopKind;

	// サイズ四角の親
	private Transform bgParent;
    /// <summary>
    /// Indexed by size minus one; SetData looks up a Bg child and Ground1 to GroundN tiles in the
    /// chosen entry.
    /// </summary>
    public GameObject[] sizeObj;

	// 移動グランド位置
	private GameObject moveGroundObj;

	public void MoveEnd(){
		if(transform.parent.GetComponent<ButtonScale>() != null){
			transform.parent.GetComponent<ButtonScale>().enabled = true;
		}
		// Destroying the ground layer also removes the slot markers and any Ground tiles that
		// SetData moved into it.
		Destroy(moveGroundObj);
	}
}
