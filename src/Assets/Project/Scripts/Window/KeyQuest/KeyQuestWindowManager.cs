/*
 * Builds the key-quest delivery window from the player's current key quest. Awake reads the
 * quest's master data, fills the reward, character and board labels, and spawns one order-item row
 * per required item. It records the item ids and counts in two parallel lists and clears clearFlg
 * if any row is short. SetMenuFlg then sets the delivery button's collider, sprite and scale tween
 * from clearFlg, deliveryFlg and whether a quest id exists. OnDeliveryClick either rechecks the
 * lists and delivers, or, when clearFlg is false, opens a notify window that can deliver through
 * its orb callback.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class KeyQuestWindowManager : MonoBehaviour {

		/// <summary>
		/// Delivery button; its BoxCollider, UISprite and TweenScale components are all fetched
		/// here, so the object must carry each of them.
		/// </summary>
		public GameObject btnDelivery;

		// 実際のKeyQuestのId
		private string keyQuestId;
		// KeyQuestのマスターデータ
		private MasterKeyQuest keyQuestData;
		// KeyQuestのテキスト用データ
		private MasterKeyQuestBoardText keyQuestBoard;
		// アイテムのマスターデータ
		private Dictionary<string, MasterItem> masterItem;
		// クリア判定
		private bool		clearFlg;
		// 必要なアイテムのリスト
		private List<string> needItemIdList;
		// 必要なアイテムのリストの個数
		private List<int> needItemCountList;
		// 納品時に外から触られないようにするフラグ
		public bool deliveryFlg = false;

		//動作画像
		public GameObject goldCurve;
		public GameObject expCurve;
		public GameObject orbCurve;

		// メニュー表示に合わせて表示とクリックを制御
		public void SetMenuFlg(bool menuFlg)
		{
				// While a menu is shown over the window, the button uses its dark sprite and
				// cannot be clicked, whatever the quest state.
				if (menuFlg)
				{
						btnDelivery.GetComponent<BoxCollider>().enabled = false;
						btnDelivery.GetComponent<UISprite>().spriteName = "btt_nohin_bk";
				}
				else
				{
						btnDelivery.GetComponent<UISprite>().spriteName = "btt_nohin";
						// Clickable only while no delivery is under way and a key quest id exists;
						// a null or empty id leaves it disabled.
						btnDelivery.GetComponent<BoxCollider>().enabled = !deliveryFlg && keyQuestId != null && keyQuestId != string.Empty;
						if (clearFlg)
						{
								//trueにしてトゥイーンさせる
								btnDelivery.GetComponent<TweenScale>().enabled = true;
								// Play, rewind and play again so that the scale pulse starts over
								// from its beginning each time the menu closes.
								btnDelivery.GetComponent<TweenScale>().PlayForward();
								btnDelivery.GetComponent<TweenScale>().ResetToBeginning();
								btnDelivery.GetComponent<TweenScale>().PlayForward();
						}
						else
						{
								// Disabling the tween alone could leave the button at a mid-pulse
								// size, so its scale is put back to one.
								btnDelivery.GetComponent<TweenScale>().enabled = false;
								btnDelivery.transform.localScale = Vector3.one;
						}
				}
		}

		/// <summary>
		/// Runs once when the window is created; the lists, clearFlg and the button state that
		/// later calls depend on are all set here.
		/// </summary>
		public void Awake()
		{
            // 必要なアイテムのリストを用意
            needItemIdList = new List<string>();
            // The two lists stay index-aligned: the id at position n of needItemIdList needs the
            // count at position n of needItemCountList.
            needItemCountList = new List<int>();
            // KeyQuestのIdを取得
            keyQuestId = PlayerDataCenter.PlayerData.KeyQuest;
            // キーＱｕｅｓｔのＩｄがあれば
            if (keyQuestId != null && keyQuestId != string.Empty)
            {
                // KeyQuestのデータを取得
                keyQuestData = MasterDataCenter.getMasterKeyQuest[keyQuestId];
                // Both lookups use the dictionary indexer, so an id missing from either master
                // table throws instead of yielding null.
                keyQuestBoard = MasterDataCenter.getMasterKeyQuestBoardText[keyQuestId];
                // アイテムのマスターデータを取得
                masterItem = MasterDataCenter.getMasterItem;
                // 獲得コインの設定
                transform.FindChild("Payment/TextCoin").GetComponent<UILabel>().text = CommonFunc.GetBoostFontColorNGUITag(NetworkEventManager.NetworkBoostType.QuestGold, "[4C2408]") + keyQuestData.BoostGold;
                // 獲得経験値の設定
                transform.FindChild("Payment/TextExp").GetComponent<UILabel>().text = CommonFunc.GetBoostFontColorNGUITag(NetworkEventManager.NetworkBoostType.QuestExp, "[4C2408]") + keyQuestData.BoostExp;
                // 獲得オーブの設定
                transform.FindChild("Payment/TextOrb").GetComponent<UILabel>().text = "[4C2408]" + keyQuestData.Orb;
                // キャラクター名の設定
                string nameSpriteId = ("Char" + keyQuestData.QuestId.Substring(4, 2));
                // The character key is "Char" plus the two characters at index 4 and 5 of QuestId,
                // and the same two characters pick the portrait sprite below. A QuestId shorter
                // than six characters makes Substring throw.
                transform.FindChild("CharaPlate/Text").GetComponent<UILabel>().text = MasterDataCenter.getMasterCharaNameText[MasterDataCenter.getMasterChara[nameSpriteId].Name].Name;
                // 掲示板テキストの設定
                transform.FindChild("BgWood/Text").GetComponent<UILabel>().text = "[4C2408]" + keyQuestBoard.Board;
                // キーを発行したキャラクターの表示
                string spriteId = keyQuestData.QuestId.Substring(4, 2);
                transform.FindChild("Chara").GetComponent<UISprite>().spriteName = "chara_p_" + spriteId;

                //第1ブロックの必要アイテムがあるなら表示
                clearFlg = true;
                // 必要なアイテムのデータがあれば取得し表示を生成する
                if (keyQuestData.SubId1 != "0")
                {
                    // Required items are read as a chain: a SubId of "0" ends it, so no slot after
                    // the first "0" is looked at. An id missing from the item master adds no row
                    // and no list entry, but the chain still goes on to the next slot.
                    bool itemCountFulfilled;
                    string itemId = keyQuestData.SubId1;
                    if (masterItem.ContainsKey(itemId))
                    {
                        // 必要なアイテムのリストを生成
                        this.needItemIdList.Add(keyQuestData.SubId1);
                        // int.Parse throws on a non-numeric Num value; the same string is parsed
                        // again inside CreateOrderItem.
                        this.needItemCountList.Add(int.Parse(keyQuestData.Num1));
                        // 必要なアイテムのオーダーアイテムを生成
                        itemCountFulfilled = CreateOrderItem(keyQuestData.SubId1, keyQuestData.Num1);
                        // One short item is enough to clear clearFlg. Because it starts true, a
                        // quest whose first SubId is "0" counts as cleared with no rows at all.
                        if (!itemCountFulfilled) clearFlg = false;
                    }
                    //第2ブロックの必要アイテムがあるなら表示
                    if (keyQuestData.SubId2 != "0")
                    {
                        // 必要なアイテムのデータがあれば取得し表示を生成する
                        itemId = keyQuestData.SubId2;
                        if (masterItem.ContainsKey(itemId))
                        {
                            // 必要なアイテムのリストを生成
                            this.needItemIdList.Add(keyQuestData.SubId2);
                            this.needItemCountList.Add(int.Parse(keyQuestData.Num2));
                            // 必要なアイテムのオーダーアイテムを生成
                            itemCountFulfilled = CreateOrderItem(keyQuestData.SubId2, keyQuestData.Num2);
                            if (!itemCountFulfilled) clearFlg = false;
                        }
                        //第3ブロックの必要アイテムがあるなら表示
                        if (keyQuestData.SubId3 != "0")
                        {
                            // 必要なアイテムのデータがあれば取得し表示を生成する
                            itemId = keyQuestData.SubId3;
                            if (masterItem.ContainsKey(itemId))
                            {
                                // 必要なアイテムのリストを生成
                                this.needItemIdList.Add(keyQuestData.SubId3);
                                this.needItemCountList.Add(int.Parse(keyQuestData.Num3));
                                // 必要なアイテムのオーダーアイテムを生成
                                itemCountFulfilled = CreateOrderItem(keyQuestData.SubId3, keyQuestData.Num3);
                                if (!itemCountFulfilled) clearFlg = false;
                            }
                            //第4ブロックの必要アイテムがあるなら表示
                            if (keyQuestData.SubId4 != "0")
                            {
                                // 必要なアイテムのデータがあれば取得し表示を生成する
                                itemId = keyQuestData.SubId4;
                                if (masterItem.ContainsKey(itemId))
                                {
                                    // 必要なアイテムのリストを生成
                                    this.needItemIdList.Add(keyQuestData.SubId4);
                                    this.needItemCountList.Add(int.Parse(keyQuestData.Num4));
                                    // 必要なアイテムのオーダーアイテムを生成
                                    itemCountFulfilled = CreateOrderItem(keyQuestData.SubId4, keyQuestData.Num4);
                                    if (!itemCountFulfilled) clearFlg = false;
                                }
                                //第5ブロックの必要アイテムがあるなら表示
                                if (keyQuestData.SubId5 != "0")
                                {
                                    // 必要なアイテムのデータがあれば取得し表示を生成する
                                    itemId = keyQuestData.SubId5;
                                    if (masterItem.ContainsKey(itemId))
                                    {
                                        // 必要なアイテムのリストを生成
                                        this.needItemIdList.Add(keyQuestData.SubId5);
                                        this.needItemCountList.Add(int.Parse(keyQuestData.Num5));
                                        // 必要なアイテムのオーダーアイテムを生成
                                        itemCountFulfilled = CreateOrderItem(keyQuestData.SubId5, keyQuestData.Num5);
                                        if (!itemCountFulfilled) clearFlg = false;
                                    }
                                    //第6ブロックの必要アイテムがあるなら表示
                                    if (keyQuestData.SubId6 != "0")
                                    {
                                        // 必要なアイテムのデータがあれば取得し表示を生成する
                                        itemId = keyQuestData.SubId6;
                                        if (masterItem.ContainsKey(itemId))
                                        {
                                            // 必要なアイテムのリストを生成
                                            this.needItemIdList.Add(keyQuestData.SubId6);
                                            this.needItemCountList.Add(int.Parse(keyQuestData.Num6));
                                            // 必要なアイテムのオーダーアイテムを生成
                                            itemCountFulfilled = CreateOrderItem(keyQuestData.SubId6, keyQuestData.Num6);
                                            if (!itemCountFulfilled) clearFlg = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // クリアフラグによって表示を修正する
                if (clearFlg)
                {
                    btnDelivery.GetComponent<BoxCollider>().enabled = true;
                }
                else
                {
                    btnDelivery.GetComponent<BoxCollider>().enabled = true;
                }
            }
            else
            {
            // Without a key quest there is nothing to deliver, so the button stays unclickable.
            btnDelivery.GetComponent<BoxCollider>().enabled = false;
            }

            // チュートリアル用のカーソルを表示する
            if (CommonFunc.TutorialNo == "3015100001" || PlayerDataCenter.PlayerData.MysteryProgress <= 6)
            {
                // Shown while the tutorial number matches or MysteryProgress is 6 or lower. The
                // hand is moved to the delivery button's world position and then shifted by (220,
                // 10, 0) in local space, replacing whatever position CreateHand gave it.
                GameObject hand = CommonFunc.CreateHand(transform, new Vector3(220f, 10f, 0f), true);
                hand.transform.position = btnDelivery.transform.position;
                hand.transform.localPosition += new Vector3(220, 10, 0);
            }

		}

		// 納品履行
		public void OnCropNotifyOk()
		{
				// 納品フラグを立てる
				deliveryFlg = true;
				// 描画を担う物に影響が出ないように消す
				btnDelivery.GetComponent<BoxCollider>().enabled = false;
				// 納品を行う
				CommonFunc.KeyQuestDelivery(keyQuestId);
		}

		/// <summary>
		/// Returns early while a delivery is already running, while the effect overlay state is
		/// active, or while the owning CommonWindowManager two levels up is closing.
		/// </summary>
		public void OnDeliveryClick()
		{

				if(deliveryFlg) return;
				// 状態が納品履行処理中なら反応させない
				if(CommonFunc.gameState == CommonFunc.GameState.EFFECT_OVERRAY) return;

				// Assumes the window sits two transforms below an object carrying
				// CommonWindowManager; otherwise GetComponent returns null and reading isClose
				// throws.
				if(transform.parent.parent.GetComponent<CommonWindowManager>().isClose) return;

				// clearFlg was fixed in Awake, so the holdings are checked again with
				// CheckDeliveryCrop before delivering. If that check fails, this method does
				// nothing more.
				if (clearFlg)
				{
						// 必要なアイテムが足りているかどうかを確認する
						bool clear = CommonFunc.CheckDeliveryCrop(this.gameObject, this.needItemIdList, this.needItemCountList);
						// 必要なアイテムが足りていればOkを返す
						if (clear)
						{
                                //OKSE
                                SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1.0f, 1.0f);

								// 納品フラグを立てる
								deliveryFlg = true;
								// 描画を担う物に影響が出ないように消す
								btnDelivery.GetComponent<BoxCollider>().enabled = false;
								// 納品を行う
								CommonFunc.KeyQuestDelivery(keyQuestId);
						}
				}
				else
				{
					//OKSE
                    SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1.0f, 1.0f);
						// When items are short, the notify window receives the same parallel id
						// and count lists, and the callback registered next lets it run
						// KeyQuestDelivery for this quest id.
						GameObject obj = CommonFunc.CreateNotifyWindow(LocalizeManager.LoadText("KEYQUESTTEXT_1_KeyquestErrorTitle"),LocalizeManager.LoadText("KEYQUESTTEXT_2_KeyquestErrorText"),LocalizeManager.LoadText("KEYQUESTTEXT_3_KeyquestClear"),this.needItemIdList, this.needItemCountList, CommonConst.BuyKind.ITEM,0, CommonConst.NotifyKind.QUEST);
                        CommonNotifyWindowManager nwm = obj.GetComponent<CommonNotifyWindowManager>();
						nwm.SetUseOrbCallBack(CommonFunc.KeyQuestDelivery,keyQuestId);
				}
		}

		// 納品アイテムの作成
		private bool CreateOrderItem(string itemId, string completeItemCount)
		{
            // 納品アイテムの作成
            GameObject orderItem = Instantiate(ResourceManager.Load("Prefabs/Common/Window/OrderItem")) as GameObject;
            // Rows are parented under OrderItemGrid, and the scale is set back to one after
            // reparenting.
            orderItem.transform.parent = transform.FindChild("OrderItemGrid");
            orderItem.transform.localScale = new Vector3(1f, 1f, 1f);
            orderItem.name = "OrderItem";
            // 納品アイテムのアイテムＩｄを提供
            orderItem.GetComponent<ItemTip>().ItemId = itemId;
            // アイテムのマスターを取得
            MasterItem item = masterItem[itemId];

            // 所有中アイテムデータを取得
            var playerItem = PlayerDataCenter.PlayerItemData.GetItemList;
            
            // Items the player has never held are absent from the inventory dictionary and count
            // as zero.
            int haveCount = 0;
            //　所有中アイテムデータにアイテムＩｄがあったら所有数を取得
            if (playerItem.ContainsKey(item.ItemId))
            {
                haveCount = playerItem[item.ItemId];
            }
            // 表示用のテキストを用意
            string totalCount = string.Empty;
            // アイテムの所有数が納品アイテム必要数を下回っていたら文字を赤色にして表示
            if (haveCount < int.Parse(completeItemCount))
            {
                // Example: holding 3 of a required 5 gives the label "[FF4600]3[4C2408]/5", shows
                // no check mark and returns false. Holding 5 or more uses the normal colour, shows
                // Check and returns true.
                totalCount = "[FF4600]" + haveCount;
            }
            else
            {
                totalCount = "[4C2408]" + haveCount;
            }

            // テキストを設定
            orderItem.transform.FindChild("Text").GetComponent<UILabel>().text = (totalCount + "[4C2408]" + "/" + completeItemCount);
            // テクスチャを張り付ける
            CommonFunc.SetItemTexture(orderItem.transform.FindChild("Item").GetComponent<UISprite>(), item.ItemId);

            // アイテム所有数が納品に必要なアイテム数以上であったらチェックを見えるようにする
            if (haveCount >= int.Parse(completeItemCount))
            {
                orderItem.transform.FindChild("Check").gameObject.SetActive(true);
                return true;
            }
            else {
                return false;
            }
        }

}
