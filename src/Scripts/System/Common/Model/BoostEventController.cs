/*
 * Boost event icon. It deactivates itself once the boost ends, and mirrors the active state of the
 * "Charactor" object found under its grandparent into all its child behaviours, renderers and
 * colliders. A tap opens the boost event window.
 */
using UnityEngine;
/// <summary>
/// ブーストイベントアイコン制御クラス
/// </summary>
public class BoostEventController : MonoBehaviour
{
	Transform charactorTran;
	bool isIconVisible = true;
	void Awake(){
		//キャラ取得
		this.charactorTran = transform.parent.parent.FindChild("Charactor");
	}

	/// <summary>
	/// タッチ処理
	/// </summary>
	public void OnClickEvent()
	{
		CommonFunc.CreateWindow( "Prefabs/Common/Window/BoostEventWindow", "BoostEventWindow", SoundManager.SeName.WindowOpen, false );
	}

	void Update(){
		//ブーストイベントが切れたら削除
		if( !CommonFunc.IsNetworkBoost() ){
			this.gameObject.SetActive( false );
		}
	}
	void LateUpdate(){
		//キャラが非表示の場合はアイコンも非表示にする
		if( this.charactorTran.gameObject.activeSelf ){
			SetIconVisible( true );
		}else{
			SetIconVisible( false );
		}
	}

	private void SetIconVisible( bool visible ){
		// The cached flag skips the sweeps when nothing changed. This script itself is never
		// disabled, so LateUpdate keeps running.
		if( this.isIconVisible == visible ) return;
		this.isIconVisible = visible;
		foreach( Behaviour b in GetComponentsInChildren<Behaviour>( true ) ){
			if( b != this ) b.enabled = visible;
		}
		foreach( Renderer r in GetComponentsInChildren<Renderer>( true ) ) r.enabled = visible;
		foreach( Collider c in GetComponentsInChildren<Collider>( true ) ) c.enabled = visible;
	}
}
