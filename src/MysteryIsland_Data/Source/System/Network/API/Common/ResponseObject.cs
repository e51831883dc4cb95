/*
 * Defines the status envelope that response classes derive from, plus payload types for user
 * records, system init and info URLs. Fields hold the server's strings as received. The properties
 * turn them into success, integer code, maintenance and asset bundle version values, and log
 * through Debug.LogError when the code or the bundle version fails to parse.
 */
using UnityEngine;

[System.Serializable]
public class ResponseObject
{
	public string code;//ステータスコード（処理結果）
	public string message;//処理結果のメッセージ。	
	public string app_version;//現在アクセスしているアプリケーションのバージョン
	public string server_version;//サーバーが求めるバージョン
	public string maintenance;//現在のメンテナンスモード状態を示す。0が通常使用状態。1がメンテナンス状態
	public string api_url;//現在アクセスを行っているDBの種類を示すURL文字列
	public string reset_treasure_time;//財宝入手リセット時刻
	public string session_id;//処理成功したら返すセッションID（ランダムな文字列?)
	public string asset_bundle_version;//アセットバンドルバージョン
	public string force_reload;
	
	public bool IsSuccess
	{
		get{
			// Success is an exact string match: only "1" counts, so "01", " 1" or a null code all
			// report failure through HasError.
			return code == "1";
		}
	}

	public bool HasError
	{
		get{
			return !IsSuccess;
		}
	}

	public int Code
	{
		get{
			int r;
			// A null or non-integer code, e.g. "abc", logs the parse error and yields -999.
			if(int.TryParse(code,out r))
			{
				return r;
			}
			
			Debug.LogError("Code Parse Error:"+code);
			
			return -999;
		}
	}

	public string Message
	{
		get{
			return message;
		}
	}

	public bool IsNowMaintenance
	{
		get{

			bool b = false; 

			// Maintenance is only reported on a successful response with a non-empty flag.
			// bool.TryParse accepts "true" or "false" in any case; any other text falls back to
			// treating every value except "0" as maintenance, so "1" gives true and "0" gives
			// false.
			if( !string.IsNullOrEmpty(maintenance) && code == "1"){

				if(bool.TryParse(maintenance, out b)){

				}else{
					b = maintenance != "0";
				}

			}

			return b;
		}
	}

	public string AssetBundleVersion
	{
		get{

			//アセットバンドルバージョンが文字列で送られてくる場合があるので。
			int r;
			// A numeric string is returned unchanged, e.g. "12" gives "12". Anything else, null
			// included, is logged, and the value stored under the PlayerPrefs key is returned
			// instead, falling back to the raw server string when that key was never set.
			if(int.TryParse(asset_bundle_version,out r))
			{
				return asset_bundle_version;
			}
			
			Debug.LogError("AssetBundleVersion Error:"+asset_bundle_version);

			return PlayerPrefs.GetString( "PlayerPrefs_AssetBundle_Version" , asset_bundle_version );
		}
	}
}

//dataオブジェクトを直接返すAPI用
[System.Serializable]
public class ResponseObjectMinimum : ResponseObject
{
	public string data;
}

//以下のデータを返すAPI
[System.Serializable]
public class ResponseObjectData
{
	/*	"id": "1",
		"server_id": "mysteryisland_sbx",
		"name": null,
		"client_id": "aaaaaaaaaaaaaaaaaaaaaaaaaaaaab",
		"status": "1",
		"created_at": "2014-08-08 16:13:52",
		"updated_at": "2014-08-08 16:13:52"
	* */
	public string id;//	管理ID
	public string server_id;//	サーバID
	public string name;//	ユーザー名
	public string client_id;//クライアントID	
	public string status;//<!-- ステータス -->
	public string created_at;//	作成日
	public string updated_at;//更新日
	public string level;//　レベル
}

[System.Serializable]
public class ResponseInformation
{
	public string help_url;
	public string information_url;
	public string law_url;
	public string law_top_url;
	public string settlement_url;
	public string term_url;
	public string tokutei_url;
	
	public ResponseInformation()
	{}
	
	
	public ResponseInformation( string h, string i, string l, string lt, string s, string t, string o )
	{
		help_url=h;
		information_url=i;
		law_url=l;
		law_top_url=lt;
		settlement_url=s;
		term_url=t;
		tokutei_url=o; 
		
		help_url = help_url.Replace ("http://", "http://BASIC_AUTH_USER:BASIC_AUTH_PASSWORD@");
		information_url = information_url.Replace ("http://", "http://BASIC_AUTH_USER:BASIC_AUTH_PASSWORD@");
		law_url = law_url.Replace ("http://", "http://BASIC_AUTH_USER:BASIC_AUTH_PASSWORD@");
		law_top_url = law_top_url.Replace ("http://", "http://BASIC_AUTH_USER:BASIC_AUTH_PASSWORD@");
		term_url = term_url.Replace ("http://", "http://BASIC_AUTH_USER:BASIC_AUTH_PASSWORD@");
		tokutei_url = tokutei_url.Replace ("http://", "http://BASIC_AUTH_USER:BASIC_AUTH_PASSWORD@");
	}
}

//以下のデータを返すAPI
[System.Serializable]
public class ResponseObjectSystemInitData : ResponseObject
{
	public	ResponseInformation	information;
	public	string	now;
	public	string	zip_password;
}

//call/SystemInit
[System.Serializable]
public class ResponseObjectSystemInit : ResponseObject
{
	public ResponseObjectSystemInitData data;
}

//　以下のデータを返すAPI
[System.Serializable]
public class ResponseObjectUserCommonData : ResponseObjectData
{
	public	string	facebook_id;
	public	string	facebook_icon;
	public	string	like_count;
	public	string	friend_code;
	public	string	support_code;
	public 	string 	mystery_progress;
	public	bool	is_favorite;
	
	public int MysteryProgressInt
	{
		get{
			int mp = 0;
			// A null, empty or non-numeric progress value yields 0, so an unparsable value reads
			// the same as no progress.
			if(int.TryParse(mystery_progress, out mp)){
				return mp;
			}
			
			return 0;
		}
	}
}

[System.Serializable]
public class ResponseObjectUserCommon : ResponseObject
{
	public	ResponseObjectUserCommonData	data;
}
