/*
 * Serves byte arrays over HTTP on a free loopback port for the network tests. Serve loops on a
 * background task. For each request it counts hits per unescaped path, records the content type
 * and body, then answers. Dispose closes the listener, which makes the pending GetContextAsync
 * throw and ends the loop.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Launcher.Tests
{
    /// <summary>
    /// An HttpListener on 127.0.0.1 that serves the given files by relative path and answers 404
    /// for any other. A path in CutFirstTry gets half its bytes and a broken connection the first
    /// time it is asked for.
    /// </summary>
    internal sealed class TestServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, byte[]> files;

        public string BaseUrl { get; }
        public ConcurrentDictionary<string, int> Hits { get; } = new ConcurrentDictionary<string, int>();
        public ConcurrentDictionary<string, string> Received { get; } = new ConcurrentDictionary<string, string>();
        public HashSet<string> CutFirstTry { get; } = new HashSet<string>();

        public TestServer(Dictionary<string, byte[]> files)
        {
            this.files = files;
            // Port 0 lets the system pick a free port. The probe is stopped so HttpListener can
            // bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // An HttpListener prefix must end in '/', and callers append relative names to it
            // directly.
            BaseUrl = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }

                // Unescaping reverses the client's per-segment escaping, so "Data/level%201.pak"
                // looks up "Data/level 1.pak".
                string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
                // Counted before the 404 check, so missing paths are counted too. The first
                // request for a path gets 1.
                int hits = Hits.AddOrUpdate(path, 1, (_, n) => n + 1);
                using (var reader = new StreamReader(context.Request.InputStream))
                {
                    // Stored per path, so only the last request's content type and body are kept.
                    Received[path] = context.Request.ContentType + "\n" + reader.ReadToEnd();
                }

                if (!files.TryGetValue(path, out byte[] body))
                {
                    context.Response.StatusCode = 404;
                    context.Response.Close();
                }
                else if (hits == 1 && CutFirstTry.Contains(path))
                {
                    // The full length is announced but half the bytes are sent before Abort, so
                    // the client sees a truncated body and its read fails.
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length / 2);
                    context.Response.Abort();
                }
                else
                {
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
