/*
 * Drives the airship. Idle parks it at the stay position and sets AirShip to 1. TakeOff hides the
 * door, sets AirShip to 0 and flies a timed chain of iTween legs to (2614, 2666), ending in
 * TakeOffEnd. Arrive flies in from (-2260, 2799) and ends in ArriveEnd, which chains into Idle. A
 * looping propeller sound starts with either flight and is removed when it ends. The sound's range
 * uses the static distance fields, so each coroutine assigns them before calling
 * PlayAirShipProperaSE.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 飛空艇操作スクリプト
/// </summary>
public class AirshipController : MonoBehaviour {

	/// <summary>
	/// プロぺラSE最大距離計算用（X軸）
	/// </summary>
	private static float audio_max_distance_x = 0;

	/// <summary>
	/// プロぺラSE最大距離計算用（Y軸）
	/// </summary>
	private static float audio_max_distance_y = 0;

	/// <summary>
	/// 地上待機中飛空艇位置
	/// </summary>
	private readonly Vector3 airsipStayPos = new Vector3(490, 1045, 0);

	/// <summary>
	/// 到着アニメーション再生用フラグ名
	/// </summary>
	private const string ARRIVE_ANIM = "AirshipArriveAnim";

	/// <summary>
	/// 出発アニメーション再生用フラグ名
	/// </summary>
	private const string START_ANIM = "AirshipStartAnim";

	/// <summary>
	/// 飛空艇ハッチドア
	/// </summary>
	public GameObject door;

	/// <summary>
	/// 飛空艇本体
	/// </summary>
	public GameObject airship;

	/// <summary>
	/// 飛空艇アニメーションプレハブ
	/// </summary>
	public Animation airshipAnim;

	/// <summary>
	/// 飛空艇SE再生用音声コンポーネント
	/// </summary>
	private AudioSource _audio;
	/// <summary>
    /// Start this instance.
    /// </summary>
	void Start () {
	}

	/// <summary>
    /// Update this instance.
    /// </summary>
	void Update () {
	}

	/// <summary>
	/// 地上待機
	/// </summary>
	public void Idle(){
		this.door.SetActive (true);
		this.airship.SetActive (true);
		base.gameObject.transform.localPosition = this.airsipStayPos;
		this.airshipAnim.Play ("idle");
		// Records that the ship is at the dock; TakeOff resets this to 0 immediately, long before
		// the ship leaves the screen.
		PlayerDataCenter.PlayerData.AirShip = 1;
	}

	/// <summary>
	/// 移動アニメーション再生
	/// </summary>
	public void MoveAnim(){
		this.airshipAnim.Play ("move");
	}

	/// <summary>
	/// 出発アニメーション再生
	/// </summary>
	public void StartAnim(){
		this.airshipAnim.Play ("start");
	}

	/// <summary>
	/// 飛び去る
	/// </summary>
	public void TakeOffEnd(){
		StopAirShipProperaSE ();
		this.airship.SetActive (false);
	}

	/// <summary>
	/// 飛び去る
	/// </summary>
	public void TakeOff(){
		this.door.SetActive (false);
		StartCoroutine(TakeOffAnim ());
		PlayerDataCenter.PlayerData.AirShip = 0;
	}

	/// <summary>
	/// 飛び去る
	/// </summary>
	private IEnumerator TakeOffAnim(){
		// プロぺラSE最大距離を計算
		// 原点との距離を最大距離としてSE再生
		// プロぺら音原点はトビラが開く位置
		audio_max_distance_x = 2614;
		// Takeoff uses its final destination as the far point for the sound range.
		audio_max_distance_y = 2666;
		// 飛空艇プロぺラ回転音再生
		this.PlayAirShipProperaSE ();

		// Snapping to the stay position first makes every climb start from the same point.
		base.gameObject.transform.localPosition = new Vector3 (490, 1045, 0);
		// The first leg rises from (490, 1045) to (550, 1097.69) over 3.3 s while the start clip
		// plays. The coroutine waits the same 3.3 s before switching to the move clip.
		iTween.MoveTo(base.gameObject,iTween.Hash("x",550,"y",1097.693239,"easeType", "linear","time",3.3,"oncompletetarget",base.gameObject,"islocal",true));
		this.StartAnim ();
		yield return new WaitForSeconds(3.3f);
		this.MoveAnim ();
		// Six 0.2 s legs are staggered by delays of 0.0–1.0 s, with x steps of 5, 10, 15, 20, 25
		// and 30, so the ship accelerates. From here on, y rises 0.76 per unit of x along one
		// straight diagonal.
		iTween.MoveTo(base.gameObject,iTween.Hash("x",555,"y",1101.492432,"easeType", "linear","time",0.2,"islocal",true));
		iTween.MoveTo(base.gameObject,iTween.Hash("x",565,"y",1109.090817,"easeType", "linear","delay",0.2,"time",0.2,"islocal",true));
		iTween.MoveTo(base.gameObject,iTween.Hash("x",580,"y",1120.488396,"easeType", "linear","delay",0.4,"time",0.2,"islocal",true));
		iTween.MoveTo(base.gameObject,iTween.Hash("x",600,"y",1135.685166,"easeType", "linear","delay",0.6,"time",0.2,"islocal",true));
		iTween.MoveTo(base.gameObject,iTween.Hash("x",625,"y",1154.68113,"easeType", "linear","delay",0.8,"time",0.2,"islocal",true));
		iTween.MoveTo(base.gameObject,iTween.Hash("x",655,"y",1177.476287,"easeType", "linear","delay",1.0,"time",0.2,"islocal",true));
		// This leg covers 333 units of x from 1.2 s to 2.5 s.
		iTween.MoveTo(base.gameObject,iTween.Hash("x",988,"y",1430.502523,"easeType", "linear","delay",1.2,"time",1.3,"oncompletetarget",base.gameObject,"islocal",true));
		// The last leg starts at 2.7 s, after a 0.2 s hold, and lasts 2.7 s. Its completion calls
		// TakeOffEnd, about 8.7 s after the takeoff began.
		iTween.MoveTo(base.gameObject,iTween.Hash("x",2614,"y",2666,"easeType", "linear","delay",2.7,"time",2.7,"oncompletetarget",base.gameObject,"oncomplete","TakeOffEnd","islocal",true));
		// The coroutine ends before the last leg finishes, so the end of flight is signalled only
		// through the TakeOffEnd callback.
		yield return new WaitForSeconds(2.7f);
	}

	/// <summary>
	/// 到着アニメーション
	/// </summary>
	private IEnumerator ArriveAnim(){
		// プロぺラSE最大距離を計算
		// イベントサーチ溜める地帯最大広がりを距離としてSE再生
		// プロぺら音原点はトビラが開く位置
		audio_max_distance_x = -2260;
		// Arrival uses its starting point as the far point, the same spot the ship is placed at
		// below.
		audio_max_distance_y = 2799;
		// 飛空艇到着開始時にプロぺラSE再生
		this.PlayAirShipProperaSE ();

		this.door.SetActive (false);
		this.airship.SetActive (true);
		base.gameObject.transform.localPosition = new Vector3 (-2260, 2799, 0);
		this.MoveAnim ();
		// Two 6 s linear legs: first down to dock height at x = -500, then level along y = 1045 to
		// the stay x of 490. ArriveEnd fires about 12 s after the start.
		iTween.MoveTo(base.gameObject,iTween.Hash("x",-500,"y",1045,"easeType", "linear","time", 6,"islocal",true));
		iTween.MoveTo(base.gameObject,iTween.Hash("x",490,"y",1045,"easeType", "linear","delay", 6,"time", 6,"oncompletetarget",base.gameObject,"oncomplete","ArriveEnd","islocal",true));
		yield return new WaitForSeconds(6.0f);
	}

	/// <summary>
	/// 到着
	/// </summary>
	public void Arrive(){
		StartCoroutine (ArriveAnim ());
	}

	/// <summary>
	/// 到着
	/// </summary>
	public void ArriveEnd(){
		// 飛空艇プロぺラ回転音中断
		this.StopAirShipProperaSE ();
		SoundManager.Instance.PlaySe( SoundManager.SeName.AirShipArrival, 1, 1 );
		this.door.SetActive (true);
		// Idle leaves the ship in the same state as a direct Idle call, including AirShip = 1.
		this.Idle ();
	}

	/// <summary>
	/// 飛空艇プロぺラ回転音再生
	/// </summary>
	private void PlayAirShipProperaSE()
	{
		// Only one propeller source exists at a time. A call while one is playing changes nothing,
		// not even the range.
		if (this._audio != null) {
			return;
		}

		// 再生
		CommonFunc.GetMainCamera().AddComponent<AudioListener>();
		this._audio = base.transform.gameObject.AddComponent<AudioSource>();
		this._audio.clip = ResourceManager.Load(string.Format("Sounds/Se/{0}", "se_030") ) as AudioClip;
		this._audio.loop = true;
		// Fully 3D with linear rolloff from 0 to maxDistance, so the volume falls to zero at
		// maxDistance from the listener.
		this._audio.spatialBlend = 1.0f;
		this._audio.rolloffMode = AudioRolloffMode.Linear;
		this._audio.minDistance = 0;

		// ゲーム中の実数座標からプロぺらSE原点までの距離を算出しnguiに変換
		this._audio.maxDistance = Vector3.Distance(CommonFunc.GetMainCamera().transform.position, new Vector3(AirshipController.audio_max_distance_x / CommonConst.CameraPixelToNGUIRatio, AirshipController.audio_max_distance_y / CommonConst.CameraPixelToNGUIRatio, 5222 / CommonConst.CameraPixelToNGUIRatio));
		this._audio.Play();
	}

	/// <summary>
	/// 飛空艇プロぺラ回転音中断
	/// </summary>
	private void StopAirShipProperaSE()
	{
		if (this._audio == null) {
			return;
		}

		// 終了処理
		this._audio.Stop();
		// Clearing _audio after removing the component lets the next play create a fresh source.
		Destroy(this._audio.transform.GetComponent<AudioSource>());
		this._audio = null;
	}
}
