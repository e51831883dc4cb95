/*
 * Runs a resident quest board window. Awake builds one hidden portrait per board entry, and Start
 * and UpdateWindow reveal and badge the portraits according to each resident's quest state.
 * ClickQuest or ShowCharQuest selects a resident and derives its current quest id from the
 * resident's progress. ClickQuest then fires the quest start event, shows a cool-down message, or
 * calls ShowQuest. ShowQuest lists up to six required items through CreateOrderItem and records in
 * clearFlg whether every listed item is in stock. OnDeliveryClick reads clearFlg and either
 * delivers at once or opens a notify window whose callback delivers the same selectQuestId.
 */
using UnityEngine;
using System.Collections.Generic;

public class PeopleQuestWindowManager : MonoBehaviour
{
	public GameObject btnDelivery;
	public GameObject board;
	public Transform gridTran;
	public GameObject questObj;
	public GameObject payment;
	public GameObject boardLabel;
	public GameObject hukidashiArrow;
	public GameObject goldCurve;
	public GameObject expCurve;
	public GameObject pieceCurve;
	public GameObject charObj;

	private string selectCharId;
	private string selectQuestId;
	private MasterResidentQuest masterPeopleQuest;
	private NpcData npcData;
	private Dictionary<string, MasterItem> masterItem;
	private bool clearFlg;
	private List<string> needItemIdList;
	private List<int> needItemCountList;
	private bool menuFlg;

    private bool showCharQuestFlg = true;

	public bool deliveryFlg;

	private bool isEvent;

	/// <summary>
	/// Passing true locks the delivery button by disabling its collider and swapping its sprite,
	/// and it also stops ShowQuest from pulsing the button. Passing false only clears the flag and
	/// does not re-enable the collider.
	/// </summary>
	public void SetMenuFlg( bool menuFlg )
	{
		this.menuFlg = menuFlg;
		if( menuFlg ){
			btnDelivery.GetComponent<BoxCollider>().enabled = false;
			btnDelivery.GetComponent<UISprite>().spriteName = "btt_nohin_bk";
		}
	}

	/// <summary>
	/// The board keys are parsed as integers and sorted numerically, so "10" comes after "9" rather
	/// than after "1" as it would in string order.
	/// </summary>
	public void Awake()
	{
		hukidashiArrow.SetActive( false );

		var dict = MasterDataCenter.getMasterResidentQuestBoard;
        var list = new List<int>();

        foreach (var key in dict.Keys)
        {
            list.Add(int.Parse(key));
        }
        list.Sort();

		for( int i = 0; i < list.Count; ++i  )
		{
			GameObject obj = null;
            // The first entry reuses the charObj template itself; every later entry is a clone
            // placed under the same parent.
            if (i != 0)
                obj = Instantiate(charObj);
            else
                obj = charObj;

			var charId = dict[list[i].ToString()].CharId;
            var residentId = int.Parse(charId.Replace("Char", string.Empty));

			obj.transform.parent = charObj.transform.parent;
			obj.transform.localScale = Vector3.one;
			// Each portrait is named by its charId, because UpdateWindow finds portraits by that
			// name and ClickQuest reads obj.name back as the selected id.
			obj.name = charId;

			obj.transform.FindChild( "Sprite" ).GetComponent<UISprite>().spriteName = "NPC_qb_p" + string.Format( "{0:d2}", residentId ) + "_1";
			obj.SetActive( false );
		}
	}

	// Use this for initialization
	public void Start ()
	{
		// The guide text is shown only when no resident is selected yet, so a ShowCharQuest call
		// made before Start keeps its quest view.
		if( selectCharId == null ){
			boardLabel.GetComponent<UILabel>().text = LocalizeManager.LoadText( "RESIDENTQUESTTEXT_1_ResidentQuestGuideText" );
			boardLabel.SetActive( true );
		}
		board.transform.parent = transform.parent;
		masterItem = MasterDataCenter.getMasterItem;
		UpdateWindow();
	}

