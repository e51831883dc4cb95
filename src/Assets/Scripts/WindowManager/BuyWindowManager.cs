/*
 * Runs a shop window that lists gold, piece or orb packs from master data, moves the tapped pack
 * into a confirmation panel, and then either spends orbs locally or starts a store purchase
 * through PurchaseManager. SetData must run first: it records the buy kind, builds grid rows whose
 * names end with the key that the click handlers parse later, and sets isActive, which
 * ConfirmClick needs. An orb purchase may first pass through an age-check flow, which saves a
 * billing-amount type and then returns to ShowOrbConfirmWindow. The purchase and repurchase
 * callbacks share buyOrbSellId, buyCount, isWait, isBuy and isRepurchase, which ShowResult and
 * CloseWindow read to choose captions and what happens on close.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BuyWindowManager : WindowBase
{
	/// <summary>
	/// Chooses the result panel layout in ShowResult: NONE hides both buttons and pivots the text
	/// to the bottom, ONE shows resultBtn1 with centred text, and TWO shows resultBtn2 with the
	/// text pivoted to the top.
	/// </summary>
	public enum ResultBtnType
	{
		NONE,
		ONE,
		TWO,
	}

	public UILabel
		titleLabel;

	public UIGrid
		itemGrid;
	
	/// <summary>
	/// ageConfirmObj asks for the age band, under15Obj and under20Obj show the matching limit,
	/// ageNotifyObj shows the follow-up notice, and limitOverObj replaces the list when
	/// CheckBillingAmount refuses an orb purchase.
	/// </summary>
	public GameObject
		confirmWindow,
		confirmBuyItem,
		ageConfirmObj,
		under15Obj,
		under20Obj,
		ageNotifyObj,
		limitOverObj,
		resultObj;

	public UILabel
		resultLabel,
		resultErrorCodeLabel;
	
	public GameObject
		resultBtn1,
		resultBtn2,
		tokuteiBtn,
		shikinBtn,
		closeBtn;

	/// <summary>
	/// Caption of the button in the two-button result layout; ShowResult rewrites it only for TWO,
	/// so it keeps whatever the last TWO call set.
	/// </summary>
	public UILabel
		yesBtnLabel;

	/// <summary>
	/// Sprite name prefixes; SetData appends the 1-based row index, so the third row gets the
	/// prefix followed by 3.
	/// </summary>
	private const string GOLD_SPRITE_NAME = "gra_gold_";

	private const string ORB_SPRITE_NAME = "gra_orb_";

	private const string PIECE_SPRITE_NAME = "gra_negai_";

	private CommonConst.BuyKind
		buyKind;
	
	/// <summary>
	/// Set by the click handlers before ShowConfirm and read by ConfirmClick and the purchase
	/// callbacks. buyCount is the amount credited. buyValue is the orb cost for gold and pieces and
	/// the parsed Price field for orb packs.
	/// </summary>
	private int
		buyCount,
		buyValue;
	
	/// <summary>
	/// isActive is set by SetData and cleared by the first ConfirmClick, so a second tap cannot
	/// spend twice. isWait blocks CloseWindow while a store purchase runs. isBuy makes CloseWindow
	/// enable the notify window's use button instead of closing that window. isClose stops
	/// ConfirmClick once closing has begun.
	/// </summary>
	private bool
		isActive,
		isBuy,
		isWait,
		isClose;

	/// <summary>
	/// buyOrbSellId is the master-data key of the orb pack being bought, taken from the row name or
	/// from saved repurchase data; adId holds the product id that CallTapjoyAd requests.
	/// </summary>
	private string
		buyOrbSellId = string.Empty,
		adId = string.Empty;

	private PurchaseManager.BillingAmountType
		amountType;

	[SerializeField]
	private GameObject
		_AdButton;

	/// <summary>
	/// Row chosen in BtnOrbClick; while it is set, ShowBuyWindow goes straight to that row's
	/// confirmation after the age check.
	/// </summary>
	private GameObject
		buyOrbSellObj;

	// 再購入フラグ
	private bool
		isRepurchase;

	// 再購入リトライカウント
	private int
		_repurchaseRetryCount = 0;

	/// 各アイテムのアイコン座標
	private readonly Vector2[] 
		iconPosList = new Vector2[6] { new Vector2(-3f, 50f), new Vector2(0f, 58f), new Vector2(-20f, 94f), new Vector2(-33f, 77f),  new Vector2(-18f, 80f), new Vector2(0f, 96f) };
	
	/// <summary>
	/// Key into the standard orb list whose ProductId becomes adId; SetData looks it up with the
	/// indexer, so the ORB branch throws KeyNotFoundException if master data lacks this key.
	/// </summary>
	private const string AD_PRICE_SELL_ID = "5000000100";

	private const float	AD_WAIT_TIME = 0.1f;

	private static System.Action<bool>
		mg;

	/// <summary>
	/// Cleared while an ad request is pending; BtnOrbClick, TokuteiBtnClick and ShikinBtnClick
	/// ignore taps until the ad callback sets it back to true.
	/// </summary>
	private bool _isClick = true;

	#region フレーム更新
	protected override void DoUpdate()
	{
	}
	#endregion // フレーム更新

	/// <summary>
	/// Instantiates one grid row under itemGrid and routes its button messages to this window. no
	/// indexes iconPosList, so it must be 0 to 5, and it also picks the sprite suffix in SetData.
	/// </summary>
	private GameObject SetItemData(int no)
	{
		GameObject 
			targetObj = Instantiate(ResourceManager.Load("Prefabs/Common/Window/BuyItem")) as GameObject;
		
		targetObj.transform.parent = itemGrid.transform;
		// Scale is reset after reparenting because assigning transform.parent keeps the world
		// scale, which would otherwise carry over into the grid's local space.
		targetObj.transform.localScale = Vector3.one;
		targetObj.GetComponent<UIButtonMessage>().target = this.gameObject;
		targetObj.transform.FindChild("ItemIcon").transform.localPosition = new Vector3(iconPosList[no].x, iconPosList[no].y, 0f);

		return targetObj;
	}

	// Data Set
	private GameObject SetItemDataAd(int no)
	{
		GameObject
			targetObj = null;
		// Builds the same row as SetItemData; the caller hides the price, label and icon children
		// and decides whether the row is clickable.
		targetObj = Instantiate(ResourceManager.Load("Prefabs/Common/Window/BuyItem")) as GameObject;

		targetObj.transform.parent = this.itemGrid.transform;
		targetObj.GetComponent<UIButtonMessage>().target = this.gameObject;
		targetObj.transform.FindChild("ItemIcon").transform.localPosition = new Vector3(iconPosList[no].x, iconPosList[no].y, 0f);
		targetObj.transform.localScale = Vector3.one;

		return targetObj;
	}

	// 年齢確認表示
	public void ShowAgeConfirm(bool flg)
	{
		// true swaps the item list and the two info buttons for the age question; false restores
		// them. The close button is shown in both cases.
		if(flg == true)
		{
			this.closeBtn.SetActive(true);
			this.ageConfirmObj.SetActive(true);
			this.itemGrid.gameObject.SetActive(false);
			this.tokuteiBtn.SetActive(false);
			this.shikinBtn.SetActive(false);
		}
		else
		{
			this.closeBtn.SetActive(true);
			this.ageConfirmObj.SetActive(false);
			this.itemGrid.gameObject.SetActive(true);
			this.tokuteiBtn.SetActive(true);
			this.shikinBtn.SetActive(true);
		}
	}

	public void ShowUnder15()
	{
		// Ignores the tap while more than one finger is down, so a multi-touch cannot trigger
		// handlers twice; most public handlers here open with the same guard.
		if (Input.touchCount > 1)
		{
			return;
		}

		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok);

		this.ageConfirmObj.SetActive(false);
		this.closeBtn.SetActive(false);
		this.under15Obj.SetActive(true);
		// Kept until ShowAgeNotify or ShowBuyWindow reads it; the under-15 choice selects
		// Type_5000 and the under-20 choice in ShowUnder20 selects Type_20000.
		amountType = PurchaseManager.BillingAmountType.Type_5000;
	}

	public void ShowUnder20()
	{
		if (Input.touchCount > 1)
		{
			return;
		}

		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok);

		this.ageConfirmObj.SetActive(false);
		this.closeBtn.SetActive(false);
		this.under20Obj.SetActive(true);
		amountType = PurchaseManager.BillingAmountType.Type_20000;
	}

	public void ShowAgeNotify()
	{
		if (Input.touchCount > 1)
		{
			return;
		}

		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok);

		this.under15Obj.SetActive(false);
		this.under20Obj.SetActive(false);
		this.closeBtn.SetActive(false);
		this.ageNotifyObj.SetActive(true);
		// Type_5000 picks the low-limit notice and any other value the medium one.
		if(amountType == PurchaseManager.BillingAmountType.Type_5000)
		{
			ageNotifyObj.transform.FindChild("Title").GetComponent<UILabel>().text = LocalizeManager.LoadText("CHARGETEXT_50_NotesLowTitle");
			ageNotifyObj.transform.FindChild("Detail").GetComponent<UILabel>().text = LocalizeManager.LoadText("CHARGETEXT_51_NotesLowText");
		}
		else
		{
			ageNotifyObj.transform.FindChild("Title").GetComponent<UILabel>().text = LocalizeManager.LoadText("CHARGETEXT_53_NotesMediumTitle");
			ageNotifyObj.transform.FindChild("Detail").GetComponent<UILabel>().text = LocalizeManager.LoadText("CHARGETEXT_54_NotesMediumText");
		}

		// Clearing the type here means that a later ShowBuyWindow turns it into Type_NoLimit
		// before saving.
		amountType = PurchaseManager.BillingAmountType.Type_None;
	}

	public void ShowBuyWindow()
	{
		if (Input.touchCount > 1)
		{
			return;
		}

		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok);

		this.closeBtn.SetActive(true);
		this.ageConfirmObj.SetActive(false);
		this.under15Obj.SetActive(false);
		this.under20Obj.SetActive(false);
		this.ageNotifyObj.SetActive(false);
		this.itemGrid.gameObject.SetActive(true);
		this.tokuteiBtn.SetActive(true);
		this.shikinBtn.SetActive(true);

		// Type_None, either never set or cleared by ShowAgeNotify, becomes Type_NoLimit, so the
		// check below always passes and a type is saved on every call. Example: under-15 then
		// ShowBuyWindow saves Type_5000; under-15, notice, then ShowBuyWindow saves Type_NoLimit.
		if (amountType == PurchaseManager.BillingAmountType.Type_None)
		{
			amountType = PurchaseManager.BillingAmountType.Type_NoLimit;
		}

		if (amountType != PurchaseManager.BillingAmountType.Type_None)
		{
			PurchaseManager.SaveBillingAmountType(amountType);
		}

		// ステージ中のオーブ購入処理
		if (null != buyOrbSellObj)
		{
			// Hides the list again when the age check started from an orb row, then reopens that
			// row's confirmation with the stored id.
			this.itemGrid.gameObject.SetActive(false);
			ShowOrbConfirmWindow(buyOrbSellObj, buyOrbSellId);
		}
	}

	public void ShowLimitOver()
	{
		if (Input.touchCount > 1)
		{
			return;
		}

		// Hides the close button and every other panel, so only limitOverObj remains visible.
		this.closeBtn.SetActive(false);
		this.confirmWindow.SetActive(false);
		this.ageConfirmObj.SetActive(false);
		this.under15Obj.SetActive(false);
		this.under20Obj.SetActive(false);
		this.ageNotifyObj.SetActive(false);
		this.itemGrid.gameObject.SetActive(false);
		this.limitOverObj.SetActive(true);
	}

	/// <summary>
	/// 制限解除お知らせ
	/// </summary>
	public void ShowSettingAnounce()
	{
		if (Input.touchCount > 1)
		{
			return;
		}

		// Hidden here because ShowResult does not touch the two info buttons.
		this.tokuteiBtn.SetActive(false);
		this.shikinBtn.SetActive(false);

		this.ShowResult(LocalizeManager.LoadText("CHARGETEXT_28_LimitReleaseText"), string.Empty, ResultBtnType.ONE);
	}

	#region 再購入処理
	/// <summary>
	/// お知らせ表示
	/// </summary>
	public void ShowAnounce()
	{
		if (Input.touchCount > 1)
		{
			return;
		}

		// Set before ShowResult and Repurchase so that a later TWO result and CloseWindow take the
		// repurchase paths.
		this.isRepurchase = true;

		// Uses the no-button layout while the restart runs, so the panel cannot be dismissed
		// before the callback replaces it.
		this.ShowResult(LocalizeManager.LoadText("CHARGETEXT_31_PurchaseResumeText"), string.Empty, ResultBtnType.NONE);

		// 再購入処理開始
		this.Repurchase();
	}

	/// <summary>
	/// 再購入
	/// </summary>
	public void Repurchase()
	{
		if (Input.touchCount > 1)
		{
			return;
		}

		CommonFunc.CreateLoading(false);
		// Restores the pending sell id and count from PurchaseManager, so the success branch
		// credits and reports the same pack as the interrupted purchase.
		buyOrbSellId = PurchaseManager.GetRepurchaseOrbSellId();
		buyCount = PurchaseManager.GetRepurchaseOrbBuyCount();
		PurchaseManager.ReStart((bool bb, string s) =>
		{
			isWait = false;
			Debug.Log("PurchaseManager.ReStart() : " + (bb ? "Success" : "Failed") + " : RetryCount : " + _repurchaseRetryCount);

			if (!bb)
			{
				if (PurchaseManager.IsCancel())
				{
					Debug.Log("Canecel Repurchase");
					this.ShowResult(LocalizeManager.LoadText("CHARGETEXT_20_CancelText"), string.Empty, ResultBtnType.ONE);
				}
				else
				{
					// A failure that is not a cancel is retried once. The first failure raises the
					// count to 1 and calls Repurchase again; the second makes it 2 and shows an
					// error. The count is never reset in this class, so later failures in the same
					// window go straight to the error.
					_repurchaseRetryCount++;
					if(1 < _repurchaseRetryCount)
					{
						Debug.Log("Failed Repurchase");
						// Server code -3002 is handled like a finished purchase: the buy count is
						// saved and the success panel shown, but no orbs are added and no
						// accounting event is sent.
						if(PurchaseManager.ServerErrorCode == -3002)
						{
							// 既に購入しているのでカウントを加算
							PurchaseManager.SaveBuyCount(buyOrbSellId);

							SoundManager.Instance.PlaySe(SoundManager.SeName.Buy);
							
							this.ShowResult(LocalizeManager.LoadText("CHARGETEXT_17_SuccessfulText"), string.Empty, ResultBtnType.ONE);
							isBuy = true;
							
							NetworkManager.UpdatePresentList(null);
							CommonFunc.ShowNews();

							PurchaseManager.ResetRepurchase();
						}
						else
						{
							// Two-button layout; because isRepurchase is true, ShowResult adds the
							// extra detail line and relabels the button.
							titleLabel.text = LocalizeManager.LoadText("CHARGETEXT_62_PurchaseResumeErrTitle");
							this.ShowResult(LocalizeManager.LoadText("CHARGETEXT_63_PurchaseResumeErrTextA"), LocalizeManager.LoadText("CHARGETEXT_24_PurchaseErrorText") + PurchaseManager.GetErrorCode(), ResultBtnType.TWO);
						}

						// Hides a loading logo object if one exists in the scene, then ends the
						// purchase session.
						if(null != GameObject.Find("loadingLogo"))
						{
							GameObject.Find("loadingLogo").gameObject.SetActive(false);
						}
						PurchaseManager.Finish();
					}
					else
					{
						Repurchase();
					}
				}
			}
			else
			{
				// Orbs are added on the client only when IsPurchaseEnable is false; the accounting
				// event is sent in both cases.
				if (PurchaseManager.IsPurchaseEnable())
				{
					SingletonMonoBehaviour<AnalysisManager>.Instance.AccountingEvent(PurchaseManager.GetPriceFromSellId(buyOrbSellId), buyCount);
				}
				else
				{
					PlayerDataCenter.PlayerData.AddPayOrb(buyCount);
					SingletonMonoBehaviour<AnalysisManager>.Instance.AccountingEvent(PurchaseManager.GetPriceFromSellId(buyOrbSellId), buyCount);
				}
				
				// Saves the buy count for the restored sell id; ResetRepurchase then clears the
				// pending repurchase data in PurchaseManager.
				PurchaseManager.SaveBuyCount(buyOrbSellId);
				SoundManager.Instance.PlaySe(SoundManager.SeName.Buy);
				
				this.ShowResult(LocalizeManager.LoadText("CHARGETEXT_17_SuccessfulText"), string.Empty, ResultBtnType.ONE);
				isBuy = true;
				
				NetworkManager.UpdatePresentList(null);
				CommonFunc.ShowNews();

				PurchaseManager.ResetRepurchase();
				PurchaseManager.Finish();
			}

			// Runs at the end of every branch of this callback.
			CommonFunc.DeleteLoading(true);
			CommonFunc.UpdateUI();
		});
	}
	#endregion // 再購入処理

	/// <summary>
	/// Switches the window to its result panel: hides the close button and the confirmation, sets
	/// the message and error code, then picks the button visibility and text pivot from btnType.
	/// For TWO the caption depends on state: isRepurchase adds a detail line and moves the error
	/// code to y -180; otherwise IsBackTitle chooses between two captions.
	/// </summary>
	public void ShowResult(string text, string resultErrorCode = "", ResultBtnType btnType = ResultBtnType.ONE)
	{
		if (Input.touchCount > 1)
		{
			return;
		}

		this.closeBtn.SetActive(false);
		this.confirmWindow.SetActive(false);
		this.resultLabel.text = "[4C2408]" + text;

		if (btnType == ResultBtnType.ONE)
		{
			this.resultLabel.pivot = UIWidget.Pivot.Center;
		}
		else if (btnType == ResultBtnType.NONE)
		{
			this.resultLabel.pivot = UIWidget.Pivot.Bottom;
		}
		else
		{
			this.resultLabel.pivot = UIWidget.Pivot.Top;
		}

		this.resultErrorCodeLabel.text = resultErrorCode;
		this.resultObj.SetActive(true);
		if (btnType == ResultBtnType.NONE)
		{
			this.resultBtn1.SetActive(false);
			this.resultBtn2.SetActive(false);
		}
		else if (btnType == ResultBtnType.ONE)
		{
			this.resultBtn1.SetActive(true);
			this.resultBtn2.SetActive(false);
		}
		else if (btnType == ResultBtnType.TWO)
		{
			this.resultBtn1.SetActive(false);
			this.resultBtn2.SetActive(true);
			// The detail line and the moved error code are set here and not reset anywhere in this
			// class, so they stay for later TWO results in the same window.
			if (isRepurchase)
			{
				(resultObj.transform.FindChild("DetailError")).gameObject.SetActive(true);
				(resultObj.transform.FindChild("DetailError")).GetComponent<UILabel>().text = "[4C2408]" + LocalizeManager.LoadText("CHARGETEXT_64_PurchaseResumeErrTextB");
				yesBtnLabel.text = LocalizeManager.LoadText("CHARGETEXT_66_GameStartButton");
				resultObj.transform.FindChild("ErrorCode").localPosition = new Vector3(0f, -180f, 0f);
			}
			else if (PurchaseManager.IsBackTitle())
			{
				yesBtnLabel.text = LocalizeManager.LoadText("CHARGETEXT_25_PurchaseErrorButton");
			}
			else
			{
				yesBtnLabel.text = LocalizeManager.LoadText("CHARGETEXT_18_SuccessfulButton");
			}
		}
	}

	/// <summary>
	/// Fills the grid for one buy kind and must run before any click handler. Gold and piece rows
	/// come straight from their master tables. Orb rows come from the plus list, and each one shows
	/// either its own offer or its linked standard pack. Row names end with the key that the click
	/// handlers parse, and count picks both the icon position and the sprite suffix.
	/// </summary>
	public void SetData(CommonConst.BuyKind buyKind)
	{
		this.buyKind = buyKind;
		int
			count = 0;
		confirmWindow.SetActive(false);

		if (CommonConst.BuyKind.GOLD == buyKind)
		{
			itemGrid.gameObject.SetActive(true);
			titleLabel.text = LocalizeManager.LoadText("CHARGETEXT_59_BuyGoldTitle");
			Dictionary<string, MasterBuyGold> GoldData = MasterDataCenter.getMasterBuyGold;
			foreach(string key in GoldData.Keys)
			{
				GameObject
					newObj = SetItemData(count);
				
				newObj.GetComponent<UIButtonMessage>().functionName = "BtnGoldClick";
				// The label shows the Gold field, but the row name uses the dictionary key, which
				// BtnGoldClick later parses as the amount of gold to add.
				newObj.transform.FindChild("BuyCountLabel").GetComponent<UILabel>().text = string.Format(LocalizeManager.LoadText("CHARGETEXT_1_StandardListOrb"), GoldData[key].Gold);
				newObj.transform.FindChild("Price/Count").GetComponent<UILabel>().text = GoldData[key].Orb;
				newObj.transform.FindChild("ItemIcon").GetComponent<UISprite>().spriteName = GOLD_SPRITE_NAME + (count + 1);
				newObj.transform.FindChild("ItemIcon").GetComponent<UISprite>().MakePixelPerfect();
				newObj.transform.FindChild("ItemIcon").localScale = Vector3.one * 2f;
				newObj.name = "Gold" + key;
				count++;
			}
		}
		else if (CommonConst.BuyKind.PIECE == buyKind)
		{
			itemGrid.gameObject.SetActive(true);
			titleLabel.text = LocalizeManager.LoadText("CHARGETEXT_60_BuyPieceTitle");
			foreach (MasterBuyPiece piece in MasterDataCenter.getMasterBuyPiece.Values)
			{
				GameObject newObj = SetItemData(count);
				newObj.GetComponent<UIButtonMessage>().functionName = "BtnPieceClick";
				newObj.transform.FindChild("BuyCountLabel").GetComponent<UILabel>().text = string.Format(LocalizeManager.LoadText("CHARGETEXT_61_BuyPieceCount"), piece.Piece);
				newObj.transform.FindChild("Price/Count").GetComponent<UILabel>().text = piece.Orb;
				newObj.transform.FindChild("ItemIcon").GetComponent<UISprite>().spriteName = PIECE_SPRITE_NAME + (count + 1);
				// The name uses the Piece amount, not the key; BtnPieceClick looks the entry up
				// again by that amount, so the piece table must be keyed by its Piece value.
				newObj.name = "Piece" + piece.Piece;
				count++;
			}
		}
		else if (CommonConst.BuyKind.ORB == buyKind)
		{
			tokuteiBtn.SetActive(true);
			shikinBtn.SetActive(true);
			// The orb list stays hidden until ShowAgeConfirm(false) or ShowBuyWindow shows it;
			// taller cells and a lower grid make room for the larger orb rows.
			itemGrid.gameObject.SetActive(false);
			this.itemGrid.cellHeight = 420f;
			this.itemGrid.transform.SetLocalPositionY(-70f);

			titleLabel.text = LocalizeManager.LoadText("CHARGETEXT_0_StandardListTitle");
			Dictionary<string, MasterBuyOrbStandardList> OrbData = MasterDataCenter.getMasterBuyOrbStandardList;
			Dictionary<string, MasterBuyOrbStandardListPlus> OrbDataPlus = MasterDataCenter.getMasterBuyOrbStandardListPlus;
			// m first holds the ad entry whose ProductId feeds adId; the standard branch below
			// reassigns it to each row's linked pack.
			MasterBuyOrbStandardList m = OrbData[AD_PRICE_SELL_ID];	// 広告用の仕様

			foreach (string key in OrbDataPlus.Keys)
			{
				GameObject
					newObj;

				MasterBuyOrbStandardListPlus tmpOrb = OrbDataPlus[key];
				string tmpOrbVal = tmpOrb.PayOrb;
				string tmpPrice = string.Empty;
				string tmpOrbDataKey = string.Empty;

				// A PayOrb of zero or less marks the free ad row; int.Parse throws FormatException
				// if PayOrb is not an integer.
				if (int.Parse(tmpOrbVal) <= 0)
				{
					newObj = SetItemDataAd(count);
					newObj.transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "btt_free_01";
					newObj.transform.FindChild("Bg").GetComponent<UISprite>().SetRect(0f, 0f, 540f, 400f);
					newObj.transform.FindChild("Bg").localPosition = new Vector3(0f, 70f, 0f);
					newObj.transform.FindChild("Sale").GetComponent<UISprite>().SetRect(0f, 0f, 567f, 420f);
					newObj.transform.FindChild("Sale").localPosition = new Vector3(25f, 85f, 0f);
					newObj.transform.FindChild("BuyCountLabel").gameObject.SetActive(false);
					newObj.transform.FindChild("ItemIcon").gameObject.SetActive(false);
					newObj.transform.FindChild("Price/Icon").gameObject.SetActive(false);
					newObj.transform.FindChild("Price").gameObject.SetActive(false);
					newObj.name = "Orb" + tmpOrb.PayOrb;
					
					// When ads are enabled, taps go to BtnAdClick; otherwise the collider is
					// turned off and the background sprite is changed.
					if (IsAdEnable())
					{
						Debug.Log("Ad Enable");
						newObj.GetComponent<BoxCollider>().enabled = true;
						newObj.GetComponent<UIButtonMessage>().functionName = "BtnAdClick";
						adId = m.ProductId;
					}
					else
					{
						newObj.GetComponent<BoxCollider>().enabled = false;
						newObj.transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "advertising1";
					}
				}
				else
				{
					newObj = SetItemData(count);
					newObj.transform.FindChild("Bg").GetComponent<UISprite>().SetRect(0f, 0f, 540f, 400f);
					newObj.transform.FindChild("Bg").localPosition = new Vector3(0f, 70f, 0f);
					newObj.transform.FindChild("Sale").GetComponent<UISprite>().SetRect(0f, 0f, 567f, 420f);
					newObj.transform.FindChild("Sale").localPosition = new Vector3(25f, 85f, 0f);
					newObj.GetComponent<UIButtonMessage>().functionName = "BtnOrbClick";
					newObj.transform.FindChild("Price/Count").transform.localPosition = new Vector3(-8f, -1f, 0f);
					newObj.transform.FindChild("Price/Icon").gameObject.SetActive(false);
					newObj.transform.FindChild("Price").gameObject.SetActive(true);
					newObj.transform.FindChild("ItemIcon").GetComponent<UISprite>().spriteName = ORB_SPRITE_NAME + (count + 1);
					newObj.transform.FindChild("ItemIcon").GetComponent<UISprite>().MakePixelPerfect();
					newObj.transform.FindChild("ItemIcon").localScale = Vector3.one * 2f;

					// The offer is shown only when IsBuyStandardPlus allows this key and DispPos
					// is non-zero. Otherwise the row shows the standard pack named by
					// StandardSellId, and the row name carries that id, so ShowOrbConfirmWindow
					// reads the standard table for it.
					if (PurchaseManager.IsBuyStandardPlus(key) && int.Parse(tmpOrb.DispPos) != 0)
					{
						// オーブ増量
						newObj.transform.FindChild("Sale/SaleLabel").GetComponent<UILabel>().text = string.Format(LocalizeManager.LoadText("CHARGETEXT_3_StandardListPlus"), tmpOrb.FreeOrb);
						newObj.transform.FindChild("Sale").gameObject.SetActive(true);
						newObj.transform.FindChild("Bg").GetComponent<UISprite>().spriteName = "btt_win_B";
						tmpOrbVal = tmpOrb.PayOrb;
						tmpPrice = tmpOrb.Price;
						tmpOrbDataKey = key;
					}
					else
					{
						// 標準
						m = OrbData[tmpOrb.StandardSellId];
						tmpOrbVal = m.PayOrb;
						tmpPrice = m.Price;
						tmpOrbDataKey = tmpOrb.StandardSellId;
					}
					newObj.transform.FindChild("BuyCountLabel").GetComponent<UILabel>().text = string.Format(LocalizeManager.LoadText("CHARGETEXT_1_StandardListOrb"), tmpOrbVal);
					newObj.transform.FindChild("Price/Count").GetComponent<UILabel>().text = string.Format(LocalizeManager.LoadText("CHARGETEXT_2_StandardListPrice"), tmpPrice);
					newObj.name = "Orb" + tmpOrbDataKey;
				}

				count++;
			}
		}
		// Lays out the newly created rows; isActive then lets ConfirmClick proceed.
		itemGrid.Reposition();
		isActive = true;
	}

	public void BtnGoldClick(GameObject obj)
	{
		if (Input.touchCount > 1)
		{
			return;
		}

		// Example: a row named Gold1000 gives buyCount 1000 and buyValue from the Orb field of key
		// "1000".
		this.buyCount = int.Parse(obj.name.Replace("Gold", string.Empty));
		this.buyValue = int.Parse(MasterDataCenter.getMasterBuyGold[buyCount.ToString()].Orb);
		ShowConfirm(obj);
	}

	public void BtnOrbClick(GameObject obj)
	{
		if (!_isClick)
		{
			return;
		}

		if (Input.touchCount > 1)
		{
			return;
		}
		
		// Hides the info buttons and stores the row and id, so that ShowBuyWindow can resume this
		// choice after the age check.
		tokuteiBtn.SetActive(false);
		shikinBtn.SetActive(false);

		string
			key = obj.name.Replace("Orb", string.Empty);
		
		buyOrbSellObj = obj;
		buyOrbSellId = key;
		
		if (PurchaseManager.IsDispBillingAmountWindow())
		{
			// 年齢確認
			ShowAgeConfirm(true);
		}
		else
		{
			ShowOrbConfirmWindow(obj, key);
		}
	}

	public void ShowOrbConfirmWindow(GameObject obj, string key)
	{
		if (Input.touchCount > 1)
		{
			return;
		}

		// Plus keys are checked before standard ones. Both paths parse PayOrb into buyCount and
		// Price into buyValue.
		if (MasterDataCenter.getMasterBuyOrbStandardListPlus.ContainsKey(key))
		{
			this.buyCount = int.Parse(MasterDataCenter.getMasterBuyOrbStandardListPlus[key].PayOrb);
			this.buyValue = int.Parse(MasterDataCenter.getMasterBuyOrbStandardListPlus[key].Price);
		}
		else
		{
			this.buyCount = int.Parse(MasterDataCenter.getMasterBuyOrbStandardList[key].PayOrb);
			this.buyValue = int.Parse(MasterDataCenter.getMasterBuyOrbStandardList[key].Price);
		}
		this.ShowConfirm(obj);
	}

	public void BtnAdClick(GameObject obj)
	{
		if (Input.touchCount > 1)
		{
			return;
		}

		print("Show AD Request");
		// Stays false until the ad request calls back, which blocks the orb and info buttons in
		// the meantime.
		this._isClick = false;
		StartCoroutine(CallTapjoyAd());
	}

	private IEnumerator CallTapjoyAd()
	{
		// Waits AD_WAIT_TIME seconds, then requests the ad with the adId stored by SetData.
		yield return new WaitForSeconds(AD_WAIT_TIME);
		TapjoyManager.RequestAd(adId, () =>
		{
			this._isClick = true;
		});
	}

	public void BtnPieceClick(GameObject obj)
	{
		// Example: a row named Piece10 gives buyCount 10 and buyValue from the Orb field of key
		// "10".
		this.buyCount = int.Parse(obj.name.Replace("Piece", string.Empty));
		this.buyValue = int.Parse(MasterDataCenter.getMasterBuyPiece[buyCount.ToString()].Orb);
		this.ShowConfirm(obj);
	}


	/// <summary>
	/// Moves the tapped row itself into the confirmation panel rather than a copy: it stops the
	/// row's tween, reparents it, resets its scale, places it higher for non-gold kinds, and
	/// disables its collider so the row cannot be tapped again.
	/// </summary>
	public void ShowConfirm(GameObject obj)
	{
		if (Input.touchCount > 1)
		{
			return;
		}

		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok);

		this._AdButton.SetActive(false);
		this.itemGrid.gameObject.SetActive(false);
		this.confirmWindow.SetActive(true);

		iTween.Stop(obj);
		obj.transform.parent = this.confirmWindow.transform;
		obj.transform.localScale = Vector3.one;
		if(CommonConst.BuyKind.GOLD == this.buyKind)
		{
			obj.transform.localPosition = new Vector3(0, 105, 0);
		}
		else
		{
			obj.transform.localPosition = new Vector3(0, 140, 0);
		}
		obj.GetComponent<BoxCollider>().enabled = false;
	}
	
	// 選択リスト確認時ボタン押下
	public void ConfirmClick()
	{
		if (Input.touchCount > 1)
		{
			return;
		}

		// isActive is cleared before any work, so only the first confirm after SetData goes ahead;
		// isClose blocks a confirm once closing has started.
		if (!this.isActive || this.isClose)
		{
			return;
		}

		this.isActive = false;

		if (CommonConst.BuyKind.GOLD == this.buyKind || CommonConst.BuyKind.PIECE == this.buyKind)
		{
			// ゴールド・ねがいのかけら購入
			if (PlayerDataCenter.PlayerData.UseOrb(this.buyValue))
			{
				// UseOrb decides whether the player can pay; on success pieces are added through
				// AddItem and gold through AddGold.
				SoundManager.Instance.PlaySe(SoundManager.SeName.GetExp);
				if (CommonConst.BuyKind.PIECE == this.buyKind) CommonFunc.AddItem(CommonConst.ITEM_PIECE, this.buyCount, false);
				else PlayerDataCenter.PlayerData.AddGold(this.buyCount);
				SingletonMonoBehaviour<AnalysisManager>.Instance.SendEvent(
					AnalysisManager.EventType.USE_ORB,
					new object[] {
						"Economy",
						"Buy",
						"Shop",
						"Normal",
						"Gold",
						this.buyCount,
						"UseOrb",
						this.buyValue
				});
				CommonFunc.UpdateUI();
				this.CloseWindowNoSe();
				// The save starts after the window has closed, and its result is only logged.
				PlayerDataCenter.SavePlayerData(5, (bool b) =>
				{
					Debug.Log("RequestUserSave : " + (b ? "Success" : "Failed"));
				});
			}
			else
			{
				// If the player cannot pay, an orb shop window opens and this one is destroyed, so
				// the gold or piece choice is dropped.
				CommonFunc.CreateBuyWindow(CommonConst.BuyKind.ORB);
				Destroy(this.gameObject);
			}
		}
		else if (CommonConst.BuyKind.ORB == this.buyKind)
		{
			// オーブ購入
			if (PurchaseManager.CheckBillingAmount(buyOrbSellId))
			{
				// isWait blocks CloseWindow for the whole save-then-purchase chain, and
				// isRepurchase false gives the normal captions in ShowResult.
				this.isWait = true;
				this.isRepurchase = false;
				CommonFunc.CreateLoading(false);
				// Player data is saved before the store purchase starts; the purchase runs inside
				// the save callback whether or not the save succeeded.
				PlayerDataCenter.SavePlayerData(5, (bool b) =>
				{
					CommonFunc.CreateLoading(false);
					Debug.Log("RequestUserSave : " + (b ? "Success" : "Failed"));
					
					PurchaseManager.Start(buyOrbSellId, (bool bb, string s) =>
				    {
						isWait = false;
						Debug.Log("PurchaseManager.Start() : " + (bb ? "Success" : "Failed"));
						if (!bb)
						{
							if (PurchaseManager.IsCancel())
							{
								Debug.Log("Canecel Purchase");
								this.titleLabel.text = LocalizeManager.LoadText("CHARGETEXT_19_CancelTitle");
								this.ShowResult(LocalizeManager.LoadText("CHARGETEXT_20_CancelText"), string.Empty, ResultBtnType.ONE);
							}
							else
							{
								Debug.Log("Failed Purchase");
								this.titleLabel.text = LocalizeManager.LoadText("CHARGETEXT_22_PurchaseErrorTitle");
								this.ShowResult(LocalizeManager.LoadText("CHARGETEXT_23_PurchaseErrorText"), LocalizeManager.LoadText("CHARGETEXT_24_PurchaseErrorText") + PurchaseManager.GetErrorCode(), ResultBtnType.TWO);
							}
						}
						else
						{
							// As in Repurchase, orbs are added locally only when IsPurchaseEnable
							// is false; the buy count and local player data are then saved.
							if (PurchaseManager.IsPurchaseEnable())
							{
								SingletonMonoBehaviour<AnalysisManager>.Instance.AccountingEvent(PurchaseManager.GetPriceFromSellId(buyOrbSellId), buyCount);
							}
							else
							{
								PlayerDataCenter.PlayerData.AddPayOrb(this.buyCount);
								SingletonMonoBehaviour<AnalysisManager>.Instance.AccountingEvent(PurchaseManager.GetPriceFromSellId(buyOrbSellId), buyCount);
							}

							PurchaseManager.SaveBuyCount(buyOrbSellId);
							PlayerDataCenter.LocalSavePlayerData(false);
							SoundManager.Instance.PlaySe(SoundManager.SeName.Buy);

							this.titleLabel.text = LocalizeManager.LoadText("CHARGETEXT_16_SuccessfulTitle");
							this.ShowResult(LocalizeManager.LoadText("CHARGETEXT_17_SuccessfulText"), string.Empty, ResultBtnType.ONE);
							this.isBuy = true;
							NetworkManager.UpdatePresentList(null);
						}
						CommonFunc.DeleteLoading(true);
						CommonFunc.UpdateUI();
					});
				});
			}
			else
			{
				// 上限金額
				ShowLimitOver();
			}
		}
	}

	public void OnPressAdButton()
	{
	}
	
	/// <summary>
	/// Does nothing while isWait is set. Otherwise it marks closing and updates a NotifyWindow
	/// under the UI root if one exists: it enables that window's use button after a purchase and
	/// closes it otherwise. It then logs the close, closes through the base class, and finally
	/// clears repurchase data or, when IsBackTitle is true, returns to the game start.
	/// </summary>
	public override void CloseWindow()
	{
		if (!this.isWait)
		{
			isClose = true;
			if (CommonFunc.GetUIRoot().transform.FindChild("NotifyWindow") != null)
			{
				if (isBuy)
				{
					CommonFunc.GetUIRoot().transform.FindChild("NotifyWindow").GetComponent<CommonNotifyWindowManager>().UseBtnActive();
				}
				else
				{
					CommonFunc.GetUIRoot().transform.FindChild("NotifyWindow").GetComponent<CommonNotifyWindowManager>().CloseWindow();
				}
			}

			SingletonMonoBehaviour<AnalysisManager>.Instance.Advertising("IAP_CLOSE");
			base.CloseWindow();

			// 再購入後の閉じるタップはリセット
			if (isRepurchase)
			{
				PurchaseManager.ResetRepurchase();
			}
			else if (PurchaseManager.IsBackTitle())
			{
				GameMain.ResetAndGotoGameStart(this);
			}
		}
	}
	
	// 購入特デリ
	public void TokuteiBtnClick()
	{
		if (!_isClick)
		{
			return;
		}

		if (Input.touchCount > 1)
		{
			return;
		}

		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok);

		string
			url = NetworkManager.URLTokutei;
		// Opens a web view titled with the localized caption for the URL from NetworkManager, with
		// no back window; ShikinBtnClick does the same with its own URL.
		CommonFunc.CreateWebViewWindow(LocalizeManager.LoadText("CHARGETEXT_4_StandardListButton"), url, WebViewWindowManager.BackWindow.None);
	}
	
	// 決済方法
	public void ShikinBtnClick()
	{
		if (!_isClick)
		{
			return;
		}

		if (Input.touchCount > 1)
		{
			return;
		}

		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok);

		string
			url = NetworkManager.URLSettlement;
		CommonFunc.CreateWebViewWindow(LocalizeManager.LoadText("CHARGETEXT_5_StandardListButton"), url, WebViewWindowManager.BackWindow.None);
	}

	// サポート
	public void MainBtnClick()
	{
		if (Input.touchCount > 1)
		{
			return;
		}

		// メール
		string subject = LocalizeManager.LoadText("CONTACTTEXT_0_ContactPurchaseSubject");
		// Fills the localized body template with ten values in this order: error time, price,
		// transaction code, error code, device model, platform, OS, app version, friend code and
		// support code. The template's placeholders must follow the same order.
		string body = string.Format(LocalizeManager.LoadText("CONTACTTEXT_1_ContactPurchaseBody")
				, PurchaseManager.GetErrorDateTime()
				, PurchaseManager.GetPrice()
				, PurchaseManager.GetTransactionCode()
				, PurchaseManager.GetErrorCode()
				, CommonFunc.GetDeviceModelName()
				, Application.platform
				, SystemInfo.operatingSystem
				, Version.version
				, NetworkManager.GetFriendCode()
				, NetworkManager.GetSupportCode());
		// Subject and body are percent-encoded for the mailto link; the body uses
		// Uri.EscapeDataString, which writes spaces as %20.
		string mailAddress = "mailto:"+ WWW.EscapeURL("support@shop-support.example") +"?subject="+ WWW.EscapeURL(subject) +"&body="+ System.Uri.EscapeDataString(body);
		
		Debug.Log(mailAddress);

		Application.OpenURL(mailAddress);
	}

	#region 機能別処理
	/// <summary>
	/// 広告が有効か
	/// </summary>
	/// <returns></returns>
	private bool IsAdEnable()
	{
		// Returns true with no checks, so SetData sends taps on the free row to BtnAdClick.
		bool
			isRet = true;

		return isRet;
	}
	#endregion // 機能別処理
}
