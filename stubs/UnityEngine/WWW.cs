// Stand-in for Unity (UnityEngine): WWW. The request is made when the object is constructed (a real HTTP GET, or a POST of the bytes given with the headers given;
// file:// reads the file), so it is done at once. error is null on a 2xx answer, else "<code> <reason>" or the failure's message; texture is a blank Texture2D.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Web;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				if (url.StartsWith("file://")) { bytes = File.ReadAllBytes(new Uri(url).LocalPath); return; }
				var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (postData != null)
				{
					request.Content = new ByteArrayContent(postData);
					request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				foreach (var h in headers ?? new Dictionary<string, string>())
					if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
					{
						request.Content.Headers.Remove(h.Key);
						request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				using HttpResponseMessage response = client.Send(request);
				bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		public bool isDone => true;
		public string error { get; }
		public byte[] bytes { get; } = new byte[0];
		public string text => Encoding.UTF8.GetString(bytes);
		public Texture2D texture => new Texture2D();

		public void Dispose() { }

		public static string EscapeURL(string s) => EscapeURL(s, Encoding.UTF8);
		public static string EscapeURL(string s, Encoding e) => HttpUtility.UrlEncode(s, e);
	}
}
