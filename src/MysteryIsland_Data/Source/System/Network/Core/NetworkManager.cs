/*
 * Sends every game request to the server along one path. A public request method builds a request
 * object, usually stamping it with the stored ids and a hash through Session, and hands it to
 * Send. Send counts the request in _pending and starts the Communicate coroutine. Communicate
 * posts the JSON, retries transport failures, and screens the reply for maintenance, forced
 * update, account stop and finished takeover. It then stores any new session id and calls the
 * caller's callback. Device ids live in PlayerPrefs, while server time, page URLs and the
 * boot-time present, news and friend lists are cached on the singleton instance.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Pathfinding.Serialization.JsonFx;

/// <summary>
/// サーバー通信の窓口
/// 通信：POST ServerRoot + パス、本文はリクエストクラスをJsonWriterで書いたJSON（UTF-8）、
/// ヘッダー PROJ_MI_APP_VERSION（NetworkCommon.CreateHeaderKey("app_version")）にアプリの内部バージョン。
/// 返事はResponseObjectのJSON（code "1"で成功）。パスの一覧はサーバー（stubs/GameServer/Server.cs）の先頭にある。
/// 通信エラーはNetworkWWWHelperでリトライし、それでもだめならエラーウィンドウ（リトライ／タイトルへ）を出す。
/// </summary>
public class NetworkManager : SingletonMonoBehaviour<NetworkManager>
{
	/// <summary>
	/// セーブの種類（RequestUserSaveのeditType）
	/// </summary>
	public static class Category
	{
		public const int NEWS_LIST = 4;
	}

	/// <summary>
	/// 通信中かエラーウィンドウの返事待ちか
	/// </summary>
	public static bool _isWaiting
	{
		// True from the moment Send counts a request until its Communicate reaches the success
		// path. Error windows leave the count raised, so this also covers waiting for the player's
		// answer, and only Finish forces it back to zero.
		get { return instance != null && instance._pending > 0; }
	}

	/// <summary>
	/// 今の通信の進み具合（0〜1）
	/// </summary>
	public static float progressFromSub;

	/// <summary>
	/// All seven URLs are filled together by the first successful SystemInit reply.
	/// UpdateNetworkSystem takes a non-null URLInformation as proof that they are loaded.
	/// </summary>
	public static string URLHelp { get; private set; }
	public static string URLTerms { get; private set; }
	public static string URLSettlement { get; private set; }
	public static string URLLaw { get; private set; }
	public static string URLLawTop { get; private set; }
	public static string URLTokutei { get; private set; }
	public static string URLInformation { get; private set; }

	static string serverRoot;

	/// <summary>
	/// サーバーのURL（設定 Resources/Settings/ServerRoot）
	/// </summary>
	public static string ServerRoot
	{
		get
		{
			// Loaded lazily on first read, and Trim drops whitespace such as a trailing newline in
			// the text asset. Assigning null through the setter makes the next read load the asset
			// again.
			if (serverRoot == null)
			{
				serverRoot = ResourceManager.Load<TextAsset>("Settings/ServerRoot").text.Trim();
			}
			return serverRoot;
		}
		set
		{
			serverRoot = value;
		}
	}

	// 起動時にまとめて取るリスト
	List<PresentData> _presentList;
	List<NewsData> _newsList;
	FriendData[] _friendList;

	// サーバー時刻（最後に受け取った時刻と、受け取ったときのrealtimeSinceStartup）
	DateTime? _serverTime;
	float _serverTimeAt;
	/// <summary>
	/// Null until a reply carries a non-empty reset_treasure_time; later empty values do not clear
	/// it.
	/// </summary>
	string _resetTreasureTime;

	/// <summary>
	/// Number of Send calls whose Communicate has not reached the success path. A retry from the
	/// error window reuses the same count rather than adding to it.
	/// </summary>
	int _pending;
	/// <summary>
	/// Fraction of the five boot steps finished, rewritten each frame by CheckBoot.
	/// </summary>
	float _bootRate;
	/// <summary>
	/// Set once CheckBoot has started the quest begin check, so Finish calls
	/// NetworkEventManager.Finish only after that start.
	/// </summary>
	bool _isQuestCheckStarted;

	/// <summary>
	/// 自動セーブの間隔（秒）
	/// </summary>
	const float AUTO_SAVE_INTERVAL = 60f;
	/// <summary>
	/// Seconds of game-step time since the last auto-save attempt or an explicit reset.
	/// </summary>
	float _saveTimer;

	/// <summary>
	/// Present list, news list, tree status and friend list, plus the event manager's quest update.
	/// </summary>
	const int BOOT_STEP_COUNT = 5;

	#region 端末の登録情報
	/// <summary>
	/// PlayerPrefs.GetString returns an empty string for a missing key, so an unregistered device
	/// yields empty ids rather than null.
	/// </summary>
	public static string ClientId
	{
		get { return PlayerPrefs.GetString(CommonConst.PREFS_KEY_CLIENT_ID); }
	}

	public static string GetServerId()
	{
		return PlayerPrefs.GetString(CommonConst.PREFS_KEY_SERVER_ID);
	}

	public static string GetFriendCode()
	{
		return PlayerPrefs.GetString(CommonConst.PREFS_KEY_FRIEND_CODE);
	}

	public static string GetSupportCode()
	{
		return PlayerPrefs.GetString(CommonConst.PREFS_KEY_SUPPORT_CODE);
	}

	static string SessionId
	{
		get { return PlayerPrefs.GetString(CommonConst.PREFS_KEY_SESSION_ID); }
	}

	public static bool HasClientIdRegisted()
	{
		// A device counts as registered only when both ids are non-empty; a session id is not
		// required.
		return !string.IsNullOrEmpty(ClientId) && !string.IsNullOrEmpty(GetServerId());
	}

	public static void ClearPlayerPrefsNetwork()
	{
		PlayerPrefs.DeleteKey(CommonConst.PREFS_KEY_CLIENT_ID);
		PlayerPrefs.DeleteKey(CommonConst.PREFS_KEY_SERVER_ID);
		PlayerPrefs.DeleteKey(CommonConst.PREFS_KEY_SESSION_ID);
		PlayerPrefs.DeleteKey(CommonConst.PREFS_KEY_FRIEND_CODE);
		PlayerPrefs.DeleteKey(CommonConst.PREFS_KEY_SUPPORT_CODE);
		PlayerPrefs.DeleteKey(CommonConst.PREFS_KEY_PLAYER_NAME);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// サーバーが返したユーザー情報を端末に保存
	/// </summary>
	static void SetUser(ResponseObjectUserCommonData d)
	{
		// Overwrites every stored id with the server's values, so a successful add or login reply
		// replaces the device's identity entirely.
		PlayerPrefs.SetString(CommonConst.PREFS_KEY_CLIENT_ID, d.client_id);
		PlayerPrefs.SetString(CommonConst.PREFS_KEY_SERVER_ID, d.server_id);
		PlayerPrefs.SetString(CommonConst.PREFS_KEY_FRIEND_CODE, d.friend_code);
		PlayerPrefs.SetString(CommonConst.PREFS_KEY_SUPPORT_CODE, d.support_code);
		PlayerPrefs.SetString(CommonConst.PREFS_KEY_PLAYER_NAME, d.name);
		PlayerPrefs.Save();
		PlayerDataCenter.FacebookId = d.facebook_id;
		PlayerDataCenter.FacebookIcon = d.facebook_icon;
	}
	#endregion

	#region サーバー時刻
	public static DateTime GetNetworkDateTime()
	{
		NetworkManager nm = Instance;
		if (nm._serverTime == null)
		{
			// Before any reply has set the server time, the device clock is used instead.
			return DateTime.Now;
		}
		// Advances the last server time by the real seconds elapsed since it arrived. For example,
		// a time received at realtimeSinceStartup 100 and read at 130 gives that time plus 30
		// seconds, unaffected by timeScale.
		return nm._serverTime.Value.AddSeconds(Time.realtimeSinceStartup - nm._serverTimeAt);
	}

	public static string GetNetworkTime()
	{
		return GetNetworkDateTime().ToString(NetworkCommon.DateTimeFormat);
	}

	/// <summary>
	/// サーバー時刻（UNIX時間の秒）
	/// </summary>
	public static int GetNetworkTimeSpecfiedSecond()
	{
		// The DateTimeOffset constructor treats a DateTime whose Kind is not Utc as local, so the
		// device's time zone offset enters the conversion. The long result is narrowed to int.
		return (int)new DateTimeOffset(GetNetworkDateTime()).ToUnixTimeSeconds();
	}

	public static DayOfWeek GetNetworkDayOfWeekNow()
	{
		return GetNetworkDateTime().DayOfWeek;
	}

	/// <summary>
	/// 財宝入手のリセット時刻（"時:分:秒"）
	/// </summary>
	public static string GetTimeTreasureReset()
	{
		return Instance._resetTreasureTime;
	}

	void SetServerTime(string now)
	{
		// The time and its realtime stamp are updated together so that GetNetworkDateTime measures
		// elapsed time from the right moment.
		_serverTime = NetworkCommon.ParseDate(now);
		_serverTimeAt = Time.realtimeSinceStartup;
	}
	#endregion

	#region 通信
	/// <summary>
	/// セッションのあるリクエストに端末の情報とハッシュを入れる
	/// </summary>
	static T Session<T>(T request) where T : RequestObject
	{
		// The ids are filled before MakeHash so the hash is computed after the values that are
		// sent. Any ids a request constructor already set are overwritten with the same stored
		// values.
		request.client_id = ClientId;
		request.server_id = GetServerId();
		request.session_id = SessionId;
		request.MakeHash();
		return request;
	}

	/// <summary>
	/// 対象ユーザーを指定するリクエスト（ハッシュはRequestObjectと同じ作り方）
	/// </summary>
	static T Target<T>() where T : RequestObjectUserTarget, new()
	{
		// The hash is made on a plain RequestObject and copied over, so it is computed before the
		// caller sets any of T's own fields such as targets, name or data.
		RequestObject own = Session(new RequestObject());
		T request = new T();
		request.client_id = own.client_id;
		request.server_id = own.server_id;
		request.session_id = own.session_id;
		request.hash = own.hash;
		return request;
	}

	static void Send<T>(string path, object request, Action<T> onAnswer, bool errorWindow = false) where T : ResponseObject
	{
		NetworkManager nm = Instance;
		// Counted before the coroutine starts, so _isWaiting turns true in the same frame as the
		// call.
		nm._pending++;
		nm.StartCoroutine(nm.Communicate(path, request, onAnswer, errorWindow));
	}

	/// <summary>
	/// 通信本体。メンテナンス・アップデート・アカウント停止・引き継ぎ済みはそのウィンドウを出して終わる。
	/// errorWindowならサーバーのエラーもエラーウィンドウにし、成功したときだけonAnswerを呼ぶ。
	/// </summary>
	IEnumerator Communicate<T>(string path, object request, Action<T> onAnswer, bool errorWindow) where T : ResponseObject
	{
		progressFromSub = 0f;
		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers["Content-Type"] = "application/json";
		headers[NetworkCommon.CreateHeaderKey("app_version")] = Version.internalversion.ToString();
		// Serialized once, so automatic retries resend these same bytes. A retry from the error
		// window calls Communicate again and serializes the request object anew.
		byte[] body = Encoding.UTF8.GetBytes(JsonWriter.Serialize(request));

		NetworkWWWHelper helper = new NetworkWWWHelper();
		float startTime = Time.realtimeSinceStartup;
		WWW www;
		// A new WWW is made for each attempt because one WWW instance carries a single request.
		// The loop repeats on timeout or transport error until the helper reports IsTrialError,
		// then falls through with the last result.
		do
		{
			www = new WWW(ServerRoot + path, body, headers);
			yield return StartCoroutine(helper.Request(www));
		} while ((helper.IsTimeOut || !string.IsNullOrEmpty(www.error)) && !helper.IsTrialError);

		// res stays null on timeout, on a transport error, or on text JsonReader cannot read; in
		// that last case the exception is only logged.
		T res = null;
		if (!helper.IsTimeOut && string.IsNullOrEmpty(www.error))
		{
			try
			{
				res = JsonReader.Deserialize<T>(www.text);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}

		// Restarts the whole exchange without touching _pending, because the count from the
		// original Send is still held while the error window is up.
		Action retry = () => {
			NetworkCommon.CleanMessageWindowObject();
			StartCoroutine(Communicate(path, request, onAnswer, errorWindow));
		};
		// The checks run in a fixed order: network failure, maintenance, required update, account
		// stop, finished takeover. Each shows its window and ends without calling onAnswer, so the
		// caller's callback never runs in these cases.
		if (res == null)
		{
			if (Debug.isDebugBuild)
			{
				// デバッグビルドでは失敗した通信（API、かかった時間、エラー）を出す
				GameObject check = Instantiate(ResourceManager.Load(CommonConst.PREFAB_DEBUG_NETWORK_CHECK_WINDOW)) as GameObject;
				check.GetComponent<DebugNetworkCheckWindow>().SetDetailLabel(path + "\n" + (Time.realtimeSinceStartup - startTime).ToString("0.00") + "s\n" + (helper.IsTimeOut ? "TimeOut" : www.error));
			}
			ShowError(NetworkMessageWindow.NetworkMessageType.NETWORK_DOWN, 1, retry);
			yield break;
		}
		if (res.IsNowMaintenance)
		{
			ShowError(NetworkMessageWindow.NetworkMessageType.SERVER_MAINTENANCE, 1, null);
			yield break;
		}
		// The update window's action opens the app store instead of retrying.
		if (NetworkCommon.CheckUpdateApp(NetworkCommon.AppVersionCompareType.Less, res.server_version))
		{
			ShowError(NetworkMessageWindow.NetworkMessageType.APP_UPDATE, 1, GameMain.OpenAppStore);
			yield break;
		}
		if (NetworkCommon.AccountCheck(res.Code))
		{
			ShowError(NetworkMessageWindow.NetworkMessageType.ACCOUNT_BAN, res.Code, null);
			yield break;
		}
		if (res.Code == CommonConst.TAKEOVER_END)
		{
			ShowError(NetworkMessageWindow.NetworkMessageType.TAKEOVER_END, res.Code, null);
			yield break;
		}
		// The session id is stored before the error check, so even a reply carrying an error code
		// refreshes it for the next request.
		if (!string.IsNullOrEmpty(res.session_id))
		{
			PlayerPrefs.SetString(CommonConst.PREFS_KEY_SESSION_ID, res.session_id);
		}
		if (!string.IsNullOrEmpty(res.reset_treasure_time))
		{
			_resetTreasureTime = res.reset_treasure_time;
		}
		// Without errorWindow, replies with server errors still reach onAnswer, which is why most
		// callers below check IsSuccess. Callers passing true only ever see successful replies.
		if (res.HasError && errorWindow)
		{
			ShowError(NetworkMessageWindow.NetworkMessageType.SERVER_ERROR, res.Code, retry);
			yield break;
		}

		// Only this path lowers _pending, so a request stays counted while any error window is
		// waiting.
		_pending--;
		progressFromSub = 1f;
		onAnswer(res);
	}

	void ShowError(NetworkMessageWindow.NetworkMessageType type, int code, Action retry)
	{
		Debug.LogWarning("Network Error : " + type + " " + code);
		// GoTitle is passed as the window's second action, next to the optional retry.
		NetworkCommon.CallNetworkErrorWindow(retry, GoTitle, type, code);
	}

	/// <summary>
	/// タイトルへ戻る
	/// </summary>
	public void GoTitle()
	{
		GameMain.ResetAndGotoGameStart(this);
	}

	/// <summary>
	/// 通信と定期処理を止める（タイトルへ戻るとき）
	/// </summary>
	public static void Finish()
	{
		NetworkManager nm = Instance;
		// Stops every coroutine on this object, including running Communicate, CheckBoot and
		// LoadIcon, so their callbacks will not be called.
		nm.StopAllCoroutines();
		nm._pending = 0;
		if (nm._isQuestCheckStarted)
		{
			NetworkEventManager.Finish();
			nm._isQuestCheckStarted = false;
		}
	}
	#endregion

	#region 起動
	/// <summary>
	/// サーバー時刻・ページURL・メンテナンス・バージョンの確認（URLを取得済みなら時刻だけ）
	/// </summary>
	public static void UpdateNetworkSystem(Action<bool> onFinish)
	{
		RequestObjectBase request = new RequestObjectBase(GetServerId(), ClientId);
		// After SystemInit has succeeded once, later calls only refresh the server time. onFinish
		// is only ever called with true, because failures end in the error window with a retry.
		if (URLInformation != null)
		{
			Send<ResponseObjectTime>("system/time", request, res => {
				Instance.SetServerTime(res.data.now);
				onFinish(true);
			}, true);
			return;
		}
		Send<ResponseObjectSystemInit>("call/SystemInit", request, res => {
			ResponseInformation info = res.data.information;
			URLHelp = info.help_url;
			URLTerms = info.term_url;
			URLSettlement = info.settlement_url;
			URLLaw = info.law_url;
			URLLawTop = info.law_top_url;
			URLTokutei = info.tokutei_url;
			URLInformation = info.information_url;
			PlayerPrefs.SetString(CommonConst.PREFS_KEY_ASSETBUNDLE_VERSION, res.AssetBundleVersion);
			Instance.SetServerTime(res.data.now);
			onFinish(true);
		}, true);
	}

	/// <summary>
	/// ユーザーデータ読み込み後の通信：イベント・プレゼント・お知らせ・切り株・フレンド
	/// </summary>
	public static void NetworkCheckBoot(Action<bool> onFinish)
	{
		Instance.StartCoroutine(Instance.CheckBoot(onFinish));
	}

	IEnumerator CheckBoot(Action<bool> onFinish)
	{
		// done counts finished callbacks whatever their success, so a failed list still lets boot
		// progress.
		int done = 0;
		Action<bool> step = b => done++;
		NetworkEventManager eventManager = SingletonMonoBehaviour<NetworkEventManager>.Instance;
		NetworkEventManager.RequestUpdateNetworkQuest();
		UpdatePresentList((b, list) => step(b));
		Send<ResponseObjectNewsList>("news/list", Session(new RequestObject()), res => {
			if (res.IsSuccess)
			{
				_newsList = new List<NewsData>(res.data);
			}
			step(res.IsSuccess);
		});
		PlayerDataCenter.LoadTreeStatus(step);
		RequestFriendList((b, list) => step(b));
		do
		{
			// The event step counts as done while the event manager is not updating. For example,
			// three callbacks done with the quest update still running gives 3/5 = 0.6. The loop
			// ends only at 5/5, so a request held by an error window stops boot until its retry
			// succeeds.
			_bootRate = (float)(done + (eventManager.IsUpdating ? 0 : 1)) / BOOT_STEP_COUNT;
			yield return null;
		} while (_bootRate < 1f);

		eventManager.CallStartQuestBeginCheck();
		_isQuestCheckStarted = true;
		onFinish(true);
	}

	public static float NetworkCheckBootCompleteRate()
	{
		return Instance._bootRate;
	}
	#endregion

	#region ユーザー
	public static void RequestUserAdd(string name, Action<bool, string> onFinish)
	{
		RequestObjectUserAdd request = new RequestObjectUserAdd();
		// A fresh id of 32 hex digits without dashes ("N" format) is sent. The device keeps
		// whatever client_id the successful reply returns, through SetUser.
		request.client_id = Guid.NewGuid().ToString("N");
		request.name = name;
		request.data = PlayerDataCenter.GetPlayerDataCore();
		Send<ResponseObjectUserCommon>("user/add", request, res => {
			if (res.IsSuccess)
			{
				SetUser(res.data);
			}
			onFinish(res.IsSuccess, res.message);
		});
	}

	public static void RequestUserLogin(Action<bool, ResponseObjectUserCommon> onFinish)
	{
		// With errorWindow set, only successful replies arrive here, so res.data is read without a
		// success check.
		Send<ResponseObjectUserCommon>("user/login", new RequestObjectBase(GetServerId(), ClientId), res => {
			SetUser(res.data);
			onFinish(true, res);
		}, true);
	}

	public static void RequestUserSave(int editType, Action<bool, string> onFinish)
	{
		// Target makes the hash first; name and data are filled in afterwards.
		RequestObjectUserSave request = Target<RequestObjectUserSave>();
		request.CopyTargetClientIdServerId();
		request.name = PlayerDataCenter.PlayerData.Name;
		request.data = PlayerDataCenter.GetPlayerDataCore();
		Send<ResponseObjectUserSave>("user/save", request, res => onFinish(res.IsSuccess, res.message));
	}

	public static void RequestUserLoad(Action<bool, PlayerDataCore> onFinish)
	{
		RequestObjectUserTarget request = Target<RequestObjectUserTarget>();
		request.target_client_id = ClientId;
		request.target_server_id = GetServerId();
		// Loads the player's own data. Since errorWindow is set, the callback's first argument is
		// always true.
		Send<ResponseObjectUserLoad>("user/load", request, res => onFinish(true, res.data.data), true);
	}

	public static void RequestUserChangeName(string name, Action<bool, string> onFinish)
	{
		RequestObjectUserName request = new RequestObjectUserName();
		request.name = name;
		Send<ResponseObjectUserCommon>("user/name", Session(request), res => {
			if (res.IsSuccess)
			{
				// The locally stored name changes only after the server accepts it.
				PlayerPrefs.SetString(CommonConst.PREFS_KEY_PLAYER_NAME, name);
			}
			onFinish(res.IsSuccess, res.message);
		});
	}

	/// <summary>
	/// 引き継ぎコードの発行（コードと有効期限）
	/// </summary>
	public static void RequestTakeoverCode(Action<bool, string, DateTime> onFinish)
	{
		Send<ResponseTakeOverCode>("takeover/code", Session(new RequestObject()), res => {
			if (res.IsSuccess)
			{
				onFinish(true, res.data.code, NetworkCommon.ParseDate(res.data.limit_date_time));
			}
			else
			{
				// Failure passes a null code and DateTime.MinValue.
				onFinish(false, null, DateTime.MinValue);
			}
		});
	}

	/// <summary>
	/// 引き継ぎの実行（サーバーのコードをそのまま渡す：1 成功、-17/-33 不一致、-29 期限切れ）
	/// </summary>
	public static void RequestTakeoverExecute(string code, Action<bool, int, ResponseObjectUserCommon> onFinish)
	{
		RequestTakeover request = new RequestTakeover();
		request.code = code;
		// The first argument is always true; success or failure is carried only by res.Code, which
		// the caller must inspect.
		Send<ResponseObjectUserCommon>("takeover/execute", Session(request), res => onFinish(true, res.Code, res));
	}

	public static void RequestFacebook(bool isLink, string facebookId, string[] friendFacebookIds, Action<bool, string> onFinish)
	{
		RequestObjectFacebook request = new RequestObjectFacebook();
		request.facebook_id = facebookId;
		request.friend_facebook_id = friendFacebookIds;
		// isLink chooses between the regist and delete paths. On success the stored id and icon
		// are replaced by whatever the reply returns.
		Send<ResponseObjectFacebook>(isLink ? "facebook/regist" : "facebook/delete", Session(request), res => {
			if (res.IsSuccess)
			{
				PlayerDataCenter.FacebookId = res.data.facebook_id;
				PlayerDataCenter.FacebookIcon = res.data.facebook_icon;
			}
			onFinish(res.IsSuccess, res.message);
		});
	}
	#endregion

	#region フレンド
	public static FriendData[] FriendDataArray
	{
		get { return Instance._friendList; }
	}

	static FriendData ToFriendData(ResponseObjectUserCommonData d)
	{
		int level, likeCount;
		// TryParse leaves 0 for text that is not a whole number, so a missing level or like count
		// becomes 0.
		int.TryParse(d.level, out level);
		int.TryParse(d.like_count, out likeCount);
		FriendData f = new FriendData(level, d.name, d.client_id, d.server_id);
		f.FacebookIconUrl = d.facebook_icon;
		f.FacebookId = d.facebook_id;
		f.LikeCount = likeCount;
		f.Favorite = d.is_favorite;
		f.MysteryProgress = d.MysteryProgressInt;
		return f;
	}

	static void RequestFriendData(string path, Action<bool, FriendData[]> onFinish)
	{
		Send<ResponseObjectFriendList>(path, Session(new RequestObject()), res => {
			// On failure an empty array is passed rather than null, so callers can iterate without
			// a check.
			onFinish(res.IsSuccess, res.IsSuccess ? Array.ConvertAll(res.data, ToFriendData) : new FriendData[0]);
		});
	}

	/// <summary>
	/// お気に入り（フォローしている島）
	/// </summary>
	public static void RequestFriendList(Action<bool, FriendData[]> onFinish)
	{
		RequestFriendData("friend/list", (b, list) => {
			if (b)
			{
				// The cached list is only replaced on success. A failed refresh keeps the previous
				// list, which is null before the first success.
				Instance._friendList = list;
			}
			onFinish(b, list);
		});
	}

	public static void UpdateFriendList()
	{
		// Refreshes FriendDataArray and discards the result.
		RequestFriendList((b, list) => { });
	}

	public static void RequestRecommendFriendList(Action<bool, FriendData[]> onFinish)
	{
		RequestFriendData("friend/recommend", onFinish);
	}

	public static void RequestFollowerList(Action<bool, FriendData[]> onFinish)
	{
		RequestFriendData("friend/follower", onFinish);
	}

	static RequestObjectFriendCommon FriendRequest(FriendData f)
	{
		return Session(new RequestObjectFriendCommon(f.ClientId, f.ServerId, ClientId, GetServerId(), SessionId));
	}

	public static void RequestFriendAdd(FriendData f, Action<bool> onFinish)
	{
		Send<ResponseObjectFriendAdd>("friend/add", FriendRequest(f), res => {
			if (res.IsSuccess)
			{
				// Updates the caller's FriendData in place, so every holder of the same object
				// sees the new state.
				f.Favorite = true;
			}
			onFinish(res.IsSuccess);
		});
	}

	public static void RequestFriendRemove(FriendData f, Action<bool> onFinish)
	{
		Send<ResponseObject>("friend/remove", FriendRequest(f), res => {
			if (res.IsSuccess)
			{
				f.Favorite = false;
			}
			onFinish(res.IsSuccess);
		});
	}

	/// <summary>
	/// フレンドコードで島を探す（見つからなければnull）
	/// </summary>
	public static void RequestFriendSearch(string friendCode, Action<FriendData> onFinish)
	{
		RequestObjectFriendSearch request = Session(new RequestObjectFriendSearch(friendCode, ClientId, GetServerId(), SessionId));
		// A failed search, including an unknown code, reaches the callback as null.
		Send<ResponseObjectFriendSearch>("friend/search", request, res => onFinish(res.IsSuccess ? ToFriendData(res.data) : null));
	}

	/// <summary>
	/// フレンドの島のデータ
	/// </summary>
	public static void RequestFriendLoad(FriendData f, Action<bool, PlayerDataCore> onFinish)
	{
		RequestObjectUserTarget request = Target<RequestObjectUserTarget>();
		request.target_client_id = f.ClientId;
		request.target_server_id = f.ServerId;
		// On failure the data passed is null.
		Send<ResponseObjectUserLoad>("user/load", request, res => onFinish(res.IsSuccess, res.IsSuccess ? res.data.data : null));
	}

	/// <summary>
	/// Facebookのアイコン画像（URLをそのまま読む）
	/// </summary>
	public static void RequestFacebookIcon(string url, Action<bool, Texture2D> onFinish)
	{
		Instance.StartCoroutine(Instance.LoadIcon(url, onFinish));
	}

	IEnumerator LoadIcon(string url, Action<bool, Texture2D> onFinish)
	{
		// Fetched directly, not through Send: a single attempt, with no _pending count and no
		// error window. A failure reaches the callback only as false with a null texture.
		WWW www = new WWW(url);
		NetworkWWWHelper helper = new NetworkWWWHelper();
		yield return StartCoroutine(helper.Request(www));
		bool ok = !helper.IsTimeOut && string.IsNullOrEmpty(www.error);
		onFinish(ok, ok ? www.texture : null);
	}

	public static void RequestLikeThisIsland(FriendData f, Action<bool> onFinish)
	{
		Send<ResponseObject>("like/add", FriendRequest(f), res => onFinish(res.IsSuccess));
	}

	public static void RequestIsLike(FriendData f, Action<bool, bool> onFinish)
	{
		Send<ResponseIsLikeObject>("like/is_like", FriendRequest(f), res => onFinish(res.IsSuccess, res.IsSuccess && res.data.is_like));
	}

	public static void RequestGetLikeCount(FriendData f, Action<bool, int> onFinish)
	{
		Send<ResponseGetLikeCountObject>("like/count", FriendRequest(f), res => {
			int count = 0;
			// ok is false and count is 0 when the request fails or like_count is not an integer
			// string.
			bool ok = res.IsSuccess && int.TryParse(res.data.like_count, out count);
			onFinish(ok, count);
		});
	}
	#endregion

	#region 切り株（枯れ木の伐採依頼）
	static T CutDownRequest<T>(TreeStatus t) where T : RequestObjectRequestCutDown, new()
	{
		T request = new T();
		request.area_id = t.AreaId;
		request.stage_id = t.StageId;
		// The fields are set before Session, so the hash is made after them.
		request.data = PlayerDataCenter.GetPlayerDataCore();
		return Session(request);
	}

	public static void RequestCutDownRequest(TreeStatus t, Action<bool> onFinish)
	{
		Send<ResponseObjectRequestCutDown>("cutdown/request", CutDownRequest<RequestObjectRequestCutDown>(t), res => onFinish(res.IsSuccess));
	}

	/// <summary>
	/// 伐採依頼の一覧（fがnullなら自分の島）
	/// </summary>
	public static void RequestCutDownList(FriendData f, Action<bool, List<TreeStatus>> onFinish)
	{
		RequestObjectCutdownTarget request = Session(new RequestObjectCutdownTarget());
		// A null f targets the player's own island. The chosen ids are also written into every
		// TreeStatus built from the reply.
		request.target_client_id = f != null ? f.ClientId : ClientId;
		request.target_server_id = f != null ? f.ServerId : GetServerId();
		Send<ResponseObjectCutDownList>("cutdown/list", request, res => {
			List<TreeStatus> list = new List<TreeStatus>();
			if (res.IsSuccess)
			{
				foreach (ResponseObjectRequestCutDown c in res.data)
				{
					TreeStatus t = new TreeStatus();
					// The cutter's id is kept only when is_cut_down is exactly "1"; otherwise an
					// empty string is stored. A null icon also becomes an empty string.
					t.SetData(request.target_client_id, request.target_server_id, c.stage_id, c.area_id,
						c.is_cut_down == "1" ? c.cut_down_user_id : string.Empty, c.facebook_icon ?? string.Empty);
					list.Add(t);
				}
			}
			// On failure the list is empty rather than null.
			onFinish(res.IsSuccess, list);
		});
	}

	/// <summary>
	/// フレンドの島の木を伐採する
	/// </summary>
	public static void RequestCutDownExecute(FriendData f, TreeStatus t, Action<bool> onFinish)
	{
		RequestObjectCutdownTarget request = CutDownRequest<RequestObjectCutdownTarget>(t);
		// The target ids are set after CutDownRequest has already made the hash.
		request.target_client_id = f.ClientId;
		request.target_server_id = f.ServerId;
		Send<ResponseObjectRequestCutDown>("cutdown/execute", request, res => onFinish(res.IsSuccess));
	}

	/// <summary>
	/// フレンドが伐採した結果を受け取った（お礼の手紙）
	/// </summary>
	public static void RequestCutDownShown(TreeStatus t, Action<bool> onFinish)
	{
		Send<ResponseObject>("cutdown/shown", CutDownRequest<RequestObjectRequestCutDown>(t), res => onFinish(res.IsSuccess));
	}

	/// <summary>
	/// 自分で伐採して依頼を取り下げる
	/// </summary>
	public static void RequestCutDownSelf(TreeStatus t, Action<bool> onFinish)
	{
		Send<ResponseObject>("cutdown/self", CutDownRequest<RequestObjectRequestCutDown>(t), res => onFinish(res.IsSuccess));
	}
	#endregion

	#region プレゼント・お知らせ・ほこら
	public static List<PresentData> GetPresentList()
	{
		return Instance._presentList;
	}

	public static List<NewsData> GetNewsList()
	{
		return Instance._newsList;
	}

	static CommonConst.PresentKind PresentKindOf(string itemId)
	{
		// Gold and both orb ids map to their own kinds. An id that starts with the decoration
		// prefix (IndexOf == 0) is a decoration, and anything else is a plain item.
		if (itemId == CommonConst.ITEM_GOLD)
		{
			return CommonConst.PresentKind.GOLD;
		}
		if (itemId == CommonConst.ITEM_ORB || itemId == CommonConst.ITEM_FREE_ORB)
		{
			return CommonConst.PresentKind.ORB;
		}
		return itemId.IndexOf(CommonConst.ITEM_DECORATION) == 0 ? CommonConst.PresentKind.DECORATION : CommonConst.PresentKind.ITEM;
	}

	public static void UpdatePresentList(Action<bool, List<PresentData>> onFinish)
	{
		Send<ResponsePresentList>("present/list", Session(new RequestObject()), res => {
			NetworkManager nm = Instance;
			if (res.IsSuccess)
			{
				// A new list is built on success, replacing the old one. On failure the previous
				// list, null before the first success, is passed on unchanged.
				nm._presentList = new List<PresentData>();
				foreach (RequestPresentListData p in res.data)
				{
					// num and type must be integer strings, since int.Parse throws inside this
					// reply callback otherwise.
					nm._presentList.Add(new PresentData(p.id, PresentKindOf(p.item_id), p.item_id, int.Parse(p.num), p.subject, p.message, p.expire_date_time, int.Parse(p.type)));
				}
			}
			// onFinish may be null when only the cached list needs refreshing.
			if (onFinish != null)
			{
				onFinish(res.IsSuccess, nm._presentList);
			}
		});
	}

	public static void RequestPresentRecive(string[] presentIds, Action<bool> onFinish)
	{
		// Session overwrites the constructor's ids with the same stored values before hashing.
		RequestObjectPresentReceive request = new RequestObjectPresentReceive(presentIds, ClientId, GetServerId(), SessionId, PlayerDataCenter.GetPlayerDataCore());
		Send<ResponseObject>("present/receive", Session(request), res => onFinish(res.IsSuccess));
	}

	public static void RequestPresentTutorial(Action<bool> onFinish)
	{
		RequestObjectPresentTutorial request = new RequestObjectPresentTutorial();
		request.data = PlayerDataCenter.GetPlayerDataCore();
		Send<ResponseObject>("present/tutorial", Session(request), res => onFinish(res.IsSuccess));
	}

	public static void RequestShrineList(Action<bool, ShrineObjectData> onFinish)
	{
		Send<ShrineObjectData>("shrine/list", Session(new RequestObject()), res => onFinish(res.IsSuccess, res));
	}

	/// <summary>
	/// ほこらで願う（wish：使う願いのかけらの数）。当たりはプレゼントで届く
	/// </summary>
	public static void RequestShrineExec(int wish, Action<bool, ResponseObjectShrineExecObject> onFinish)
	{
		RequestObjectShrineExec request = new RequestObjectShrineExec();
		request.wish = wish;
		request.data = PlayerDataCenter.GetPlayerDataCore();
		Send<ResponseObjectShrineExecObject>("shrine/exec", Session(request), res => onFinish(res.IsSuccess, res));
	}
	#endregion

	#region アセットバンドル
	/// <summary>
	/// サーバーにあるアセットバンドルとそのバージョン
	/// </summary>
	public static void RequestAssetBundleVersion(Action<ResponseAssetBundleVersionData[]> onFinish)
	{
		RequestAssetBundleViewsionObject request = new RequestAssetBundleViewsionObject();
		// The RuntimePlatform enum value of the running platform is sent as an integer.
		request.os = (int)Application.platform;
		// With errorWindow set, only successful replies reach the callback, so res.data is passed
		// without a check.
		Send<ResponseAssetBundleVersionObject>("assetbundle/version", Session(request), res => onFinish(res.data), true);
	}
	#endregion

	#region イベント・エリア
	public static void RequestEventList(Action<bool, NetworkQuestData> onFinish)
	{
		Send<ResponseObjectNetworkQuestList>("quest/list", Session(new RequestObject()), res => {
			if (res.IsSuccess)
			{
				onFinish(true, res.data);
				return;
			}
			// On failure an empty events array is passed, so callers can loop over it without a
			// null check.
			NetworkQuestData empty = new NetworkQuestData();
			empty.events = new ResponseNetworkQuestEvents[0];
			onFinish(false, empty);
		});
	}

	/// <summary>
	/// イベントクエストのクリア。報酬はプレゼントで届く
	/// </summary>
	public static void RequestEventClear(string eventId, string questId, Action<bool, NetworkQuestPrize[]> onFinish)
	{
		RequestObjectNetworkQuestClear request = new RequestObjectNetworkQuestClear();
		request.event_id = eventId;
		request.quest_id = questId;
		request.data = PlayerDataCenter.GetPlayerDataCore();
		Send<ResponseObjectNetworkQuestClear>("quest/clear", Session(request), res => {
			// On failure an empty prize array is passed rather than null.
			NetworkQuestPrize[] prizes = res.IsSuccess
				? Array.ConvertAll(res.data, p => new NetworkQuestPrize(p.item_id, p.subject, p.message, p.is_all, p.num))
				: new NetworkQuestPrize[0];
			onFinish(res.IsSuccess, prizes);
		});
	}

	/// <summary>
	/// エリア移動：天気とサーバー時刻
	/// </summary>
	public static void RequestAreaChange(Action<bool, CommonConst.Weather> onFinish)
	{
		Send<ResponseObjectAreaChange>("area/change", Session(new RequestObject()), res => {
			int weather = 0;
			// A failed request, or a weather value that is not an integer, leaves weather at 0 and
			// ok false, and the server time is not refreshed.
			bool ok = res.IsSuccess && int.TryParse(res.data.weather, out weather);
			if (ok)
			{
				Instance.SetServerTime(res.data.now);
			}
			onFinish(ok, (CommonConst.Weather)weather);
		});
	}
	#endregion

	#region 課金（PurchaseManagerから）
	/// <summary>
	/// ストアのレシートをサーバーに送る。オーブはプレゼントで届く（code：-3000 エラー、-3002 レシート重複）
	/// </summary>
	public static void RequestPurchase(string productId, string sellId, string price, string receipt, string signature, Action<bool, int> onFinish)
	{
		RequestObjectPurchase request = new RequestObjectPurchase();
		request.product_id = productId;
		request.sell_id = sellId;
		request.price = price;
		// The store receipt goes in the data field, next to its signature.
		request.data = receipt;
		request.signature = signature;
		Send<ResponseObjectPurchase>("purchase/exec", Session(request), res => onFinish(res.IsSuccess, res.Code));
	}
	#endregion

	#region 自動セーブ
	void Update()
	{
		// The timer only runs while GameMain exists and is in the game step, so time spent
		// elsewhere does not count toward the auto-save.
		if (SingletonMonoBehaviour<GameMain>.instance == null || !GameMain.IsGameStepGame())
		{
			return;
		}
		_saveTimer += Time.deltaTime;
		// CallSavePlayerData resets the timer before checking, so a refused save waits another
		// full interval. For example, a save refused at 60 s is next tried at 120 s.
		if (_saveTimer >= AUTO_SAVE_INTERVAL)
		{
			CallSavePlayerData();
		}
	}

	public void ResetTimerPlayerDataSave()
	{
		_saveTimer = 0f;
	}

	/// <summary>
	/// 自動セーブ（セーブしてよい状態のときだけ）
	/// </summary>
	public void CallSavePlayerData()
	{
		ResetTimerPlayerDataSave();
		string message;
		if (CommonFunc.CheckAutoSave(out message))
		{
			// The result of the save is only logged.
			PlayerDataCenter.SavePlayerData(0, b => Debug.Log("AutoSave : " + (b ? "Success" : "Failed")));
		}
	}
	#endregion
}
