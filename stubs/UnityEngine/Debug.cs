// Stand-in for Unity (UnityEngine): Debug logging to standard output (raising Application.logMessageReceived), LogType and StackTraceUtility.
using System;
using System.Diagnostics;

namespace UnityEngine
{
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Debug
	{
		/// <summary>
		/// Always true in this stub; in Unity it is true only in the editor and in development
		/// builds.
		/// </summary>
		public static bool isDebugBuild => true;
		public static bool developerConsoleVisible { get; set; }

		public static void Log(object message) => Write(message, LogType.Log, "");
		public static void LogWarning(object message) => Write(message, LogType.Warning, "");
		public static void LogError(object message) => Write(message, LogType.Error, "");
		public static void LogException(Exception exception) => Write(exception.GetType().Name + ": " + exception.Message, LogType.Exception, exception.StackTrace ?? "");
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

		static void Write(object message, LogType type, string stackTrace)
		{
			string text = message?.ToString() ?? "Null";
			Console.WriteLine(type == LogType.Log ? text : type + ": " + text + (stackTrace.Length > 0 ? "\n" + stackTrace : ""));
			Application.Logged(text, stackTrace, type);
		}
	}

	public static class StackTraceUtility
	{
		// One line per frame, the caller first.
		public static string ExtractStackTrace() => new StackTrace(1, true).ToString();
	}
}
