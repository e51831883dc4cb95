/*
 * Shows a modal error window for network, server, account and update failures, choosing its texts
 * by indexing parallel localization-key tables with a NetworkMessageType value. Awake clears the
 * UI root of web views and the news window, pauses the game step and preloads the localized titles
 * and details. SetData then picks either the normal layout or the takeover layout, fills the
 * labels and stores the button callbacks. Each click handler shows loading, runs its callback and
 * clears NetworkCommon.isMessageWindowShow, and OnDestroy resumes the game step.
 */
using UnityEngine;
using System;

public class NetworkMessageWindow : WindowBase {
	/// <summary>
	/// Every table below is indexed by (int)kind, so inserting or reordering values here shifts all
	/// texts; the tables must keep one entry per value, in this order.
	/// </summary>
	public enum NetworkMessageType {
		NETWORK_DOWN,
		SERVER_MAINTENANCE,
		SERVER_ERROR,
		APP_UPDATE,
		SERVER_MAINTENANCE_HTML,
		DATA_DOWNLOAD,
		ACCOUNT_BAN,
		ASSET_BUNDLE_VERSION,
		TAKEOVER_NOW,
		TAKEOVER_END,
		SERVER_OVERRIDE_PUBLIC,
		SERVER_OVERRIDE,
	}

	/// <summary>
	/// Unlike the title and detail tables, these keys are localized on each SetData call rather
	/// than in Awake.
	/// </summary>
	readonly string[] _mainTitleID = {
		"ERRORTEXT_26_ErrorTop",
		"ERRORTEXT_28_ErrorTop",
		"ERRORTEXT_27_ErrorTop",
		"ERRORTEXT_30_ErrorTop",
		"ERRORTEXT_29_ErrorTop",
		"ERRORTEXT_31_ErrorTop",
		"ERRORTEXT_32_ErrorTop",
		"ERRORTEXT_31_ErrorTop",
		"ERRORTEXT_33_ErrorTop",
		"ERRORTEXT_37_ErrorTop",
		"ERRORTEXT_41_ErrorTop",
		"ERRORTEXT_45_ErrorTop"
	};
	readonly string[] _titleMessageID = {
		"ERRORTEXT_0_ErrorTitle",
		"ERRORTEXT_11_ErrorTitle",
		"ERRORTEXT_4_ErrorTitle",
		"ERRORTEXT_14_ErrorTitle",
		"ERRORTEXT_8_ErrorTitle",
		"ERRORTEXT_18_ErrorTitle",
		"ERRORTEXT_23_ErrorTitle",
		"ERRORTEXT_18_ErrorTitle",
		"ERRORTEXT_34_ErrorTitle",
		"ERRORTEXT_38_ErrorTitle",
		"ERRORTEXT_42_ErrorTitle",
		"ERRORTEXT_46_ErrorTitle"
	};

	readonly string[] _detileMessageID = {
		"ERRORTEXT_1_ErrorText",
		"ERRORTEXT_12_ErrorText",
		"ERRORTEXT_5_ErrorText",
		"ERRORTEXT_15_ErrorText",
		"ERRORTEXT_9_ErrorText",
		"ERRORTEXT_19_ErrorText",
		"ERRORTEXT_24_ErrorText",
		"ERRORTEXT_19_ErrorText",
		"ERRORTEXT_35_ErrorText",
		"ERRORTEXT_39_ErrorText",
		"ERRORTEXT_43_ErrorText",
		"ERRORTEXT_47_ErrorText"
	};
	/// <summary>
	/// Column 0 labels the single button in _buttons[1], or the "Title" label of the pair in
	/// _buttons[0]; column 1 labels the other label of that pair.
	/// </summary>
	readonly string[,] _buttonMessageID = {
		{ "ERRORTEXT_3_ErrorButtonQuit", "ERRORTEXT_2_ErrorButtonRetry" },
		{ "ERRORTEXT_13_ErrorButtonQuit", "ERRORTEXT_40_ErrorButtonQuit" },
		{ "ERRORTEXT_7_ErrorButtonQuit" , "ERRORTEXT_6_ErrorButtonRetry" },
		{ "ERRORTEXT_17_ErrorButtonQuit", "ERRORTEXT_16_ErrorButtonAppstore" },
		{ "ERRORTEXT_10_ErrorButtonQuit", string.Empty }, //Server Maintenance
		{ "ERRORTEXT_20_ErrorButtonQuit", string.Empty }, //DATA_DOWNLOAD
		{ "ERRORTEXT_25_ErrorButtonQuit",string.Empty }, //Account Ban
		{ "ERRORTEXT_20_ErrorButtonQuit" ,string.Empty},	//ASSET_BUNDLE_VERSION
		{ "ERRORTEXT_36_ErrorButtonQuit", string.Empty }, //TAKEOVER_NOW
		{ string.Empty , string.Empty},//TAKEOVER_END
		{ "ERRORTEXT_44_ErrorButtonQuit" ,string.Empty},	//SERVER_OVERRIDE_PUBLIC
		{ "ERRORTEXT_48_ErrorButtonQuit" ,string.Empty},	//SERVER_OVERRIDE
	};
	
