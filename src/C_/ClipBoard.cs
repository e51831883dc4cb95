/*
 * Copies a string to the system clipboard. On Android it calls Java through the current activity,
 * in the macOS and Windows editors it uses GUIUtility.systemCopyBuffer, and on iPhone and all
 * other platforms it does nothing.
 */
using UnityEngine;

public class ClipBoard
{
    /// <summary>
    /// クリップボード用の文字列を指定
    /// </summary>
    public static void ExportString(string export)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = null;
            if (unityPlayer != null)
            {
                Debug.Log("プレイヤー取得");
                activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            }
            else
            {
                Debug.LogError("Playerが取得できません");
            }
            if (activity != null)
            {
                Debug.Log("アクティビティ取得");
                // The clipboard service is used inside runOnUiThread, so the copy may happen after
                // ExportString has already returned.
                activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
                {
                    AndroidJavaObject service = activity.Call<AndroidJavaObject>("getSystemService", "clipboard");
                    AndroidJavaClass clipData = new AndroidJavaClass("android.content.ClipData");
                    // newPlainText takes a label and the text, and only the text is pasted.
                    AndroidJavaObject text = clipData.CallStatic<AndroidJavaObject>("newPlainText", "simple text", export);
                    service.Call("setPrimaryClip", text);
                }));
            }
            else
            {
                Debug.LogError("アクティビティがNULLです");
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
        else if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            GUIUtility.systemCopyBuffer = export;
        }
    }
}
