// Stand-in for the Unity engine: WWW, an HTTP GET started at once; a coroutine that yields it
// resumes when it has finished. text is the body, empty when the request failed.
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient cliente = new HttpClient { Timeout = System.TimeSpan.FromSeconds(10) };
		readonly Task<string> pedido;

		public WWW(string url)
		{
			pedido = Task.Run(async () => await (await cliente.GetAsync(url)).Content.ReadAsStringAsync());
		}

		public bool isDone => pedido.IsCompleted;
		public string text => pedido.IsCompletedSuccessfully ? pedido.Result : "";

		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
	}
}
