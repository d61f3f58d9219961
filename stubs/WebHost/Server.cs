// Stand-in of the web hosts App2 reads (the list, the version record, the API): a static file
// server on 127.0.0.1. GET /<path> answers with <folder>/<path>, 404 when there is no such file.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace WebHost
{
    public sealed class Server : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly string folder;

        /// <summary>Serves the folder on the port; port 0 takes a free one.</summary>
        public Server(string folder, int port = 0)
        {
            this.folder = Path.GetFullPath(folder);
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Address = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(Address);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string Address { get; }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception ex) when (ex is HttpListenerException || ex is ObjectDisposedException)
                {
                    return; // closed
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            var file = Path.Combine(folder, Uri.UnescapeDataString(context.Request.Url.AbsolutePath.TrimStart('/')));
            try
            {
                using (var response = context.Response)
                {
                    if (context.Request.HttpMethod != "GET" || !File.Exists(file))
                    {
                        response.StatusCode = 404;
                        return;
                    }
                    var body = File.ReadAllBytes(file);
                    response.ContentType = "application/json; charset=utf-8";
                    response.ContentLength64 = body.Length;
                    response.OutputStream.Write(body, 0, body.Length);
                }
            }
            catch (Exception ex) when (ex is HttpListenerException || ex is ObjectDisposedException)
            {
                // the client went away, or the server closed
            }
        }

        public void Dispose() => listener.Close();

        static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: WebHost <folder> [port]");
                Environment.Exit(2);
            }
            using (var server = new Server(args[0], args.Length > 1 ? int.Parse(args[1]) : 0))
            {
                Console.WriteLine($"[WebHost] {args[0]} at {server.Address}");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
