// Stand-in for Unity (UnityEngine): Application: the scene name and LoadLevel, the platform, the folders, and the URL and quit requests (recorded for the host).
// The platform is WindowsEditor: of the platforms the code tells apart, the desktop one takes the plain paths (no Android Java calls; ClipBoard copies through GUIUtility.systemCopyBuffer).
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		internal static void Logged(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);

		/// <summary>The scene loaded; the first scene is "Title". Settable by the host, which builds a scene's objects itself.</summary>
		public static string loadedLevelName { get; set; } = "Title";
		// At the end of the frame the scene's objects but the DontDestroyOnLoad ones are destroyed, then Player.OnLevelLoaded(name) runs.
		public static void LoadLevel(string name) => Player.levelToLoad = name;

		public static RuntimePlatform platform => RuntimePlatform.WindowsEditor;
		public static bool isPlaying => true;
		public static int targetFrameRate { get; set; } = -1;

		/// <summary>Settable by the host; PlayerPrefs are kept in PlayerPrefs.json under it.</summary>
		public static string persistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "PersistentData");
		/// <summary>
		/// In this stub this is the folder above Resources.Root. In Unity it is the project's
		/// Assets folder in the editor, or the player's data folder.
		/// </summary>
		public static string dataPath => Path.GetDirectoryName(Resources.Root.TrimEnd('/', '\\'));
		public static string streamingAssetsPath => dataPath + "/StreamingAssets";
		public static string temporaryCachePath => Path.Combine(Path.GetTempPath(), "GameCache");

		/// <summary>The last URL the game asked to open (for the host).</summary>
		public static string LastOpenedURL { get; internal set; }
		public static void OpenURL(string url) => LastOpenedURL = url;

		/// <summary>True once the game has asked to quit (for the host).</summary>
		public static bool HasQuit { get; internal set; }
		public static void Quit() => HasQuit = true;
	}
}
