/*
 * Moves the data-takeover window through its terms, caution, code-entry and waiting panels using
 * the depth counter. gotoChange shows the next panel and increments depth, backtoChange shows the
 * previous one and decrements it, and the Escape key goes back at depths 1 to 3. onClickExecute
 * sends the trimmed code to RequestTakeoverExecute. On success the returned ids are written to
 * PlayerPrefs and the OK button leads to the title; otherwise ShowErrorWindow hides every panel
 * and binds its button to a method named by string. OkClick and CancelClick report the agreement
 * through onClickCallback after 0.3 seconds.
 */
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

public class KiyakuWindowManager : WindowBase
{
    const string ADDRESS = "support@contact.example";  //サポートアドレス

	[SerializeField]
    [Header("規約画面")]
    GameObject _kiyakuWindow = null;

    [SerializeField]
    [Header("注意事項")]
    GameObject _NotesWindow = null;
    
    [SerializeField]
    UILabel _NotesText;

    [SerializeField]
    UIScrollView _scrollView = null;

    [SerializeField]
    [Header("コード入力")]
    GameObject _CodeWindow = null,
               _ExecuteButton = null;
    [SerializeField]
    UIInput _codeInput = null;
    /// <summary>
    /// Cached from _ExecuteButton in Awake; the execute button starts dark and unclickable until
    /// CheckCodeInput accepts a code.
    /// </summary>
    UISprite _buttonSprite = null;
    BoxCollider _buttonCollider = null;

    [SerializeField]
    [Header("処理部")]
    GameObject _waitingWindow = null;
    [SerializeField]
    UILabel _message1 = null,
            _message2 = null;
    [SerializeField]
    GameObject _OKButton = null;
    /// <summary>
    /// Trigger of the OK button; onClickExecute adds a click handler to it after each server
    /// response.
    /// </summary>
    UIEventTrigger _buttonTrigger = null;

    [SerializeField]
    [Header("エラー")]
    GameObject _errorwindow = null;
    [SerializeField]
    UILabel _errorTitle = null,
            _errorDetile = null,
            _errorCode = null;
    [SerializeField]
    GameObject _errorCodeObject = null,
               _errorButton = null;
    UIEventTrigger _errorTrigger = null;

    /// <summary>
    /// 0 is terms, 1 caution notes, 2 code entry and 3 waiting/result; gotoChange and backtoChange
    /// keep it in step with whichever panel is active.
    /// </summary>
    int depth = 0;                //処理段階
    /// <summary>
    /// Stays false unless OkClick runs, so CancelClick reports false.
    /// </summary>
    bool _isAnswer;
    public Action<bool> onClickCallback;
    /// <summary>
    /// Kept after execution so that ContactAndGotoTitle can put the entered code into the support
    /// mail.
    /// </summary>
    string code = string.Empty;   // 発行済みコード
    string errorCodetext = string.Empty;　//エラー用のコード

	void Awake(){
        _kiyakuWindow.SetActive(true);
		_NotesWindow.SetActive(false);
		_CodeWindow.SetActive(false);

        _buttonSprite = _ExecuteButton.GetComponent<UISprite>();
        _buttonCollider = _ExecuteButton.GetComponent<BoxCollider>();
        _buttonSprite.spriteName = "btt_L_base_bk";
        _buttonCollider.enabled = false;

        _buttonTrigger = _OKButton.GetComponent<UIEventTrigger>();

        _errorTrigger = _errorButton.GetComponent<UIEventTrigger>();

        _NotesText.text = "[4C2408FF]" + LocalizeManager.LoadText("DATAMIGRATIONTEXT_15_MigrationCautionText");

        // Lets the notes text be dragged even when it fits inside the view.
        _scrollView.disableDragIfFits = false;
	}

	protected override void DoUpdate() {
        //ハードウェアバックキー
        if (Input.GetKeyUp(KeyCode.Escape)) {
            // At depth 0 Escape does nothing; at depth 3 it returns to the code panel.
            if (depth == 1 || depth == 2 || depth == 3) {
                onClickBack();
            }
        }
	}

    public void KiyakuClick() {
        SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1.0f, 1.0f);

