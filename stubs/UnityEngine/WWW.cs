// Stand-in for the Unity engine: WWW, an HTTP GET (a POST with a WWWForm) started at once; a
// coroutine that yields it resumes when it has finished. text is the body, empty when the request
// failed.
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient cliente = new HttpClient { Timeout = System.TimeSpan.FromSeconds(10) };
		readonly Task<string> pedido;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			pedido = Task.Run(async () => await (await (form == null ? cliente.GetAsync(url) : cliente.PostAsync(url, new FormUrlEncodedContent(form.campos)))).Content.ReadAsStringAsync());
		}

		public bool isDone => pedido.IsCompleted;
		public string text => pedido.IsCompletedSuccessfully ? pedido.Result : "";

		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
	}

	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> campos = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) => campos.Add(new KeyValuePair<string, string>(fieldName, value));
	}
}