	[Header("Normal Message")]
	[SerializeField]
	GameObject _NormalWindow;
	[SerializeField]
	UILabel _mainTitle;
	[SerializeField]
	UILabel _detailLabel;
	[SerializeField]
	UILabel _title;
	[SerializeField]
	UILabel _number;


	[Header("TakeOver")]
	[SerializeField]
	GameObject _takeoverWindow;
	[SerializeField]
	UILabel _takeoverDetaileLabel;
	[SerializeField]
	UILabel _takeoverTitleLabel;

	/// <summary>
	/// Index 1 is a single-button group and index 0 a two-button group; SetData reads activeSelf on
	/// them to decide which labels to fill.
	/// </summary>
	[SerializeField]
	GameObject[] _buttons = new GameObject[2];

	Action _onClickRetry;
	Action _onClickToTitle;
	
	string[] _titleMessage;
	string[] _detileMessage;
	WebViewObject _webView;

	/// <summary>
	/// Runs before SetData, so the localized title and detail caches exist by the time SetData
	/// indexes them.
	/// </summary>
	void Awake()
	{
		if(_number != null)
		{
			_number.gameObject.SetActive(false);
		}

		enableEscBtnFlg = false;

		// Pauses the game step; OnClickRetry and OnDestroy both undo this with WaitStep(false).
		SingletonMonoBehaviour<GameMain>.Instance.WaitStep(true);

		var root = CommonFunc.GetUIRoot();
		var UniBrowsers = root.GetComponentInChildren<UniWebView>();

		var bro2= root.GetComponentInChildren<WebViewObject>();

		var newsWindow = root.transform.FindChild("NewsWindow");
		if(UniBrowsers != null ) {
			// Removes the grandparent object of each found web view component, not just the
			// component, along with the news window, so the whole container leaves the UI.
			Destroy(UniBrowsers.transform.parent.parent.gameObject);
		}
		if (bro2 != null) {
			Destroy(bro2.transform.parent.parent.gameObject);
		}
		if(newsWindow != null)
		{
			Destroy(newsWindow.gameObject);
		}

		_titleMessage = new string[_titleMessageID.Length];
		_detileMessage = new string[_detileMessageID.Length];
		// Both caches are sized from their own tables but filled in one loop over the title
		// length, so the two tables must have equal length.
		for (int i = 0; i < _titleMessage.Length; ++i)
		{
			_titleMessage[i] = LocalizeManager.LoadText(_titleMessageID[i]);
			_detileMessage[i] = LocalizeManager.LoadText(_detileMessageID[i]);
		}
	}
	
	/// <summary>
	/// Shows loading and resumes the game step before the retry callback runs, so the callback may
	/// start a new request.
	/// </summary>
	public void OnClickRetry()
	{
		CommonFunc.CreateLoading(true);
		SingletonMonoBehaviour<GameMain>.Instance.WaitStep(false);

		if(_onClickRetry != null)_onClickRetry();
		NetworkCommon.isMessageWindowShow = false;
	}
	
	public void OnClickToTitle()
	{
		// Unlike retry, this leaves the game step paused and instead ends any running fade at
		// once.
		CommonFunc.CreateLoading(true);
		if(_onClickToTitle != null)_onClickToTitle();
		NetworkCommon.isMessageWindowShow = false;
		FaderController fader = FaderController.GetFader();
		if(fader != null)
		{
			fader.FinishImmediately();
		}
	}
	