        GameObject webViewWindow = CommonFunc.CreateWindow("Prefabs/Common/Window/WebViewWindow", "WebViewWindow", SoundManager.SeName.None, false);
        webViewWindow.GetComponent<WebViewWindowManager>().SetData("利用規約", NetworkManager.URLLawTop, WebViewWindowManager.BackWindow.None);
    }

    public void CancelClick() {
        SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1.0f, 1.0f);
        // Invoke looks the method up by name after 0.3 seconds, so renaming Notification breaks
        // this without a compile error.
        Invoke("Notification", 0.3f);
    }


	public void OkClick() {
		_isAnswer = true;
		SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1.0f, 1.0f);
		Invoke("Notification", 0.3f);
	}

	void Notification() {
		if (onClickCallback != null) {
			onClickCallback(_isAnswer);
		}
	}

    //次の画面に移行
    public void onClickTakeover() {
        SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1.0f, 1.0f);
        // gotoChange and backtoChange are also reached by name through Invoke.
        Invoke("gotoChange", 0.3f);
    }
    //前画面に戻る
    public void onClickBack() {
        SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1.0f, 1.0f);
        Invoke("backtoChange", 0.3f);
    }
    /// <summary>
    /// Error-button handler for the mismatch and expiry cases. It steps back at once without the
    /// 0.3 s delay; from depth 3 this hides the error and reopens code entry at depth 2.
    /// </summary>
    public void backtoChangeSEplus() {
        SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1.0f, 1.0f);
        backtoChange();
    }
    // コード入力し実行
    public void onClickExecute() {
        //이체 실행 SE삽입
        SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1.0f, 1.0f);
        // Assumes depth is 2 (the code panel), so the gotoChange call below moves to the waiting
        // panel at depth 3. The OK button stays hidden until the server answers.
        code = _codeInput.value.Trim();
        _OKButton.SetActive(false);
        _message1.text = LocalizeManager.LoadText("DATAMIGRATIONTEXT_24_CodeConfirmText");
        _message2.text = LocalizeManager.LoadText("DATAMIGRATIONTEXT_25_CodeConfirmText");
        CommonFunc.CreateLoading(false);
        gotoChange();
        //ここでコードチェックとコードの引き受け処理..
        NetworkManager.RequestTakeoverExecute(code, ((bool b, int i, ResponseObjectUserCommon res) => {
            EventDelegate action = new EventDelegate();

            if (b) {
                // b reports whether the request itself succeeded, and i is the result code. Codes
                // -17 and -33 get the mismatch texts and -29 the expiry texts; both hide the error
                // code and use a button that returns to code entry.
                if (i == -17 || i == -33) {
                    SoundManager.Instance.PlaySe(SoundManager.SeName.BEEP, 1.0f, 1.0f);
                    string title = LocalizeManager.LoadText("DATAMIGRATIONTEXT_37_CodeMismatchText");
                    string detile = LocalizeManager.LoadText("DATAMIGRATIONTEXT_38_CodeMismatchText");
                    ShowErrorWindow(NetworkCommon.CreateOtoiawaseErrorCode(
                                                       NetworkCommon.NetworkOtoiawaseErrorType.UserHikitsugi,
                                                       1, i), title, detile, "backtoChangeSEplus", false, LocalizeManager.LoadText("DATAMIGRATIONTEXT_39_CodeMismatchButton"));
                }
                else if(i == -29){
                    SoundManager.Instance.PlaySe(SoundManager.SeName.BEEP, 1.0f, 1.0f);
                    string title = LocalizeManager.LoadText("DATAMIGRATIONTEXT_41_CodeExpiredText");
                    string detile = LocalizeManager.LoadText("DATAMIGRATIONTEXT_42_CodeExpiredText");
                    string detile2 = LocalizeManager.LoadText("DATAMIGRATIONTEXT_43_CodeExpiredText");
                    string detiles = detile + "\n" + detile2;
                    ShowErrorWindow(NetworkCommon.CreateOtoiawaseErrorCode(
                                                       NetworkCommon.NetworkOtoiawaseErrorType.UserHikitsugi,
                                                       1, i), title, detiles, "backtoChangeSEplus", false, LocalizeManager.LoadText("DATAMIGRATIONTEXT_39_CodeMismatchButton"));
                }
                else if (i == 1) {
                    //エラーが存在しない
                    _message1.text = LocalizeManager.LoadText("DATAMIGRATIONTEXT_27_MigrationRunningText");
                    _message2.text = LocalizeManager.LoadText("DATAMIGRATIONTEXT_28_MigrationRunningText");
                    // The returned ids replace the stored client, server, friend-code and
                    // support-code values and the Facebook fields before the success text is
                    // shown.
                    string client_id = res.data.client_id;
                    string server_id = res.data.server_id;
                    string friend_code = res.data.friend_code;
                    string support_code = res.data.support_code;
                    string facebook_id = res.data.facebook_id;
                    string facebook_icon = res.data.facebook_icon;

                    PlayerPrefs.SetString("PlayerPrefs_NetworkClientId", client_id);
                    PlayerPrefs.SetString("PlayerPrefs_NetworkServerId", server_id);
                    PlayerPrefs.SetString("PlayerPrefs_FriendCode", friend_code);
                    PlayerPrefs.SetString("PlayerPrefs_NetworkSupportCode", support_code);
                    PlayerDataCenter.FacebookId = facebook_id;
                    PlayerDataCenter.FacebookIcon = facebook_icon;

                    _message1.text = LocalizeManager.LoadText("DATAMIGRATIONTEXT_30_MigrationSuccessText");
                    _message2.text = LocalizeManager.LoadText("DATAMIGRATIONTEXT_31_MigrationSuccessText");
                    // The delegate is bound to GotoTitle only on this branch; on every path it is
                    // added to the OK button after the response, and the button is shown again.
                    if (!_buttonTrigger.onClick.Contains(action))
                        action.Set(this, "GotoTitle");
                }
                else {
                    // Other result codes, and failed requests below, show the generic failure with
                    // its error code; their button opens the support mail and then returns to the
                    // title.
                    ShowErrorWindow(NetworkCommon.CreateOtoiawaseErrorCode(
                                           NetworkCommon.NetworkOtoiawaseErrorType.UserHikitsugi,
                                           0, i), LocalizeManager.LoadText("DATAMIGRATIONTEXT_50_MigrationFailureText"), LocalizeManager.LoadText("DATAMIGRATIONTEXT_51_MigrationFailureText"), "ContactAndGotoTitle", true);
                }
            }
            else {
                ShowErrorWindow(NetworkCommon.CreateOtoiawaseErrorCode(
                                       NetworkCommon.NetworkOtoiawaseErrorType.UserHikitsugi,
                                       0, i), LocalizeManager.LoadText("DATAMIGRATIONTEXT_50_MigrationFailureText"), LocalizeManager.LoadText("DATAMIGRATIONTEXT_51_MigrationFailureText"), "ContactAndGotoTitle", true);
            }
            CommonFunc.DeleteLoading(false);
            _OKButton.SetActive(true);
            _buttonTrigger.onClick.Add(action);
        }));
    }
 

    //画面遷移
    void gotoChange() {

		// Each step hides the current panel and shows the next one; at depth 3 or more, only the
		// counter grows.
		if(depth==0){
			_NotesWindow.SetActive(true);
			_kiyakuWindow.SetActive(false);
		}else if(depth==1){
			_NotesWindow.SetActive(false);
			_CodeWindow.SetActive(true);
		}else if(depth==2){
			_CodeWindow.SetActive(false);
			_waitingWindow.SetActive(true);
		}
		depth++;
	}

    //背景の描写の移行
	IEnumerator changeBackGround(GameObject Hide, GameObject Show) {
		// Cross-fades two UIWidgets by 0.2 alpha per frame, lowering Hide and raising Show, until
		// Hide's alpha is no longer above zero; both colours are forced to white.
		UIWidget HideObject = Hide.GetComponent<UIWidget>();
		UIWidget ShowObject = Show.GetComponent<UIWidget>();
		//フェイドインアウト inかoutか関数管理
		float diff = 0.2f;
		float alpha1 = 1.0f;
		float alpha2 = 0.0f;
		while (HideObject.color.a > 0) {
			HideObject.color = new Color(1f, 1f, 1f, alpha1);
			ShowObject.color = new Color(1f, 1f, 1f, alpha2);
			alpha1 -= diff;
			alpha2 += diff;
			yield return null;
		}
	}

    //一個前に戻る
	void backtoChange() {
		//出てきたら消す
        _errorwindow.SetActive(false);
		// Reverse of gotoChange. It always hides the error window first, so it also serves as the
		// way out of an error to the panel for the current depth.
		if(depth==1){
			_kiyakuWindow.SetActive(true);
			_NotesWindow.SetActive(false);
		}else if(depth==2){
			_NotesWindow.SetActive(true);
			_CodeWindow.SetActive(false);
		}else if(depth==3){
			_CodeWindow.SetActive(true);
			_waitingWindow.SetActive(false);
		}
		depth--;
	}

    public void onClickContactButton() {
        SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1.0f, 1.0f);
    }


    //エラーが出たら
    void ShowErrorWindow(string errorCode, string title, string detile, string methodName = null, bool _showCode = true, string buttonText = null) {
        // Kept for the support mail built in ContactAndGotoTitle.
        errorCodetext = errorCode;
        SoundManager.Instance.PlaySe(SoundManager.SeName.BEEP, 1.0f, 1.0f);
        _kiyakuWindow.SetActive(false);
        _NotesWindow.SetActive(false);
        _CodeWindow.SetActive(false);
        _waitingWindow.SetActive(false);
        // The code row is shown here and hidden again when _showCode is false, so the previous
        // call's visibility never carries over.
        _errorCodeObject.SetActive(true);
        _errorwindow.SetActive(true);
        _errorTitle.text = title;
        _errorDetile.text = detile;
        if (_showCode)
        {
            _errorCode.text = errorCode;
        }
        else
        {
            _errorCodeObject.SetActive(false);
        }
        if (string.IsNullOrEmpty(buttonText))
        {
            // A null or empty buttonText falls back to the localized default label.
            _errorButton.GetComponentInChildren<UILabel>().text = LocalizeManager.LoadText("DATAMIGRATIONTEXT_52_MigrationFailureButton");
        }
        else
        {
            _errorButton.GetComponentInChildren<UILabel>().text = buttonText;
        }
        if (!string.IsNullOrEmpty(methodName))
        {
            var error_action = new EventDelegate();
            // methodName is looked up on this component by name. A null or empty name leaves the
            // error button's earlier handlers in place.
            if (!_errorTrigger.onClick.Contains(error_action))
                error_action.Set(this, methodName);
            // 前回のエラーで登録した処理が重ねて実行されないようにする
            _errorTrigger.onClick.Clear();
            _errorTrigger.onClick.Add(error_action);
        }
 
    }


    //コード入力の関数
    public void CheckCodeInput(){
        // UIInput.current is the input that raised the change event; its value is filtered, while
        // the length check uses the unfiltered trimmed _codeInput text.
        UIInput count = UIInput.current;
        string text = _codeInput.value.Trim();
        StringInfo checkstring = new StringInfo(text);
        // True when every text element is a single char, meaning no surrogate pairs or combining
        // sequences. Example: "ABCDE12345" has 10 chars and 10 elements, so the button turns
        // green.
        bool isSurrogate = (text.Length == checkstring.LengthInTextElements);

        //文字の淘汰
        string text2 = string.Empty;
        // Keeps only the characters that WordCheckManager.IsReglar accepts.
        foreach(var ch in (count.value)){
            if (WordCheckManager.IsReglar(ch)) {
                text2 += ch;
            }
        }
        count.value = text2;

        // Exactly 10 characters are required. Any other length disables the button and writes the
        // filtered text back with surrogate halves removed.
        if (text.Length == 10 && isSurrogate) {
			_buttonSprite.spriteName = "btt_L_base_gr";
			_buttonCollider.enabled = true;
		}else {
			_buttonSprite.spriteName = "btt_L_base_bk";
			_ExecuteButton.GetComponent<BoxCollider>().enabled = false;
        
            //文字列置換
            string text3 = string.Empty;
            foreach (var ch in (text2)) {
                if (!Char.IsSurrogate(ch)) {
                    //文字( 例え:🆗)以外
                    text3 += ch;
                }
            }

            _codeInput.value = text3;
        }

    }

    public void onClickInput(){
        SoundManager.Instance.PlaySe(SoundManager.SeName.MoveBuilding, 1.0f, 1.0f);
    }

    void ContactAndGotoTitle(){
        DateTime now = NetworkManager.GetNetworkDateTime();
        string subject = LocalizeManager.LoadText("CONTACTTEXT_2_ContactDataMigrationSubject");
        // The body format receives the entered code, the last error code, the device model,
        // platform, OS and app version, plus two fixed "None" values.
        string body = string.Format(LocalizeManager.LoadText("CONTACTTEXT_3_ContactDataMigrationBody"),
                             code, errorCodetext, CommonFunc.GetDeviceModelName(), Application.platform, SystemInfo.operatingSystem,
                             Version.version, "None", "None");
        // Subject and body are URL-escaped before the mailto link to the support address is
        // opened, and the return to the title follows immediately.
        Application.OpenURL("mailto:" + WWW.EscapeURL(ADDRESS) + "?subject=" + WWW.EscapeURL(subject) + "&body=" + Uri.EscapeDataString(body));
        GotoTitle();
    }

    public void GotoTitle(){
        SoundManager.Instance.PlaySe(SoundManager.SeName.Ok, 1.0f, 1.0f);
		GameMain.ResetAndGotoGameStart(this);
	}
}
