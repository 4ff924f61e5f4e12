// Part of the stand-in for the Unity engine (a plain stand-in, not a rebuild): UnityWebRequest
// (GET) and WWW. Requests are handed on to one System.Net.Http.HttpClient, or read from disk for
// file:// URLs and plain paths, on the thread pool; the game polls isDone from its frame loop, so
// nothing here blocks or posts back to the main thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    /// <summary>What a finished request left: a network error (no response), or a status and a body.</summary>
    internal sealed class WebResult
    {
        public bool networkError;
        public string error;      // network error text, or the reason phrase of the status
        public long code;
        public byte[] data = Array.Empty<byte>();
    }

    internal static class WebTransport
    {
        static readonly HttpClient client = new HttpClient();

        static readonly List<Task> pending = new List<Task>();

        public static Task<WebResult> Start(string url, List<KeyValuePair<string, string>> headers, CancellationToken ct)
        {
            Task<WebResult> task = Task.Run(() => Run(url ?? "", headers, ct));
            lock (pending) pending.Add(task);
            return task;
        }

        /// <summary>
        /// A frame lasts, in real time, as long as the player's frame would while a request is out
        /// (Time.deltaTime at most), so the network keeps up with the frames as on a real machine.
        /// </summary>
        internal static void Settle(float seconds)
        {
            Task[] waiting;
            lock (pending)
            {
                pending.RemoveAll(t => t.IsCompleted);
                waiting = pending.ToArray();
            }
            if (waiting.Length > 0) Task.WaitAny(waiting, (int)(seconds * 1000));
        }

        static async Task<WebResult> Run(string url, List<KeyValuePair<string, string>> headers, CancellationToken ct)
        {
            Uri uri = null;
            bool isUrl = url.StartsWith("file:", StringComparison.OrdinalIgnoreCase) || url.Contains("://");
            if (isUrl && !Uri.TryCreate(url, UriKind.Absolute, out uri))
                return Fail("Malformed URL");
            if (uri == null || uri.IsFile)
            {
                try { return new WebResult { code = 200, data = await File.ReadAllBytesAsync(uri == null ? url : uri.LocalPath, ct).ConfigureAwait(false) }; }
                catch (OperationCanceledException) { return Fail("Request aborted"); }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
                { return Fail("Cannot connect to destination host"); }
            }
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps) return Fail("Unsupported protocol");

            try
            {
                using var req = new HttpRequestMessage(HttpMethod.Get, uri);
                foreach (var h in headers)
                    if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value))
                    {
                        // Content headers (Content-Type...) go on an empty body.
                        req.Content ??= new ByteArrayContent(Array.Empty<byte>());
                        req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                using var resp = await client.SendAsync(req, ct).ConfigureAwait(false);
                var body = await resp.Content.ReadAsByteArrayAsync(ct).ConfigureAwait(false);
                return new WebResult { code = (long)resp.StatusCode, error = resp.ReasonPhrase, data = body };
            }
            catch (OperationCanceledException) { return Fail(ct.IsCancellationRequested ? "Request aborted" : "Request timeout"); }
            catch (HttpRequestException e)
            {
                bool dns = e.InnerException is SocketException se && (se.SocketErrorCode == SocketError.HostNotFound || se.SocketErrorCode == SocketError.TryAgain || se.SocketErrorCode == SocketError.NoData);
                return Fail(dns ? "Cannot resolve destination host" : "Cannot connect to destination host");
            }
        }

        static WebResult Fail(string error) => new WebResult { networkError = true, error = error };
    }

    public class DownloadHandler
    {
        readonly UnityWebRequest owner;
        internal DownloadHandler(UnityWebRequest owner) { this.owner = owner; }
        public byte[] data => owner.Result?.data;
        public string text => owner.Result == null ? "" : TextAsset.Decode(owner.Result.data);
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        readonly UnityWebRequest request;
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { this.request = request; }
        public override bool isDone => request.isDone;
        public override float progress => request.isDone ? 1f : 0f;
    }

    public class UnityWebRequest : IDisposable
    {
        readonly string url;
        readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
        readonly CancellationTokenSource cts = new CancellationTokenSource();
        Task<WebResult> task;

        UnityWebRequest(string url) { this.url = url; downloadHandler = new DownloadHandler(this); }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        public DownloadHandler downloadHandler { get; }

        public void SetRequestHeader(string name, string value)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentException("Cannot set a request header with an empty name.");
            if (task != null) throw new InvalidOperationException("UnityWebRequest has already been sent; its request headers cannot be altered.");
            headers.Add(new KeyValuePair<string, string>(name, value ?? ""));
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (task != null) throw new InvalidOperationException("UnityWebRequest has already been sent.");
            task = WebTransport.Start(url, headers, cts.Token);
            return new UnityWebRequestAsyncOperation(this);
        }

        public bool isDone => task != null && task.IsCompleted;
        internal WebResult Result => isDone ? task.Result : null;

        public bool isNetworkError => Result?.networkError == true;
        public bool isHttpError => Result is WebResult r && !r.networkError && r.code >= 400;
        public long responseCode => Result is WebResult r ? r.code : -1;
        public string error => Result is WebResult r ? (r.networkError ? r.error : r.code >= 400 ? $"HTTP/1.1 {r.code} {r.error}" : null) : null;

        /// <summary>Aborts the request if it is still running.</summary>
        public void Dispose() { if (!isDone) cts.Cancel(); }
    }
}

namespace UnityEngine
{
    using UnityEngine.Networking;

    /// <summary>The old download object: started by its constructor, yielded on until done.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly CancellationTokenSource cts = new CancellationTokenSource();
        readonly Task<WebResult> task;

        public WWW(string url)
        {
            task = WebTransport.Start(url, new List<KeyValuePair<string, string>>(), cts.Token);
        }

        public bool isDone => task.IsCompleted;
        public override bool keepWaiting => !isDone;
        WebResult Result => isDone ? task.Result : null;

        public byte[] bytes => Result?.data ?? Array.Empty<byte>();
        public string text => TextAsset.Decode(bytes);
        public string error => Result is WebResult r ? (r.networkError ? r.error : r.code >= 400 ? $"{r.code} {r.error}" : null) : null;

        /// <summary>A new texture decoded from the bytes (left 2x2 when they are not an image).</summary>
        public Texture2D texture
        {
            get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; }
        }

        public void Dispose() { if (!isDone) cts.Cancel(); }
    }
}