	/// <summary>
	/// Ignores multi-touch input and any click while the enclosing CommonWindowManager is closing.
	/// </summary>
	public void ClickQuest( GameObject obj )
	{
		if( Input.touchCount > 1 )
			return;
		if( transform.parent.parent.GetComponent<CommonWindowManager>().isClose )
			return;

		hukidashiArrow.SetActive( false );

		showCharQuestFlg = false;

		selectCharId = obj.name;

		// Pulses the clicked portrait to 1.1 scale in a ping-pong loop. Every other portrait is
		// stopped and reset to scale 1, including its inner sprite.
		foreach( Transform Child in gridTran ){
			if( selectCharId == Child.name ){
				iTween.Stop( Child.gameObject );
				iTween.ScaleTo( Child.gameObject, iTween.Hash( "x" , 1.1, "y" , 1.1 ,  "easeType", "easeInQuad", "looptype" , "pingPong", "time", 0.4f ) );
			}
			else{
				iTween.Stop( Child.gameObject );
				Child.localScale = Vector3.one;
				Child.FindChild( "Sprite" ).localScale = Vector3.one;
			}
		}

		npcData = PlayerDataCenter.NpcList[selectCharId];

		// The quest id is "1020", then the resident number, then the next progress step padded to
		// four digits. For example, Char5 with progress 2 gives "102050003".
		selectQuestId = "1020" + selectCharId.Replace( "Char", string.Empty ) + string.Format( "{0:d4}", npcData.PeopleQuestProgress + 1 );

        if (MasterDataCenter.getMasterResidentQuest.ContainsKey(selectQuestId))
        {
            masterPeopleQuest = MasterDataCenter.getMasterResidentQuest[selectQuestId];

			// 一定時間待機中の場合.
			if( npcData.PeopleQuestState == NpcData.QuestStatus.BEFORE_EVENT ){	// イベント開始前
				
				// Unity carries out Destroy only after the current frame, so the rest of this
				// branch still runs. isEvent stops a second click from firing the event twice.
				Destroy( gameObject );
				if( isEvent ){
					return;
				}
				isEvent = true;
				
				// ここでStartイベント発動
				string questId = PlayerDataCenter.NpcList[selectCharId].PeopleQuestId;
				// The start event comes from the NPC's stored PeopleQuestId, not from the
				// selectQuestId computed above.
				CommonFunc.StartEvent( MasterDataCenter.getMasterResidentQuest[ questId ].StartEventId );

				// ステータス「依頼発注可能」に移行
				PlayerDataCenter.NpcList[selectCharId].PeopleQuestState = NpcData.QuestStatus.WAIT_ORDER;
				// ビックリマーク消さないとあかん
                if (GameObject.Find(selectCharId) != null)
                    Destroy(GameObject.Find(selectCharId + "/charaBallon"));

				// Sends an analytics event carrying the resident's display name and the quest id.
				SingletonMonoBehaviour<AnalysisManager>.Instance
					.SendEvent( AnalysisManager.EventType.RESIDENTS_QUEST_START, new object[]
						{
							MasterDataCenter.getMasterCharaNameText[ MasterDataCenter.getMasterChara[ selectCharId ].Name ].Name,
							questId
					    }
					);

				// Asks the window two levels up to close; no error occurs if nothing handles the
				// message.
				gameObject.transform.parent.parent.gameObject.SendMessage( "CloseWindow", SendMessageOptions.DontRequireReceiver );
			}

			// 一定時間待機済クエはリクエスト出ていない.
			if( (npcData.PeopleQuestState == NpcData.QuestStatus.BEFORE_START) ||
			    (npcData.PeopleQuestState == NpcData.QuestStatus.END_EVENT) )
			{
				// Cool-down view: clears the item tiles, hides the payment, button, character art
				// and plate, and shows the cool-down text.
				SoundManager.Instance.PlaySe( SoundManager.SeName.BEEP );

				foreach( Transform child in transform.FindChild( "OrderItemGrid" ) ){
					Destroy( child.gameObject );
				}
				payment.SetActive( false );
				btnDelivery.SetActive( false );
				transform.FindChild( "Chara" ).gameObject.SetActive( false );

				transform.FindChild( "CharaPlate" ).gameObject.SetActive( false );
				transform.FindChild( "CharaPlate/Text" ).GetComponent<UILabel>().text = string.Empty;

				boardLabel.GetComponent<UILabel>().text = LocalizeManager.LoadText( "RESIDENTQUESTTEXT_2_ResidentQuestGuideTextCool" );
				boardLabel.SetActive( true );
			}
			else{
				SoundManager.Instance.PlaySe( SoundManager.SeName.MoveBuilding );
				ShowQuest( selectCharId );
			}
		}
        else
        {
			// クエ取得出来ん
			foreach( Transform child in transform.FindChild( "OrderItemGrid" ) ){
				Destroy( child.gameObject );
			}
			payment.SetActive( false );
			btnDelivery.SetActive( false );
			transform.FindChild( "Chara" ).gameObject.SetActive( false );
			transform.FindChild( "CharaPlate/Text" ).GetComponent<UILabel>().text = string.Empty;

			boardLabel.GetComponent<UILabel>().text = LocalizeManager.LoadText( "RESIDENTQUESTTEXT_2_ResidentQuestGuideTextCool" );
			boardLabel.SetActive( true );
		}
	}

