/*
 * On tap after the touch check, removes any Hand child; unless a MoveObject is attached, opens an
 * OPEN_WAIT building or else shows the silo window.
 */
using UnityEngine;

public class SiloController : BuildingBase {
	
	private void OnClickEvent(){

		if(!CommonFunc.TouchEventCheck("6010200030")){
			return;
		}
		
		if(transform.FindChild("Hand") != null){
			Destroy(transform.FindChild("Hand").gameObject);
		}
		
		if(GetComponent<MoveObject>() == null){
			if (areaData.BuildingStatus == CommonConst.BuildingStatus.OPEN_WAIT) {
				OpenBuilding();
			}
			else {
				CommonFunc.CreateSiloWindow();
			}
		}
	}
}
