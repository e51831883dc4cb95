/*
 * Handles taps on a workshop building. Depending on the tutorial number, the global game state and
 * the building's status, a tap opens the work window, opens the building, or shows the
 * construction gauge. Awake attaches a DropWorkItemArea prefab instance as a child. areaData,
 * itemId, OpenBuilding and ShowWaitTimeGauge are inherited from BuildingBase.
 */
using UnityEngine;

public class WorkShopBase : BuildingBase
{
	private string workShopId;
	/// <summary>
	/// The id set here is what CreateWorkWindow receives when the work window opens.
	/// </summary>
	public string WorkShopId {
		set {
			workShopId = value;
		}
		get {
			return workShopId;
		}
	}
	void Awake()
	{
		GameObject obj = Instantiate( ResourceManager.Load("Prefabs/Common/DropWorkItemArea") ) as GameObject;
		// Parenting at a fixed local offset with scale reset keeps the area attached to the
		// building. The fixed name replaces the default clone name given by Instantiate.
		obj.transform.parent = this.transform;
		obj.transform.localPosition = new Vector3(0, 40, -250);
		obj.transform.localScale = Vector3.one;
		obj.name = "DropWorkItemArea";
	}

	public void OnClickEvent()
	{
		// The guards run in order. During any tutorial, only touches accepted for this window
		// pass. After that, the EVENT, MOVE_ITEM and EFFECT_OVERRAY states each drop the tap.
		if( CommonFunc.TutorialNo != null && !CommonFunc.TouchEventCheck("SYSTEM_WORKSHOP_WINDOW") ){
			//チュートリアル中は特定イベント以外動かないようにする
			return;
		}
		if( CommonFunc.gameState == CommonFunc.GameState.EVENT ){
			return;
		}
		if( CommonFunc.gameState == CommonFunc.GameState.MOVE_ITEM ){
			return;
		}
		if( CommonFunc.gameState == CommonFunc.GameState.EFFECT_OVERRAY ){
			return;
		}

		if( this.areaData.BuildingStatus == CommonConst.BuildingStatus.NONE ){ //未開放
			// During a tutorial, only the two listed tutorial numbers get past this point. For
			// those, the guide hand is removed, and the window is skipped if the workshop already
			// has a pending drop item.
			if( CommonFunc.TutorialNo != null && CommonFunc.TutorialNo != "3015100110" && CommonFunc.TutorialNo != "3015100111" ){
				return;
			}
			if( CommonFunc.TutorialNo != null ){
				if( CommonFunc.TutorialNo == "3015100110" || CommonFunc.TutorialNo == "3015100111" ){
					Transform handTran = this.transform.FindChild("Hand");
					if( handTran != null ){
						Destroy( handTran.gameObject );
					}
					//未処理アイテムが1つでもこのチュートリアルを行なっていたらスキップ
					if( PlayerDataCenter.GetWorkShopData( this.itemId ).DropItemList.Count > 0 ){
						return ;
					}
				}
			}
			// Thirty pending drop items is the cap. For example, with 30 already listed, the
			// warning window opens and no work window is created.
			if( PlayerDataCenter.GetWorkShopData( this.itemId ).DropItemList.Count >= 30 ){
				//未処理用ストレージを超える場合は警告
				CommonFunc.CreateCommonWarningWindow(
					LocalizeManager.LoadText("PROCESSINGTEXT_5_ProcessingErrorTitle"),
					LocalizeManager.LoadText("PROCESSINGTEXT_6_ProcessingErrorText"),
					LocalizeManager.LoadText("PROCESSINGTEXT_7_ProcessingButtonConfirm")
				);
				return;
			}
			CommonFunc.CreateWorkWindow( this.workShopId, this.gameObject );
		}else if( this.areaData.BuildingStatus == CommonConst.BuildingStatus.OPEN_WAIT ){
			//開放可能状態
			if( CommonFunc.TutorialNo != null && CommonFunc.TutorialNo != "3015100031" ){
				//工房解放チュートリアル中で本工房以外は動かない
				return;
			}
			// The guide hand is removed only for the one tutorial number allowed through above,
			// and before OpenBuilding runs.
			if( CommonFunc.TutorialNo != null && CommonFunc.TutorialNo == "3015100031" ){
				Transform handTran = this.transform.FindChild("Hand");
				if( handTran != null ){
					Destroy( handTran.gameObject );
				}
			}

			OpenBuilding();
		}else if( this.areaData.BuildingStatus == CommonConst.BuildingStatus.BUILD ){
			// Any active tutorial blocks the gauge while the building is under construction.
			if( CommonFunc.TutorialNo != null ){
				return;
			}
			//建築中
			ShowWaitTimeGauge();
		}
	}
}
