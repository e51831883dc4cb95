/*
 * A tap handler that opens the friend list window prefab once the touch check passes.
 */
using UnityEngine;

public class TeamQuestController : MonoBehaviour {

	public void OnClickEvent(){
		if (!CommonFunc.TouchEventCheck ("6010100103")) 
		{
			return;		
		}
		CommonFunc.CreateWindow("Prefabs/Common/Window/FriendListWindow", "FriendListWindow", SoundManager.SeName.WindowOpen);
	}
}
