using UnityEngine;

public class AppInfo
{
	public static string identifier = "jp.renviro.i";
	public static string app_id = "YOUR_APP_ID";
}
