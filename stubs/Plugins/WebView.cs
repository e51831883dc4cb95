// Stand-in for unity-webview (WebViewObject) and UniWebView: a web view that keeps its page address and visibility and shows nothing.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public string Url { get; private set; }
	public bool Visible { get; private set; }

	public void Init(Action<string> cb)
	{
	}

	public void LoadURL(string url)
	{
		Url = url;
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
	}

	public void SetVisibility(bool visibility)
	{
		Visible = visibility;
	}
}

public class UniWebView : MonoBehaviour { }
