using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows a zeroed countdown, 00 hours, 00 minutes and 00 seconds with localized unit text, on wake;
/// AirshipTakeOff starts the airship found under the scene root, then asks the grandparent object
/// to close the window.
/// </summary>
public class TeamQuestWindowManager : MonoBehaviour {

	public UILabel timeLabel;
	public GameObject btnDelivery;

	private Dictionary<string, MasterItem> masterItem;

	public void Awake() {
		timeLabel.text = "00" + LocalizeManager.LoadText("COOPERATIONQUESTTEXT_2_CooperationQuestHour")
			+ "00" + LocalizeManager.LoadText("COOPERATIONQUESTTEXT_3_CooperationQuestMinute")
				+ "00" + LocalizeManager.LoadText("COOPERATIONQUESTTEXT_4_CooperationQuestSecond");
	}

	// 協力クエスト受注する飛行船を出現させる
	public void AirshipTakeOff() {
		CommonFunc.GetSceneRootTran().FindChild("Building/Airship").GetComponent<AirshipController>().TakeOff();
		gameObject.transform.parent.parent.gameObject.SendMessage("CloseWindow", SendMessageOptions.DontRequireReceiver);
	}

}
