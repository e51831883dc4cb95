/*
 * Drives a Facebook sign-in and sign-out through a scene-wide singleton component and reports the
 * result to a game server. LogIn starts the LoginProcess coroutine. That coroutine goes through
 * SDK init, a read-permission login and a "me/friends" Graph call, polling the static state and
 * error fields that the SDK callbacks set at each step. It then sends the user id and friend ids
 * through NetworkManager.RequestFacebook. LogOut sends the reverse server request before ending
 * the SDK session. The user id is held both in a static field filled by the login callback and in
 * PlayerPrefs, which only receives it after the server accepts the login.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using Pathfinding.Serialization.JsonFx;

/// <summary>
/// FacebookManager
/// </summary>
public class FacebookManager : MonoBehaviour
{
    /// <summary>
    /// Cached scene component found lazily by Instance, which logs an error and returns null when
    /// none exists.
    /// </summary>
    protected static FacebookManager instance = null;
    private const string FACEBOOK_USER_ID = "FACEBOOK_USER_ID";

    /// <summary>
    /// Progress and error shared by the SDK callbacks and the polling coroutines. Each stage sets
    /// state to its start value and waits until a callback moves it to the matching End value.
    /// </summary>
    static State state;
    static Error error;
    /// <summary>
    /// In-memory id set by LoginCallback. Reading FacebookUserId overwrites it with the persisted
    /// value, or with an empty string when PlayerPrefs lacks the key.
    /// </summary>
    static string facebookUserId;
    /// <summary>
    /// Ids sent to the server. Init and an empty friends response both leave it as one empty string
    /// rather than a zero-length array.
    /// </summary>
    private string[] friendIdList;

    public string FacebookUserId
    {
        get
        {
            // The getter resets the static field first, so an id held only in memory is lost on
            // any read unless PlayerPrefs also has it.
            facebookUserId = string.Empty;
            if (PlayerPrefs.HasKey(FACEBOOK_USER_ID))
            {
                facebookUserId = PlayerPrefs.GetString(FACEBOOK_USER_ID);
            }
            return facebookUserId;
        }
        set
        {
            facebookUserId = value;
            // Save writes the preferences to disk at once, so the id survives a forced quit.
            PlayerPrefs.SetString(FACEBOOK_USER_ID, facebookUserId);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Instance Property
    /// </summary>
    public static FacebookManager Instance
    {
        get
        {
            /* Instanceが生成されていない場合 */
            if (instance == null)
            {
                /* シーンからFacebookManagerのコンポーネントを探す */
                instance = (FacebookManager)FindObjectOfType(typeof(FacebookManager));

                /* それでもInstanceが生成されない場合 */
                if (instance == null)
                {
                    Debug.LogError("FacebookManager Instance Error");
                }
            }

            return instance;
        }
    }

    /// <summary>
    /// Awake
    /// </summary>
    void Awake()
    {
        Init();
    }

    /// <summary>
    /// Stages come in start/end pairs: coroutines set the start value and callbacks set the End
    /// value.
    /// </summary>
    enum State : int
    {
        Init = 0,
        InitEnd,
        Login,
        LoginEnd,
        GetMe,
        GetMeEnd,
        GetMeFriends,
        GetMeFriendsEnd,
    }

    /// <summary>
    /// Reason the last stage failed; None means the stage succeeded.
    /// </summary>
    enum Error : int
    {
        None = 0,
        ErrorInit,
        ErrorLogin,
        ErrorGetMe,
        ErrorGetFriend,
        ErrorPost,
    }

    /// <summary>
    /// Init
    /// </summary>
    public void Init()
    {
        // Called from Awake and also public. It clears the in-memory id and friend list, and only
        // starts SDK init when the SDK is not yet initialized.
        Debug.Log("FacebookManager:Init()");
        facebookUserId = string.Empty;
        friendIdList = new string[]{ string.Empty };
        // Init初期化
        if (!FB.IsInitialized)
        {
            FB.Init(OnInitComplete, OnInitFailed);
        }
    }

    public void ClearEvents()
    {
    }

    void OnInitComplete()
    {
        Debug.Log("OnInitComplete()");
        state = State.InitEnd;
    }

    void OnInitFailed(bool isGameShown)
    {
        Debug.Log("OnInitFailed() : " + isGameShown);
        // Failure still moves state to InitEnd, so the polling loop stops and sees ErrorInit.
        state = State.InitEnd;
        error = Error.ErrorInit;
    }

    void LoginCallback(IResult result)
    {
        Debug.Log("LoginCallback() : " + result);
        state = State.LoginEnd;
        // Error is reset first so a stale error from an earlier run cannot survive a successful
        // login.
        error = Error.None;

        // A non-empty Error text is a failure. A result with no error text but no active session
        // is also treated as a login failure in the else branch.
        if (result.Error != null && result.Error.Length > 0)
        {
            // Error
            error = Error.ErrorLogin;
        }
        else
        {
            if (FB.IsLoggedIn)
            {
				AccessToken aToken = AccessToken.CurrentAccessToken;

                // Only the in-memory field is set here; LoginProcess persists the id later, once
                // the server accepts it.
                facebookUserId = aToken.UserId;
                Debug.Log("aToken >>> " + aToken);
            }
            else
            {
                error = Error.ErrorLogin;
            }
        }
    }

    void FriendsCallback(IGraphResult result)
    {
        Debug.Log("FriendsCallback() : " + result);
        state = State.GetMeFriendsEnd;
        error = Error.None;

        if (result.Error != null && result.Error.Length > 0)
        {
            // Error
            error = Error.ErrorGetFriend;
        }
        else
        {
			// The raw JSON is parsed with JsonFx into FriendList, and each entry of data supplies
			// one id, kept in response order.
			FriendList myFriends = JsonReader.Deserialize<FriendList>(result.RawResult);

            int dataCnt = myFriends.data.Count;
            int cnt = 0;

            friendIdList = new string[dataCnt];

            if (dataCnt > 0)
            {
                for ( int i = 0 ; i < dataCnt ; i ++ )
                {
                    Debug.Log("name : " + myFriends.data[i].name + " / id : " + myFriends.data[i].id);

                    friendIdList[cnt] = myFriends.data[i].id;
                    cnt ++;
                }
            }
            else
            {
                // An empty friends list becomes a one-element array holding an empty string,
                // matching the default set in Init.
                friendIdList = new string[]{ string.Empty };
            }
        }
    }


    /// <summary>
    /// Runs on Instance as a coroutine. It calls onFinish(false) if any SDK stage fails, and
    /// onFinish(true) once the server request completes. The exception is a failed server request
    /// with no active SDK session, where onFinish is never called.
    /// </summary>
    IEnumerator LoginProcess(System.Action<bool> onFinish)
    {
        state = State.Init;
        error = Error.None;

        yield return null;

        // Init初期化
        if (!FB.IsInitialized)
        {
            FB.Init(OnInitComplete, OnInitFailed);

            // Same polling pattern as the two loops below: wait one frame, then check whether the
            // callback reached the End state. Error None breaks the loop; anything else reports
            // false and ends the coroutine. Yielding before the check also catches a callback that
            // fired during the call itself.
            while (true)
            {
                bool isEnd = false;

                yield return null;

                if (state == State.InitEnd)
                {
                    Debug.Log("LoginProcess() : InitEnd : Error > " + error);

                    if (Error.None == error)
                    {
                        isEnd = true;
                    }
                    else
                    {
                        onFinish(false);
                        yield break;
                    }
                }

                if (isEnd) break;
            }
        }

        // Login処理
        state = State.Login;
        // Requesting user_friends is what lets the later me/friends call return friends.
        var perms = new List<string>() { "public_profile", "user_friends" };
        FB.LogInWithReadPermissions(perms, LoginCallback);
        Debug.Log("LoginProcess() : Login");

        while (true)
        {
            bool isEnd = false;

            yield return null;

            if (state == State.LoginEnd)
            {
                Debug.Log("LoginProcess() : LoginEnd : Error > " + error);

                if (Error.None == error)
                {
                    isEnd = true;
                }
                else
                {
                    onFinish(false);
                    yield break;
                }
            }

            if (isEnd) break;
        }

        yield return null;

        Debug.Log("LoginProcess() : Facebook.instance.getMe()");

        Debug.Log("++++++++++++++++++++++++++++++++++++++++++++++++");
        // At this point facebookUserId holds the access token's user id, set by LoginCallback.
        Debug.Log("LoginProcess() : Facebook Id : " + facebookUserId);
        Debug.Log("++++++++++++++++++++++++++++++++++++++++++++++++");

        // フレンド取得
        state = State.GetMeFriends;
		FB.API("me/friends", HttpMethod.GET, FriendsCallback);
        Debug.Log("LoginProcess() : Get Friends");

        yield return null;

		while (true)
		{
            bool isEnd = false;

			yield return null;
			
			if (state == State.GetMeFriendsEnd)
			{
				Debug.Log("LoginProcess() : Get Friends : Error > " + error);
				
				if (Error.None == error)
				{
                    isEnd = true;
				}
                else
                {
                    onFinish(false);
                    yield break;
                }
			}

            if (isEnd) break;
		}

        yield return null;

        // FBサーバーリクエスト
        NetworkManager.RequestFacebook(true, facebookUserId, friendIdList, (bool b, string s) =>
        {
            Debug.Log("++++++++++++++++++++++++++++++++++++++++++++++++");
            Debug.Log("LoginProcess() : RequestFacebook : " + (b ? "Success" : "Failed"));
            Debug.Log("LoginProcess() : RequestFacebook : " + s);
            Debug.Log("++++++++++++++++++++++++++++++++++++++++++++++++");

            if (!b)
            {
                // JSONの不正等でサーバートラブルが発生した場合は、ログアウト処理を行う
                if (Instance.IsSessionValid())
                {
                    Instance.LogOut((bool bb) =>
                    {
                        Debug.Log("++++++++++++++++++++++++++++++++++++++++++++++++");
                        Debug.Log("FacebookManager.LogOut() : " + (bb ? "Success" : "Failed"));
                        Debug.Log("++++++++++++++++++++++++++++++++++++++++++++++++");

                        if (bb)
                        {
                            Instance.FacebookUserId = string.Empty;
                            PlayerDataCenter.FacebookIcon = string.Empty;
                            PlayerDataCenter.FacebookId = string.Empty;
                        }

                        onFinish(true);
                        return;
                    });
                }
            }
            else
            {
                // The id is persisted only after the server accepts it, and IsLogin depends on
                // this persisted value.
                Instance.FacebookUserId = facebookUserId;

                onFinish(true);

                return;
            }

            return;
        });
    }

    /// <summary>
    /// Clears the cached mystery-map friend data, then starts the coroutine on the singleton. The
    /// return value is always true and says nothing about the outcome.
    /// </summary>
    public bool LogIn(System.Action<bool> onFinish)
    {
        Debug.Log("FacebookManager:LogIn()");

        // データのリセット
        PlayerDataCenter.MysteryMapFriendDataDictionary = new Dictionary<int, List<FriendData>>();
        PlayerDataCenter.MysteryMapFriendListGetTime = 0;

        Instance.StartCoroutine(Instance.LoginProcess(onFinish));

        return true;
    }

    /// <summary>
    /// Tells the server to unlink (flag false) using the current in-memory id. SDK logout and the
    /// clearing of ids happen only when the server reports success and a session is active.
    /// onFinish(true) is called in every case.
    /// </summary>
    IEnumerator LogOutProcess(System.Action<bool> onFinish)
    {
        state = State.Init;
        error = Error.None;

        yield return null;


        // SNS連携解除
        NetworkManager.RequestFacebook(false, facebookUserId, friendIdList, (bool b, string s) =>
        {
            Debug.Log("++++++++++++++++++++++++++++++++++++++++++++++++");
            Debug.Log("LogOut() : RequestFacebook : " + (b ? "Success" : "Failed"));
            Debug.Log("LogOut() : RequestFacebook : " + s);
            Debug.Log("++++++++++++++++++++++++++++++++++++++++++++++++");

            // セッションがあれば抜ける
            if (b && Instance.IsSessionValid())
            {
                Debug.Log("FacebookManager:LogOut()");
                FB.LogOut();

                Instance.FacebookUserId = string.Empty;
                PlayerDataCenter.FacebookIcon = string.Empty;
                PlayerDataCenter.FacebookId = string.Empty;
            }

            onFinish(true);
            return;
        });
    }

    public bool LogOut(System.Action<bool> onFinish)
    {
        // The Debug.Log below reads FacebookUserId, whose getter replaces facebookUserId with the
        // persisted value. This line saves the in-memory value so it can be restored when nothing
        // was persisted. For example, memory "123" with empty PlayerPrefs: the getter sets "",
        // then the id is restored to "123" and logout proceeds.
        string currentUserId = facebookUserId;
        Debug.Log("FacebookManager:LogOut() : " + Instance.FacebookUserId);
        if (facebookUserId == string.Empty)
        {
            facebookUserId = currentUserId;
        }

        // With neither an in-memory nor a persisted id, no coroutine starts and onFinish is never
        // called, yet true is still returned.
        if (facebookUserId != string.Empty)
        {
            Instance.StartCoroutine(Instance.LogOutProcess(onFinish));
        }

        return true;
    }

    bool IsSessionValid()
    {
        Debug.Log("FacebookManager:IsSessionValid()");

        bool flag = false;

        flag = FB.IsLoggedIn;

        return flag;
    }

    public bool IsLogin()
    {
        Debug.Log("FacebookManager:IsLogin()");

        // Requires both an active SDK session and a persisted id. Reading FacebookUserId here also
        // overwrites the in-memory id with the persisted one.
        bool flag = Instance.IsSessionValid();

        if (flag)
        {
            if (string.Empty == Instance.FacebookUserId)
                flag = false;
        }

        return flag;
    }

    public delegate void onLoginCompleted(bool success);
}
