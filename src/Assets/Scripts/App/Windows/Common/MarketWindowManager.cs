/*
 * Builds the market window, which shows either the player's own store or the shopping street as a
 * grid of ten shelf slots. ShowStoreData picks the path from marketKind: the store path sets the
 * coin UI and backgrounds, then ShopMarketStore finds the active event, works out how many shelves
 * the player's level unlocks, and fills empty slots in three passes (daily, event, normal) through
 * SelectStoreItem and SelectEventStoreItem, which write into the player's store data list. The
 * street path builds shelves from the street data only. Switching kinds sets changeMarketFlg and
 * closes this window, and OnFadeOutComplete then opens a new window with the other kind.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// マーケット画面.
/// </summary>
public class MarketWindowManager : WindowBase
{
	/// <summary>
	/// マーケット種別.
	/// </summary>
	public enum MarketKind
	{
		STORE,				// お店
		STREET_MARKET,		// 商店街
	}

	/// <summary>
	/// マーケットのレアガチャ種別.
	/// </summary>
	private enum MarketRareId
	{
		/// <summary>
		/// The integer values 0, 1 and 2 are compared with the parsed Rare field of master entries,
		/// and their string forms are the keys of the rate table that GetRare reads.
		/// </summary>
		NORMAL,				// 通常
		RARE,				// レア
		SUPER_RARE,			// スーパーレア
	}

	public UILabel storeNameLabel;														/// ストア名表示ラベル.
	public UILabel storeChangeBtnLabel;													/// 変更ボタンの文言設定.
	public UILabel playerCoinLabel;														/// プレイヤーの所持コインのラベル.
	public UISprite[] eventBannerSpriteList;											/// イベントバナーのスプライト.
	public UIGrid storeGrid;															/// アイテム格納グリッド.
	public GameObject bgStore;															/// ストア背景.
	public GameObject bgStreet;															/// ストリート背景.
	public Transform goldTran;															/// ゴールドの位置調整用.
	/// <summary>
	/// Selects the branch in ShowStoreData, and OnFadeOutComplete copies it to the replacement
	/// window.
	/// </summary>
	public MarketKind marketKind;														/// マーケット種別.

	/// <summary>
	/// 各ストア用フィールド.
	/// </summary>
	private List<MarketStoreData>								playerMarketStoreData;	/// プレイヤーが所持しているストアデータ.
	/// <summary>
	/// Keyed by store item id; each entry carries seven weekday flags ("1" means available that
	/// day), a rarity and the count rates used by SelectStoreItem.
	/// </summary>
	private Dictionary<string, MasterMarketStoreItemList >		masterMarketStoreItemList;																				/// ストア内に並ぶアイテムのデータ.
	/// <summary>
	/// Only the keys are read when drawing event items; the value holds the parsed rate of the
	/// item's rarity.
	/// </summary>
	private Dictionary< string, int >							eventItemIdList;				/// ストア内のイベントアイテムのリスト.
	/// <summary>
	/// Stays null until ShopItemListUpdate runs; SelectStoreItem treats null as the signal to build
	/// both item lists.
	/// </summary>
	private List<string>										dailyItemIdList;				/// ストア内のデイリーアイテムのリスト.
	private List<string>														normalItemIdList;				/// ストア内の通常アイテムのリスト.
	private List<string>														eventList;						/// 開催中のイベント分のリスト.
	private string																eventId;						/// 開催中のイベントのID.
	/// <summary>
	/// Once set by ChangeStore, later calls to ChangeStore, ShowBanner and AddGold return early,
	/// and OnFadeOutComplete opens a replacement window.
	/// </summary>
	private bool																changeMarketFlg;				/// マーケットを切り替え時のフラグ.

	/// <summary>
	/// 各ストリート用フィールド.
	/// </summary>
	private BoxCollider														bgBoxCollider;					/// 背景当たり判定.
	/// <summary>
	/// Set on the first CloseWindow call, before the tutorial check, so any later call returns at
	/// once.
	/// </summary>
	public bool																isClose;						/// 二重で閉じるのを防ぐためのフラグ.

	// Use this for initialization.
	private void Awake()
	{
		// DoUpdate turns this collider back on once no CommonScrollWindow remains under the UI
		// root.
		bgBoxCollider = transform.FindChild ("BgCommon").GetComponent<BoxCollider>();	//背景当たり判定.

		// Starts empty so the Count checks in the display methods work even when the event system
		// check fails and the list is never replaced.
		eventList = new List< string >();

		//ストアデータの取得.
		playerMarketStoreData = PlayerDataCenter.GetMarketStoreData();
		//マスターにあるストアアイテムのリストを取得.
		masterMarketStoreItemList = MasterDataCenter.getMasterMarketStoreItemList;

		eventItemIdList = null;	//ストア内のイベントアイテムのリスト初期化.

		// Leaving this null makes the first SelectStoreItem call build the daily and normal lists.
		dailyItemIdList = null;	//ストア内のデイリーアイテムのリスト初期化.

		normalItemIdList = null;	//ストア内の通常アイテムのリスト初期化.
		
		//ストアアイテムのリセット.
		CommonFunc.ResetMarketItem ();
	}

	/// <summary>
	/// ショップアイテムを更新する.
	/// </summary>
	public void ShopItemListUpdate()
	{
		// Both lists are recreated on each call, so a rebuild drops the earlier classification.
		dailyItemIdList = new List<string>();;

		normalItemIdList = new List< string >();

		//デイリーのアイテムか判定.
		foreach(string id in masterMarketStoreItemList.Keys)
		{
			System.DayOfWeek weekNow = NetworkManager.GetNetworkDayOfWeekNow();
			// An item flagged "1" on all seven days goes to the normal list; otherwise it is daily
			// only if today's flag is "1", and any other item goes to neither list. Example: Mon
			// and Wed flagged, today Wednesday gives daily, today Tuesday gives nothing.
			if( masterMarketStoreItemList[ id ].Mon == "1" && //月曜日
			   	masterMarketStoreItemList[ id ].Tue == "1" && //火曜日.
			   	masterMarketStoreItemList[ id ].Wed == "1" && //水曜日.
			   	masterMarketStoreItemList[ id ].Thu == "1" && //木曜日.
			   	masterMarketStoreItemList[ id ].Fri == "1" && //金曜日.
			   	masterMarketStoreItemList[ id ].Sat == "1" && //土曜日.
			   	masterMarketStoreItemList[ id ].Sun == "1" )   //日曜日.
			{
				normalItemIdList.Add( id );										//通常ガチャに入れる.
			}
			else if( ( weekNow == System.DayOfWeek.Monday &&    masterMarketStoreItemList[ id ].Mon == "1"  ) ||
			         ( weekNow == System.DayOfWeek.Tuesday &&   masterMarketStoreItemList[ id ].Tue == "1"  ) ||
			         ( weekNow == System.DayOfWeek.Wednesday &&	masterMarketStoreItemList[ id ].Wed == "1" ) ||
			         ( weekNow == System.DayOfWeek.Thursday && 	masterMarketStoreItemList[ id ].Thu == "1" ) ||
			         ( weekNow == System.DayOfWeek.Friday &&    masterMarketStoreItemList[ id ].Fri == "1" ) ||
			         ( weekNow == System.DayOfWeek.Saturday && 	masterMarketStoreItemList[ id ].Sat == "1" ) ||
			         ( weekNow == System.DayOfWeek.Sunday && 	masterMarketStoreItemList[ id ].Sun == "1" ) )
			{
				dailyItemIdList.Add( id );
			}
		}
	}

	/// <summary>
	/// 抽選結果を取得.
	/// </summary>
	/// <returns>The rare.</returns>
	public int GetRare()
	{
		// Two independent rolls on 0..99. With a super rare rate of 5 and a rare rate of 20: super
		// rare 5%, rare 0.95 × 0.20 = 19%, normal 76%. A rate of 0 never hits and a rate of 100
		// always does.
		int getRareNum = (int)MarketRareId.NORMAL;
		int rand = Random.Range( 0, 100 );
		if( rand < int.Parse( MasterDataCenter.getMasterMarketStoreRate[ ( (int)MarketRareId.SUPER_RARE ).ToString() ].Rate ) )//金確率内.
		{
			getRareNum = (int)MarketRareId.SUPER_RARE;
		}
		else																												    	//規定外なら.
		{
			// The rare roll happens only after the super rare roll has missed.
			rand = Random.Range( 0, 100 );
			
			if( rand < int.Parse( MasterDataCenter.getMasterMarketStoreRate[ ( (int)MarketRareId.RARE ).ToString() ].Rate ) ) //金確率内.
			{
				getRareNum = (int)MarketRareId.RARE;																			//金確率
				
			}
		}
		
		return getRareNum;
	}

	/// <summary>
	/// マーケットストア表示
	/// </summary>
	void ShopMarketStore()
	{
		//マーケット名表示.
		storeNameLabel.text = string.Format( LocalizeManager.LoadText( "MARKETSYSTEMTEXT_0_MarketTitle" ), PlayerDataCenter.PlayerData.Name );

		//変更ボタン文言設定.
		storeChangeBtnLabel.text = LocalizeManager.LoadText( "MARKETSYSTEMTEXT_2_MarketButtonMyshop" );

		// Cleared on every display so a stale event id is not reused when no event is active now.
		eventId = null;	//イベントID初期.

		//イベントの有無チェック.
		if( CommonFunc.SystemOpenCheckSystem( "6010200047" ) == true )						//イベントシステンチェック.
		{
			// When the event system is closed, eventList keeps its earlier contents, which are
			// empty unless a previous call filled them.
			eventList = CommonFunc.GetMarketStoreEvent();									//エベントリスト作成.
		}
		if( eventList.Count != 0 )				//イベントリスト分あれば.
		{
			// Only the first event in the list is used.
			eventId = eventList[ 0 ];			//とりあえず最初のイベントを.
			//イベントIDが変更された場合、アイテムを再取得する
			if( !PlayerDataCenter.CheckMarketStoreEventId( eventId ) )
			{
				// The stored event id no longer matches, so every slot is replaced with a new
				// MarketStoreData, discarding the earlier items.
				List<MarketStoreData> playerMarketStoreData = PlayerDataCenter.GetMarketStoreData();
				for( int i = 0; i < playerMarketStoreData.Count; i++ )
				{
					playerMarketStoreData[ i ] = new MarketStoreData();
				}
			}
		}
		else//なければ.
		{
			//イベントIDが変更された場合、アイテムを再取得する
			if( !PlayerDataCenter.CheckMarketStoreEventId( string.Empty ) )
			{
				// Same reset when no event is active, checked against an empty id.
				List<MarketStoreData> playerMarketStoreData = PlayerDataCenter.GetMarketStoreData();
				for( int i = 0; i < playerMarketStoreData.Count; i++ )
				{
					playerMarketStoreData[ i ] = new MarketStoreData();
				}
			}
		}

		//イベント設定.
		if( eventId != null )	//イベントIDがあれば.
		{
			// Rebuilt on each display, so it only ever holds items of the current event.
			eventItemIdList = new Dictionary<string, int>();											//イベントのリスト作成.

			MasterMarketStoreEvent masterMarketStoreEvent = MasterDataCenter.getMasterMarketStoreEvent[ eventId ];
			
			//マスターにあるストアイベントアイテムのリストを取得.
			Dictionary<string, MasterMarketStoreEventItemList> masterEvent = MasterDataCenter.getMasterMarketStoreEventItemList;

			//イベントアイテムの抽選.
			foreach( string key in masterEvent.Keys )
			{
				// Only items whose EventId matches the active event are collected.
				if( masterEvent[ key ].EventId == eventId )	//イベントID一致するものに.
				{
					eventItemIdList.Add( key, int.Parse( MasterDataCenter.getMasterMarketStoreRate[ masterEvent[ key ].Rare ].Rate ) );
				}
			}
			
			//スプライト差し替え.
			eventBannerSpriteList[ 0 ].spriteName = masterMarketStoreEvent.ImgName;
			
			//イベントスプライトを有効にする.
			eventBannerSpriteList[ 0 ].gameObject.SetActive( true );
		}
		else	//イベント無し.
		{
			//イベントスプライトを無効にする.
			eventBannerSpriteList[ 0 ].gameObject.SetActive( false );
		}

		//棚データ取得.
		Dictionary<string, MasterMarketStoreRack> masterRackList = MasterDataCenter.getMasterMarketStoreRack;
		
		//状態によるデータ取得.
		//アイテム並びの状態を取得.
		int marketRackCount = 5;	//アイテムの個数.
		// Both counts are overwritten from the chosen rack below; the initial values are never
		// used.
		int dailyRackCount = 0;		//デイリーのアイテムの個数.
		
		MasterMarketStoreRack selectRackData = null;
		
		//棚の解放判定.
		foreach( string rackId in masterRackList.Keys )
		{
			//解禁レベル.
			if( PlayerDataCenter.PlayerData.Lv >= int.Parse( masterRackList[ rackId ].NeedLv ) )
			{
				// Ends on the last rack in the dictionary's enumeration order whose NeedLv the
				// player meets. If no rack qualifies, selectRackData stays null and the Parse
				// lines below throw.
				selectRackData = masterRackList[ rackId ];
			}
		}
		//解放されたデータの個数を取得.
		marketRackCount = int.Parse( selectRackData.RackCount );
		// Daily slots are the first dailyRackCount indices of the shelf.
		dailyRackCount = int.Parse( selectRackData.DailyRackCount );

		// Cleared if any daily slot already holds something, which stops the normal pass below
		// from giving a rare roll.
		bool isDaily = true;			//デイリー抽選を可能かどうか.
		bool isRare = false;			//レア抽選有り.
		
		//デイリーの抽選.
		for( int i = 0; i < dailyRackCount; i++ )
		{
			// Only slots whose status is NONE are filled; occupied slots keep their item.
			if( (int)playerMarketStoreData[ i ].ItemStatus == (int)CommonConst.MarketItemStatus.NONE ) //何も選択されて無いものだけ.
			{
				// Slot 0 alone gets a rarity roll; every other daily slot draws from normal
				// rarity.
				if( i <= 0 )
				{
					SelectStoreItem( i, GetRare(), true );			//レア抽選.
				}
				else if( i < dailyRackCount ) //デイリーの最大個数まで
				{
					SelectStoreItem( i, (int)MarketRareId.NORMAL, true );			//通常抽選.
				}
			}
			else
			{
				isDaily = false;	//デイリー抽選できない.
			}
		}

		// Reset so the event pass gives its own single rare roll.
		isRare = false;						//レア抽選有り.

		if( eventId != null )				//イベントIDがあれば.
		{
			//イベント抽選.
			for( int i = 0; i < marketRackCount; i++ )
			{
				// Daily slots filled above are no longer NONE, so this pass only fills slots still
				// empty.
				if( (int)playerMarketStoreData[ i ].ItemStatus == (int)CommonConst.MarketItemStatus.NONE ) //何も選択されて無いものだけ.
				{
					if( !isRare )
					{
						isRare = true;													//レア抽選.

						// Only the first empty slot gets a roll. If no open event item has the
						// rolled rarity, the call returns false and the slot stays NONE, so the
						// normal pass can still fill it.
						SelectEventStoreItem( i, GetRare() );			//レア抽選.
					}
					else
					{
						SelectEventStoreItem( i, (int)MarketRareId.NORMAL );			//通常抽選.
					}
				}
			}
		}

		// Reset again so the normal pass can grant one rare roll.
		isRare = false;						//レア抽選有り.

		//通常の抽選.
		for( int i = 0; i < marketRackCount; i++ )
		{
			if( (int)playerMarketStoreData[ i ].ItemStatus == (int)CommonConst.MarketItemStatus.NONE ) //何も選択されて無いものだけ.
			{
				// The rare roll is given once, and only if every daily slot was empty on entry.
				// Example: two daily slots both empty gives isDaily true, so the first empty
				// normal slot calls GetRare.
				if( !isRare && isDaily ) //デイリー抽出あり、レア無し
				{
					isRare = true;							//レア抽出あり
					SelectStoreItem( i, GetRare(), false );	//レア抽選.
				}
				else
				{
					SelectStoreItem( i, (int)MarketRareId.NORMAL, false );	//通常抽選.
				}
			}
		}
		
		//イベント分ならゴールドを決める.
		if( eventId != null )	//イベントIDがあれば.
		{
			// Event prices replace the BuyGold × count price that SetData stored, for every slot
			// now on sale.
			List< MarketStoreData > setPlayerMarketStoreData = PlayerDataCenter.GetMarketStoreData();
			for( int i = 0; i < setPlayerMarketStoreData.Count; i++ )	//アイテム数分.
			{
				MarketStoreData data = setPlayerMarketStoreData[ i ];
				
				if( data.ItemStatus == CommonConst.MarketItemStatus.SELL )	//販売アイテムなら.
				{
					string itemId = data.ItemId;
					
					// The event record is looked up again for each slot on sale.
					MasterMarketStoreEvent masterEvent = MasterDataCenter.getMasterMarketStoreEvent[ eventId ];
					
					//アイテムゴールド分割り当て
					if( masterEvent.ItemId1 == itemId )
					{
						// Price is the event gold times the count. Example: ItemGold1 "30" with
						// count 3 gives 90. An item that matches none of ItemId1 to ItemId5 keeps
						// its earlier price.
						data.Gold = int.Parse( masterEvent.ItemGold1 ) * data.Count;
					}
					else
					if( masterEvent.ItemId2 == itemId )
					{
						data.Gold = int.Parse( masterEvent.ItemGold2 ) * data.Count;
					}
					else
					if( masterEvent.ItemId3 == itemId )
					{
						data.Gold = int.Parse( masterEvent.ItemGold3 ) * data.Count;
					}
					else
					if( masterEvent.ItemId4 == itemId )
					{
						data.Gold = int.Parse( masterEvent.ItemGold4 ) * data.Count;
					}
					else
					if( masterEvent.ItemId5 == itemId )
					{
						data.Gold = int.Parse( masterEvent.ItemGold5 ) * data.Count;
					}
				}
			}
		}
		
		{
			GameObject obj;
			
			// 棚数分回して動的に製作する
			for( int i = 0; i < 10; i++ )
			{
				if( i < marketRackCount )	//アイテムの個数かにん.
				{
					//アイテム生成.
					obj = Instantiate( ResourceManager.Load( "Prefabs/Common/Window/MarketItem" ) ) as GameObject;
					// Setting the parent keeps the world transform, so local scale is reset to one
					// right after.
					obj.transform.parent = storeGrid.transform;
					obj.transform.localScale = Vector3.one;
					
					//状態分データ設定.
					//空き、販売.
					obj.GetComponent< MarketItem >().SetStoreData( i );
				}
				else if( i == marketRackCount )	//開放まで後一個の棚を表示する.
				{
					// If no rack with the next key exists, this slot is not created at all and the
					// grid gets one child fewer.
					if( masterRackList.ContainsKey( ( marketRackCount + 1 ).ToString() ) )	//棚がまだあるなら.
					{
						obj = Instantiate( ResourceManager.Load( "Prefabs/Common/Window/MarketItem" ) ) as GameObject;
						obj.transform.parent = storeGrid.transform;
						obj.transform.localScale = Vector3.one;
						obj.GetComponent< MarketItem >().SetNotifyText( string.Format( LocalizeManager.LoadText( "MARKETSYSTEMTEXT_4_MarketUnlock" ), masterRackList[ ( marketRackCount + 1 ).ToString() ].NeedLv ) );		//テキスト変更.
					}
				}
				else	//開放されていない棚.
				{
					//アイテム生成.
					obj = Instantiate( ResourceManager.Load( "Prefabs/Common/Window/MarketItem" ) ) as GameObject;
					obj.transform.parent = storeGrid.transform;
					obj.transform.localScale = Vector3.one;
					
					
					// An empty notice text leaves the placeholder shelf blank.
					obj.GetComponent< MarketItem >().SetNotifyText( string.Empty );		//空文字列で何もせず消す。
				}
			}
		}
	}


	/// <summary>
	/// 商店街表示.
	/// </summary>
	void ShowMarketStreet()
	{
		//マーケット名表示.
		storeNameLabel.text = LocalizeManager.LoadText( "MARKETSYSTEMTEXT_1_MarketMyshop" );
		
		//変更ボタン文言設定.
		storeChangeBtnLabel.text = LocalizeManager.LoadText( "MARKETSYSTEMTEXT_3_MarketButtonMarket" );

		// The street path never resets the player's slot data on event changes, unlike the store
		// path.
		eventId = null;	//イベントID初期.
		
		//イベントの有無チェック.
		if( CommonFunc.SystemOpenCheckSystem( "6010200048" ) == true )						//イベントシステンチェック.
		{
			eventList = CommonFunc.GetMarketStreetEvent();									//エベントリスト作成.
		}
		if( eventList.Count != 0 )				//イベントリスト分あれば.
		{
			// As in the store path, only the first active event is used.
			eventId = eventList[ 0 ];			//とりあえず最初のイベントを.
		}

		//イベント設定.
		if( eventId != null )	//イベントIDがあれば.
		{
			MasterMarketStreetEvent masterMarketStreetEvent = MasterDataCenter.getMasterMarketStreetEvent[ eventId ];
			
			//スプライト差し替え.
			eventBannerSpriteList[ 0 ].spriteName = masterMarketStreetEvent.ImgName;
			
			//イベントスプライトを有効にする.
			eventBannerSpriteList[ 0 ].gameObject.SetActive( true );
		}
		else	//イベント無し.
		{
			//イベントスプライトを無効にする.
			eventBannerSpriteList[ 0 ].gameObject.SetActive( false );
		}

		//棚データ取得.
		Dictionary< string, MasterMarketStreetRack > masterRackList = MasterDataCenter.getMasterMarketStreetRack;
		
		//状態によるデータ取得.
		//アイテム並びの状態を取得.
		int marketRackCount = 5;	//アイテムの個数.
		MasterMarketStreetRack selectRackData = null;
		
		//棚の解放判定.
		foreach( string rackId in masterRackList.Keys )
		{
			//解禁レベル.
			if( PlayerDataCenter.PlayerData.Lv >= int.Parse( masterRackList[ rackId ].NeedLv ) )
			{
				// The same rule applies: the last qualifying rack in enumeration order is chosen,
				// and none throws below.
				selectRackData = masterRackList[ rackId ];
			}
		}
		//解放されたデータの個数を取得.
		marketRackCount = int.Parse( selectRackData.RackCount );

		{
			GameObject obj;
			
			// 棚数分回して動的に製作する
			for( int i = 0; i < 10; i++ )
			{
				// Unlocked street shelves; marketRackCount comes from the chosen street rack.
				if( i < marketRackCount )	//アイテムの個数かにん.
				{
					//アイテム生成.
					obj = Instantiate( ResourceManager.Load( "Prefabs/Common/Window/MarketItem" ) ) as GameObject;
					obj.transform.parent = storeGrid.transform;
					obj.transform.localScale = Vector3.one;

					//まだ解放されてない商店街の棚にもデータを表示させる
					if( i >= PlayerDataCenter.GetMarketStreetData().Count )
					{
						PlayerDataCenter.GetMarketStreetData().Add( new MarketStreetData() );
					}
					
					//状態分データ設定.
					//空き、販売.
					obj.GetComponent< MarketItem >().SetStreetData( i );
				}
				else if( i == marketRackCount )	//開放まで後一個の棚を表示する.
				{
					// The unlock hint uses the next rack key, as in the store path.
					if( masterRackList.ContainsKey( ( marketRackCount + 1 ).ToString() ) )	//棚がまだあるなら.
					{
						obj = Instantiate( ResourceManager.Load( "Prefabs/Common/Window/MarketItem" ) ) as GameObject;
						obj.transform.parent = storeGrid.transform;
						obj.transform.localScale = Vector3.one;
						obj.GetComponent< MarketItem >().SetNotifyText( string.Format( LocalizeManager.LoadText( "MARKETSYSTEMTEXT_4_MarketUnlock" ), masterRackList[ ( marketRackCount + 1 ).ToString() ].NeedLv ) );		//テキスト変更.
					}
				}
				else	//開放されていない棚.
				{
					//アイテム生成.
					obj = Instantiate( ResourceManager.Load( "Prefabs/Common/Window/MarketItem" ) ) as GameObject;
					obj.transform.parent = storeGrid.transform;
					obj.transform.localScale = Vector3.one;
					
					// The empty notice text leaves the shelf blank.
					obj.GetComponent< MarketItem >().SetNotifyText( string.Empty );		//空文字列で何もせず消す。
				}
			}
		}

		//グリッド整列.
		storeGrid.Reposition();
	}

	/// <summary>
	/// ストアデータの描画.
	/// </summary>
	public void ShowStoreData()
	{
		// Store only: coin UI sits at x 0 with the gold-add button shown; the street path moves it
		// and hides the button.
		if( marketKind == MarketKind.STORE )				//ストアなら.
		{
			//プレイヤーの通貨更新.
			playerCoinLabel.text = PlayerDataCenter.PlayerData.Gold.ToString();
			
			//ゴールドアイコン表示.
			goldTran.SetLocalPositionX( 0.0f );
			
			//有効にする.
			goldTran.transform.FindChild( "BtnGoldAdd" ).gameObject.SetActive( true );
			
			//ストア背景.
			bgStore.SetActive( true );
			
			//商店街背景.
			bgStreet.SetActive( false );
			
			// The grid is repositioned only after every shelf has been instantiated.
			ShopMarketStore();
			
			//グリッド整列.
			storeGrid.Reposition();
		}
		else	//商店街なら.
		{
			// ShowMarketStreet repositions the grid itself.
			ShowStreetData();	//商店街描画.
		}
	}

	/// <summary>
	/// 商店街情報の描画.
	/// </summary>
	public void ShowStreetData()
	{
		//プレイヤーの通貨更新.
		playerCoinLabel.text = PlayerDataCenter.PlayerData.Gold.ToString();
		
		//ゴールドアイコン非表示.
		goldTran.SetLocalPositionX( 50.0f );
		
		//無効にする.
		goldTran.transform.FindChild( "BtnGoldAdd" ).gameObject.SetActive( false );

		//ストア背景.
		bgStore.SetActive( false );
		
		//商店街背景.
		bgStreet.SetActive( true );

		// Coin display and backgrounds are set up before the street shelves are built.
		ShowMarketStreet();
	}


	/// <summary>
	/// 棚にアイテムをセット(イベント)
	/// </summary>
	/// <param name="no">棚No</param>
	public bool SelectEventStoreItem( int no, int rare )
	{
		string itemId = null;
		List<string> enableItemList = new List<string>();

		MasterMarketStoreEventItemList masterData = null;
		// Depends on ShopMarketStore having built eventItemIdList for the active event.
		foreach( string id in eventItemIdList.Keys )
		{
			masterData = MasterDataCenter.getMasterMarketStoreEventItemList[ id ];

			//解放済のアイテムのみ、リストに加える
			if( CommonFunc.SystemOpenCheckItem( id ) && int.Parse( masterData.Rare ) == rare && masterData.EventId == eventId )
			{
				enableItemList.Add( id );
			}
		}
		if( enableItemList.Count > 0 )
		{
			//アイテムIDとアイテム数を決定.
			int random = Random.Range( 0, enableItemList.Count );
			itemId = enableItemList[ random ];
			masterData = MasterDataCenter.getMasterMarketStoreEventItemList[ itemId ];
		}
		else	//アイテムなしならfalseを返して処理を止める
		{
			// No candidate leaves the slot untouched, so its status stays NONE.
			return false;
		}
		
		//個数を抽選.
		int count = 1;	//個数.
		// Each tier is a fresh roll checked from 5 down to 2. Example: Count5Rate 10 and
		// Count4Rate 20 give 5 items at 10% and 4 items at 0.9 × 0.2 = 18%. If every tier misses,
		// the count stays 1.
		if( Random.Range( 0, 100 ) < int.Parse( masterData.Count5Rate ) )		//500%
		{
			count = 5;
		}
		else if( Random.Range( 0, 100 ) < int.Parse( masterData.Count4Rate ) )	//400%
		{
			count = 4;
		}
		else if( Random.Range( 0, 100 ) < int.Parse( masterData.Count3Rate ) )	//300%
		{
			count = 3;
		}
		else if( Random.Range( 0, 100 ) < int.Parse( masterData.Count2Rate ) )	//200%
		{
			count = 2;
		}

		//ゴールドを抽選.
		int gold = int.Parse( MasterDataCenter.getMasterItem[ itemId ].BuyGold );
		
		//データを更新.
		playerMarketStoreData[ no ].SetData( itemId, count, gold * count );

		// The price stored here is BuyGold × count; ShopMarketStore may override it with the event
		// gold.
		return true;
	}
	

	/// <summary>
	/// 棚にアイテムをセット(デイリー＆通常)
	/// </summary>
	public bool SelectStoreItem( int no, int rare, bool isDaily  )
	{
		string itemId = null;

		//ストア内アイテムリストが無い場合
		if( dailyItemIdList == null )
		{
			// Both lists are built together on first use and reused afterwards, so the weekday
			// split stays as it was at that first call for the life of this window.
			ShopItemListUpdate();
		}

		List<string> enableItemList = new List<string>();

		if( isDaily )	//デイリーなら.
		{
			for( int i = 0; i < dailyItemIdList.Count; i++ )
			{
				//解放済のアイテムのみ、リストに加える
				if( CommonFunc.SystemOpenCheckItem( masterMarketStoreItemList[ dailyItemIdList[ i ] ].ItemId ) && int.Parse( masterMarketStoreItemList[ dailyItemIdList[ i ] ].Rare ) == rare )
				{
					enableItemList.Add( dailyItemIdList[ i ] );
				}
			}

			if( enableItemList.Count > 0 )
			{
				//アイテムIDとアイテム数を決定.
				int random = Random.Range( 0, enableItemList.Count );
				itemId = enableItemList[ random ];
			}
			else	//アイテムなしならfalseを返して処理を止める
			{
				return false;
			}
		}
		else	//通常抽選.
		{
			for( int i = 0; i < normalItemIdList.Count; i++ )
			{
				//解放済のアイテムのみ、リストに加える
				if( CommonFunc.SystemOpenCheckItem( normalItemIdList[ i ] ) && int.Parse( masterMarketStoreItemList[ normalItemIdList[ i ] ].Rare ) == rare )
				{
					enableItemList.Add( normalItemIdList[ i ] );
				}
			}

			if( enableItemList.Count > 0 )
			{
				//アイテムIDとアイテム数を決定.
				int random = Random.Range( 0, enableItemList.Count );
				itemId = enableItemList[ random ];
			}
			else	//アイテムなしならfalseを返して処理を止める
			{
				return false;
			}
		}

		//個数を抽選(マスター読んでローカルに落とす)

		MasterMarketStoreItemList masterItem = masterMarketStoreItemList[ itemId ];
		
		//個数を抽選.
		int count = 1;	//個数.

		// Same descending tier rolls as the event version, read from the store item's own rates.
		if( Random.Range( 0, 100 ) < int.Parse( masterItem.Count5Rate ) )		//500%
		{
			count = 5;
		}
		else if( Random.Range( 0, 100 ) < int.Parse( masterItem.Count4Rate ) )	//400%
		{
			count = 4;
		}
		else if( Random.Range( 0, 100 ) < int.Parse( masterItem.Count3Rate ) )	//300%
		{
			count = 3;
		}
		else if( Random.Range( 0, 100 ) < int.Parse( masterItem.Count2Rate ) )	//200%
		{
			count = 2;
		}
		
		//データを更新.
		playerMarketStoreData[ no ].SetData( itemId, count, int.Parse( MasterDataCenter.getMasterItem[ itemId ].BuyGold ) * count );

		// True only when a slot was actually filled.
		return true;
	}
	
    //コインを増やす
	public void UpdateGold()
	{
		// DoUpdate also rewrites this label every frame.
		playerCoinLabel.text = PlayerDataCenter.PlayerData.Gold.ToString();
	}

	/// <summary>
	/// ストアの更新
	/// </summary>
	public void UpdateStore()
	{
		//ストアの棚を破棄する.
		foreach( Transform tran in storeGrid.transform )
		{
			// Destroy takes effect at the end of the frame. The 0.1 s delayed rebuild below runs
			// after the old shelves are gone, so Reposition lays out only the new ones.
			Destroy( tran.gameObject );
		}
		
		// Invoke looks the method up by name, so renaming ShowStoreData breaks this call.
		Invoke( "ShowStoreData", 0.1f );		//表示.
	}
	
	/// <summary>
	/// お店の変更.
	/// </summary>
	public void ChangeStore( GameObject obj )
	{
		// The flag is never cleared in this class, so a window switches kind at most once.
		if( changeMarketFlg )	//重複防止.
		{
			return;
		}

		//重複起動防止.
		changeMarketFlg = true;

		//チュートリアル中はお店変更できない.
		if( CommonFunc.TutorialNo != null &&
		    CommonFunc.TutorialNo != "3015100140" )	//最初のスタンプ付与の演出直後は切り替え可能にする
		{			
			// During a tutorial only step "3015100140" may switch kinds.
			return;
		}
		// During that step only the switch from store to street is allowed.
		if( CommonFunc.TutorialNo != null && marketKind == MarketKind.STREET_MARKET )
		{
			return;
		}

		// 演出直後はQuiteWindowを開けるために押せなくする処理が OnFadeOutComplete にない為,解除
		if( CommonFunc.TutorialNo == "3015100140" )
		{
			// Disables the collider of the pressed button so it cannot be pressed again.
			obj.GetComponent<BoxCollider>().enabled = false;
		}
		//商店街へ移行.
		if( marketKind == MarketKind.STORE )
		{
			// Toggles the kind; the replacement window opened in OnFadeOutComplete takes this
			// value.
			marketKind = MarketKind.STREET_MARKET;
		}
		//ストアへ移行.
		else
		{
			marketKind = MarketKind.STORE;
		}

		//現在のウィンドウを閉じる.
		CloseChangeWindow();
	}

	/// <summary>
	/// If a switch is pending, the replacement window is created, given the new kind and drawn
	/// before this window finishes closing.
	/// </summary>
	public override void OnFadeOutComplete()
	{
		//お店の切り替え時.
		if( changeMarketFlg )	//変更有り.
		{
			//自分の次のウィンドウを作成.
			GameObject marketWindow = CommonFunc.CreateWindow("Prefabs/Common/Window/MarketWindow", "MarketWindow", SoundManager.SeName.WindowOpen, false);

			//ストアを切り替える.
			marketWindow.GetComponent< MarketWindowManager >().marketKind = marketKind;
			
			//ストア情報表示.
			marketWindow.GetComponent< MarketWindowManager >().ShowStoreData();
		}

		// Base close handling runs in both cases.
		base.OnFadeOutComplete();//閉じる.
	}

	/// <summary>
	/// バナーの表示.
	/// </summary>
	public void ShowBanner()
	{
		//店変更中は表示しない
		if( changeMarketFlg )
		{
			// No banner while a switch is pending.
			return;
		}
		//チュートリアル中は表示しない.
		if( CommonFunc.TutorialNo != null )
		{
			return;
		}

		//バナー表示.
		GameObject eventWindow = CommonFunc.CreateWindow( "Prefabs/Common/Window/MarketEventWindow", "MarketEventWindow", SoundManager.SeName.WindowOpen, false );

		// Requires an active event, since eventId is used as the dictionary key for either master
		// table.
		if( marketKind == MarketKind.STORE )	//ストアなら.
		{
			//情報描画.
			MasterMarketStoreEvent masterBanner = MasterDataCenter.getMasterMarketStoreEvent[ eventId ];
			eventWindow.GetComponent< MarketEventWindowManager >().SetData( masterBanner );
		}
		else	//商店街なら.
		{
			//情報描画.
			MasterMarketStreetEvent masterBanner = MasterDataCenter.getMasterMarketStreetEvent[ eventId ];
			eventWindow.GetComponent< MarketEventWindowManager >().SetData( masterBanner );
		}
	}

	/// <summary>
	/// ゴールドを買う.
	/// </summary>
	public void AddGold()
	{
		//変更中は表示しない
		if( changeMarketFlg )
		{
			return;
		}

		//チュートリアル中は表示しない.
		if( CommonFunc.TutorialNo != null )
		{
			return;
		}
		// Opens the gold purchase window unless a switch is pending or a tutorial is running.
		CommonFunc.CreateBuyWindow( CommonConst.BuyKind.GOLD );
	}

	/// <summary>
	/// イベントIDの取得.
	/// </summary>
	/// <value>The event identifier.</value>
	public string EventId
	{
		get
		{
			return eventId;	//イベントIDを返す.
		}
	}

	/// <summary>
	/// 画面を閉じる
	/// </summary>
	public override void CloseWindow ()
	{
		// Repeat presses are ignored after the first one.
		if( isClose )
		{
			return;
		}
		
		isClose = true;
		
		//チュートリアル中は閉じれない
		if( CommonFunc.TutorialNo != null )
		{
			return;
		}

		// Reached only outside tutorials.
		base.CloseWindow();
	}
	
	/// <summary>
	/// チェンジの閉じる処理
	/// </summary>
	public void CloseChangeWindow ()
	{
		// Skips the isClose and tutorial guards, so a kind switch can always close the window.
		base.CloseWindow();
	}

	/// <summary>
	/// Per-frame work: re-enables the background collider once no CommonScrollWindow remains, and
	/// refreshes the coin label.
	/// </summary>
	protected override void DoUpdate()
	{
		//右のウィンドウが全て閉じられたらボタンを受け付ける
		if( !bgBoxCollider.enabled && CommonFunc.GetUIRoot().transform.FindChild( "CommonScrollWindow" ) == null )
		{
			bgBoxCollider.enabled = true;
		}
		
		//プレイヤー所持金の更新.
		playerCoinLabel.text = PlayerDataCenter.PlayerData.Gold.ToString();
	}
}
