// Plain stand-in for the game engine's web request: posts the form urlencoded with HttpClient, which honours http_proxy.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task request;

		public WWW(string url, WWWForm form)
		{
			request = Post(url, form);
		}

		public string text { get; private set; } = "";
		public string error { get; private set; }

		// Waits for the answer, so that the coroutine resumes in the same frame on every run.
		internal bool Finish()
		{
			request.Wait();
			return true;
		}

		async Task Post(string url, WWWForm form)
		{
			try
			{
				HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				text = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode)
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}
	}
}
