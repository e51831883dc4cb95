/*
 * Runs the in-game HUD: gold and orb readouts, level and experience, a storage gauge for pending
 * item effects, a friendship heart gauge, achievement pop-ups, sale banners, and the slide-out
 * main and shop menus. Start waits for the global load flag, sizes the menu for the screen and
 * seeds the experience gauge. After that, UpdateUI, MoveStartExp/MoveEndExp and EffectLvUpAnim
 * mostly set target fills and labels, and Update moves the visible fills toward those targets each
 * frame. The flags menuOpenFlg and shopMenuOpenFlg gate many buttons, and tween onFinished
 * callbacks swap the open and close buttons once a slide ends. On a friend's island,
 * SetFriendUIData caches like and favorite state, and GoHome writes the favorite state back on
 * leaving.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// ゲーム内のUIをコントロールする
/// </summary>
public class UIController : MonoBehaviour
{
	private const int numberWidth = 45;

	//右上
	public GameObject appverLabel;
	public GameObject[] changeAspectObj;

	/// <summary>
	/// ShowUI switches every entry on or off together, so each element must be assigned in the
	/// inspector.
	/// </summary>
	public GameObject[] uiObjList;				//一括で消すので格納しておく

	public GameObject menu;		//メニューオブジェクト
	public GameObject shopMenu;	//ショップメニューオブジェクト
	public GameObject btnMenuOpen;
	public GameObject btnMenuClose;
	public UIGrid menuGrid;			//メニューのグリッド
	public TweenPosition menuTweenPosition;

	//パラメーターテキスト
	public UILabel expText;
	public UILabel lvText;
	public UILabel coinText;
	public UILabel crystalText;
	public UILabel negaiText;
	//パラメーターゲージ
	public UISprite expGauge;
	public UISprite expGaugeFlash;

	public GameObject newLabelObj;		//新着ラベル

	[Header("Orb Gold")]
	public GameObject OrbObject;		//Orb・・・Touchイベント消去時に使用
	public GameObject GoldObject;	//Gold・・・Touchイベント消去時に使用

	[Header("倉庫・穀物庫")]
	public GameObject storageGauge;				//倉庫ゲージ
	public UILabel storageCountLabel;			//倉庫カウント
	public UILabel storageText;
	public GameObject StorageIcon;
	public GameObject SiloIcon;
	public UISlider storageSlider;

	[Header("仲良し度")]
	public Transform heartTran;
	public UISprite heartIcon;	//仲良し度相手アイコン
	public UISprite heartGauge;	// 仲良しゲージ

	[Header("アチーブ")]
	public GameObject achieveObj;
	public TweenPosition achieveTween;
	public UISprite achieveCharSprite;
	public UILabel achieveTitleLabel;
	public UILabel achieveDetailLabe;
	bool showAchieveFlg;

	[Header("ビギナーセール")]
	public GameObject beginnerSaleObj;
	public UISprite begginnerSaleSprite;
	public UILabel begginnerSaleTimeLabel;
	public BoxCollider begginnerCollider;
	int begginnerSaleEndTime;

	[Header("タイムセール")]
	public GameObject timeSaleObj;
	public UISprite timeSaleSprite;
	public UILabel timeSaleTimeLabel;
	public BoxCollider timeSaleCollider;
	int timeSaleEndTime;

	/// <summary>
	/// Experience star objects registered by MoveStartExp and not yet passed to MoveEndExp.
	/// UpdateUI subtracts their values, so the displayed experience grows only as each one is
	/// removed.
	/// </summary>
	List<GameObject> moveExpList;
	public bool menuOpenFlg;		//メニューが開いているかのフラグ
	public bool shopMenuOpenFlg;	//ショップメニューが開いているかのフラグ
	/// <summary>
	/// Fill added per frame in Update, so an empty-to-full sweep takes about 100 frames.
	/// </summary>
	private float expGaugeMoveSpeed = 0.01f;	//EXPは0.01?
	private float heartGaugeMoveSpeed = 0.01f;	//ハート0.01?


	/// <summary>
	/// Seconds the storage gauge stays up after the pending count drops to zero. It is reset to 1
	/// while items are pending and counted down in UpdateStorageGauge.
	/// </summary>
	private float		hideStorageTime;
	private int			dispExp;			//表示している経験値
	private int			dispMaxExp;			//必要経験値
	/// <summary>
	/// dispPrevMaxExp and dispMaxExp hold the cumulative ExpLine thresholds that bound the shown
	/// level. The readout is experience above the first threshold, over the gap between the two.
	/// </summary>
	private int			dispPrevMaxExp;	// 必要経験値の表示開始点
	private int			dispLv;				//表示しているLv
	/// <summary>
	/// Target fill for expGauge. Update steps fillAmount toward it rather than setting it directly.
	/// </summary>
	private float		expGaugeAmount;		//ゲージ量

	/// <summary>
	/// Target fill for the heart gauge. Values above 1 mean extra full sweeps, because Update
	/// subtracts 1 each time the bar wraps.
	/// </summary>
	private float		heartGaugeAmount;
	private bool		heartGaugeMoveFlg;

	Transform tran;

	/// <summary>
	/// Visit state filled by SetFriendUIData. _isFavo is the local toggle that GoHome compares with
	/// the stored Favorite flag.
	/// </summary>
	FriendData _friendData;
	bool _isLike;
	bool _isFavo;
	int _likeCount;
	UILabel _likeCounter;
	UISprite _likeButton;
	UISprite _favoButton;

	void Awake()
	{
		tran = transform;
		moveExpList = new List<GameObject>();
		// Creates a TalkWindow child only if none exists under this object. The new window has its
		// BgCommon child switched off and starts inactive.
		if( transform.FindChild( "TalkWindow") == null )
		{
			GameObject talkPrefab = Instantiate(Resources.Load("Prefabs/Common/Window/TalkWindow")) as GameObject;
			talkPrefab.transform.FindChild( "BgCommon" ).gameObject.SetActive( false );
			talkPrefab.name = "TalkWindow";

			// Assigning parent keeps the world scale, so localScale is reset to one afterwards to
			// fit the parent's scaling.
			talkPrefab.transform.parent = transform;
			talkPrefab.transform.localScale = Vector3.one;

			talkPrefab.SetActive( false );
		}
	}

	IEnumerator Start()
	{
		while(!GameMain.InitLoadFlg)yield return null;

		// Master and player data are read only after the loop above has seen GameMain.InitLoadFlg
		// turn true.
		CommonFunc.ShopNewCheck();

		// アスペクト比4以下の場合拡大する
		if( changeAspectObj != null && changeAspectObj.Length > 0 )
		{
			// Every listed object gets the same uniform scale, returned by
			// CommonFunc.GetScreenScale for the fixed ratio passed in.
			foreach( var obj in changeAspectObj )
				obj.transform.localScale = Vector3.one * CommonFunc.GetScreenScale( 1.69014084507f );
		}


		// Converts the screen height to units where the width is 2048, then subtracts 1536. A
		// 2048x1536 screen gives 0, and a 1920x1080 screen gives 1152 - 1536 = -384.
		float height = (2048f * Screen.height / Screen.width);

		height -= 1536f;

		if( menuGrid != null )
		{
			// Must run before to.y is rewritten below, because both lines use the original to.y.
			// For example, with to.y = 1000 and height -384, the cell height is multiplied by 1384
			// / 1000.
			menuGrid.cellHeight *= ( menuTweenPosition.to.y - height ) / menuTweenPosition.to.y;

			// The rate rescales the fixed 310 grid offset from a 1536-high layout to the UIRoot's
			// activeHeight.
			var rate = CommonFunc.GetUIRoot().GetComponent<UIRoot>().activeHeight / 1536f;

			menuGrid.transform.SetLocalPositionY( 310f * rate );

			// TweenPositionのy座標の修正
			menuTweenPosition.to = new Vector3( menuTweenPosition.to.x, menuTweenPosition.to.y - height, menuTweenPosition.to.z );

			//修正を反映させる
			menuGrid.Reposition();
		}
		
		//最大経験値の取得
		dispPrevMaxExp = 0;
		dispMaxExp = 0;
		int lv = PlayerDataCenter.PlayerData.Lv;
		// The bar normally spans from this level's ExpLine to the next. At the top level, where no
		// lv+1 entry exists, it spans lv-1 to lv, so it reads full once NowExp reaches the last
		// threshold. Example: ExpLine 100 at level 5 and 250 at level 6, with NowExp 180, shows
		// "80 / 150" and a fill of about 0.53.
		if( MasterDataCenter.getMasterLevelUp.ContainsKey( (lv + 1).ToString() ) )
		{
			dispMaxExp = int.Parse( MasterDataCenter.getMasterLevelUp[(lv + 1).ToString()].ExpLine );
			dispPrevMaxExp = int.Parse( MasterDataCenter.getMasterLevelUp[lv.ToString()].ExpLine );
		}
		else
		{
			dispMaxExp = int.Parse( MasterDataCenter.getMasterLevelUp[lv.ToString()].ExpLine );
			dispPrevMaxExp = int.Parse( MasterDataCenter.getMasterLevelUp[(lv - 1).ToString()].ExpLine );
		}

		int tmp = dispMaxExp - dispPrevMaxExp;
		int exp = PlayerDataCenter.PlayerData.NowExp - dispPrevMaxExp;

		// Capping keeps both the text and the fill at no more than one full bar when experience
		// runs past the upper threshold.
		if( exp > tmp ) exp = tmp;

		expText.text = exp + " / " + tmp;

		// Start sets fillAmount directly, so the gauge appears already filled instead of animating
		// from empty.
		expGauge.fillAmount = (float)exp / (float)tmp;

		UpdateUI();

		//ショップメニュー初期化
		if( shopMenu != null )
		{
			shopMenu.SetActive( true );
		}

		//カメラアニメーションが完了してから表示する
		yield return new WaitForSeconds( 1.0f );

		// The version label appears only after the scene root's SceneBase reports isAreaChange,
		// and at least one second after the wait above.
		while( !CommonFunc.GetSceneRootTran().GetComponent<SceneBase>().isAreaChange )
			yield return null;

		if( Debug.isDebugBuild )
			showAppVersion( true );
		else
			showAppVersion( false );

	}

	//UIの表示非表示・・・カットインなどでUIが邪魔になるので使う
	public void ShowUI( bool flg )
	{
		for( int i = 0; i < uiObjList.Length; i++ )
		{
			uiObjList[i].SetActive(flg);
		}
	}

	//コインクリック・・・コイン購入ウィンドウを表示
	public void AddGold()
	{
		// AddGold and AddOrb do nothing while either menu is open. AddPiece has no such check.
		if( menuOpenFlg || shopMenuOpenFlg ) {
			return;
		}

		Debug.LogWarning("SystemInfo.operatingSystem : "+ SystemInfo.operatingSystem);
		Debug.LogWarning("SystemInfo.deviceModel : "+ SystemInfo.deviceModel);
		Debug.LogWarning("SystemInfo.deviceName : "+ SystemInfo.deviceName);
		Debug.LogWarning("SystemInfo.deviceUniqueIdentifier : " + SystemInfo.deviceUniqueIdentifier );

		// The buy window opens only if CommonFunc.TouchEventCheck accepts this id. Most handlers
		// below sit behind the same check, each with its own id.
		if( !CommonFunc.TouchEventCheck( "6010100002", false, true, true ) ) return;

		SoundManager.Instance.PlaySe( SoundManager.SeName.StartClick, 1.0f, 1.0f );
		CommonFunc.CreateBuyWindow( CommonConst.BuyKind.GOLD );
	}

	public void showAppVersion( bool show )
	{
		if( show )
		{
			// Debug builds show the full version plus the current weather and time of day. Any
			// weather value not listed keeps the first text, and any time other than NIGHT keeps
			// the first time text.
			string weather = "晴れ";
			if( PlayerDataCenter.Weather == CommonConst.Weather.RAINY ) weather = "雨";
			else if( PlayerDataCenter.Weather == CommonConst.Weather.LIGHTNING_STORM ) weather = "雷雨";
			else if( PlayerDataCenter.Weather == CommonConst.Weather.CLOUDY ) weather = "曇り";

			string time = "昼";
			if( PlayerDataCenter.DayTime == CommonConst.DayTime.NIGHT ) time = "夜";

			appverLabel.GetComponent<UILabel>().text = "ver." + Version.fullversion + "\n" + weather + ":" + time;
		}
		// Passing false hides the label without touching its text.
		appverLabel.SetActive( show );
	}

	public void AddOrb()
	{
		if( menuOpenFlg || shopMenuOpenFlg ) {
			return;
		}

		if( !CommonFunc.TouchEventCheck( "6010100003", false, true, true ) ) return;
		CommonFunc.CreateBuyWindow( CommonConst.BuyKind.ORB );
	}

	public void AddPiece()
	{
		if( !CommonFunc.TouchEventCheck( "6010100004" ) ) return;

		SoundManager.Instance.PlaySe( SoundManager.SeName.StartClick, 1.0f, 1.0f );
		CommonFunc.CreateBuyWindow( CommonConst.BuyKind.PIECE );
	}

	public void GoShop()
	{
		// The shop opens only while the main menu is closed.
		if( menuOpenFlg ) return;
		if( !CommonFunc.TouchEventCheck( "6010100005" ) ) return;

		if( menuOpenFlg ) MenuClose();

		shopMenuOpenFlg = true;

		//計算を飛ばす
		TouchEventManager.MouseUpCheckSkipFlg = true;

		//ソーシャルうぃんどうオープン音
		SoundManager.Instance.PlaySe( SoundManager.SeName.WindowOpen, 1.0f, 1.0f );

		//メニューポジションへ移動
		shopMenu.SetActive( true );
		// EventDelegate.Set replaces any earlier onFinished handler on the tween rather than
		// adding one. This lets the open and close callbacks take turns on the same tween.
		EventDelegate.Set( shopMenu.GetComponent<TweenPosition>().onFinished, OpenShopMenuEnd );
		shopMenu.GetComponent<TweenPosition>().PlayForward();
		
		// Clears CommonFunc.UIWindow, as OnMenuOpen does before opening the main menu.
		CommonFunc.UIWindow = null;

		// メニューに入る前に新着を確認する
		shopMenu.GetComponent<ShopWindowManager>().ResetShopItem();

		// During a tutorial, the shop goes to ShopWindowManager.Tutorial, first switching to tab 2
		// for the one checked tutorial id. Outside tutorials it scrolls the item list and calls
		// SetShopTabNewCount(1, 0).
		if( CommonFunc.TutorialNo != null )
		{
			if( CommonFunc.TutorialNo == "3015100010" ) {
				if( CommonFunc.TutorialNo != null ) {
					if( CommonFunc.TutorialNo == "3015100010" ) {
						shopMenu.GetComponent<ShopWindowManager>().OnTab2Click( null );
					}
				}
			}
			shopMenu.GetComponent<ShopWindowManager>().Tutorial();

		}
		else
		{
			shopMenu.GetComponent<ShopWindowManager>().ScrollItem();
			PlayerDataCenter.ShopData.SetShopTabNewCount( 1, 0 );
		}
	}

	/// <summary>
	/// Empty; it exists only as the onFinished target that GoShop sets.
	/// </summary>
	public void OpenShopMenuEnd()
	{
	}

	public void OnPostClick()
	{
		if( !CommonFunc.TouchEventCheck( "6010000027" ) ) return;
		MenuClose();
		CommonFunc.CreateWindow( "Prefabs/Common/Window/NewsWindow", "NewsWindow", SoundManager.SeName.WindowOpen );
	}

	//倉庫・穀物庫画面表示
	public void StorageWindowOpen()
	{
		if( !CommonFunc.TouchEventCheck( "6010100001", false, true, true ) ) return;
		// When a tutorial is running, destroys the Hand object under BtnClover if it exists.
		if( CommonFunc.TutorialNo != null )
		{
			Transform hand = transform.FindChild( "Anchor_BottomRight/BtnClover/Hand" );
			if( hand != null ) Destroy( hand.gameObject );
		}
		MenuClose();
		CommonFunc.CreateSiloWindow( true );
	}

	public void OnFriendListClick()
	{
		if( !CommonFunc.TouchEventCheck( "6010100103" ) ) return;
		CommonFunc.CreateWindow( "Prefabs/Common/Window/FriendListWindow", "FriendListWindow", SoundManager.SeName.WindowOpen );
		// Toggles MysteryConsole visibility each time the friend list opens.
		MysteryConsole.Show( !MysteryConsole.IsShow );
		MenuClose();
	}

	public void OnMapClick()
	{
		// The sound plays before the touch check, so it also plays when the tap is refused. The
		// scene change is skipped while the game state is EVENT.
		SoundManager.Instance.PlaySe( SoundManager.SeName.Ok, 1.0f, 1.0f );
		if( !CommonFunc.TouchEventCheck( "6010100101" ) ) return;
		if( CommonFunc.gameState != CommonFunc.GameState.EVENT ) {
			CommonFunc.SceneChange( "MysteryMap" );
			MenuClose();
		}
	}

	public void OnOptionClick()
	{
		if( !CommonFunc.TouchEventCheck( "6010100108" ) ) return;
		MenuClose();
		SoundManager.Instance.PlaySe( SoundManager.SeName.WindowOpen, 1.0f, 1.0f );
		CommonFunc.CreateWindow( "Prefabs/Common/Window/SettingWindow", "SettingWindow", SoundManager.SeName.WindowOpen );
	}

	//クエストウィンドウオープン
	public void OnQuestClick()
	{
		if( !CommonFunc.TouchEventCheck( "6010100102" ) ) return;

		MenuClose();

		SoundManager.Instance.PlaySe( SoundManager.SeName.WindowOpen, 1.0f, 1.0f );

		CommonFunc.CreateRandomQuestWindow( true );
	}

	//メニューを開く
	public void OnMenuOpen()
	{
		// When the shop menu is open, this button closes it through CommonFunc.CloseUIMenu instead
		// of opening the main menu.
		if( shopMenuOpenFlg )
		{
			//ショップメニューが開いたら閉じる
			CommonFunc.CloseUIMenu();
		}
		else
		{
			if( !CommonFunc.TouchEventCheck( "6010100006", false, true, true ) ) return;

			//赤枠を消す
			CommonFunc.UIWindow = null;

			// Set before the tween starts, so handlers gated on menuOpenFlg reject taps during the
			// slide.
			menuOpenFlg = true;

			//計算を飛ばす
			TouchEventManager.MouseUpCheckSkipFlg = true;

			//ソーシャルうぃんどうオープン音
			SoundManager.Instance.PlaySe( SoundManager.SeName.WindowOpen, 1.0f, 1.0f );

			//メニューポジションへ移動
			EventDelegate.Set( menu.GetComponent<TweenPosition>().onFinished, OpenMenuEnd );
			menu.GetComponent<TweenPosition>().PlayForward();
		}
	}

	public void OpenMenuEnd()
	{
		// Runs only when the forward tween finishes, so the close button appears after the menu is
		// fully out.
		btnMenuOpen.SetActive( false );
		btnMenuClose.SetActive( true );
	}

	public void CloseMenuEnd()
	{
		btnMenuOpen.SetActive( true );
		btnMenuClose.SetActive( false );
	}

	//メニューを閉じる
	public void MenuClose()
	{
		// Many window-opening handlers call this unconditionally, so it also runs when the menu is
		// already closed. Unlike OnMenuClose, it plays no sound and sets no skip flag.
		menuOpenFlg = false;
		EventDelegate.Set( menu.GetComponent<TweenPosition>().onFinished, CloseMenuEnd );
		menu.GetComponent<TweenPosition>().PlayReverse();
	}

	public void OnMenuClose()
	{
		//計算を飛ばす
		TouchEventManager.MouseUpCheckSkipFlg = true;

		//ソーシャルうぃんどうクローズ音
		SoundManager.Instance.PlaySe( SoundManager.SeName.WindowClose, 1.0f, 1.0f );

		MenuClose();
	}

	//ショップメニューを閉じる
	public void ShopMenuClose()
	{
		// ShopNewCheck runs before the slide back. CloseShopMenuEnd then refreshes the new markers
		// once the reverse tween finishes.
		CommonFunc.ShopNewCheck();
		shopMenuOpenFlg = false;
		EventDelegate.Set( shopMenu.GetComponent<TweenPosition>().onFinished, CloseShopMenuEnd );
		shopMenu.GetComponent<TweenPosition>().PlayReverse();
	}

	public void OnShopMenuClose()
	{
		//計算を飛ばす
		TouchEventManager.MouseUpCheckSkipFlg = true;

		//ソーシャルうぃんどうクローズ音
		SoundManager.Instance.PlaySe( SoundManager.SeName.WindowClose, 1.0f, 1.0f );

		ShopMenuClose();
	}

	public void CloseShopMenuEnd()
	{
		shopMenu.GetComponent<ShopWindowManager>().UpdateNew();
	}

	public void EffectLvUp( LvUpWindowManager manager )
	{
		// Runs as a coroutine, so the caller returns while the gauge animates.
		StartCoroutine( EffectLvUpAnim( manager ) );
	}

	//LVUPした時のEXPゲージの動き
	public IEnumerator EffectLvUpAnim( LvUpWindowManager manager )
	{
		// Starts from the level shown before the level-up. The displayed experience is pinned to
		// the next level's threshold, so the old level's bar fills to its end first.
		dispLv = PlayerDataCenter.PlayerData.ShowLv;
		dispExp = int.Parse( MasterDataCenter.getMasterLevelUp[(dispLv + 1).ToString()].ExpLine );

		if( lvText != null )
			lvText.text = dispLv.ToString();

		if( expText != null )
		{
			dispPrevMaxExp = 0;
			dispMaxExp = 0;

			if( MasterDataCenter.getMasterLevelUp.ContainsKey( (dispLv + 1).ToString() ) )
			{
				dispMaxExp = int.Parse( MasterDataCenter.getMasterLevelUp[(dispLv + 1).ToString()].ExpLine );
				dispPrevMaxExp = int.Parse( MasterDataCenter.getMasterLevelUp[(dispLv).ToString()].ExpLine );
			}
			else
			{
				dispMaxExp = int.Parse( MasterDataCenter.getMasterLevelUp[dispLv.ToString()].ExpLine );
				dispPrevMaxExp = int.Parse( MasterDataCenter.getMasterLevelUp[(dispLv - 1).ToString()].ExpLine );
			}

			int tmp = dispMaxExp - dispPrevMaxExp;
			int exp = dispExp - dispPrevMaxExp;

			if( exp > tmp ) exp = tmp;

			expText.text = exp + " / " + tmp;

			// The target is 0.99 rather than 1, so Update's wrap at 1.0 does not empty the bar
			// before the wait below sees it arrive.
			expGaugeAmount = 0.99f;

		}

		// Polls every 0.02 s until Update has moved fillAmount exactly onto the target. Update's
		// overshoot clamp sets the two equal, which ends the loop.
		while( expGauge.fillAmount != expGaugeAmount )
			yield return new WaitForSeconds( 0.02f );

		PlayerDataCenter.PlayerData.EffectLvUpEnd();

		// lvText is re-read from ShowLv after EffectLvUpEnd has run.
		lvText.text = PlayerDataCenter.PlayerData.ShowLv.ToString();

		//LVがちゃんと上がっていたら
		int Lv = PlayerDataCenter.PlayerData.Lv;

		// The bar restarts from empty with the new level's range only when the real level is
		// exactly one above the old shown level. Otherwise only the target drops to 0, and
		// Update's clamp snaps the fill there on the next frame.
		if( dispLv + 1 != Lv )
		{
			expGaugeAmount = 0;
		}
		else
		{
			expGauge.fillAmount = 0;
			expGaugeAmount = 0;
			dispLv = PlayerDataCenter.PlayerData.ShowLv;

			dispPrevMaxExp = 0;
			dispMaxExp = 0;

			if( MasterDataCenter.getMasterLevelUp.ContainsKey( (dispLv + 1).ToString() ) )
			{
				dispMaxExp = int.Parse( MasterDataCenter.getMasterLevelUp[(dispLv + 1).ToString()].ExpLine );
				dispPrevMaxExp = int.Parse( MasterDataCenter.getMasterLevelUp[(dispLv).ToString()].ExpLine );
			}
			else
			{
				dispMaxExp = int.Parse( MasterDataCenter.getMasterLevelUp[dispLv.ToString()].ExpLine );
				dispPrevMaxExp = int.Parse( MasterDataCenter.getMasterLevelUp[(dispLv - 1).ToString()].ExpLine );
			}

			int tmp = dispMaxExp - dispPrevMaxExp;
			int exp = PlayerDataCenter.PlayerData.NowExp - dispPrevMaxExp;

			if( exp > tmp ) exp = tmp;

			expText.text = exp + " / " + tmp;

			expGaugeAmount = (float)exp / (float)tmp;
		}

		// The level-up window's UI is shown only after the gauge has finished this sequence.
		manager.ShowUI();
	}

	//ステータスの更新
	public void UpdateUI()
	{
		// Gold and orb labels always refresh. The level and experience part is skipped while
		// LvUpFlg is set, leaving the gauge to EffectLvUpAnim.
		PlayerData pd = PlayerDataCenter.PlayerData;

		//UI更新
		if( coinText != null ) coinText.text = PlayerDataCenter.PlayerData.Gold.ToString();
		if( crystalText != null ) crystalText.text = PlayerDataCenter.PlayerData.Orb.ToString();

		//レベルアップしているならここから先の処理はしない
		if( PlayerDataCenter.PlayerData.LvUpFlg )
		{
			return;
		}

		dispExp = PlayerDataCenter.PlayerData.NowExp;
		dispLv = PlayerDataCenter.PlayerData.Lv;

		if( moveExpList.Count != 0 )
		{
			// Example: NowExp 500 with two pending stars worth 20 and 30 gives dispExp 450, and
			// CalcExpLv then recomputes the level from 450.
			for( int i = 0; i < moveExpList.Count; i++ )
			{
				dispExp -= moveExpList[i].GetComponent<ExpStarObject>().value;
			}
		}

		//レベルを計算しなおす
		dispLv = PlayerDataCenter.PlayerData.CalcExpLv( dispExp );

		// When pending stars put the displayed experience in a different level than the real one,
		// the label and range use the real level, pd.Lv.
		if( pd.Lv != dispLv && !pd.LvUpFlg )
		{
			if( lvText != null ) lvText.text = pd.Lv.ToString();

			dispMaxExp = int.Parse( MasterDataCenter.getMasterLevelUp[(pd.Lv + 1).ToString()].ExpLine );
			dispPrevMaxExp = int.Parse( MasterDataCenter.getMasterLevelUp[(pd.Lv).ToString()].ExpLine );
		}
		else
		{
			if( lvText != null ) lvText.text = dispLv.ToString();

			if( expText != null )
			{
				dispPrevMaxExp = 0;
				dispMaxExp = 0;

				if( MasterDataCenter.getMasterLevelUp.ContainsKey( (dispLv + 1).ToString() ) )
				{
					dispMaxExp = int.Parse( MasterDataCenter.getMasterLevelUp[(dispLv + 1).ToString()].ExpLine );
					dispPrevMaxExp = int.Parse( MasterDataCenter.getMasterLevelUp[(dispLv).ToString()].ExpLine );
				}
				else
				{
					dispMaxExp = int.Parse( MasterDataCenter.getMasterLevelUp[dispLv.ToString()].ExpLine );
					dispPrevMaxExp = int.Parse( MasterDataCenter.getMasterLevelUp[(dispLv - 1).ToString()].ExpLine );
				}
			}
		}

		int tmp = dispMaxExp - dispPrevMaxExp;
		int exp = dispExp - dispPrevMaxExp;

		if( exp > tmp ) exp = tmp;

		expText.text = exp + " / " + tmp;

		expGaugeAmount = (float)exp / (float)tmp;

		// タイムセールバナーの表示を変更する
		int endTime = 0;
		// Only the hide case is handled here: the time sale banner is hidden when IsBuyOrbEvent
		// reports no event. This method never shows that banner.
		if( !PurchaseManager.IsBuyOrbEvent( out endTime ) )
			CommonFunc.getUIController().ShowTimeSaleBanner( false, endTime );

		// ビギナーセールバナーの表示を変更する
		CommonFunc.getUIController().ShowBeginnerSaleBanner( PurchaseManager.IsBuyOrbKeyQuest(), PurchaseManager.GetBuyOrbKeyQuestEndTime() );
	}

	void Update()
	{
		//待ち時間ゲージがある間はセールバナーのタッチを無効にする
		if( tran.FindChild( "WaitTimeGauge" ) )
		{
			// While a child named WaitTimeGauge exists under this object, both sale banners ignore
			// touches. Their colliders are re-enabled on the first frame it is gone.
			begginnerCollider.enabled = false;
			timeSaleCollider.enabled = false;
		}
		else
		{
			begginnerCollider.enabled = true;
			timeSaleCollider.enabled = true;
		}

		//レベルゲージ管理
		if( expGauge.fillAmount != expGaugeAmount )
		{
			expGaugeFlash.gameObject.SetActive( true );
			// The fill only ever increases by expGaugeMoveSpeed. When the target is below the
			// current fill, the overshoot clamp below drops it to the target in one frame. The
			// flash sprite mirrors the gauge while it moves and is hidden once they match.
			expGauge.fillAmount += expGaugeMoveSpeed;
			expGaugeFlash.fillAmount = expGauge.fillAmount;

			if( expGauge.fillAmount > expGaugeAmount )
			{
				expGauge.fillAmount = expGaugeAmount;
				expGaugeFlash.fillAmount = expGaugeAmount;
			}

			// Reaching 1.0 wraps the bar to 0 when a next level exists. At the top level, the bar
			// and the target are both pinned at 1.
			if( expGauge.fillAmount >= 1.0f )
			{
				if( MasterDataCenter.getMasterLevelUp.ContainsKey( (PlayerDataCenter.PlayerData.Lv + 1).ToString() ) )
				{
					expGauge.fillAmount = 0.0f;
					expGaugeFlash.fillAmount = 0.0f;
					expText.text = "0 / " + (dispMaxExp - dispPrevMaxExp);
				}
				else
				{
					expGauge.fillAmount = 1.0f;
					expGaugeFlash.fillAmount = 1.0f;
					expGaugeAmount = 1.0f;
					expText.text = (dispMaxExp - dispPrevMaxExp) + " / " + (dispMaxExp - dispPrevMaxExp);
				}
			}

			// The number follows the animated fill. The level is parsed back from lvText, and the
			// text shows round(gap × flash fill), so a gap of 150 at fill 0.4 reads "60 / 150".
			// lvText must therefore hold an integer.
			int lv = (int.Parse( lvText.text ));

			if( MasterDataCenter.getMasterLevelUp.ContainsKey( (lv + 1).ToString() ) )
			{
				dispMaxExp = int.Parse( MasterDataCenter.getMasterLevelUp[(lv + 1).ToString()].ExpLine );
				dispPrevMaxExp = int.Parse( MasterDataCenter.getMasterLevelUp[(lv).ToString()].ExpLine );
				int tmp = Mathf.RoundToInt( (dispMaxExp - dispPrevMaxExp) * expGaugeFlash.fillAmount );

				expText.text = tmp + " / " + (dispMaxExp - dispPrevMaxExp);
			}
		}
		else
		{
			if( expGaugeFlash != null )
				expGaugeFlash.gameObject.SetActive( false );
		}

		//倉庫ゲージ管理
		UpdateStorageGauge();

		// 仲良しゲージ
		if( heartGaugeMoveFlg )
		{
			// The heart fill rises until it passes the target, which stops the motion. Each pass
			// of 1.0 resets it to 0 and lowers the target by 1. Example: starting at 0.5 with
			// target 1.3, it wraps at 1.0, the target becomes 0.3, and it stops at 0.3.
			heartGauge.fillAmount += heartGaugeMoveSpeed;

			if( heartGauge.fillAmount > heartGaugeAmount )
			{
				heartGauge.fillAmount = heartGaugeAmount;
				heartGaugeMoveFlg = false;
			}

			if( heartGauge.fillAmount >= 1.0f )
			{
				heartGauge.fillAmount = 0.0f;
				heartGaugeAmount--;
			}
		}

		// Countdowns run only while their banner is active. Each update can hide its own banner
		// when time runs out.
		if( beginnerSaleObj.activeSelf ) {
			UpdateBeginnerSaleTime();
		}
		if( timeSaleObj.activeSelf ) {
			UpdateTimeSaleTime();
		}
	}

	//倉庫ゲージ管理
	void UpdateStorageGauge()
	{
		// Sums Count from children named EffectItem that carry an EffectItem or
		// EffectQuestClearPayment component.
		int stateCount = 0;
		bool KindStorage = false;
		foreach( Transform child in tran )
		{
			if( child.name == "EffectItem" )
			{
				if( child.GetComponent<EffectItem>() != null ) {
					stateCount += child.GetComponent<EffectItem>().Count;
					string itemId = child.GetComponent<EffectItem>().ItemId;
					// Any counted item whose master Kind is not "0" switches the gauge to storage.
					// The silo is shown only when every counted item has Kind "0".
					if( MasterDataCenter.getMasterItem[itemId].Kind != "0" ) {
						KindStorage = true;
					}
				}
				else if( child.GetComponent<EffectQuestClearPayment>() != null ) {
					stateCount += child.GetComponent<EffectQuestClearPayment>().Count;
					string itemId = child.GetComponent<EffectQuestClearPayment>().ItemId;
					if( MasterDataCenter.getMasterItem[itemId].Kind != "0" ) {
						KindStorage = true;
					}
				}
			}
		}

		int max = 0;
		int count = 0;
		if( stateCount != 0 )
		{
			// Each frame with pending items restores one full second of display time.
			hideStorageTime = 1.0f;
			if( KindStorage ) {
				StorageIcon.SetActive( true );
				SiloIcon.SetActive( false );
				storageText.text = string.Format( LocalizeManager.LoadText( "STORAGETEXT_0" ) );
				max = PlayerDataCenter.PlayerItemData.StorageMax;
				// The pending count is subtracted from the stored total, so 40 stored with 3
				// pending shows "37 / max".
				count = PlayerDataCenter.PlayerItemData.GetStorageItemCount() - stateCount;

			}else {
				StorageIcon.SetActive( false );
				SiloIcon.SetActive( true );
				storageText.text = string.Format( LocalizeManager.LoadText( "GRANARYTEXT_0_GranaryTitle" ) );
				max = PlayerDataCenter.PlayerItemData.SiloMax;
				count = PlayerDataCenter.PlayerItemData.GetSiloItemCount() - stateCount;
			}

			storageCountLabel.text = count + " / " + max;

			storageSlider.value = (float)count / max;

			storageGauge.SetActive( true );
			return;
		}

		else if( storageGauge.activeSelf )
		{
			// With nothing pending, the gauge keeps showing live totals for whichever icon is
			// active. It hides once hideStorageTime runs out, and the panel depth is reset to 0 on
			// hide.
			hideStorageTime -= Time.deltaTime;
			if( StorageIcon.activeSelf == true ){
				max = PlayerDataCenter.PlayerItemData.StorageMax;
				count = PlayerDataCenter.PlayerItemData.GetStorageItemCount();
			}else {
				max = PlayerDataCenter.PlayerItemData.SiloMax;
				count = PlayerDataCenter.PlayerItemData.GetSiloItemCount();
			}
			storageCountLabel.text = count + " / " + max;

			storageSlider.value = (float)count / max;
			if( hideStorageTime <= 0.0f )
			{
				storageGauge.SetActive( false );
				storageGauge.GetComponent<UIPanel>().depth = 0;
			}
		}
	}

	public void MoveStartExp( GameObject obj )
	{
		// Must be paired with MoveEndExp for the same object, or UpdateUI keeps subtracting its
		// value.
		moveExpList.Add( obj );
	}

	public void MoveEndExp( GameObject obj )
	{
		// Removes the object from the pending list, then UpdateUI recomputes the displayed
		// experience now that it counts again.
		for( int i = 0; i < moveExpList.Count; i++ )
		{
			if( moveExpList[i] == obj )
			{
				moveExpList.RemoveAt( i );
			}
		}

		//LVを更新する
		UpdateUI();
	}

	//前のシーンに戻る
	public void OnBackScene()
	{
		//海、仔竜の場所マップの場合の移動処理
		if( CommonFunc.mysteryMeterMoveFlg ) CommonFunc.mysteryMeterMoveFlg = false;

		// Only these area scenes can be returned to. Any other previous scene name, or null, leads
		// to AreaHome.
		List<string> scenes = new List<string>
			{
				"AreaHome", "AreaForest", "AreaTown", "AreaMine", "AreaBeach", "AreaRemains"
			};

		//前に戻れるシーンかどうかの判定
		if( scenes.Contains( CommonFunc.prevSceneName ) )
		{
			CommonFunc.SceneChange( CommonFunc.prevSceneName );
			return;
		}
		else
		{
			CommonFunc.SceneChange( "AreaHome" );
			return;
		}
	}

	public void ShowNewItemLabel()
	{
		//タイトルではまだデータがないので落とさない
		if( Application.loadedLevelName == "Title" )
		{
			return;
		}

		//ゲームシーンの場合は新着を表示する
		int newCount = PlayerDataCenter.ShopData.ShopNewCount;

		if( newCount == 0 )
		{
			// With zero new items, the label's parent is hidden as a whole. Otherwise the count is
			// written and the parent shown.
			newLabelObj.transform.parent.gameObject.SetActive( false );
		}
		else
		{
			newLabelObj.GetComponent<UILabel>().text = newCount.ToString();
			newLabelObj.transform.parent.gameObject.SetActive( true );
		}
	}

	//UIアニメーターを削除する
	public void EndUIAnimation()
	{
		// Removes the Animator component itself, so this object has no UI animation afterwards.
		Destroy( GetComponent<Animator>() );
	}

	public void GoHome()
	{
		NetworkManager.UpdateFriendList();

		// FavoriteClick only changes local state; the change is sent here. A friend is added when
		// turned on but not stored, and removed when turned off but stored. Add failures are only
		// logged, and the visit state is cleared before AreaHome loads.
		if( _isFavo )
		{
			if( !_friendData.Favorite )
			{
				FriendDataCenter.AddFriend( _friendData, ( b ) => { if( !b ) { Debug.LogError( "Friend Add Error" ); } } );
			}
		}
		else
		{
			if( _friendData.Favorite )
			{
				FriendDataCenter.RemoveFriend( _friendData );
			}
		}
		CommonFunc.islandKind = CommonConst.IslandKind.MY_ISLAND;
		CommonFunc.visitFriendData = null;
		CommonFunc.SceneChange( "AreaHome" );
	}

	public void SetFriendUIData()
	{
		// Must run before FavoriteClick, LikeClick or GoHome, which use the cached data and button
		// sprites. The like count and like state arrive through callbacks, so those labels update
		// whenever the callbacks return.
		_friendData = CommonFunc.visitFriendData;
		transform.FindChild( "Anchor_TopCenter/FriendData/LevelBg/Level" ).GetComponent<UILabel>().text = FriendDataCenter.getPlayerData.Lv.ToString();
		transform.FindChild( "Anchor_TopCenter/FriendData/IslandPlate/IslandName" ).GetComponent<UILabel>().text = CommonFunc.visitFriendData.IslandName;
		_likeCounter = transform.FindChild( "Anchor_TopCenter/FriendData/LikeCount" ).GetComponent<UILabel>();
		_likeButton = transform.FindChild( "Anchor_TopCenter/FriendData/LikeBtn" ).GetComponent<UISprite>();
		_favoButton = transform.FindChild( "Anchor_TopCenter/FriendData/FavoriteBtn" ).GetComponent<UISprite>();

		if( !string.IsNullOrEmpty( CommonFunc.visitFriendData.FacebookIconUrl ) )
		{
			Action<bool, Texture2D> response = AttachIcon;

			FriendDataCenter.GetFacebookIcon( CommonFunc.visitFriendData.FacebookIconUrl, response );
		}

		// お気に入り追加されているかどうか確認+表示
		if( _friendData.Favorite )
		{
			_isFavo = true;
			// The sprite variants differ by '0' and '1' in their names. Replace changes every such
			// character in the name.
			_favoButton.spriteName = _favoButton.spriteName.Replace( '0', '1' );
		}

		FriendDataCenter.GetLikeCount( _friendData, i =>
		{ 
			_likeCount = i;
			// The "D" format writes the count as a plain integer.
			_likeCounter.text = i.ToString( "D" );
		} );

		FriendDataCenter.isLike( _friendData, b =>
		{
			_isLike = b;
			if( b )
			{
				_likeButton.spriteName = _likeButton.spriteName.Replace( '0', '1' );
			}
		} );

	}

	public void AttachIcon( bool flg, Texture2D tex )
	{
		if( flg )
		{
			// The icon texture is applied only when the callback reports success.
			transform.FindChild( "Anchor_TopCenter/FriendData/Texture" ).GetComponent<UITexture>().mainTexture = tex;
		}
	}

	public void FavoriteClick()
	{
		// 押下処理
		if( !_isFavo )
		{
			// Only the local flag and sprite change here; nothing is stored until GoHome.
			_favoButton.spriteName = _favoButton.spriteName.Replace( '0', '1' );
			_isFavo = true;
		}
		else
		{
			_favoButton.spriteName = _favoButton.spriteName.Replace( '1', '0' );
			_isFavo = false;
		}
	}

	public void LikeClick()
	{
		//フレンド紹介シーケンス中ははいけない
		if( !CommonFunc.SystemOpenCheckSystem( "6010300005" ) ) return;

		// A like is one-way: once _isLike is true, further taps do nothing. The flag, sprite and
		// count change only after Like's callback reports success.
		if( !_isLike )
		{
			FriendDataCenter.Like( _friendData, b =>
			{
				if( b )
				{
					_isLike = true;
					_likeButton.spriteName = _likeButton.spriteName.Replace( '0', '1' );
					_likeCount++;
					_likeCounter.text = _likeCount.ToString();
				}
			} );
		}
	}

	IEnumerator SetFrineDataInit()
	{
		yield return null;
	}

	/// <summary>
	/// 仲良し度をアイコンに表示する
	/// </summary>
	/// <param name="charaId">相手キャラID</param>
	/// <param name="prevValue">変更前</param>
	/// <param name="maxValue">変更後</param>
	public void ShowFriendHeart( string charaId, float prevValue, float maxValue )
	{
		// The icon name drops "Char" from the id, so "Char12" becomes "icon_custom_12_001".
		heartIcon.spriteName = "icon_custom_" + charaId.Replace( "Char", string.Empty ) + "_001";
		heartGauge.fillAmount = prevValue;
		heartTran.gameObject.SetActive( true );

		// The gauge first shows prevValue, and MoveHeart sets the target after 2 seconds. The
		// heart is hidden 5 seconds after this call, whatever the gauge's progress.
		StartCoroutine( MoveHeart( maxValue ) );
		Invoke( "HideFriendHeart", 5.0f );
	}

	IEnumerator MoveHeart( float maxValue )
	{
		yield return new WaitForSeconds( 2.0f );

		//仲良しゲージが増える
		heartGaugeMoveFlg = true;

		//とれるハートの数を変更しておく
		heartGaugeAmount = maxValue;
	}

	public void HideFriendHeart()
	{
		heartTran.gameObject.SetActive( false );
	}

	public void ShowAchive()
	{
		//実績項目表示中は下の処理はしない
		if( showAchieveFlg )
			return;

		//アチーブメント獲得情報が入っている場合
		if( CommonFunc.waitAchieveReward.Count > 0 )
		{
			// Shows the first queued achievement. showAchieveFlg blocks re-entry while a pop-up is
			// on screen, and AchieveAnim calls back here for the next entry.
			string id = ( (int)CommonFunc.waitAchieveReward[0] ).ToString();

			MasterAchievement data = MasterDataCenter.getMasterAchievement[id];

			// The highest tier whose Condition the count meets picks the text. For example, a
			// count of 5 with conditions 1, 3 and 10 selects Text2.
			MasterAchievementText text = null;

			//実績数の取得
			int num = PlayerDataCenter.GetAchieveData( id ).Count;

			//文言取得する場合の処理
			if( num >= int.Parse( data.Condition3 ) ) text = MasterDataCenter.getMasterAchievementText[data.Text3];
			else if( num >= int.Parse( data.Condition2 ) ) text = MasterDataCenter.getMasterAchievementText[data.Text2];
			else if( num >= int.Parse( data.Condition1 ) ) text = MasterDataCenter.getMasterAchievementText[data.Text1];

			achieveCharSprite.spriteName = "icon_custom_" + data.CharId.Replace( "Char", string.Empty ) + "_001";
			achieveTitleLabel.text = text.Title;
			achieveDetailLabe.text = "クリアおめでとう！";

			StartCoroutine( AchieveAnim() );
		}
	}

	IEnumerator AchieveAnim()
	{
		showAchieveFlg = true;
		achieveObj.SetActive( true );

		achieveTween.PlayForward();
		// Rewinding between the two PlayForward calls makes the pop-up slide in from its start
		// position even after a previous reverse run.
		achieveTween.ResetToBeginning();

		achieveTween.PlayForward();

		// Stays on screen 2.5 s, then allows 0.5 s for the reverse slide before hiding.
		yield return new WaitForSeconds( 2.5f );
		achieveTween.PlayReverse();

		yield return new WaitForSeconds( 0.5f );
		showAchieveFlg = false;
		achieveObj.SetActive( false );

		//アチーブメント獲得情報から消去する
		CommonFunc.waitAchieveReward.RemoveAt( 0 );
		// The shown entry was removed just above, and the next one starts right away if any
		// remain.
		if( CommonFunc.waitAchieveReward.Count > 0 ) ShowAchive();
	}

	public void ShowTimeSaleBanner( bool flg, int endTime )
	{
		// Both banner methods ignore calls while MysteryProgress is below 7, leaving the banners
		// as they are.
		if( PlayerDataCenter.PlayerData.MysteryProgress < 7 ) return;

		if( flg )
		{
			timeSaleEndTime = endTime;

			// 上げる
			if( beginnerSaleObj.activeSelf ) {
				// The beginner banner sits at -543 while the time sale banner is visible and at
				// -368 otherwise. ShowBeginnerSaleBanner and UpdateTimeSaleTime use the same two
				// positions.
				beginnerSaleObj.transform.SetLocalPositionY( -543f );
			}
		}
		else
		{
			// 下げる
			if( beginnerSaleObj.activeSelf ) {
				beginnerSaleObj.transform.SetLocalPositionY( -368f );
			}
		}

		timeSaleObj.SetActive( flg );
	}

	public void ShowBeginnerSaleBanner( bool flg, int endTime )
	{
		if( PlayerDataCenter.PlayerData.MysteryProgress < 7 ) return;
		if( flg ) {
			// The end time is stored only when showing, and hiding leaves it unchanged.
			// UpdateBeginnerSaleTime counts down from it.
			begginnerSaleEndTime = endTime;
			// 下げる
			if( timeSaleObj.activeSelf ) {
				beginnerSaleObj.transform.SetLocalPositionY( -543f );
			} else {
				beginnerSaleObj.transform.SetLocalPositionY( -368f );
			}
		}
		beginnerSaleObj.SetActive( flg );
	}

	public void ShowSale()
	{
		// Touch回数が2以上は何もしない
		if( Input.touchCount > 1 )
			return;

		// チュートリアルは何もしない
		if( CommonFunc.TutorialNo != null )
		{
			// Tutorials get a beep and no window. The checks below also block the window during
			// multi-touch, with a menu open, in the listed game states, and while loading.
			SoundManager.Instance.PlaySe( SoundManager.SeName.BEEP, 1.0f, 1.0f );
			return;
		}

		// ショップ関連
		if( menuOpenFlg || shopMenuOpenFlg )
			return;
		if( CommonFunc.gameState == CommonFunc.GameState.MOVE_ITEM )
			return;
		if( CommonFunc.gameState == CommonFunc.GameState.EFFECT_OVERRAY )
			return;
		if( CommonFunc.gameState == CommonFunc.GameState.EVENT )
			return;
		if( CommonFunc.gameState == CommonFunc.GameState.FISING )
			return;
		if( CommonFunc.isLoad )
			return;

		GameObject obj = CommonFunc.CreateWindow( "Prefabs/Common/Window/SaleWindow", "SaleWindow", SoundManager.SeName.WindowOpen, true );
		// The time sale window receives the stored end time, the event's sell id and buy count,
		// and a localized text filled with orb count and price. The last two strings are empty.
		obj.GetComponent<SaleWindowManager>().SetData( SaleWindowManager.SaleKind.TIME_SALE,
																									 timeSaleEndTime,
																									 PurchaseManager.GetBuyOrbEventSellId(),
																									 PurchaseManager.GetBuyOrbEventBuyCount(),
																									 string.Format( LocalizeManager.LoadText( "CHARGETEXT_7_EventSaleText" ), PurchaseManager.GetBuyOrbEventOrbNum(), PurchaseManager.GetBuyOrbEventPrice() ),
																									 string.Empty,
																									 string.Empty );

		// 購入可能かどうかを確認して年齢確認・設定画面を出す
		if( !PurchaseManager.CanMakePayments() ) {	// 設定確認へ
			// Devices that cannot make payments get the settings notice. Others get the age
			// confirmation, whose form depends on IsDispBillingAmountWindow.
			obj.GetComponent<SaleWindowManager>().ShowSettingAnounce();
		} else {	// 年齢確認へ
			obj.GetComponent<SaleWindowManager>().ShowAgeConfirm( PurchaseManager.IsDispBillingAmountWindow() );
		}
	}

	public void ShowBeginnerSale()
	{
		// Touch回数が2以上は何もしない
		if( Input.touchCount > 1 )
			return;

		// チュートリアルは何もしない
		if( CommonFunc.TutorialNo != null )
		{
			SoundManager.Instance.PlaySe( SoundManager.SeName.BEEP, 1.0f, 1.0f );
			return;
		}

		// ショップ関連
		if( menuOpenFlg || shopMenuOpenFlg )
			return;
		if( CommonFunc.gameState == CommonFunc.GameState.MOVE_ITEM )
			return;
		if( CommonFunc.gameState == CommonFunc.GameState.EFFECT_OVERRAY )
			return;
		if( CommonFunc.gameState == CommonFunc.GameState.EVENT )
			return;
		if( CommonFunc.gameState == CommonFunc.GameState.FISING )
			return;
		if( CommonFunc.isLoad )
			return;

		GameObject obj = CommonFunc.CreateWindow( "Prefabs/Common/Window/SaleWindow", "SaleWindow", SoundManager.SeName.WindowOpen, true );
		// Same flow as ShowSale with the beginner sale's data; the text also takes the bonus item
		// name.
		obj.GetComponent<SaleWindowManager>().SetData( SaleWindowManager.SaleKind.BEGINNER_SALE,
																									 begginnerSaleEndTime,
																									 PurchaseManager.GetBuyOrbKeyQuestSellId(),
																									 PurchaseManager.GetBuyOrbKeyQuestBuyCount(),
																									 string.Format( LocalizeManager.LoadText( "CHARGETEXT_12_KeyQuestSaleText" ), PurchaseManager.GetBuyOrbKeyQuestOrbNum(), PurchaseManager.GetBuyOrbKeyQuestPrice(), PurchaseManager.GetBuyOrbKeyQuestBonusItemName() ),
																									 string.Empty,
																									 string.Empty );

		// 購入可能かどうかを確認して年齢確認・設定画面を出す
		if( !PurchaseManager.CanMakePayments() ) {	// 設定確認へ
			obj.GetComponent<SaleWindowManager>().ShowSettingAnounce();
		} else {	// 年齢確認へ
			obj.GetComponent<SaleWindowManager>().ShowAgeConfirm( PurchaseManager.IsDispBillingAmountWindow() );
		}
	}

	void UpdateTimeSaleTime()
	{
		// Remaining seconds to the stored end time. At 0 or below, the banner hides itself and the
		// beginner banner moves back to -368.
		int time = timeSaleEndTime - CommonFunc.GetNowTime();
		if( time > 0 ) {
			timeSaleTimeLabel.text = CommonFunc.GetTimeDayString( time );

		} else {
			if( beginnerSaleObj.activeSelf ) {
				beginnerSaleObj.transform.SetLocalPositionY( -368f );

			}
			timeSaleObj.SetActive( false );
		}
	}

	void UpdateBeginnerSaleTime()
	{
		// Same countdown for the beginner banner, which hides itself once the time is up.
		int time = begginnerSaleEndTime - CommonFunc.GetNowTime();
		if( time > 0 ) {
			begginnerSaleTimeLabel.text = CommonFunc.GetTimeDayString( time );
		} else {
			beginnerSaleObj.SetActive( false );
		}
	}
}
