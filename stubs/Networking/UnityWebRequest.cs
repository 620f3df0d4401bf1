// Stand-in for UnityEngine.Networking's UnityWebRequest: GET requests done for real over HTTP
// (HttpClient on a background task) to whatever address the game gives.
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		public string text { get; internal set; }
	}

	/// <summary>Done when the request has finished (answered, failed or timed out).</summary>
	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
	}

	public class UnityWebRequest : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

		readonly string url, method;
		UnityWebRequestAsyncOperation operation;
		bool network_error, http_error;

		/// <summary>Seconds before the request gives up; 0 means no limit.</summary>
		public int timeout { get; set; }
		public DownloadHandler downloadHandler { get; private set; }
		public string error { get; private set; }
		public bool isNetworkError { get { return network_error; } }
		public bool isHttpError { get { return http_error; } }
		/// <summary>Requests still on the wire; the host lets frames pass while there are any, as a device's clock would.</summary>
		public static int in_flight { get { return Volatile.Read(ref sending); } }
		static int sending;

		public UnityWebRequest(string url, string method)
		{
			this.url = url;
			this.method = method;
		}

		public static UnityWebRequest Get(string uri)
		{
			return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandler() };
		}

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			if (operation != null)
			{
				throw new InvalidOperationException("UnityWebRequest has already been sent; each request can only be sent once");
			}
			operation = new UnityWebRequestAsyncOperation();
			Interlocked.Increment(ref sending);
			Task.Run(send);
			return operation;
		}

		async Task send()
		{
			using CancellationTokenSource cancel = timeout > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new CancellationTokenSource();
			try
			{
				using HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method), url);
				using HttpResponseMessage response = await client.SendAsync(message, cancel.Token);
				string body = await response.Content.ReadAsStringAsync(cancel.Token);
				int code = (int)response.StatusCode;
				if (downloadHandler != null) downloadHandler.text = body;
				if (code >= 400)
				{
					error = "HTTP/1.1 " + code + " " + response.ReasonPhrase;
					http_error = true;
				}
			}
			catch (OperationCanceledException)
			{
				error = "Request timeout";
				network_error = true;
			}
			catch (Exception e) when (e is HttpRequestException || e is InvalidOperationException || e is UriFormatException)
			{
				error = "Cannot connect to destination host (" + e.Message + ")";
				network_error = true;
			}
			operation.isDone = true;
			Interlocked.Decrement(ref sending);
		}

		public void Dispose()
		{
			downloadHandler = null;
		}
	}
}
