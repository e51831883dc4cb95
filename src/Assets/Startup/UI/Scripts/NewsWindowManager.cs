/*
 * Opens an embedded web view that shows the news page for this client and turns messages from the
 * page into a mail draft or an external browser launch. Start runs ShowWebView, which creates the
 * view once, loads a URL carrying client, server, time and friend-code parameters, and sizes its
 * margins from the screen aspect. CloseWindow destroys the view component after a short delay
 * before the base close.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class NewsWindowManager : WindowBase {
	WebViewObject webViewObject;
	
	public void Start(){
		StartCoroutine(ShowWebView());
	}
	
	protected override void DoUpdate(){}
	
	public IEnumerator ShowWebView(){
		#region// ウェブビューの設定
		// Created only once, under the "Window" child, so later calls just reload the URL and
		// reapply the margins.
		if(webViewObject==null){
			webViewObject=new GameObject ("WebViewObject").AddComponent<WebViewObject>();
			webViewObject.transform.parent=gameObject.transform.FindChild("Window");
			webViewObject.Init(
				(message) =>{
					if(message.StartsWith("mailto")){
						message=message.Replace("mailto?","");
						// After "mailto?" is stripped, the message must have at least three '&'
						// parts in order to=, subject= and body=.
						string[] strList=message.Split('&');
						
						//mailtoのエンコード
						string mailaddress= WWW.EscapeURL(strList[0].Replace("to=",""),System.Text.Encoding.UTF8);
						string subject = strList[1].Replace("subject=","");
						string bodymessage = strList[2].Replace("body=","");
						#region// 動作確認
						// Device, OS, app and account codes are appended to the mail body,
						// URL-escaped together with a leading newline.
						string friendInformation="";
						friendInformation=friendInformation+"device_type:"+CommonFunc.GetDeviceModelName()+"\n";//device_type
						friendInformation=friendInformation+"os_type:android"+"\n";
						friendInformation=friendInformation+"os_version:"+SystemInfo.operatingSystem+"\n";
						friendInformation=friendInformation+"app_version:"+Version.internalversion+"\n";
						friendInformation=friendInformation+"friend_code:"+NetworkManager.GetFriendCode()+"\n";
						friendInformation=friendInformation+"support_code:"+NetworkManager.GetSupportCode()+"\n";
						
						string URL="mailto:"+mailaddress+"?subject="+subject+"&body="+bodymessage+WWW.EscapeURL("\n"+
							friendInformation);
						Debug.Log(URL);
						Application.OpenURL(URL);
						#endregion
					}
					// Checked separately from mailto rather than as an else branch; only the
					// prefix is removed and the rest is opened as given.
					if(message.StartsWith("openbrowser")){
						message=message.Replace("openbrowser?url=","");
						Application.OpenURL(message);
					}
				});
		}
		
		string url_info=NetworkManager.URLInformation;
		// Client, server and friend-code values are URL-escaped; the epoch is added as returned.
		url_info=url_info+"?"+"cid="+WWW.EscapeURL(NetworkManager.ClientId);
		url_info=url_info+"&sid="+WWW.EscapeURL(NetworkManager.GetServerId())+"";
		url_info=url_info+"&epoch="+NetworkManager.GetNetworkTimeSpecfiedSecond()+"";
		url_info=url_info+"&friend_code="+WWW.EscapeURL(NetworkManager.GetFriendCode());
		
		webViewObject.LoadURL(url_info);
		
		// Top and bottom scale with aspect; e.g. a 1920x1080 screen gives height 1152 and rate
		// 0.75, so top = (int)202.5 = 202, bottom = (int)137.7 = 137, and left and right =
		// (int)153.6 = 153.
		float height=((float)Screen.height)/((float)Screen.width)*2048.0f;//高さの補正
		float rate=height/1536.0f;//x座標の長さの補正
		//指定された割合
		Func<float,float,int> conv=(s,p)=>{return (int)(s*p);};
		int top=conv((float)Screen.height,0.25f*rate);//上の隙間
		int bottom=conv((float)Screen.height,0.17f*rate);//ウィンドウを覗く隙間
		int left=conv((float)Screen.width,0.08f);
		int right=conv((float)Screen.width,0.08f);
		if(webViewObject!=null){
			webViewObject.SetMargins(left,top,right,bottom);
			webViewObject.SetVisibility(true);
		}
		#endregion
		// All the work runs before this single yield, so the coroutine finishes on its next frame.
		yield return null;
	}
	/// <summary>
	/// ウィンドウを閉じる
	/// </summary>
	public override void CloseWindow() {
		if(webViewObject!=null){
			// Destroys the WebViewObject component, not its GameObject, after 0.3 seconds.
			Destroy(webViewObject,0.3f);
		}
		base.CloseWindow();
	}
}
