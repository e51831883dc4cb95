// Stand-in for unity-webview (WebViewObject) and UniWebView: a web view that keeps its page address, margins and visibility and shows nothing.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	Action<string> callback;

	public string Url { get; private set; }
	public (int left, int top, int right, int bottom) Margins { get; private set; }
	public bool Visible { get; private set; }

	public void Init(Action<string> cb)
	{
		callback = cb;
	}

	public void LoadURL(string url)
	{
		Url = url;
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		Margins = (left, top, right, bottom);
	}

	public void SetVisibility(bool visibility)
	{
		Visible = visibility;
	}
}

public class UniWebView : MonoBehaviour { }
