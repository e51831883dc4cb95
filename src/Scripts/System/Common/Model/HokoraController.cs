/*
 * On a tap rejected by TouchEventCheck, it beeps only if MysteryProgress is at least 7. Two
 * tutorial numbers remove the guide hand; one opens the window and the other ends the tutorial.
 * Otherwise PlayEvent starts an event after 0.8 s.
 */
using UnityEngine;
using System.Collections;

public class HokoraController : MonoBehaviour
{
	private const string EXCLAMATION_SYSTEM_ID = "6010200014";
	public void OnClickEvent()
	{
		//誘導判定
		if( !CommonFunc.TouchEventCheck( EXCLAMATION_SYSTEM_ID ) ){
			//既にミッション開始済みならBEEP音
			if( PlayerDataCenter.PlayerData.MysteryProgress >= 7 ){
				SoundManager.Instance.PlaySe( SoundManager.SeName.BEEP, 1, 1 );
			}
			return;
		}

		if( CommonFunc.TutorialNo == "3015100170" ){
			if( this.transform.FindChild("Hand") != null ){
				Destroy( this.transform.FindChild("Hand").gameObject );
			}
			CommonFunc.CreateWindow( "Prefabs/Common/Window/HokoraWindow", "HokoraWindow", SoundManager.SeName.WindowOpen, false );
		}else if( CommonFunc.TutorialNo == "3015100290" ){
			//避難所教会チュートリアル終了
			if( this.transform.FindChild("Hand") != null ){
				Destroy( this.transform.FindChild("Hand").gameObject );
			}
			CommonFunc.EndTutorial();
		}else{
			SoundManager.Instance.PlaySe( SoundManager.SeName.Ok, 1, 1 );
			StartCoroutine( PlayEvent() );
		}
	}
	IEnumerator PlayEvent()
	{
		// EVENT is set before the wait, so handlers that check it, such as WorkShopBase, ignore
		// taps during the delay.
		CommonFunc.gameState = CommonFunc.GameState.EVENT;
		yield return new WaitForSeconds( 0.8f );
		CommonFunc.StartEvent("3070100002");
	}
}
