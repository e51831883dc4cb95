/*
 * Loads a key-to-translations table from a text resource and returns the string for the current
 * language column. The table is built lazily, on first use by LoadText or InitAndLoad, into a list
 * held by the singleton instance. Every later lookup scans that list by key and picks column
 * _location, falling back to an error string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;

public class LocalizeInfo {
	public string key;
	public int keyHash;
	public string[] listString;
}

[ExecuteInEditMode()]
public class LocalizeManager : SingletonMonoBehaviour<LocalizeManager> {
	List<LocalizeInfo> listLocalizeInfo = null;
	/// <summary>
	/// Zero-based column into each entry's translation array; 0 is the first text after the key.
	/// </summary>
	[SerializeField]int _location = 0;
	string LocalizationFile = "Localize/Localize";

	#region unity funcs 
	void Update() {

	}

	void Awake() {

	}

	void OnGUI () {

	}


	#endregion

	public void InitAndLoad() {

		if (SingletonMonoBehaviour<LocalizeManager>.Instance.listLocalizeInfo == null)
		{
			SingletonMonoBehaviour<LocalizeManager>.Instance.LoadLocalizeInfo();
		}
	}

	void LoadLocalizeInfo() {
		Debug.Log("LoadLocalizeInfo Start.");

		//------------------------------
		// ローカライズデータ取得
		//------------------------------
		listLocalizeInfo = new List<LocalizeInfo>();
		List<string> lines = new List<string>();  // ローカライズデータ格納先(改行区切り)
	
		// 改行で区切ったデータをローカライズデータに格納
		TextAsset fp = ResourceManager.Load<TextAsset>(LocalizationFile);

		var lineDataList = Encoding.UTF8.GetString(fp.bytes).Split('\n');
		foreach (var lineData in lineDataList)
		{
			lines.Add(lineData);
		}

		//------------------------------
		//「&」区切りで情報を追加
		//------------------------------
		foreach (var line in lines) {
			// 最初に＃があったら無視
			if(line.StartsWith("#")) continue;
			// A line such as KEY&Hello&Bonjour yields key KEY and translations Hello and Bonjour;
			// lines with no ampersand or an empty key are dropped.
			string[] sub = line.Split('&');
			// 多言語が入っていないかも知れないので
			if(sub.Length < 2) continue;
			if(sub[0].Length < 1) continue;

			LocalizeInfo info = new LocalizeInfo();
			info.key = sub[0];
			info.keyHash = info.key.GetHashCode();

			List<string> l = new List<string>();
			for(int i = 1; i < sub.Length; ++i) {
				l.Add(sub[i]);
			}
			info.listString = l.ToArray();
			listLocalizeInfo.Add(info);
		}

		Debug.Log("LoadLocalizeInfo End.");
	}

	/// <summary>
	/// Reads the same table from a jar:file URL with commas as the separator and appends to
	/// listLocalizeInfo, which must already exist; on a request error only the log runs and nothing
	/// is added.
	/// </summary>
	IEnumerator AndroidLoad (string path) {
		path = "jar:file://" + path;
		Debug.LogError(path);
		List<string> lines = new List<string>();  // ローカライズデータ格納先(改行区切り)

		// テキストを開く
		using(WWW www = new WWW(path)) {
			yield return www;

			if(!string.IsNullOrEmpty(www.error)) {
				Debug.LogError("LoadLocalizeInfo " + www.error.Length + " " + www.error);
			} else {
				// 改行で区切ったデータをローカライズデータに格納
				string[] line = www.text.Split('\n');
				foreach (var l in line) {
					lines.Add(l);
				}
			}
		}

		//------------------------------
		// 「,」区切りで情報を追加
		//------------------------------
		foreach (var line in lines) {
			// 最初に＃があったら無視
			if(line.StartsWith("#")) continue;

			string[] sub = line.Split(',');
			// 多言語が入っていないかも知れないので
			if(sub.Length < 2) continue;
			if(sub[0].Length < 1) continue;
			
			LocalizeInfo info = new LocalizeInfo();
			info.key = sub[0];
			info.keyHash = info.key.GetHashCode();

			List<string> l = new List<string>();
			int i = 1;
			while(i < sub.Length) {
				l.Add(sub[i]);
				++i;
			}
			info.listString = l.ToArray();
			listLocalizeInfo.Add(info);
		}
		
		Debug.Log("LoadLocalizeInfo End.");
	}

	public static string LoadText(string key) {

		if (SingletonMonoBehaviour<LocalizeManager>.Instance.listLocalizeInfo == null)
		{
			SingletonMonoBehaviour<LocalizeManager>.Instance.LoadLocalizeInfo();
		}

		// Linear search by key; with duplicate keys the first loaded entry wins.
		LocalizeInfo info = SingletonMonoBehaviour<LocalizeManager>.Instance.listLocalizeInfo.Find(i => i.key == key);

		if(info != null) {
			// With translations Hello and Bonjour, _location 1 returns Bonjour, while _location 2
			// exceeds the array and falls through to the error text; escaped \n sequences in the
			// file become real line breaks.
			if(info.listString.Length > SingletonMonoBehaviour<LocalizeManager>.Instance._location) {
				return info.listString[SingletonMonoBehaviour<LocalizeManager>.Instance._location].Replace("\\n", "\n");
			}
		}
		return "Localize Error. key=" + key;
	}
}
