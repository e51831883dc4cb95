/*
 * One slot of the market window, working either as a store slot (buy an item for gold) or a street
 * stall slot (the player's own item bought by NPCs). SetStoreData or SetStreetData reads the
 * slot's data from PlayerDataCenter by index and draws it. SelectItem then branches on the mode
 * and on the SELL, BUY or EMPTY status. Update flips a selling stall to bought once BuyTime
 * passes. The MarketWindowManager is reached at transform.parent.parent.parent, so the slot must
 * sit three levels under it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// マーケットアイテム
/// </summary>
public class MarketItem : MonoBehaviour {

	/// <summary>
	/// ストアアイテム
	/// </summary>
	public GameObject storeItem;

	/// <summary>
	/// アイテム
	/// </summary>
	public UISprite itemSprite;

	/// <summary>
	/// 個数
	/// </summary>
	public UILabel countLabel;

	/// <summary>
	/// ゴールド
	/// </summary>
	public UILabel goldLabel;

	/// <summary>
	/// 売り切れメッセージ
	/// </summary>
	public UILabel notifyLabel;

	/// <summary>
	/// キャラ
	/// </summary>
	public UISprite charaSprite;

	/// <summary>
	/// キャラ白
	/// </summary>
	public UISprite charaSpriteWhite;

	/// <summary>
	/// 売れた時のエフェクト
	/// </summary>
	public GameObject effectCollect;

	/// <summary>
	/// Box
	/// </summary>
	public UISprite boxBg;

	/// <summary>
	/// ゲットしたコイン
	/// </summary>
	public GameObject getCoin;

	/// <summary>
	/// ゲットしたハート
	/// </summary>
	public GameObject getHeart;

	/// <summary>
	/// Sold-out overlay for store slots.
	/// </summary>
	public GameObject soldOut;

	/// <summary>
	/// 選択中の枠番号
	/// </summary>
	public static int selectNo;

	/// <summary>
	/// Market window transform, cached on first use by an empty stall.
	/// </summary>
	private Transform marketWindowGameObjectTran;

	/// <summary>
	/// Chooses the store branch in SelectItem; SetNotifyText also sets it.
	/// </summary>
	private bool isStore;

	/// <summary>
	/// Index into the store or street data list.
	/// </summary>
	private int no;

	private string itemId;

	private int gold;

	/// <summary>
	/// Price and count are copied only when the slot is SELL.
	/// </summary>
	private int count;

	/// <summary>
	/// NPC that bought the stall item; keys NpcList and the NPC master rows.
	/// </summary>
	private string npcId;

	/// <summary>
	/// Only the data matching the last Set call is filled; SelectItem checks for null before using
	/// either one.
	/// </summary>
	private MarketStoreData marketStoreData;

	private MarketStreetData marketStreetData;


	/// <summary>
	/// 露店データ設定
	/// </summary>
	/// <param name="no">枠番号</param>
	public void SetStreetData(int no)
	{
		this.isStore = false;
		this.no = no;
		this.marketStreetData = PlayerDataCenter.GetMarketStreetData()[no];

		// A sale whose BuyTime has already passed is resolved before the slot is drawn.
		if (this.marketStreetData.ItemStatus == CommonConst.MarketItemStatus.SELL && CommonFunc.GetNowTime() >= this.marketStreetData.BuyTime)
		{
			this.marketStreetData.BuyItem();
		}

		if (this.marketStreetData.ItemStatus == CommonConst.MarketItemStatus.SELL)
		{
			this.itemId = this.marketStreetData.ItemId;
			this.count = this.marketStreetData.Count;
			this.gold = this.marketStreetData.Gold;

			this.goldLabel.text = gold.ToString();
			this.countLabel.text = "x" + count.ToString();
			CommonFunc.SetItemTexture(this.itemSprite, this.itemId);

			this.notifyLabel.gameObject.SetActive(false);

			this.storeItem.SetActive(true);
			this.charaSprite.gameObject.SetActive(false);
			this.charaSpriteWhite.gameObject.SetActive(false);
		}
		else if (this.marketStreetData.ItemStatus == CommonConst.MarketItemStatus.BUY)
		{
			this.goldLabel.text = this.marketStreetData.Gold.ToString();
			this.itemSprite.gameObject.SetActive(false);
			this.countLabel.gameObject.SetActive(false);
			this.npcId = this.marketStreetData.BuyNpcId;
			this.itemId = this.marketStreetData.ItemId;

			// The sprite name uses BuyNpcId without "Char": Char12 gives NPC_qb_p12_1, and _2 is
			// the white version used for the collect flash.
			this.charaSprite.spriteName = "NPC_qb_p" + this.marketStreetData.BuyNpcId.Replace("Char", string.Empty) + "_1";
			this.charaSpriteWhite.spriteName = "NPC_qb_p" + this.marketStreetData.BuyNpcId.Replace("Char", string.Empty) + "_2";
			this.charaSprite.gameObject.SetActive(true);
			this.charaSpriteWhite.gameObject.SetActive(false);

			this.storeItem.SetActive(true);
		}
		else if (this.marketStreetData.ItemStatus == CommonConst.MarketItemStatus.EMPTY)
		{
			this.storeItem.SetActive(false);
			this.notifyLabel.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// ストアデータ設定
	/// </summary>
	/// <param name="no">枠番号</param>
	public void SetStoreData(int no)
	{
		this.isStore = true;

		this.no = no;
		this.marketStoreData = PlayerDataCenter.GetMarketStoreData()[no];
		// Any status other than SELL shows the sold-out overlay.
		if (this.marketStoreData.ItemStatus == CommonConst.MarketItemStatus.SELL)
		{
			this.itemId = this.marketStoreData.ItemId;
			this.count = this.marketStoreData.Count;
			this.gold = this.marketStoreData.Gold;

			this.goldLabel.text = gold.ToString();
			this.countLabel.text = "x" + count.ToString();
			CommonFunc.SetItemTexture(this.itemSprite, this.itemId);
			this.boxBg.spriteName = "box_on";
			this.notifyLabel.gameObject.SetActive(false);

			this.storeItem.SetActive(true);
			this.soldOut.SetActive(false);
		} else
		{
			this.soldOut.SetActive(true);
			this.storeItem.SetActive(false);
			this.notifyLabel.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 通知テキスト設定
	/// </summary>
	public void SetNotifyText(string text)
	{
		this.boxBg.spriteName = "box_off";
		// Marks the slot as a store slot.
		this.isStore = true;
		this.notifyLabel.text = text;
		this.notifyLabel.gameObject.SetActive(true);
		this.storeItem.SetActive(false);
	}

	/// <summary>
	/// コイン取得アニメーション開始
	/// </summary>
	public void BuyItem()
	{
		// Reached through the gold notify window's callback; the purchase lands 0.7 s later.
		Invoke("ShowBuyEffect", 0.7f);
	}

	/// <summary>
	/// コイン取得アニメーション終了時
	/// </summary>
	public void ShowBuyEffectEnd()
	{
		this.soldOut.SetActive(true);
	}

	/// <summary>
	/// コイン取得エフェクト表示
	/// </summary>
	public void ShowBuyEffect()
	{
		SoundManager.Instance.PlaySe(SoundManager.SeName.Buy, 1, 1);
		// No gold is charged here, because UseOrbClick already took it before sending BuyItem.
		CommonFunc.AddItem(this.itemId, PlayerDataCenter.GetMarketStoreData()[this.no].Count, true);
		PlayerDataCenter.GetMarketStoreData()[this.no].BuyItem();
		
		this.storeItem.SetActive(false);

		CommonFunc.UpdateUI();
		// Refreshes the market window's coin label.
		this.transform.parent.parent.parent.GetComponent<MarketWindowManager>().playerCoinLabel.text = PlayerDataCenter.PlayerData.Gold.ToString();

		GameObject effectObj;
		effectObj = Instantiate(ResourceManager.Load("Prefabs/Effect/EffectMarketBuy")) as GameObject;
		effectObj.transform.parent = this.transform;
		effectObj.transform.localScale = Vector3.one;
		effectObj.transform.localPosition = new Vector3(0, 90, 0);
		// The sold-out overlay appears 0.7 s later and the effect is removed after 1 s.
		Invoke("ShowBuyEffectEnd", 0.7f);

		Destroy(effectObj, 1f);
	}

	/// <summary>
	/// 商品選択時
	/// </summary>
	public void SelectItem()
	{
		// Taps are ignored while the market window is closing or a tutorial is running.
		if (this.transform.parent.parent.parent.GetComponent<MarketWindowManager>().isClose)
		{
			return;
		}

		if (CommonFunc.TutorialNo != null)
		{
			return;
		}

		if (this.isStore && this.marketStoreData != null)
		{
			if (PlayerDataCenter.GetMarketStoreData()[this.no].ItemStatus == CommonConst.MarketItemStatus.SELL)
			{
				MasterItem itemInfo = MasterDataCenter.getMasterItem[PlayerDataCenter.GetMarketStoreData()[this.no].ItemId];

                // Kind "0" items go to the silo, others to storage. Example: silo 95/100 and
                // buying 10 gives 105, which opens the storage-full window.
                if (itemInfo.Kind == "0")
				{
					int siloMax = PlayerDataCenter.PlayerItemData.SiloMax;
					int siloCount = PlayerDataCenter.PlayerItemData.GetSiloItemCount();

					if (siloCount + PlayerDataCenter.GetMarketStoreData()[this.no].Count > siloMax)
					{
						CommonFunc.CreateStorageFullWindow(false);
						return;
					}
				}
				else
				{
					int siloMax = PlayerDataCenter.PlayerItemData.StorageMax;
					int siloCount = PlayerDataCenter.PlayerItemData.GetStorageItemCount();

					if (siloCount + PlayerDataCenter.GetMarketStoreData()[this.no].Count > siloMax)
					{
						CommonFunc.CreateStorageFullWindow(true);
						return;
					}
				}


				if (PlayerDataCenter.PlayerData.Gold >= this.gold)
				{
					// Gold is deducted only after AddItem succeeds.
					if (CommonFunc.AddItem(itemId, PlayerDataCenter.GetMarketStoreData()[no].Count, true))
					{
						SoundManager.Instance.PlaySe(SoundManager.SeName.Buy, 1, 1);

						PlayerDataCenter.PlayerData.AddGold(-this.gold);

                        PlayerDataCenter.GetMarketStoreData()[no].BuyItem();
						CommonFunc.UpdateUI();
						transform.parent.parent.parent.GetComponent<MarketWindowManager>().playerCoinLabel.text = PlayerDataCenter.PlayerData.Gold.ToString();
						storeItem.SetActive(false);
						
						GameObject effectObj;
						effectObj = Instantiate(ResourceManager.Load("Prefabs/Effect/EffectMarketBuy")) as GameObject;
						effectObj.transform.parent = this.transform;
						effectObj.transform.localScale = Vector3.one;
						effectObj.transform.localPosition = new Vector3(0, 90, 0);
						soldOut.SetActive(true);
						
						Destroy(effectObj, 1f);
					}
                    else
                    {
                        if (MasterDataCenter.getMasterItem[this.itemId].Kind == "0")
                        {
							CommonFunc.CreateStorageFullWindow(false);
                        }
                        else
						{
							CommonFunc.CreateStorageFullWindow(true);
						}

						// If AddItem fails, the storage-full window opens and the whole market
						// window is destroyed.
						Destroy(this.transform.parent.parent.parent.gameObject);
                    }
				}
				else
				{
					// Without enough gold, the notify window takes the price as needCount and
					// calls BuyItem back if orbs are used.
					GameObject goldWindow = CommonFunc.CreateWindow("Prefabs/Common/Window/MarketGoldNotifyWindow", "MarketGoldNotifyWindow", SoundManager.SeName.None, false);
					MarketGoldNotifyWindow notifyCs = goldWindow.GetComponent<MarketGoldNotifyWindow>();
					notifyCs.SetData(this.itemId, this.gold,  MarketGoldNotifyWindow.WindowKind.GOLD);
					notifyCs.SetCallBack(this.gameObject, "BuyItem");
				}
			}
		}
		else if (marketStreetData != null)
		{
            if (this.marketStreetData.ItemStatus == CommonConst.MarketItemStatus.EMPTY)
			{
				// Stores this stall index in static selectNo and blocks the market background
				// before the silo window opens.
				selectNo = this.no;

				if (this.marketWindowGameObjectTran == null)
				{
					this.marketWindowGameObjectTran = this.transform.parent.parent.parent;
				}

				this.marketWindowGameObjectTran.FindChild("BgCommon").GetComponent<BoxCollider>().enabled = false;
				CommonFunc.CreateSiloWindow(true);
			}
			else if (this.marketStreetData.ItemStatus == CommonConst.MarketItemStatus.SELL)
			{
				// A stall that is still selling offers to cancel.
				GameObject cancelWindow = CommonFunc.CreateWindow("Prefabs/Common/Window/MarketStreetCancelWindow", "MarketStreetCancelWindow", SoundManager.SeName.WindowOpen, false);
				cancelWindow.GetComponent<MarketStreetCancelWindow>().SetData(this.no);
			}
			else if (this.marketStreetData.ItemStatus == CommonConst.MarketItemStatus.BUY)
			{
				// Collecting a sold stall: the collider stays off until SellAnimationEnd
				// re-enables it.
				GetComponent<BoxCollider>().enabled = false;
				SoundManager.Instance.PlaySe(SoundManager.SeName.Buy, 1, 1);

				PlayerDataCenter.PlayerData.AddGold(marketStreetData.Gold);

				this.getCoin.transform.FindChild("Label").GetComponent<UILabel>().text = marketStreetData.Gold.ToString();
				this.getCoin.SetActive(true);

				this.charaSpriteWhite.gameObject.SetActive(true);
				this.charaSpriteWhite.GetComponent<TweenAlpha>().PlayForward();
				this.effectCollect.SetActive(true);

				// Hides the collect effect after 2 s.
				this.Invoke("EffectFalse", 2f);

				if (this.marketStreetData.IsFavorite)
				{
					// Example: Char12 gives key 0000000012 for the NPC master tables.
					string npcKey = "00000000" + this.npcId.Replace("Char", string.Empty);
					NpcData npcData = PlayerDataCenter.NpcList[this.npcId];

					// お気に入りカウント追加
					npcData.AddMarketLikeItemCount();
					// The letter threshold defaults to 10 sales unless PieceRate is positive;
					// heartCount defaults to 1 unless HeartRate is positive.
					int pieceCount = 10;

					if (this.marketStreetData.PieceRate > 0)
					{
						pieceCount = this.marketStreetData.PieceRate;
					}

					int getCatPieceCount = 1;
					// One piece scaled by the boost and rounded up; a boost of 1.5 gives 2.
					getCatPieceCount = Mathf.CeilToInt(getCatPieceCount * CommonFunc.GetBoostScale(NetworkEventManager.NetworkBoostType.QuestPiece));
					int heartCount = 1;
					if (this.marketStreetData.HeartRate > 0)
					{
						heartCount = this.marketStreetData.HeartRate;
					}

					int gainHeart = 1;
					if (this.marketStreetData.HeartValue > 0)
					{
						gainHeart += this.marketStreetData.HeartValue;
					}

					// Example: HeartValue 2 with boost 1.5 gives ceil(3 × 1.5) = 5 hearts.
					gainHeart = Mathf.CeilToInt(gainHeart * CommonFunc.GetBoostScale(NetworkEventManager.NetworkBoostType.QuestNPCHeart));

					// Each counter resets to 0 when it reaches its threshold, so rewards repeat
					// every threshold-many favourite sales.
					if (npcData.MarketLikeItemPieceCount >= pieceCount)
					{
						npcData.MarketLikeItemPieceCount = 0;
						GameObject mailWindow = CommonFunc.CreateWindow("Prefabs/Common/Window/MarketNpcLetterWindow", "MarketNpcLetterWindow", SoundManager.SeName.WindowOpen, false);
						MasterMarketNpc masterMarketNpc = MasterDataCenter.getMasterMarketNpc[npcKey];
                        mailWindow.GetComponent<MarketNpcLetterWindow>().SetData(MasterDataCenter.getMasterMarketNpcMailText[masterMarketNpc.LetterName].Text, this.npcId, "2025002901", getCatPieceCount, false);
						CommonFunc.AddItem("2025002901", getCatPieceCount, false);
					}

					if (npcData.MarketLikeItemFriendPointCount >= heartCount)
					{
						npcData.MarketLikeItemFriendPointCount = 0;
						
						CommonFunc.AddFriendPoint(this.npcId, gainHeart);
						this.getHeart.transform.FindChild("Label").GetComponent<UILabel>().text = CommonFunc.GetBoostFontColorNGUITag(NetworkEventManager.NetworkBoostType.QuestNPCHeart) + gainHeart;
						this.getHeart.SetActive(true);
					}
				}


				// Finds the market window by name under the UI root to update its gold.
				CommonFunc.GetUIRoot().transform.FindChild("MarketWindow").GetComponent<MarketWindowManager>().UpdateGold();
				CommonFunc.UpdateUI();
				CommonFunc.AddAchieve(CommonConst.AchieveAction.MARKET_SELL_COUNT, 1);
				CommonFunc.AddAchieve(CommonConst.AchieveAction.MARKET_SELL_GOLD, this.marketStreetData.Gold);
				// Runs after every read of this stall's Gold and flags above.
				this.marketStreetData.GetItem();

			}
		}
	}

	/// <summary>
	/// Invoked by name 2 s after a collect.
	/// </summary>
	public void EffectFalse()
	{
		this.effectCollect.SetActive(false);
	}
	/// <summary>
	/// 時間更新
	/// </summary>
	public void Update()
	{
		// Polled every frame; a matured sale is resolved and the slot redrawn through
		// SetStreetData.
		if (this.marketStreetData != null && this.marketStreetData.ItemStatus == CommonConst.MarketItemStatus.SELL && CommonFunc.GetNowTime() >= this.marketStreetData.BuyTime)
		{
			this.marketStreetData.BuyItem();
			this.SetStreetData(this.no);
		}
	}

	/// <summary>
	/// Hides the given object, then after 0.5 s re-enables taps and redraws the stall.
	/// </summary>
	public void AnimEnd(GameObject obj)
	{
		StartCoroutine(SellAnimationEnd(obj));
	}

	public IEnumerator SellAnimationEnd(GameObject obj)
	{
		obj.SetActive(false);

		yield return new WaitForSeconds(0.5f);

		GetComponent<BoxCollider>().enabled = true;
		this.storeItem.SetActive(false);
		SetStreetData(this.no);
	}

	/// <summary>
	/// Hides both character sprites.
	/// </summary>
	public void CharaRemoveAnimEnd()
	{
		this.charaSprite.gameObject.SetActive(false);
		this.charaSpriteWhite.gameObject.SetActive(false);
	}
}
