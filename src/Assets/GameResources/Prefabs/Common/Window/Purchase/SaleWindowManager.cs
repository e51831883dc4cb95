/*
 * Drives a sale purchase window through its screens: the sale offer, an age-confirmation sequence
 * that picks a billing amount type, the purchase itself, and the result or limit-over panels.
 * SetData has to run first: it stores the sale kind, end time, sell id and remaining count, then
 * ShowSale fills the matching offer panel and caches its time label. DoUpdate uses that label and
 * the end time to keep the OK button enabled only while the sale lasts. BuyBtnClick checks the
 * billing limit, saves player data to the server, starts the store purchase and routes the outcome
 * to ShowResult, while isWait blocks both close paths until the purchase callback returns.
 */
using System;
using UnityEngine;

public class SaleWindowManager : WindowBase
{
	/// <summary>
	/// Selects which panel and which PurchaseManager orb count and price ShowSale uses; any value
	/// other than BEGINNER_SALE takes the time-sale branch.
	/// </summary>
	public enum SaleKind
	{
		BEGINNER_SALE,
		TIME_SALE
	}

	/// <summary>
	/// Chooses the button row in ShowResult: NONE hides both rows, ONE shows the single button and
	/// centers the text, TWO shows the two-button row and pins the text to the top.
	/// </summary>
	public enum ResultBtnType
	{
		NONE,
		ONE,
		TWO
	}

	public GameObject bgObj;

	public GameObject titleObj;

	public UILabel titleLabel;

	public GameObject beginnerSaleObj;

	public GameObject timeSaleObj;

	public GameObject ageConfirmObj;

	public GameObject under15Obj;

	public GameObject under20Obj;

	public GameObject ageNotifyObj;

	public GameObject limitOverObj;

	public GameObject resultObj;

	public UILabel resultLabel;

	public UILabel resultErrorCodeLabel;

	public GameObject resultBtn1;

	public GameObject resultBtn2;

	public GameObject okBtn;

	public GameObject tokuteiBtn;

	public GameObject shikinBtn;

	private SaleWindowManager.SaleKind kind;

	/// <summary>
	/// Compared with CommonFunc.GetNowTime in DoUpdate, so it must be in the same time units as
	/// that call.
	/// </summary>
	private int endTime;

	/// <summary>
	/// Null until ShowSale runs; DoUpdate writes to it, so ShowSale (through SetData) must run
	/// before the first update.
	/// </summary>
	private UILabel timeLabel;

	private int limitCount;

	/// <summary>
	/// Set only by SetData and cleared on the first accepted buy click, so one SetData allows at
	/// most one purchase attempt.
	/// </summary>
	private bool isActive;

	/// <summary>
	/// Set by CloseWindow so a buy click arriving while the window closes is ignored.
	/// </summary>
	private bool isClose;

	/// <summary>
	/// True from the start of the data save until the purchase callback runs; CloseWindow and
	/// BgCloseWindow do nothing while it is set.
	/// </summary>
	private bool isWait;

	/// <summary>
	/// Orb quantity for the current sale, filled by ShowSale and used to credit orbs and report the
	/// purchase.
	/// </summary>
	private int buyCount;

	private int buyValue;

	private string buyOrbSellId = string.Empty;

	/// <summary>
	/// Spending limit chosen in the age screens; Type_None means no choice is pending.
	/// </summary>
	private PurchaseManager.BillingAmountType amountType;

	/// <summary>
	/// Sends the shared background button's message to BgCloseWindow, which closes only while an
	/// offer panel is visible.
	/// </summary>
	private void Awake()
	{
		base.transform.FindChild("BgCommon").GetComponent<UIButtonMessage>().functionName = "BgCloseWindow";
	}

	/// <summary>
	/// Stores the sale settings, shows the offer with a sound, then records the sell id and arms
	/// the buy button through isActive.
	/// </summary>
	public void SetData(SaleWindowManager.SaleKind kind, int endTime, string sellId, int limitCount, string detail1, string orbNum = "", string price = "")
	{
		this.kind = kind;
		this.endTime = endTime;
		this.limitCount = limitCount;
		this.ShowSale(true);
		this.buyOrbSellId = sellId;
		this.isActive = true;
	}