	/// <summary>
	/// SetData overwrites both callbacks with its own arguments (null by default), so call this
	/// after SetData to make these callbacks stick.
	/// </summary>
	public void SetOnClickDelegate(Action _retry, Action _title)
	{
		_onClickRetry   = _retry;
		_onClickToTitle = _title;
	}
	
	public void SetDetailMessage(string mes)
	{
		_detailLabel.text = mes;
	}

	/// <summary>
	/// _errorCode is shown only when negative; the default of 1 keeps the number hidden.
	/// </summary>
	public void SetData(NetworkMessageType kind, Action _retry = null, Action _toTitle = null,int _errorCode = 1)
	{
		// These kinds use the normal layout with only the single button; for the remaining four
		// kinds the button states are left as they already are.
		if(kind == NetworkMessageType.DATA_DOWNLOAD ||
			kind == NetworkMessageType.SERVER_MAINTENANCE_HTML ||
			kind == NetworkMessageType.ACCOUNT_BAN ||
			kind == NetworkMessageType.ASSET_BUNDLE_VERSION ||
			kind == NetworkMessageType.TAKEOVER_NOW ||
			kind == NetworkMessageType.SERVER_OVERRIDE_PUBLIC ||
			kind == NetworkMessageType.SERVER_OVERRIDE)
		{
			_NormalWindow.SetActive(true);
			_takeoverWindow.SetActive(false);
			_buttons[0].SetActive(false);
			_buttons[1].SetActive(true);
		}
		else if(kind == NetworkMessageType.TAKEOVER_END)
		{
			// Takeover end shows only the takeover layout with no buttons and returns early, so
			// the callbacks and error number are not updated.
			_NormalWindow.SetActive(false);
			_takeoverWindow.SetActive(true);
			_buttons[0].SetActive(false);
			_buttons[1].SetActive(false);
			_takeoverDetaileLabel.text = _detileMessage[(int)kind];
			_takeoverTitleLabel.text = _titleMessage[(int)kind];
			return;
		}

		_mainTitle.text = LocalizeManager.LoadText(_mainTitleID[(int)kind]);
		_title.text = _titleMessage[(int)kind];

		// Splits the detail text on newlines to find its longest line; for example, lines of 20
		// and 35 characters give maxLength 35, which is at least 32, so the font shrinks to 53.
		var MessageArray = _detileMessage[(int)kind].Split('\n');

		int maxLength = 0;

		foreach(var mes in MessageArray)
		{
			if(mes.Length > maxLength)
			{
				maxLength = mes.Length;
			}
		}

		
		if(maxLength >= 32)
		{
			// Below 32 the label keeps whatever size it already has.
			_detailLabel.fontSize = 53;
		}


		_detailLabel.text = _detileMessage[(int)kind];

		if(_buttons[1].activeSelf)
		{
			// The single button shows column 0.
			_buttons[1].GetComponentInChildren<UILabel>().text = LocalizeManager.LoadText(_buttonMessageID[(int)kind, 0]);
		}
		else if ( _buttons[0].activeSelf)
		{
			var text = _buttons[0].GetComponentsInChildren<UILabel>();

			// The order of the two labels found is not fixed by position, so the parent name
			// decides which label receives column 0.
			if(text[0].transform.parent.name.Contains("Title"))
			{
				text[0].text = LocalizeManager.LoadText(_buttonMessageID[(int)kind, 0]);
				text[1].text = LocalizeManager.LoadText(_buttonMessageID[(int)kind, 1]);
			}
			else
			{
				text[0].text = LocalizeManager.LoadText(_buttonMessageID[(int)kind, 1]);
				text[1].text = LocalizeManager.LoadText(_buttonMessageID[(int)kind, 0]);
			}
		}
		// Stored after the labels are set, replacing any earlier SetOnClickDelegate values.
		_onClickRetry   = _retry;
		_onClickToTitle = _toTitle;

		// Uses non-short-circuit &, so _errorCode is evaluated even when _number is null, but the
		// body runs only if both hold.
		if(_number != null & _errorCode < 0)
		{
			_number.gameObject.SetActive(true);
			_number.text = _errorCode.ToString();
		}
	}
	
	void OnDestroy()
	{
		// Resumes the game step and removes loading even when the window closes without a button
		// click.
		SingletonMonoBehaviour<GameMain>.Instance.WaitStep(false);
		CommonFunc.DeleteLoading(false);
	}
	
	protected override void DoUpdate()
	{
	}
}
