// Stand-in for Unity 4's WWW: a real HTTP GET through .NET's HttpClient, with text, error and isDone.
// Not Unity's code.
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public partial class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task<string> request;

		public WWW(string url)
		{
			this.url = url;
			request = client.GetStringAsync(url);
		}
		public string url { get; private set; }
		public bool isDone { get { return request.IsCompleted; } }
		public string text { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }
		public string error { get { return request.IsFaulted ? request.Exception.GetBaseException().Message : null; } }
	}
}
