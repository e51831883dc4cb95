/*
 * Hides its sprite until loading and ground creation finish, then lights it if its 294-unit slot
 * index is below the ground's open limit; LanternIgnition lights it once a named area reaches its
 * slot.
 */
using UnityEngine;
using System.Collections;

public class Lantern : MonoBehaviour {

	private GroundManager ground;
	private SpriteRenderer rend;
	private int point;

	// Use this for initialization
	IEnumerator Start () {
		rend = GetComponent<SpriteRenderer>();
		rend.enabled = false;

		while(!GameMain.InitLoadFlg){
			yield return null;
		}
		ground = CommonFunc.GetSceneGroundManager();
		while(!ground.isCreated){
			yield return null;
		}

		Transform parent = transform.parent;
		// E.g. a parent at x 600 gives 600 / 294 truncated to 2, so the object is named R02.
		point = (int)(parent.transform.localPosition.x / 294f);
		gameObject.name = "R" + point.ToString("00");
		int open = ground.GetFieldGroundLimitPositionX(1) / 294;
		if (point < open) {
			rend.enabled = true;
		}
	
	}

	// Update is called once per frame
	void Update () {	
	}

	public void LanternIgnition(string areaName){
		if (point <= int.Parse (areaName.Replace ("R", ""))) {
			rend.enabled = true;
		}
	}
}