	/// <summary>
	/// Does not check that the quest id exists before indexing the master quest data. It also loads
	/// masterItem itself, because ShowQuest needs it and Start may not have run yet.
	/// </summary>
	public void ShowCharQuest( string charId )
	{
		hukidashiArrow.SetActive( true );

		selectCharId = charId;
		npcData = PlayerDataCenter.NpcList[selectCharId];
		selectQuestId = "1020" + selectCharId.Replace( "Char", string.Empty ) + string.Format( "{0:d4}", npcData.PeopleQuestProgress + 1 );
		masterPeopleQuest = MasterDataCenter.getMasterResidentQuest[selectQuestId];
		masterItem = MasterDataCenter.getMasterItem;

		// This is set just before the test, so the block below always runs.
		showCharQuestFlg = true;

		if( showCharQuestFlg ){
			// Locks every portrait by disabling its collider, dims all the others to 60% grey, and
			// pulses the chosen one.
			foreach( Transform Child in gridTran ){
				Child.GetComponent<BoxCollider>().enabled = false;
				if( charId != Child.name ){
					Child.FindChild( "Sprite" ).GetComponent<UISprite>().color = new Vector4( 0.6f, 0.6f, 0.6f, 1.0f );
					Child.FindChild( "Exclamation" ).GetComponent<UISprite>().color = new Vector4( 0.6f, 0.6f, 0.6f, 1.0f );
					Child.FindChild( "CheckMark" ).GetComponent<UISprite>().color = new Vector4( 0.6f, 0.6f, 0.6f, 1.0f );
				}
				else{
					iTween.ScaleTo( Child.gameObject, iTween.Hash( "x" , 1.1, "y" , 1.1 ,  "easeType", "easeInQuad", "looptype" , "pingPong", "time", 0.4f ) );
				}
			}
		}
		ShowQuest( charId );
	}

