// Stand-in for the Facebook SDK (namespace Facebook.Unity): it initialises, but no one ever logs in: a login reports a cancel and a Graph call an error.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public enum HttpMethod { GET }

	public interface IResult
	{
		string Error { get; }
		string RawResult { get; }
	}

	public interface ILoginResult : IResult { }

	public interface IGraphResult : IResult { }

	class Result : ILoginResult, IGraphResult
	{
		public string Error { get; set; }
		public string RawResult { get; set; }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get { return null; } }
		public string UserId { get; }
	}

	public static class FB
	{
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get { return false; } }

		public static void Init(Action onInitComplete, Action<bool> onHideUnity = null)
		{
			IsInitialized = true;
			onInitComplete?.Invoke();
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, Action<ILoginResult> callback)
		{
			callback?.Invoke(new Result { RawResult = "{\"cancelled\":true}" });
		}

		public static void API(string query, HttpMethod method, Action<IGraphResult> callback)
		{
			callback?.Invoke(new Result { Error = "Not logged in" });
		}

		public static void LogOut() { }
	}
}
