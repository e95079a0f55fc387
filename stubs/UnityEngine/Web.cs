// Stand-in for the Unity engine (not Unity's code): WWW, the ads of UnityEngine.Advertisements,
// and UnityScript's Array.
using System;
using System.Collections;
using System.Net.Http;

namespace UnityEngine
{
	/// <summary>A real HTTP GET through HttpClient, which honours http_proxy.</summary>
	public class WWW : IDisposable
	{
		readonly System.Threading.Tasks.Task<string> request;
		/// <summary>Each request takes the proxy in force when it starts (HttpClient.DefaultProxy, from http_proxy).</summary>
		public WWW(string url)
		{
			System.Net.IWebProxy proxy = HttpClient.DefaultProxy;
			request = System.Threading.Tasks.Task.Run(async () =>
			{
				using var client = new HttpClient(new HttpClientHandler { Proxy = proxy }) { Timeout = TimeSpan.FromSeconds(10) };
				HttpResponseMessage r = await client.GetAsync(url);
				string body = await r.Content.ReadAsStringAsync();
				if (!r.IsSuccessStatusCode) throw new HttpRequestException((int)r.StatusCode + " " + r.ReasonPhrase);
				return body;
			});
		}
		public bool isDone { get { return request.IsCompleted; } }
		public string text { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }
		public string error
		{
			get
			{
				if (!request.IsCompleted || request.IsCompletedSuccessfully) return null;
				Exception e = request.Exception == null ? null : request.Exception.GetBaseException();
				return e == null ? "cancelled" : e.Message;
			}
		}
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? "").Replace("%20", "+"); }
		public void Dispose() { }
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }
	public class ShowOptions { public Action<ShowResult> resultCallback; }
	/// <summary>The ad service is not rebuilt: an ad is always ready and always watched to the end.</summary>
	public static class Advertisement
	{
		public static bool IsReady(string zoneId) { return true; }
		public static void Show(string zoneId, ShowOptions options)
		{
			Debug.Log("Advertisement.Show " + zoneId);
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}

namespace UnityScript.Lang
{
	/// <summary>UnityScript's growable array.</summary>
	public class Array : IEnumerable
	{
		readonly System.Collections.Generic.List<object> items = new System.Collections.Generic.List<object>();
		public Array(params object[] values) { if (values != null) items.AddRange(values); }
		public int length { get { return items.Count; } }
		public int push(object value) { items.Add(value); return items.Count; }
		public System.Array ToBuiltin(Type type)
		{
			System.Array a = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
			return a;
		}
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}
}
