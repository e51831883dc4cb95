/*
 * A tap opens the signpost window after the touch check, removing any Hand child; a long tap on
 * the player's own island re-highlights the pole.
 */
using UnityEngine;

public class SignpostController : BuildingBase {

	public void OnClickEvent(){

		if(!CommonFunc.TouchEventCheck("6070600013")){
			return;
		}
		
		if(transform.FindChild("Hand") != null){
			Destroy(transform.FindChild("Hand").gameObject);
		}
		
		CommonFunc.CreateWindow("Prefabs/Common/Window/SignpostWindow", "SignpostWindow", SoundManager.SeName.WindowOpen);

	}

	public override void OnLongTapEvent ()
	{
		//ずっとタップしていた際にハイライトが消える支柱部をもう一度光らせるために置いています。
		if(CommonFunc.islandKind != CommonFunc.TargetIslandKind.MY_ISLAND){
			return;
		}
		
		// The panel starts at render queue 5000, and toggling the Pole sprite off and on makes it
		// register with that panel.
		UIPanel uiPanel = gameObject.AddComponent<UIPanel>();
		uiPanel.renderQueue = UIPanel.RenderQueue.StartAt;
		uiPanel.startingRenderQueue = 5000;
		transform.FindChild ("Pole").GetComponent <UISprite>().enabled = false;
		transform.FindChild ("Pole").GetComponent <UISprite>().enabled = true;


		base.OnLongTapEvent ();
	}
}
