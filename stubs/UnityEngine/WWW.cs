// Stand-in for the Unity engine's WWW and WWWForm (not the engine): a real HTTP POST of the form,
// made when the WWW is created, with the reply's text and error.
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = System.TimeSpan.FromSeconds(10) };

		public string text = string.Empty;
		public string error;
		public bool isDone = true;

		public WWW(string url, WWWForm form)
		{
			try
			{
				HttpResponseMessage reply = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).GetAwaiter().GetResult();
				text = reply.Content.ReadAsStringAsync().GetAwaiter().GetResult();
				if(!reply.IsSuccessStatusCode) error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
			}
			catch(System.Exception e) when (e is HttpRequestException || e is System.Threading.Tasks.TaskCanceledException || e is System.InvalidOperationException)
			{
				error = e.Message;
			}
		}
	}
}
