// The HTTP plumbing the stand-in servers share: a free loopback port, an HttpListener on it that
// hands each request to a task, and the reply writer.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace StandIns
{
    public static class Loopback
    {
        /// <summary>A loopback port free at the time of the call.</summary>
        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>Listens at http://127.0.0.1:port/ and http://localhost:port/ until the listener is closed.</summary>
        internal static HttpListener Listen(int port, Action<HttpListenerContext> handle)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); }
                    catch (Exception) { return; }
                    Task.Run(() => handle(ctx));
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        /// <summary>Sends the status and body (none when null) and ends the response.</summary>
        internal static void Reply(HttpListenerContext ctx, int status, string body, string contentType = "application/json; charset=utf-8")
        {
            try
            {
                ctx.Response.StatusCode = status;
                if (body == null)
                {
                    ctx.Response.ContentLength64 = 0;
                }
                else
                {
                    var bytes = Encoding.UTF8.GetBytes(body);
                    ctx.Response.ContentType = contentType;
                    ctx.Response.ContentLength64 = bytes.Length;
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                ctx.Response.Close();
            }
            catch (Exception) { }
        }
    }
}