	/// <summary>
	/// Requires masterPeopleQuest and masterItem to be set already by ClickQuest, ShowCharQuest or
	/// Start.
	/// </summary>
	public void ShowQuest( string charId )
	{
		hukidashiArrow.SetActive( true );

		// アイテム一覧に表示する.
		payment.SetActive( true );
		btnDelivery.SetActive( true );
		boardLabel.SetActive( false );

		transform.FindChild( "CharaPlate" ).gameObject.SetActive( true );

		// 報酬系サーバーブーストイベント対応
		transform.FindChild( "Payment/TextCoin" ).GetComponent<UILabel>().text = CommonFunc.GetBoostFontColorNGUITag( NetworkEventManager.NetworkBoostType.QuestGold, "[4C2408]" ) + masterPeopleQuest.BoostGold;
		transform.FindChild( "Payment/TextExp" ).GetComponent<UILabel>().text = CommonFunc.GetBoostFontColorNGUITag( NetworkEventManager.NetworkBoostType.QuestExp, "[4C2408]" ) + masterPeopleQuest.BoostExp;
		transform.FindChild( "Payment/TextPiece" ).GetComponent<UILabel>().text = "[4C2408]" + masterPeopleQuest.Piece;

		transform.FindChild( "CharaPlate/Text" ).GetComponent<UILabel>().text = MasterDataCenter.getMasterCharaNameText[ MasterDataCenter.getMasterChara[ charId ].Name ].Name;

		var residentId = charId.Replace( "Char", string.Empty );

		transform.FindChild( "Chara" ).gameObject.SetActive( true );
		transform.FindChild( "Chara" ).GetComponent<UISprite>().spriteName = "chara_p_" + residentId;

		// Old tiles and both lists are rebuilt from scratch, so they always match the quest being
		// shown.
		foreach( Transform child in transform.FindChild( "OrderItemGrid" ) ){
			Destroy( child.gameObject );
		}
		needItemIdList = new List<string>();
		needItemCountList = new List<int>();

		// clearFlg starts true and becomes false as soon as any listed item is short.
		clearFlg = true;
		// 納品物「1」
		if( masterPeopleQuest.SubId1 != "0" ){
			bool itemFlg;
			string itemId = masterPeopleQuest.SubId1;
			if( masterItem.ContainsKey( itemId ) ){
				needItemIdList.Add( masterPeopleQuest.SubId1 );
				needItemCountList.Add( int.Parse( masterPeopleQuest.Num1 ) );
				// The slot index fixes the tile position, so a skipped slot leaves a gap in the
				// grid.
				itemFlg = CreateOrderItem( masterPeopleQuest.SubId1, masterPeopleQuest.Num1, 0 );
				if( !itemFlg ){
					clearFlg = false;
				}
			}
			// 納品物「2」
			if( masterPeopleQuest.SubId2 != "0" ){
				// 納品分岐「2」がアイテムかアイテムセットか.
				itemId = masterPeopleQuest.SubId2;
				if( masterItem.ContainsKey( itemId ) ){
					needItemIdList.Add( masterPeopleQuest.SubId2 );
					needItemCountList.Add( int.Parse( masterPeopleQuest.Num2 ) );
					itemFlg = CreateOrderItem( masterPeopleQuest.SubId2, masterPeopleQuest.Num2, 1 );
					if( !itemFlg ){
						clearFlg = false;
					}
				}

				// 納品物「3」
				if( masterPeopleQuest.SubId3 != "0" ){
					// 納品分岐「3」がアイテムかアイテムセットか.
					itemId = masterPeopleQuest.SubId3;
					if( masterItem.ContainsKey( itemId ) ){
						needItemIdList.Add( masterPeopleQuest.SubId3 );
						needItemCountList.Add( int.Parse( masterPeopleQuest.Num3 ) );
						itemFlg = CreateOrderItem( masterPeopleQuest.SubId3, masterPeopleQuest.Num3, 2 );
						if( !itemFlg ){
							clearFlg = false;
						}
					}

					// 納品物「4」
					if( masterPeopleQuest.SubId4 != "0" ){
						// 納品分岐「4」がアイテムかアイテムセットか.
						itemId = masterPeopleQuest.SubId4;
						if( masterItem.ContainsKey( itemId ) ){
							needItemIdList.Add( masterPeopleQuest.SubId4 );
							needItemCountList.Add( int.Parse( masterPeopleQuest.Num4 ) );
							itemFlg = CreateOrderItem( masterPeopleQuest.SubId4, masterPeopleQuest.Num4, 3 );
							if( !itemFlg ){
								clearFlg = false;
							}
						}

						// 納品物「5」
						if( masterPeopleQuest.SubId5 != "0" ){
							// 納品分岐「5」がアイテムかアイテムセットか.
							itemId = masterPeopleQuest.SubId5;
							if( masterItem.ContainsKey( itemId ) ){
								needItemIdList.Add( masterPeopleQuest.SubId5 );
								needItemCountList.Add( int.Parse( masterPeopleQuest.Num5 ) );
								itemFlg = CreateOrderItem( masterPeopleQuest.SubId5, masterPeopleQuest.Num5, 4 );
								if( !itemFlg ){
									clearFlg = false;
								}
							}
							// 納品物「6」
							if( masterPeopleQuest.SubId6 != "0" ){
								// 納品分岐「6」がアイテムかアイテムセットか.
								itemId = masterPeopleQuest.SubId6;
								if( masterItem.ContainsKey( itemId ) ){
									needItemIdList.Add( masterPeopleQuest.SubId6 );
									needItemCountList.Add( int.Parse( masterPeopleQuest.Num6 ) );
									itemFlg = CreateOrderItem( masterPeopleQuest.SubId6, masterPeopleQuest.Num6, 5 );
									if( !itemFlg ){
										clearFlg = false;
									}
								}
							}
						}
					}
				}
			}
		}

		if( !menuFlg && clearFlg ){
			// ResetToBeginning followed by a second PlayForward restarts the pulse from its start
			// even if it was already running.
			btnDelivery.GetComponent<TweenScale>().enabled = true;
			btnDelivery.GetComponent<TweenScale>().PlayForward();
			btnDelivery.GetComponent<TweenScale>().ResetToBeginning();
			btnDelivery.GetComponent<TweenScale>().PlayForward();
		}
		else{
			// Stops the pulse and snaps the button back to unit scale, so it does not stay
			// part-way through the tween.
			btnDelivery.GetComponent<TweenScale>().enabled = false;
			btnDelivery.transform.localScale = Vector3.one; // 初期位置が若干ズレてるのでしゃ～ない.
		}
	}

