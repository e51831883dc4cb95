/*
 * Static build and version constants for the app.
 */
using System;

public class Version{
	public static int  major = 1;      // バージョン
	public static int  minor = 0;      // ビルド
	public static int  build = 0;      // リビジョン
	public static int  revision = 1;      // リビジョン
	public static string version = "1.0.1";      // セマンティックバージョン
	public static string fullversion = "1.0.1.0";      // フルバージョン
	public static int internalversion = 100001000;      // 内部バージョン
	public static string timestamp = "20160129_122647";      // タイムスタンプ

	/// <summary>
	/// PlayerDataCore's constructor copies this into the saveDataVersion of each new save object.
	/// </summary>
	public static int savedataversion = 1;      // セーブデータのバージョン
}
