// Stand-in for Unity's WWW and WWWForm: a real HTTP GET, or a form POST, sent to the server that
// Host.server names (the URL's path and query kept); finished when the constructor returns.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine {

	public class WWWForm {
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value)); }
		public void AddField(string name, int value) { AddField(name, value.ToString()); }
	}

	public class WWW {
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		public string url { get; private set; }
		public string error { get; private set; }
		public byte[] bytes { get; private set; } = new byte[0];
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public bool isDone { get { return true; } }
		public Texture2D texture { get { return Texture2D.FromPng(bytes, Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath)); } }

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form) {
			this.url = url;
			if (Host.offline) {
				error = "Unable to resolve host: no connection";
				return;
			}
			string target = string.IsNullOrEmpty(Host.server) ? url : Host.server.TrimEnd('/') + new Uri(url).PathAndQuery;
			try {
				var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, target);
				if (form != null) {
					request.Content = new FormUrlEncodedContent(form.fields);
				}
				HttpResponseMessage response = client.Send(request);
				bytes = response.Content.ReadAsByteArrayAsync().Result;
				if (!response.IsSuccessStatusCode) {
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			} catch (Exception e) {
				error = e.GetBaseException().Message;
			}
		}
	}
}