	/// <summary>
	/// Called after the age screens: a missing choice becomes Type_NoLimit, the type is persisted,
	/// then the offer panel is shown again without a sound.
	/// </summary>
	public void ShowBuyWindow()
	{
		// Each handler with this guard ignores taps made with more than one finger, so a
		// multi-touch press fires no action.
		if (Input.touchCount > 1)
		{
			return;
		}
		if (this.amountType == PurchaseManager.BillingAmountType.Type_None)
		{
			this.amountType = PurchaseManager.BillingAmountType.Type_NoLimit;
		}
		if (this.amountType != PurchaseManager.BillingAmountType.Type_None)
		{
			PurchaseManager.SaveBillingAmountType(this.amountType);
		}
		this.ShowSale(false);
	}

	/// <summary>
	/// Hides all four age panels, fills either the beginner or the time-sale panel from
	/// PurchaseManager and hides the other, then hides background and title and shows OK.
	/// </summary>
	public void ShowSale(bool isSe = true)
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		if (isSe)
		{
			SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1f, 1f);
		}
		this.ageConfirmObj.SetActive(false);
		this.under15Obj.SetActive(false);
		this.under20Obj.SetActive(false);
		this.ageNotifyObj.SetActive(false);
		if (this.kind == SaleWindowManager.SaleKind.BEGINNER_SALE)
		{
			this.buyCount = PurchaseManager.GetBuyOrbKeyQuestOrbNum();
			this.timeLabel = this.beginnerSaleObj.transform.FindChild("Time").GetComponent<UILabel>();
			this.beginnerSaleObj.transform.FindChild("Limit").GetComponent<UILabel>().text = string.Format(LocalizeManager.LoadText("CHARGETEXT_15_KeyQuestSaleRemainingNumber"), this.limitCount);
			// The bracketed prefix is an NGUI color tag placed before the localized text.
			this.beginnerSaleObj.transform.FindChild("Detail").GetComponent<UILabel>().text = "[000000]" + string.Format(LocalizeManager.LoadText("CHARGETEXT_12_KeyQuestSaleText"), PurchaseManager.GetBuyOrbKeyQuestOrbNum(), PurchaseManager.GetBuyOrbKeyQuestPrice(), PurchaseManager.GetBuyOrbKeyQuestBonusItemName());
			this.beginnerSaleObj.SetActive(true);
			this.timeSaleObj.SetActive(false);
		}
		else
		{
			this.buyCount = PurchaseManager.GetBuyOrbEventOrbNum();
			this.timeLabel = this.timeSaleObj.transform.FindChild("Time").GetComponent<UILabel>();
			this.timeSaleObj.transform.FindChild("Limit").GetComponent<UILabel>().text = string.Format(LocalizeManager.LoadText("CHARGETEXT_15_KeyQuestSaleRemainingNumber"), this.limitCount);
			this.timeSaleObj.transform.FindChild("Detail").GetComponent<UILabel>().text = "[000000]" + string.Format(LocalizeManager.LoadText("CHARGETEXT_7_EventSaleText"), PurchaseManager.GetBuyOrbEventOrbNum(), PurchaseManager.GetBuyOrbEventPrice());
			this.beginnerSaleObj.SetActive(false);
			this.timeSaleObj.SetActive(true);
		}
		this.bgObj.SetActive(false);
		this.titleObj.SetActive(false);
		this.okBtn.SetActive(true);
	}

	/// <summary>
	/// Remaining time is endTime minus now; while it is positive the label shows it and OK is
	/// clickable. At zero or below the label shows zero and the collider is disabled, so an expired
	/// sale can't be bought; for example endTime 1000 with now 1000 gives 0 and takes the expired
	/// branch.
	/// </summary>
	protected override void DoUpdate()
	{
		int num = this.endTime - CommonFunc.GetNowTime();
		if (num > 0)
		{
			this.timeLabel.text = CommonFunc.GetTimeDayString(num);
			this.okBtn.GetComponent<UISprite>().spriteName = "btt_L_base_gr";
			this.okBtn.GetComponent<BoxCollider>().enabled = true;
		}
		else
		{
			this.timeLabel.text = CommonFunc.GetTimeDayString(0);
			this.okBtn.GetComponent<UISprite>().spriteName = "btt_L_base_bk";
			this.okBtn.GetComponent<BoxCollider>().enabled = false;
		}
	}

	public void BuyBtnClick()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		if (!this.isActive || this.isClose)
		{
			return;
		}
		// Cleared before any asynchronous work, so repeated taps during the save or store flow
		// stop at the guard above.
		this.isActive = false;
		// When the billing check fails the user gets the limit-over panel instead of a purchase.
		if (PurchaseManager.CheckBillingAmount(this.buyOrbSellId))
		{
			this.isWait = true;
			CommonFunc.CreateLoading(false);
			// Player data is saved before the store opens; the purchase starts whether or not the
			// save succeeded, and the save result is only logged.
			PlayerDataCenter.SavePlayerData(PlayerDataCenter.SaveType.EVENT_DATA, delegate(bool isSaveSuccess)
			{
				CommonFunc.CreateLoading(false);
				Debug.Log("RequestUserSave : " + ((!isSaveSuccess) ? "Failed" : "Success"));
				PurchaseManager.Start(this.buyOrbSellId, delegate(bool s, string m)
				{
					this.isWait = false;
					Debug.Log("PurchaseManager.Start() : " + ((!s) ? "Failed" : "Success"));
					if (!s)
					{
						// A user cancel shows a single-button notice; any other failure adds the
						// error code and shows the two-button row.
						if (PurchaseManager.IsCancel())
						{
							Debug.Log("Canecel Purchase");
							this.titleLabel.text = LocalizeManager.LoadText("CHARGETEXT_19_CancelTitle");
							this.ShowResult(LocalizeManager.LoadText("CHARGETEXT_20_CancelText"), string.Empty, SaleWindowManager.ResultBtnType.ONE);
						}
						else
						{
							Debug.Log("Failed Purchase");
							this.titleLabel.text = LocalizeManager.LoadText("CHARGETEXT_22_PurchaseErrorTitle");
							this.ShowResult(LocalizeManager.LoadText("CHARGETEXT_23_PurchaseErrorText"), LocalizeManager.LoadText("CHARGETEXT_24_PurchaseErrorText") + PurchaseManager.GetErrorCode(), SaleWindowManager.ResultBtnType.TWO);
						}
					}
					else
					{
						// When IsPurchaseEnable is false the orbs are added locally with AddPayOrb
						// before the report; when true only the report is made here.
						if (PurchaseManager.IsPurchaseEnable())
						{
							SingletonMonoBehaviour<AnalysisManager>.Instance.AccountingEvent(PurchaseManager.GetPriceFromSellId(this.buyOrbSellId), this.buyCount);
						}
						else
						{
							PlayerDataCenter.PlayerData.AddPayOrb(this.buyCount);
							SingletonMonoBehaviour<AnalysisManager>.Instance.AccountingEvent(PurchaseManager.GetPriceFromSellId(this.buyOrbSellId), this.buyCount);
						}
						// Records the buy against this sell id, then saves player data locally
						// before the success screen appears.
						PurchaseManager.SaveBuyCount(this.buyOrbSellId);
						PlayerDataCenter.LocalSavePlayerData(false);
						SoundManager.Instance.PlaySe(SoundManager.SeName.Buy, 1f, 1f);
						this.titleLabel.text = LocalizeManager.LoadText("CHARGETEXT_16_SuccessfulTitle");
						this.ShowResult(LocalizeManager.LoadText("CHARGETEXT_17_SuccessfulText"), string.Empty, SaleWindowManager.ResultBtnType.ONE);
						NetworkManager.UpdatePresentList(null);
					}
					// Runs after every outcome, removing the loading indicator and refreshing the
					// UI.
					CommonFunc.DeleteLoading(true);
					CommonFunc.UpdateUI();
				});
			});
		}
		else
		{
			this.ShowLimitOver();
		}
	}

	/// <summary>
	/// Replaces the offer with the result panel; the text gets a color tag, the error code goes in
	/// its own label, and for TWO the Yes label depends on PurchaseManager.IsBackTitle.
	/// </summary>
	public void ShowResult(string text, string resultErrorCode = "", SaleWindowManager.ResultBtnType btnType = SaleWindowManager.ResultBtnType.ONE)
	{
		this.shikinBtn.SetActive(false);
		this.tokuteiBtn.SetActive(false);
		this.beginnerSaleObj.SetActive(false);
		this.timeSaleObj.SetActive(false);
		this.resultLabel.text = "[4C2408]" + text;
		if (btnType == SaleWindowManager.ResultBtnType.ONE)
		{
			this.resultLabel.pivot = UIWidget.Pivot.Center;
		}
		else
		{
			this.resultLabel.pivot = UIWidget.Pivot.Top;
		}
		this.resultErrorCodeLabel.text = resultErrorCode;
		this.resultObj.SetActive(true);
		this.bgObj.SetActive(true);
		this.titleObj.SetActive(true);
		this.okBtn.SetActive(false);
		if (btnType == SaleWindowManager.ResultBtnType.NONE)
		{
			this.resultBtn1.SetActive(false);
			this.resultBtn2.SetActive(false);
		}
		else if (btnType == SaleWindowManager.ResultBtnType.ONE)
		{
			this.resultBtn1.SetActive(true);
			this.resultBtn2.SetActive(false);
		}
		else if (btnType == SaleWindowManager.ResultBtnType.TWO)
		{
			this.resultBtn1.SetActive(false);
			this.resultBtn2.SetActive(true);
			GameObject gameObject = this.resultBtn2.transform.FindChild("Yes").gameObject;
			if (PurchaseManager.IsBackTitle())
			{
				gameObject.transform.FindChild("Label").GetComponent<UILabel>().text = LocalizeManager.LoadText("CHARGETEXT_25_PurchaseErrorButton");
			}
			else
			{
				gameObject.transform.FindChild("Label").GetComponent<UILabel>().text = LocalizeManager.LoadText("CHARGETEXT_18_SuccessfulButton");
			}
		}
	}

	/// <summary>
	/// Hides offer, result, title and OK, then shows the background and the limit-over panel.
	/// </summary>
	public void ShowLimitOver()
	{
		this.shikinBtn.SetActive(false);
		this.tokuteiBtn.SetActive(false);
		this.beginnerSaleObj.SetActive(false);
		this.timeSaleObj.SetActive(false);
		this.resultObj.SetActive(false);
		this.bgObj.SetActive(true);
		this.titleObj.SetActive(false);
		this.okBtn.SetActive(false);
		this.limitOverObj.SetActive(true);
	}

	/// <summary>
	/// Ignored while a purchase is pending; otherwise sets isClose, reports IAP_CLOSE and closes.
	/// </summary>
	public override void CloseWindow()
	{
		if (!this.isWait)
		{
			this.isClose = true;
			SingletonMonoBehaviour<AnalysisManager>.Instance.Advertising("IAP_CLOSE");
			base.CloseWindow();
		}
	}

	/// <summary>
	/// Closes only while an offer panel is visible, so background taps on result, limit or age
	/// screens do nothing; unlike CloseWindow it leaves isClose unset.
	/// </summary>
	public void BgCloseWindow()
	{
		if (!this.isWait && (this.timeSaleObj.activeSelf || this.beginnerSaleObj.activeSelf))
		{
			SingletonMonoBehaviour<AnalysisManager>.Instance.Advertising("IAP_CLOSE");
			base.CloseWindow();
		}
	}

	/// <summary>
	/// Builds the help URL with escaped client id, server id and friend code plus network time and
	/// free and paid orb counts, then opens it in a web view titled with the button text.
	/// </summary>
	public void TokuteiBtnClick()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1f, 1f);
		string text = NetworkManager.URLHelp;
		text = text + "?cid=" + WWW.EscapeURL(NetworkManager.ClientId);
		text = text + "&sid=" + WWW.EscapeURL(NetworkManager.GetServerId());
		text = text + "&epoch=" + NetworkManager.GetNetworkTimeSpecfiedSecond();
		text = text + "&f_orb=" + PlayerDataCenter.PlayerData.FreeOrb;
		text = text + "&p_orb=" + PlayerDataCenter.PlayerData.PayOrb;
		text = text + "&friend_code=" + WWW.EscapeURL(NetworkManager.GetFriendCode());
		CommonFunc.CreateWebViewWindow(LocalizeManager.LoadText("CHARGETEXT_4_StandardListButton"), text, WebViewWindowManager.BackWindow.None);
	}

	/// <summary>
	/// Builds the same URL as TokuteiBtnClick; only the localized web view title differs.
	/// </summary>
	public void ShikinBtnClick()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1f, 1f);
		string text = NetworkManager.URLHelp;
		text = text + "?cid=" + WWW.EscapeURL(NetworkManager.ClientId);
		text = text + "&sid=" + WWW.EscapeURL(NetworkManager.GetServerId());
		text = text + "&epoch=" + NetworkManager.GetNetworkTimeSpecfiedSecond();
		text = text + "&f_orb=" + PlayerDataCenter.PlayerData.FreeOrb;
		text = text + "&p_orb=" + PlayerDataCenter.PlayerData.PayOrb;
		text = text + "&friend_code=" + WWW.EscapeURL(NetworkManager.GetFriendCode());
		CommonFunc.CreateWebViewWindow(LocalizeManager.LoadText("CHARGETEXT_5_StandardListButton"), text, WebViewWindowManager.BackWindow.None);
	}

	/// <summary>
	/// Hides the two info buttons and shows the limit-release notice with a single button.
	/// </summary>
	public void ShowSettingAnounce()
	{
		this.tokuteiBtn.SetActive(false);
		this.shikinBtn.SetActive(false);
		this.ShowResult(LocalizeManager.LoadText("CHARGETEXT_28_LimitReleaseText"), string.Empty, SaleWindowManager.ResultBtnType.ONE);
	}

	/// <summary>
	/// True replaces the offer with the age question and background; false only hides the question
	/// and leaves the other panels as they are.
	/// </summary>
	public void ShowAgeConfirm(bool flg)
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		if (flg)
		{
			this.beginnerSaleObj.SetActive(false);
			this.timeSaleObj.SetActive(false);
			this.okBtn.SetActive(false);
			this.ageConfirmObj.SetActive(true);
			this.bgObj.SetActive(true);
		}
		else
		{
			this.ageConfirmObj.SetActive(false);
		}
	}

	public void ShowUnder15()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1f, 1f);
		this.ageConfirmObj.SetActive(false);
		this.under15Obj.SetActive(true);
		// Picks the lower limit; ShowAgeNotify reads it to choose its text.
		this.amountType = PurchaseManager.BillingAmountType.Type_5000;
	}

	public void ShowUnder20()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1f, 1f);
		this.ageConfirmObj.SetActive(false);
		this.under20Obj.SetActive(true);
		// Picks the higher limit for this age answer.
		this.amountType = PurchaseManager.BillingAmountType.Type_20000;
	}

	/// <summary>
	/// Shows the low-limit text for Type_5000 and the medium text for any other value, then resets
	/// amountType to Type_None, so a following ShowBuyWindow with no new choice saves Type_NoLimit.
	/// </summary>
	public void ShowAgeNotify()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1f, 1f);
		this.under15Obj.SetActive(false);
		this.under20Obj.SetActive(false);
		this.ageNotifyObj.SetActive(true);
		if (this.amountType == PurchaseManager.BillingAmountType.Type_5000)
		{
			this.ageNotifyObj.transform.FindChild("Title").GetComponent<UILabel>().text = LocalizeManager.LoadText("CHARGETEXT_50_NotesLowTitle");
			this.ageNotifyObj.transform.FindChild("Detail").GetComponent<UILabel>().text = LocalizeManager.LoadText("CHARGETEXT_51_NotesLowText");
		}
		else
		{
			this.ageNotifyObj.transform.FindChild("Title").GetComponent<UILabel>().text = LocalizeManager.LoadText("CHARGETEXT_53_NotesMediumTitle");
			this.ageNotifyObj.transform.FindChild("Detail").GetComponent<UILabel>().text = LocalizeManager.LoadText("CHARGETEXT_54_NotesMediumText");
		}
		this.amountType = PurchaseManager.BillingAmountType.Type_None;
	}

	/// <summary>
	/// Composes a support mail whose body lists error time, price, transaction code, error code,
	/// device, platform, OS, version, friend code and support code.
	/// </summary>
	public void MainBtnClick()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		string arg = LocalizeManager.LoadText("CONTACTTEXT_0_ContactPurchaseSubject");
		string arg2 = string.Format(LocalizeManager.LoadText("CONTACTTEXT_1_ContactPurchaseBody"), new object[]
		{
			PurchaseManager.GetErrorDateTime(),
			PurchaseManager.GetPrice(),
			PurchaseManager.GetTransactionCode(),
			PurchaseManager.GetErrorCode(),
			CommonFunc.GetDeviceModelName(),
			Application.platform,
			SystemInfo.operatingSystem,
			Version.version,
			NetworkManager.GetFriendCode(),
			NetworkManager.GetSupportCode()
		});
		string url = "mailto:" + WWW.EscapeURL("i_support@contact.example") + "?subject=" + WWW.EscapeURL(arg) + "&body=" + Uri.EscapeDataString(arg2);
		Debug.Log(url);
		Application.OpenURL(url);
	}
}
