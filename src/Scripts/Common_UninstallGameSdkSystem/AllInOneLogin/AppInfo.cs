/*
 * Holds two public, changeable static strings that identify the app.
 */
using UnityEngine;

public class AppInfo
{
	public static string identifier = "jp.renviro.i";
	public static string Id = "YOUR_APP_ID";
}
