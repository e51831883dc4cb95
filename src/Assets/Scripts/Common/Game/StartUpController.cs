/*
 * Runs startup steps one after another, each given as a set of begin, update, progress and end
 * delegates, then loads "AreaHome". Awake creates the queue; Start adds the one user-data step. A
 * state machine in Update calls begin and starts the update coroutine, feeds progress into the bar
 * each frame, and, once the coroutine calls proceedEnd, dequeues the step, calls end and starts
 * the next step or finishes. The user step loads an existing user or registers a new one, waiting
 * while isCommunitacionUser is true; a failed request opens a window offering retry or return to
 * title.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 起動時の初期化処理
/// </summary>
public class StartUpController : SingletonMonoBehaviour<StartUpController> {

	/// <summary> 初期化処理ステータス  </summary>
	private StartUpState _state = StartUpState.Init;

	/// <summary>
	/// Execute initialize function queue.
	/// </summary>
	private Queue<StartUpFunctions> startUpFunctionQueue = null;
	
	/// <summary>
	/// StartUpFunctions class.
	/// </summary>
	class StartUpFunctions
	{
		/// <summary>
		/// Called once when the step starts.
		/// </summary>
		public System.Action begin = null;
		/// <summary>
		/// Started as a coroutine; it must call proceedEnd, or the step never leaves the Progress
		/// state.
		/// </summary>
		public System.Func<System.Collections.IEnumerator> update = null;
		/// <summary>
		/// Read every frame while the step is running; the result is clamped to 0–1 before it
		/// reaches the bar.
		/// </summary>
		public System.Func<float> progress = null;
		/// <summary>
		/// Called right after the step is removed from the queue.
		/// </summary>
		public System.Action end = null;
		public StartUpFunctions(
			System.Action b
			, System.Func<System.Collections.IEnumerator> u
			, System.Func<float> p
			, System.Action e
		)
		{
			this.begin = b;
			this.update = u;
			this.progress = p;
			this.end = e;
		}
	};
	
	[SerializeField]
	private ProgressBar _progressBar = null;

	[SerializeField]
	private UILabel _textCaption = null;

	/// <summary>
	/// Update returns early until Initialize has set this.
	/// </summary>
	private bool initialized = false;

	/// <summary>
	/// Elapsed seconds for the test step's progress.
	/// </summary>
	private float testTime = 0;
	
	//------------------------------
	// シングルトンModeLの基本機能
	// 初期化関数
	//------------------------------
	private void Initialize()
	{
		_state = StartUpState.Init;
		startUpFunctionQueue = new Queue<StartUpFunctions>();	//行列宣言

		initialized = true;
	}

	/// <summary>
	/// リクエストの開始
	/// </summary>
	public int RequestStartUpFunction(System.Action begin
									, System.Func<System.Collections.IEnumerator> update
									, System.Func<float> progress
									, System.Action end)
	{
		// The returned index is always 0, whatever the length of the queue.
		int arrayIndex = 0;
		StartUpFunctions functions = new StartUpFunctions(begin, update, progress, end);

		startUpFunctionQueue.Enqueue( functions );

		return arrayIndex;
	}
	
	
	
	/// <summary>
	/// テキスト表示の初期化
	/// </summary>
	private void textInitial()
	{
	}
	
	

	/// <summary>
	/// Awakeは1度だけ通過
	/// </summary>
	void Awake () 
	{
		initialized = false;
		Initialize ();

		textInitial ();
	}
	
	
	/// <summary>
	/// Start
	/// </summary>
	void Start () 
	{
		// Unity calls Start before the first Update, so the queue already holds this step when the
		// Start state peeks at it.
		RequestStartUpFunction (
			new System.Action( UserBegin )
			, new System.Func<System.Collections.IEnumerator>( UserUpdate )
			, new System.Func<float>( UserProgress )
			, new System.Action( UserEnd )
			);
	}

	//----------------------------------------------------

	private void testBegin()
	{
		testTime = 0;
	}

	private float testProgress()
	{
		testTime += Time.deltaTime;
		// Progress reaches 1 after two seconds, e.g. 1 s of elapsed time gives 0.5. This matches
		// the two-second wait in testUpdate.
		float rate = testTime / 2f;
		if (rate > 1f)
		{
			rate = 1f;
		}

		return rate;
	}

	private IEnumerator testUpdate()
	{
		yield return new WaitForSeconds( 2f );

		proceedEnd ();
	}

	private void testEnd()
	{

	}

	private void SetState( StartUpState s ){
		_state = s;
	}

	/// <summary>
	/// The only path from Progress to End; each update coroutine must end by calling it.
	/// </summary>
	private void proceedEnd()
	{
		SetState (StartUpState.End);
	}


	//---------------------------------------------------- User 固有のデータ
	
	private bool isCommunitacionUser = false;
	
	//ユーザーデーターロード ------------------------------------------------------------------------------
	private void UserBegin()
	{
		// With a registered client ID the user data is loaded; otherwise a new user is added under
		// the player's name. Both branches set the flag so UserUpdate keeps waiting.
		if( NetworkManager.HasClientIdRegisted() ){
			isCommunitacionUser = true;
			
			NetworkManager.RequestUserLoad( new System.Action<bool,PlayerDataCore>(onFinishUserLoad) );
		}else{
			isCommunitacionUser = true;
			
			NetworkManager.RequestUserAdd(
				PlayerDataCenter.PlayerData.Name,
				new System.Action<bool,string>(onFinishUserAdd)
				);
		}
	}

	private void onFinishUserLoad( bool success, PlayerDataCore c )
	{
		Debug.Log("UserBegin onFinishUserLoad :" + success);
		MysteryConsole.Log("UserBegin onFinishUserLoad :" + success);

		if(success){
			// The loaded data is stored before the flag is cleared, so the step ends only after
			// the data is in place.
			PlayerDataCenter.SetPlayerDataCore( c );

			isCommunitacionUser = false;
		}else{
			// 通信エラー！
			NetworkCommon.CallNetworkErrorWindow(
				new System.Action ((() => {
					//リトライ！

					isCommunitacionUser = true;
					
					// A retry sends the same request with this same callback, so later failures
					// open the window again.
					NetworkManager.RequestUserLoad( new System.Action<bool,PlayerDataCore>(onFinishUserLoad) );
				})),
				new System.Action ((() => {
					//タイトルへ戻る

					isCommunitacionUser = false;
					
					// Returning to title also clears the flag, which lets UserUpdate finish the
					// step.
					SingletonMonoBehaviour<NetworkManager>.Instance.GoTitle();
				}))
				,"通信に失敗しました。"
				,null
				);
		}
	}

	//ユーザーデータ初期化 ------------------------------------------------------------------------------
	private void onFinishUserAdd( bool success, string str)
	{
		Debug.Log("UserBegin onFinishUserAdd :" + success);
		MysteryConsole.Log("UserBegin onFinishUserAdd :" + success);

		Debug.Log("message:"+str);
		
		if(success){
			isCommunitacionUser = false;
		}else{
			// 通信エラー！
			NetworkCommon.CallNetworkErrorWindow(
				new System.Action ((() => {
					//リトライ！
					isCommunitacionUser = true;
					
					// A retry sends the same add request with this callback again.
					NetworkManager.RequestUserAdd(PlayerDataCenter.PlayerData.Name, new System.Action<bool,string>(onFinishUserAdd));
				})),
				new System.Action ((() => {
					//タイトルへ戻る
					isCommunitacionUser = false;
					
					SingletonMonoBehaviour<NetworkManager>.Instance.GoTitle();
				}))
				,"通信に失敗しました。"
				,null
				);
		}
	}
	
	//データのプログレス ------------------------------------------------------------------------------
	private float UserProgress()
	{
		//シングルトンから取ってくる
		return NetworkManager.progressFromSub;
	}
	
	
	//Update ------------------------------------------------------------------------------
	private IEnumerator UserUpdate()
	{
		// Waits one frame per loop until a callback clears the flag.
		while(isCommunitacionUser){
			yield return null;
		}

		proceedEnd ();
	}
	
	//ユーザー終了 ------------------------------------------------------------------------------
	private void UserEnd()
	{
	}

	/// <summary>
	/// Update
	/// </summary>
	void Update () 
	{
		if (!initialized) {
			return;
		}

		switch( _state ){
		// Moving from Init to Start takes one frame.
		case StartUpState.Init:
		{
			SetState( StartUpState.Start );
			break;
		}
		
		case StartUpState.Start:
		{	
			// Peek throws on an empty queue instead of returning null; here the queue holds the
			// step added in Start.
			StartUpFunctions stepFunctions = startUpFunctionQueue.Peek();
			if(stepFunctions != null)
			{
				stepFunctions.begin();		//初回
				
				// Called once per step, because the state changes to Progress right after.
				StartCoroutine( stepFunctions.update() );
				
				SetState( StartUpState.Progress );
			}
			else
			{
				SetState( StartUpState.Finish );
			}
			break;
		}
		
		case StartUpState.Progress:
		{
			StartUpFunctions stepFunctions = startUpFunctionQueue.Peek();
			if(stepFunctions != null)
			{
				float progress = stepFunctions.progress();
				
				_progressBar.SetRate( Mathf.Clamp01( progress ));
			}
			
			break;
		}
		
		// The step leaves the queue only here, after its update coroutine has called proceedEnd.
		case StartUpState.End:
		{
			// 終了処理を行い、キューから要素を取り払う
			StartUpFunctions stepFunctions = startUpFunctionQueue.Dequeue();
			
			stepFunctions.end();
			
			// Any remaining step starts on the next frame through the Start state.
			if (startUpFunctionQueue.Count > 0) {
				SetState( StartUpState.Start );

			}else {
				SetState( StartUpState.Finish );
			}
			
			break;
			
		}
		
		case StartUpState.Finish:
		{
			SetState( StartUpState.ChangeScene );
			
			break;
		}

		case StartUpState.ChangeScene:
		{
			// The state stays ChangeScene, so this call repeats on every frame in which this
			// object still updates.
			CommonFunc.SceneChange ("AreaHome");
			break;
		}
		}
	}
	

	/// <summary>
	/// Order of states in Update: Init → Start → Progress → End, back to Start while steps remain,
	/// then Finish → ChangeScene.
	/// </summary>
	private enum StartUpState
	{
		Init = 0,	//初期状態
		Start,		//初回
		Progress,	//プログレスバー反映
		End,		//終了時（取り除き）
		Finish,		//すべて終了した時
		
		ChangeScene		//次シーンへ変更
	}
}
