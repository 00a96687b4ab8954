// Stand-in for Microsoft.Owin.Cors (CorsOptions.AllowAll, app.UseCors), which is not served here:
// every origin, method and header is allowed; preflight requests are answered directly.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Owin.Cors;

namespace Microsoft.Owin.Cors
{
    public class CorsOptions
    {
        public static CorsOptions AllowAll { get; } = new CorsOptions();
    }
}

namespace Owin
{
    using AppFunc = Func<IDictionary<string, object>, Task>;

    public static class CorsExtensions
    {
        public static IAppBuilder UseCors(this IAppBuilder app, CorsOptions options)
        {
            return app.Use(new Func<AppFunc, AppFunc>(next => env =>
            {
                var requestHeaders = (IDictionary<string, string[]>)env["owin.RequestHeaders"];
                if (!requestHeaders.TryGetValue("Origin", out var origin)) return next(env);

                var responseHeaders = (IDictionary<string, string[]>)env["owin.ResponseHeaders"];
                responseHeaders["Access-Control-Allow-Origin"] = origin;
                responseHeaders["Access-Control-Allow-Credentials"] = new[] { "true" };

                if ((string)env["owin.RequestMethod"] == "OPTIONS" && requestHeaders.TryGetValue("Access-Control-Request-Method", out var method))
                {
                    responseHeaders["Access-Control-Allow-Methods"] = method;
                    if (requestHeaders.TryGetValue("Access-Control-Request-Headers", out var headers)) responseHeaders["Access-Control-Allow-Headers"] = headers;
                    env["owin.ResponseStatusCode"] = 200;
                    return Task.FromResult(0);
                }
                return next(env);
            }));
        }
    }
}
