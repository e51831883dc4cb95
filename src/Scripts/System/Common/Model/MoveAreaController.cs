/*
 * Changes to sceneName on a tap unless a MoveObject component is present. A long tap, only when
 * islandKind is 0, adds a UIPanel starting at render queue 5000 before the base long-tap handling.
 */
using UnityEngine;

public class MoveAreaController : BuildingBase
{
	public string sceneName;
	/// <summary>
	/// タッチ処理
	/// </summary>
	public void OnClickEvent()
	{
		//誘導判定
		if( !CommonFunc.TouchEventCheck( "6010000022" ) ){
			return;
		}
		if( this.GetComponent<MoveObject>() == null ){
			CommonFunc.SceneChange( this.sceneName );
		}
	}

	public override void OnLongTapEvent()
	{
		if( CommonFunc.islandKind != 0 ){
			return;
		}

		UIPanel panel = this.gameObject.AddComponent<UIPanel>();
		panel.renderQueue = UIPanel.RenderQueue.StartAt;
		panel.startingRenderQueue = 5000;
		GetComponent<UISprite>().enabled = false;
		GetComponent<UISprite>().enabled = true;

		UILabel label = transform.FindChild("Label").GetComponent<UILabel>();
		label.enabled = false;
		label.enabled = true;

		base.OnLongTapEvent();
	}
}
