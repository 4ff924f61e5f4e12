// Stand-in for the remote config service that the parents' page takes its links from (a hosted
// JSON document, which can't be had here): a small HTTP server on 127.0.0.1 that answers every GET
// with one JSON file, read afresh for each request (404 when it can't be read). config.json beside
// this file is a sample with placeholder links.
//   dotnet run --project stubs/ConfigServer -- PORT FILE      (Ctrl+C stops it)
// The tests start the same class in-process on a free loopback port.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Stem.Stubs
{
	public sealed class ConfigServer : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		readonly string file;

		public int Port { get; }
		/// <summary>Where the config is served: the URL to give the host (--config-url).</summary>
		public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }

		/// <summary>Starts serving file on port, or on a free port when port is 0.</summary>
		public ConfigServer(string file, int port = 0)
		{
			this.file = file;
			Port = port != 0 ? port : FreePort();
			listener.Prefixes.Add(Url);
			listener.Start();
			Task.Run(Serve);
		}

		static int FreePort()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		async Task Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = await listener.GetContextAsync(); }
				catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException) { return; }
				Answer(context);
			}
		}

		void Answer(HttpListenerContext context)
		{
			HttpListenerResponse response = context.Response;
			byte[] body;
			if (context.Request.HttpMethod != "GET")
			{
				response.StatusCode = 405;
				body = Encoding.UTF8.GetBytes("only GET");
			}
			else
			{
				try
				{
					body = File.ReadAllBytes(file);
					response.ContentType = "application/json; charset=utf-8";
				}
				catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
				{
					response.StatusCode = 404;
					body = Encoding.UTF8.GetBytes("no config: " + e.Message);
				}
			}
			Console.WriteLine("config server: " + context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + response.StatusCode);
			try
			{
				response.ContentLength64 = body.Length;
				response.OutputStream.Write(body, 0, body.Length);
				response.Close();
			}
			catch (Exception e) when (e is HttpListenerException || e is IOException || e is ObjectDisposedException) { }
		}

		public void Dispose() { listener.Close(); }

		static int Main(string[] args)
		{
			if (args.Length != 2 || !int.TryParse(args[0], out int port) || port <= 0 || port > 65535)
			{
				Console.Error.WriteLine("usage: ConfigServer PORT FILE   (serves FILE at http://127.0.0.1:PORT/)");
				return 2;
			}
			if (!File.Exists(args[1])) Console.Error.WriteLine("warning: " + args[1] + " does not exist yet (404 until it does)");
			using ConfigServer server = new ConfigServer(Path.GetFullPath(args[1]), port);
			Console.WriteLine("serving " + args[1] + " at " + server.Url + " (Ctrl+C stops)");
			ManualResetEventSlim stop = new ManualResetEventSlim();
			Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
			AppDomain.CurrentDomain.ProcessExit += (sender, e) => stop.Set();
			stop.Wait();
			return 0;
		}
	}
}
