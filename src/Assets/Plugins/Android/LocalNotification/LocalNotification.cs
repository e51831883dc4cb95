/*
 * Holds a sentinel for no notification ID and the notification categories.
 */
using UnityEngine;

/// <summary>
/// ローカル通知タイプ
/// </summary>
public class LocalNotification {
	public const int NO_ID = -1;
	public enum Type {
		NONE,
		PLANT,
		CRAFT,
		QUEST,
		MARKET_STREET,
		BUILDING
	}
}