	/// <summary>
	/// Creates one tile for a required item and returns true only when the player holds at least
	/// the required count.
	/// </summary>
	private bool CreateOrderItem( string itemId, string completeItemCount, int count )
	{
		var obj = Instantiate(ResourceManager.Load("Prefabs/Common/Window/OrderItem")) as GameObject;
		obj.transform.parent = transform.FindChild( "OrderItemGrid" );
		// Tiles form rows of three, 200 units apart, with each row 220 units lower. For example,
		// count 4 gives x = 200 and y = -220.
		obj.transform.localPosition = new Vector3( 200 * ( count % 3 ), - 220 * Mathf.FloorToInt( count / 3 ), 0 );
		obj.transform.localScale = Vector3.one;
		obj.name = "OrderItem";
		obj.GetComponent<ItemTip>().ItemId = itemId;

		var master = masterItem[itemId];

		// An item absent from the player's inventory counts as 0 held.
		var stockCount = 0;
		var itemList = PlayerDataCenter.PlayerItemData.GetItemList;
		if( itemList.ContainsKey( master.ItemId ) ){
			stockCount = itemList[master.ItemId];
		}

		string itemCount = string.Empty;
		// The held count is orange-red when short and brown otherwise, and the label reads
		// "held/needed".
		if( stockCount < int.Parse( completeItemCount ) ){
			itemCount = "[FF4600]" + stockCount;
		}
		else{
			itemCount = "[4C2408]" + stockCount;
		}

		obj.transform.FindChild( "Text" ).GetComponent<UILabel>().text = itemCount + "[4C2408]/" + completeItemCount;

		CommonFunc.SetItemTexture( obj.transform.FindChild( "Item" ).GetComponent<UISprite>(), master.ItemId );
		if( stockCount >= int.Parse( completeItemCount ) ){
			obj.transform.FindChild( "Check" ).gameObject.SetActive( true );
			return true;
		}

		return false;
	}

	/// <summary>
	/// Delivers with the same steps as the success path of OnDeliveryClick, but without the stock
	/// check or the sound.
	/// </summary>
	public void OnCropNotifyOk()
	{
		deliveryFlg = true;
		btnDelivery.GetComponent<BoxCollider>().enabled = false;

		CommonFunc.PeopleQuestDelivery( selectQuestId );
	}

