// Stand-in for Unity (UnityEngine): the device and platform holders: screen, system info, asset-bundle cache, quality level, full-screen movies, profiler, crash reports and key codes. Fixed plain values; there is no device here.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class Screen
	{
		/// <summary>
		/// Fixed sizes here; Unity reports the running display's.
		/// </summary>
		public static int width => 1136;
		public static int height => 640;
		public static float dpi => 326f;
	}

	// A desktop, as Application.platform (WindowsEditor) says.
	public static class SystemInfo
	{
		public static string operatingSystem => "Windows 10  (10.0.0) 64bit";
		public static string deviceModel => "PC";
		public static string deviceName => Environment.MachineName;
		public static string deviceUniqueIdentifier { get; } = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
		public static string processorType => "x86_64";
		public static string graphicsDeviceName => "Direct3D 11 GPU";
		public static string graphicsDeviceVersion => "Direct3D 11.0 [level 11.1]";
		public static int graphicsMemorySize => 1024;
		public static int systemMemorySize => 8192;
		public static bool supportsImageEffects => true;
	}

	// No asset bundle is ever cached here: a clean finds nothing in use and succeeds.
	public static class Caching
	{
		public static bool ready => true;
		public static long spaceOccupied => 0;
		public static long maximumAvailableDiskSpace { get; set; } = 4L * 1024 * 1024 * 1024;
		public static long spaceFree => maximumAvailableDiskSpace - spaceOccupied;
		public static bool CleanCache() => true;
	}

	public static class QualitySettings
	{
		static int level;
		public static int GetQualityLevel() => level;
		public static void SetQualityLevel(int index) => level = index;
	}

	public enum FullScreenMovieControlMode { CancelOnInput = 2, Hidden }
	public enum FullScreenMovieScalingMode { AspectFit = 1, AspectFill }

	public static class Handheld
	{
		/// <summary>The last movie the game asked to play (for the host).</summary>
		public static string LastMovie { get; internal set; }
		// There is no movie player: it notes the movie and returns at once, having played nothing.
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode = FullScreenMovieScalingMode.AspectFit)
		{
			LastMovie = path;
			return false;
		}
	}

	public static class Profiler
	{
		public static uint GetMonoUsedSize() => (uint)GC.GetTotalMemory(false);
		public static uint GetMonoHeapSize() => (uint)GC.GetGCMemoryInfo().HeapSizeBytes;
		public static uint GetTotalAllocatedMemory() => (uint)GC.GetTotalAllocatedBytes();
		public static uint GetTotalReservedMemory() => (uint)Environment.WorkingSet;
	}

	public sealed class CrashReport
	{
		/// <summary>
		/// Always empty here, and RemoveAll does nothing; Unity lists reports kept from earlier
		/// crashes on platforms that keep them.
		/// </summary>
		public static CrashReport[] reports => new CrashReport[0];
		public static void RemoveAll() { }
	}

	public enum KeyCode
	{
		None = 0, Escape = 27, A = 97, S = 115
	}
}
