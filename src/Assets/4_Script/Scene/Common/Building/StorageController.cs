/*
 * On tap after the touch check, removes any Hand child; unless a MoveObject is attached, opens an
 * OPEN_WAIT building or else shows the storage window.
 */
using UnityEngine;

public class StorageController : BuildingBase {

	private void OnClickEvent(){

		if(!CommonFunc.TouchEventCheck("6010200029")){
			return;
		}
		
		if(transform.FindChild("Hand") != null){
			Destroy(transform.FindChild("Hand").gameObject);
		}
		
		if(GetComponent<MoveObject>() == null){
			if (areaData.BuildingStatus == CommonConst.BuildingStatus.OPEN_WAIT) {
				//新しい建物の場合は開く
				OpenBuilding();
			}else{
				CommonFunc.CreateStorageWindow();
			}
		}
	}
}