	public void OnDeliveryClick()
	{
		// deliveryFlg blocks repeat deliveries after the first one.
		if( deliveryFlg ){
			return;
		}

		//アニメ中対応
		if (CommonFunc.gameState == CommonFunc.GameState.EFFECT_OVERRAY)
		{
			return;
		}
		if( transform.parent.parent.GetComponent<CommonWindowManager>().isClose )
			return;

		// Even when clearFlg is true, CheckDeliveryCrop may return false, and then nothing is
		// delivered.
		if( clearFlg ){
			bool flg = CommonFunc.CheckDeliveryCrop( gameObject, needItemIdList, needItemCountList );
			if( flg ){
				SoundManager.Instance.PlaySe( SoundManager.SeName.Ok );
				deliveryFlg = true;
				btnDelivery.GetComponent<BoxCollider>().enabled = false;

				CommonFunc.PeopleQuestDelivery( selectQuestId );
			}
		}
		else{
			// Short on items: opens a notify window listing the required ids and counts, and
			// registers PeopleQuestDelivery with selectQuestId as its orb callback.
			deliveryFlg = false;
			SoundManager.Instance.PlaySe( SoundManager.SeName.Ok );
			
			var notifyWindow = CommonFunc.CreateNotifyWindow(
					LocalizeManager.LoadText( "RESIDENTQUESTTEXT_3_ResidentQuestErrorTitle" ),
			LocalizeManager.LoadText( "RESIDENTQUESTTEXT_4_ResidentQuestErrorText" ),
			LocalizeManager.LoadText( "RESIDENTQUESTTEXT_5_ResidentQuestClear" ),
					needItemIdList, needItemCountList,
			CommonConst.BuyKind.ITEM,
			0,
			CommonConst.NotifyKind.QUEST );
			CommonNotifyWindowManager windowManager = notifyWindow.GetComponent<CommonNotifyWindowManager>();
			windowManager.SetUseOrbCallBack( CommonFunc.PeopleQuestDelivery, selectQuestId );
		}
	}

	/// <summary>
	/// Only residents with IsHouse are handled. Each one's portrait is looked up by the NPC key,
	/// which must match a name given in Awake.
	/// </summary>
	public void UpdateWindow()
	{
		var dictionary = PlayerDataCenter.NpcList;

        foreach (var key in dictionary.Keys)
        {
            if (dictionary[key].IsHouse)
            {
                var data = dictionary[key];

                var obj = gridTran.FindChild(key).gameObject;
                if (data.PeopleQuestState == NpcData.QuestStatus.BEFORE_START ||
                    data.PeopleQuestState == NpcData.QuestStatus.END_EVENT )
                {
                    obj.SetActive(true);
                    int charNo = int.Parse(key.Replace("Char", string.Empty));

                    // Cool-down states switch the portrait to the "_0" sprite variant, while Awake
                    // set "_1".
                    obj.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "NPC_qb_p" + string.Format("{0:d2}", charNo) + "_0";

                }
                else if (data.PeopleQuestState == NpcData.QuestStatus.BEFORE_EVENT)
                {
                    // Before the start event, the exclamation badge is shown.
                    obj.SetActive(true);
                    obj.transform.FindChild("Exclamation").gameObject.SetActive(true);
                    obj.transform.FindChild("CheckMark").gameObject.SetActive(false);
                }
                else if (data.PeopleQuestState == NpcData.QuestStatus.WAIT_ORDER)
                {
                    obj.SetActive(true);
                    obj.transform.FindChild("Exclamation").gameObject.SetActive(false);
                    obj.transform.FindChild("CheckMark").gameObject.SetActive(false);
                }
                else if (data.PeopleQuestState == NpcData.QuestStatus.WAIT_DELIVERY)
                {
                    // While waiting for delivery, the check mark is shown instead of the
                    // exclamation. Any state not handled here leaves the portrait as it was.
                    obj.SetActive(true);
                    //チェックマークつける
                    obj.transform.FindChild("Exclamation").gameObject.SetActive(false);
                    obj.transform.FindChild("CheckMark").gameObject.SetActive(true);
                }


            }
        }
	}
}
