/*
 * Signs in through Unity's Social local user and opens the achievements UI. A successful sign-in
 * stores a flag in PlayerPrefs that IsAuthed reads later, while IsLogin reports the live
 * authentication state.
 */
using UnityEngine;

/// <summary>
/// Game Center / Google Play ゲームサービス（サインインと実績）
/// エンジンのSocial（ローカルユーザーの認証、実績画面）で行う。一度サインインできたらPlayerPrefsに覚えて、次の起動で自動でサインインする
/// </summary>
public class PlatformSocialGameServiceManager : SingletonMonoBehaviour<PlatformSocialGameServiceManager>
{
    const string PREFS_KEY_AUTHED = "PlayerPrefs_PlatformSocialAuthed";

    /// <summary>
    /// 以前に認証したことがあるか
    /// </summary>
    public bool IsAuthed()
    {
        return PlayerPrefs.GetInt(PREFS_KEY_AUTHED, 0) == 1;
    }

    /// <summary>
    /// サインインしているか
    /// </summary>
    public bool IsLogin()
    {
        return Social.localUser.authenticated;
    }

    public void Login()
    {
        LoginWithDispAchievement(false);
    }

    /// <summary>
    /// サインインして、できたら実績を表示する
    /// </summary>
    public void LoginWithDispAchievement(bool isDisp)
    {
        // Authenticate answers through the callback, so the flag is saved and achievements are
        // shown only after success; a failure leaves the flag as it was.
        Social.localUser.Authenticate(success =>
        {
            Debug.Log("PlatformSocialGameService Login : " + success);
            if (success)
            {
                PlayerPrefs.SetInt(PREFS_KEY_AUTHED, 1);
                PlayerPrefs.Save();
                if (isDisp)
                {
                    ShowAchievements();
                }
            }
        });
    }

    /// <summary>
    /// 実績画面を開く（サインインしていなければ開かない）
    /// </summary>
    public void ShowAchievements()
    {
        // Without a signed-in user the UI is not opened; the attempt is only logged.
        if (!IsLogin())
        {
            Debug.Log("PlatformSocialGameService ShowAchievements : not login");
            return;
        }
        Social.ShowAchievementsUI();
    }
}
