// Stand-in for Microsoft.Owin.Hosting (WebApp.Start) with the Microsoft.Owin.Host.HttpListener
// server, which are not served here: builds the OWIN pipeline of a startup class and serves it
// on an HttpListener.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Owin;

namespace Microsoft.Owin.Hosting
{
    using AppFunc = Func<IDictionary<string, object>, Task>;

    public static class WebApp
    {
        /// <summary>
        /// Calls TStartup.Configuration(IAppBuilder) and listens on the url (e.g. http://+:8081/).
        /// Disposing the result stops the listener.
        /// </summary>
        public static IDisposable Start<TStartup>(string url)
        {
            var builder = new AppBuilder();
            var startup = Activator.CreateInstance<TStartup>();
            typeof(TStartup).GetMethod("Configuration", new[] { typeof(IAppBuilder) }).Invoke(startup, new object[] { builder });
            return new HttpListenerServer(url, builder.Build());
        }
    }

    /// <summary>
    /// Middleware are Func&lt;AppFunc, AppFunc&gt; delegates; the end of the pipeline answers 404.
    /// </summary>
    internal class AppBuilder : IAppBuilder
    {
        private readonly List<Func<AppFunc, AppFunc>> _middleware = new List<Func<AppFunc, AppFunc>>();

        public IAppBuilder Use(object middleware)
        {
            var func = middleware as Func<AppFunc, AppFunc>;
            // Microsoft.Owin's AppBuilder also takes middleware types and objects with constructor
            // arguments; this stub accepts only the delegate form.
            if (func == null) throw new NotSupportedException("Only Func<AppFunc, AppFunc> middleware is supported: " + middleware);
            _middleware.Add(func);
            return this;
        }

        public AppFunc Build()
        {
            AppFunc app = env =>
            {
                env["owin.ResponseStatusCode"] = 404;
                return Task.FromResult(0);
            };
            for (var i = _middleware.Count - 1; i >= 0; i--) app = _middleware[i](app);
            return app;
        }
    }

    /// <summary>
    /// Hands each request to the pipeline as an OWIN environment; the response body is buffered and
    /// sent with the status and headers once the pipeline has finished.
    /// </summary>
    internal class HttpListenerServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly AppFunc _app;

        public HttpListenerServer(string url, AppFunc app)
        {
            _app = app;
            _listener.Prefixes.Add(url.EndsWith("/") ? url : url + "/");
            _listener.Start();
            new Thread(Listen) { IsBackground = true, Name = "OWIN HttpListener" }.Start();
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                Task.Run(() => Handle(context));
            }
        }

        private async Task Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            var requestHeaders = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
            foreach (var key in request.Headers.AllKeys) requestHeaders[key] = request.Headers.GetValues(key);
            var responseHeaders = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
            var body = new MemoryStream();
            // Unlike the Katana HttpListener host, the path base is always empty, so a listener
            // prefix path stays in the request path, and the cancellation token never fires on
            // disconnect.
            var env = new Dictionary<string, object>(StringComparer.Ordinal)
            {
                ["owin.Version"] = "1.0",
                ["owin.RequestMethod"] = request.HttpMethod,
                ["owin.RequestScheme"] = request.Url.Scheme,
                ["owin.RequestPathBase"] = "",
                ["owin.RequestPath"] = Uri.UnescapeDataString(request.Url.AbsolutePath),
                ["owin.RequestQueryString"] = request.Url.Query.TrimStart('?'),
                ["owin.RequestProtocol"] = "HTTP/" + request.ProtocolVersion,
                ["owin.RequestHeaders"] = requestHeaders,
                ["owin.RequestBody"] = request.InputStream,
                ["owin.ResponseStatusCode"] = 200,
                ["owin.ResponseHeaders"] = responseHeaders,
                ["owin.ResponseBody"] = body,
                ["owin.CallCancelled"] = CancellationToken.None
            };
            try
            {
                await _app(env);
                response.StatusCode = (int)env["owin.ResponseStatusCode"];
                if (env.TryGetValue("owin.ResponseReasonPhrase", out var reason) && reason != null) response.StatusDescription = (string)reason;
                foreach (var header in responseHeaders)
                {
                    // The pipeline's Content-Length and Transfer-Encoding headers are dropped; the
                    // length always comes from the buffered body, so responses are never chunked.
                    if (header.Key.Equals("Content-Length", StringComparison.OrdinalIgnoreCase) || header.Key.Equals("Transfer-Encoding", StringComparison.OrdinalIgnoreCase)) continue;
                    if (header.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) response.ContentType = string.Join(", ", header.Value);
                    else foreach (var value in header.Value) response.AppendHeader(header.Key, value);
                }
            }
            catch (Exception e)
            {
                response.StatusCode = 500;
                body = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(e.ToString()));
            }
            try
            {
                response.ContentLength64 = body.Length;
                if (request.HttpMethod != "HEAD") body.WriteTo(response.OutputStream);
                response.Close();
            }
            catch (Exception)
            {
                response.Abort();
            }
        }

        public void Dispose()
        {
            _listener.Stop();
            _listener.Close();
        }
    }
}
