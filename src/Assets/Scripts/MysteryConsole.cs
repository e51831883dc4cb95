/*
 * Thin console front: Log and LogError pass straight to Unity's Debug log, Show only records the
 * IsShow flag, and UpdateReservedStringPositon does nothing.
 */
using UnityEngine;

/// <summary>
/// 画面上のデバッグコンソール
/// ログはDebugに出す（画面への描画はない）
/// </summary>
public static class MysteryConsole
{
	/// <summary>
	/// コンソールを表示しているか
	/// </summary>
	public static bool IsShow { get; private set; }

	public static void Log(string message)
	{
		Debug.Log(message);
	}

	public static void LogError(string message)
	{
		Debug.LogError(message);
	}

	public static void Show(bool isShow)
	{
		IsShow = isShow;
	}

	/// <summary>
	/// コンソールの文字をカメラの位置に合わせる（描画しないので何もしない）
	/// </summary>
	public static void UpdateReservedStringPositon(Vector3 position)
	{
	}
}
