// Stand-in for UnityEngine.WWW and WWWForm: real HTTP (GET, or POST with the form's fields) on a thread.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly StringBuilder body = new StringBuilder();
		public void AddField(string fieldName, string value)
		{
			if (body.Length > 0) body.Append('&');
			body.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
		}
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public byte[] data { get { return Encoding.UTF8.GetBytes(body.ToString()); } }
	}

	public class WWW : IDisposable
	{
		volatile bool done;
		string body = "", failure;
		public readonly string url;

		public WWW(string url) : this(url, (byte[])null) { }
		public WWW(string url, WWWForm form) : this(url, form.data) { }
		public WWW(string url, byte[] postData)
		{
			this.url = url;
			new Thread(() => Fetch(postData)) { IsBackground = true }.Start();
		}

		void Fetch(byte[] postData)
		{
			try
			{
				if (url.StartsWith("file://")) { body = ""; return; }
				HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
				req.Timeout = 10000;
				if (postData != null)
				{
					req.Method = "POST";
					req.ContentType = "application/x-www-form-urlencoded";
					using (Stream s = req.GetRequestStream()) s.Write(postData, 0, postData.Length);
				}
				using (HttpWebResponse res = (HttpWebResponse)req.GetResponse())
				using (StreamReader r = new StreamReader(res.GetResponseStream())) body = r.ReadToEnd();
			}
			catch (WebException e)
			{
				HttpWebResponse res = e.Response as HttpWebResponse;
				failure = res != null ? (int)res.StatusCode + " " + res.StatusDescription : e.Message;
			}
			catch (Exception e) { failure = e.Message; }
			finally { done = true; }
		}

		public bool isDone { get { return done; } }
		public string error { get { return done ? failure : null; } }
		public string text { get { return done ? body : ""; } }
		public string data { get { return text; } }
		/// <summary>
		/// These are the UTF-8 re-encoding of the decoded text, not Unity's raw response bytes.
		/// </summary>
		public byte[] bytes { get { return Encoding.UTF8.GetBytes(text); } }
		public float progress { get { return done ? 1f : 0f; } }
		// A bundle from a file:// URL is a blank placeholder named after its file.
		public AssetBundle assetBundle
		{
			get
			{
				if (!done || !url.StartsWith("file://")) return null;
				AssetBundle b = new AssetBundle();
				b.name = Path.GetFileNameWithoutExtension(url);
				return b;
			}
		}
		public void Dispose() { }
	}
}
