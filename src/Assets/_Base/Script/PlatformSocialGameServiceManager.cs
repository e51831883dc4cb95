using UnityEngine;

/// <summary>
/// Game Center / Google Play ゲームサービス（サインインと実績）
/// サインインのサービスはこの環境にないので、サインインは成功せず、認証済みにもならない
/// </summary>
public class PlatformSocialGameServiceManager : SingletonMonoBehaviour<PlatformSocialGameServiceManager>
{
    /// <summary>
    /// 以前に認証したことがあるか
    /// </summary>
    public bool IsAuthed()
    {
        return false;
    }

    /// <summary>
    /// サインインしているか
    /// </summary>
    public bool IsLogin()
    {
        return false;
    }

    public void Login()
    {
        Debug.Log("PlatformSocialGameService Login : no service");
    }

    /// <summary>
    /// サインインして、できたら実績を表示する
    /// </summary>
    public void LoginWithDispAchievement(bool isDisp)
    {
        Login();
        if (isDisp && IsLogin())
        {
            ShowAchievements();
        }
    }

    /// <summary>
    /// 実績画面を開く（サインインしていなければ開かない）
    /// </summary>
    public void ShowAchievements()
    {
        if (!IsLogin())
        {
            Debug.Log("PlatformSocialGameService ShowAchievements : not login");
        }
    }
}
