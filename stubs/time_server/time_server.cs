// Stand-in for the game's time server: an HTTP server on 127.0.0.1 only, answering every GET with
// the current UTC time plus a day offset, as text "yyyy-MM-ddTHH:mm:ssZ".
// Run: dotnet run --project stubs/time_server -- [--port 5757] [--days N]; tests use the class in-process.
using System;
using System.Globalization;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public class time_server
{
	HttpListener listener;
	Task loop;

	/// <summary>Days added to the current UTC time in each answer; may change while running.</summary>
	public int days { get; set; }

	public int port { get; private set; }

	public string url { get { return "http://127.0.0.1:" + port + "/"; } }

	/// <summary>The text answered now.</summary>
	public string now_text()
	{
		return DateTime.UtcNow.AddDays(days).ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
	}

	public void start(int port, int days)
	{
		this.port = port;
		this.days = days;
		listener = new HttpListener();
		listener.Prefixes.Add(url);
		listener.Start();
		loop = Task.Run(serve);
	}

	public void stop()
	{
		if (listener == null) return;
		listener.Close();
		try { loop.Wait(); } catch (AggregateException) { }
		listener = null;
	}

	async Task serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try { context = await listener.GetContextAsync(); }
			catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException) { return; }
			HttpListenerResponse response = context.Response;
			if (context.Request.HttpMethod != "GET")
			{
				response.StatusCode = 405;
				response.Close();
				continue;
			}
			byte[] body = Encoding.UTF8.GetBytes(now_text());
			response.ContentType = "text/plain; charset=utf-8";
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			response.Close();
		}
	}

	public static int Main(string[] args)
	{
		int port = 5757, days = 0;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--port") port = int.Parse(args[i + 1]);
			else if (args[i] == "--days") days = int.Parse(args[i + 1]);
			else { Console.Error.WriteLine("usage: time_server [--port 5757] [--days N]"); return 2; }
		}
		if (args.Length % 2 != 0) { Console.Error.WriteLine("usage: time_server [--port 5757] [--days N]"); return 2; }
		time_server server = new time_server();
		server.start(port, days);
		Console.WriteLine("time server on " + server.url + " (days " + days + ")");
		ManualResetEventSlim quit = new ManualResetEventSlim();
		Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
		AppDomain.CurrentDomain.ProcessExit += (s, e) => quit.Set();
		quit.Wait();
		server.stop();
		return 0;
	}
}
