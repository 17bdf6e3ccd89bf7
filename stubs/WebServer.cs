// Plain stand-in for the game's web server and its update server: serves the files of a folder
// over HTTP on 127.0.0.1, GET and POST alike, started in-process by whoever needs it.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Host
{
    public sealed class WebServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly string folder;

        /// <summary>host:port, as the game's server setting takes it.</summary>
        public string Address { get; }

        public WebServer(string folder)
        {
            this.folder = folder;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Address = "127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add("http://" + Address + "/");
            listener.Start();
            Task.Run(Serve);
        }

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                context.Request.InputStream.CopyTo(Stream.Null);
                string path = Path.Combine(folder, context.Request.Url.AbsolutePath.TrimStart('/'));
                using var response = context.Response;
                response.KeepAlive = false;
                if (File.Exists(path))
                {
                    var body = File.ReadAllBytes(path);
                    response.ContentLength64 = body.Length;
                    response.OutputStream.Write(body, 0, body.Length);
                }
                else response.StatusCode = 404;
            }
        }

        public void Dispose() => listener.Close();
    }
}
