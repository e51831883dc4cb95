/*
 * Shows a web page in an embedded WebViewObject laid over the window, and passes two kinds of page
 * messages on to the device: mail requests and external browser links. SetData stores the URL and
 * the window to return to, sets the title, and starts ShowWebView. ShowWebView creates the view
 * once, hooks the message callback, loads the URL and sets margins from the screen size.
 * CloseWindow removes the view and then either reopens the settings window or runs the normal
 * close.
 */
using UnityEngine;
using System;
using System.Collections;
using QL;

/// <summary>
/// WEBViewウィンドウ
/// </summary>
public class WebViewWindowManager : WindowBase {
    /// <summary>
    /// SETTING makes CloseWindow open SettingWindow instead of playing the base close animation.
    /// </summary>
    public enum BackWindow{ None, SETTING }

    public UILabel title;

    //表示するURL
    private string url;

    //戻ったときに開くウィンドウ
    private BackWindow backWindow;

    //WebView画面
    WebViewObject webViewObject = null;

    /// <summary>
    /// データのセット
    /// </summary>
    public void SetData(string titleStr, string url, BackWindow callBackWindow = BackWindow.None){
        this.url = url;
        this.backWindow = callBackWindow;
        //パネルの部分のタイトルの名前
        title.text = titleStr;
        StartCoroutine("ShowWebView");
    }

	public IEnumerator ShowWebView(){
        if (webViewObject == null) {
            webViewObject = new GameObject ("WebViewObject").AddComponent<WebViewObject> ();
            webViewObject.transform.parent = base.gameObject.transform.FindChild("Window");
        }
		webViewObject.Init ((string message) => {
			// After "mailto?" is removed, the '&' parts are read in order as to, subject and body.
			// Only the address is URL-escaped. The device info is escaped and appended to the body
			// after a newline.
			if (message.StartsWith("mailto")) {
                message = message.Replace("mailto?", string.Empty);
				string[] parts = message.Split('&');
                // 宛先
				string to = WWW.EscapeURL(parts[0].Replace("to=", string.Empty), System.Text.Encoding.UTF8);

                // メール開いたときの件名
                string subject = parts[1].Replace("subject=", string.Empty);
                // メール開いたときの本文
				string body = parts[2].Replace("body=", string.Empty);

                // メール開いたときに追加される情報
                string mailInfoBody = string.Format(LocalizeManager.LoadText("CONTACTTEXT_6_ContactUserInfo"), CommonFunc.GetDeviceModelName(), "Android", SystemInfo.operatingSystem, Version.version, NetworkManager.GetFriendCode(), NetworkManager.GetSupportCode());
                //bodyと↑mailInfoBodyの間に空白挟みたい
                string url = "mailto:" + to + "?subject=" + subject + "&body=" + body + Uri.EscapeDataString("\n" + mailInfoBody);
                Debug.Log(url);
				Application.OpenURL(url);
			}
            // The target URL follows "openbrowser?url=" and is opened outside the app.
            if (message.StartsWith("openbrowser")) {
                message = message.Replace("openbrowser?url=", string.Empty);
                Application.OpenURL(message);
            }
            return;
		});
		webViewObject.LoadURL(url);

        //仮想ウィンドサイズ・高さ
        float height = 2048f * Screen.height / Screen.width;

        //解像度の高さ / (ディスプレイ解像度の高さ / 1536（クライアントのiPadの高さ）)
        float rate = height/1536f;

        //指定の型数に変化する
        Func<float, float, int> convert = (float size, float percent) => {
            // The cast truncates toward zero, so 261.12 becomes 261.
            return (int)(size * percent);
        };

        //(画面解像度の高さ*パーセント 25%) * 比率で高さを作る
        int top = convert((float)Screen.height, 0.25f*rate);
        //(画面解像度の高さ*パーセント 17%) * 比率で高さを作る
        int bottom = convert((float)Screen.height, 0.17f*rate); 
        int left = convert ((float)Screen.width, 0.08f);
        int right = convert ((float)Screen.width, 0.08f);
        if (webViewObject != null) {
            webViewObject.SetMargins (left, top, right, bottom);
            //強制的に見えるように
            webViewObject.SetVisibility (true);
        }
        yield return null;
	}

    //このウインドウを閉じるモードで戻ったらマーケットなど別のウインドウを開く
    public override void CloseWindow()
    {
        //webview画面削除
        if (webViewObject != null) {
            // The view's component is removed after 0.3 s, matching the length of the close
            // animation.
            Destroy (webViewObject, 0.3f);
        }
        // With SETTING, the settings window is created and this window is destroyed at once. This
        // skips the base close sound, delay and fade, so OnFadeOutComplete does not run.
        if (this.backWindow == BackWindow.SETTING) {
            CommonFunc.CreateWindow ("Prefabs/Common/Window/SettingWindow", "SettingWindow", SoundManager.SeName.WindowOpen);
            GameObject.Destroy (this.gameObject);
        } else {
            base.CloseWindow ();
        }
    }

    /// <summary>
    /// ウインドウごとの更新
    /// </summary>
    protected override void DoUpdate () {
    }
}
