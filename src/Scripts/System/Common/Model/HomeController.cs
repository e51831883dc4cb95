using UnityEngine;


/// <summary>
/// ホーム画面シーンを構築するコントローラクラス。
/// </summary>
public class HomeController : SceneBase
{
	GameObject boostObject;
	GameObject player;

	/// <summary>
	/// 起動処理
	/// </summary>
	protected override void DoAwake() {
		// "GroundObject/BoostEvent" must exist by Awake, or this throws.
		this.boostObject = CommonFunc.GetSceneRootTran().FindChild("GroundObject/BoostEvent").gameObject;
	}

	/// <summary>
	/// スタート処理
	/// </summary>
	protected override void DoStart()
	{
	}
	/// <summary>
	/// 会話ダイアログ表示
	/// </summary>
	public void ShowTalkWindow( string name )
	{
		CommonFunc.CreateTalkWindow( name, true );
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	protected override void DoUpdate()
	{
		// ブーストイベントアイコンセット
		if( CommonFunc.SystemOpenCheckSystem("6010200042") && CommonFunc.IsNetworkBoost()){
			this.boostObject.SetActive(true);
		}
	}

	/// <summary>
	/// 森へ遷移
	/// </summary>
	public void GoForest()
	{
		CommonFunc.SceneChange( "AreaForest" );
	}
}
