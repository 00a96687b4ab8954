// Stand-in for Microsoft.Owin.Cors (CorsOptions with a policy resolver, app.UseCors), which is not served here:
// the resolved System.Web.Cors policy's any-origin, any-method, any-header and credentials flags are applied;
// preflight requests are answered directly.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Cors;
using Microsoft.Owin.Cors;

namespace Microsoft.Owin.Cors
{
    public class CorsOptions
    {
        public CorsPolicyProvider PolicyProvider { get; set; }
    }

    public class CorsPolicyProvider
    {
        public Func<IDictionary<string, object>, Task<CorsPolicy>> PolicyResolver { get; set; }
    }
}

namespace Owin
{
    using AppFunc = Func<IDictionary<string, object>, Task>;

    public static class CorsExtensions
    {
        public static IAppBuilder UseCors(this IAppBuilder app, CorsOptions options)
        {
            return app.Use(new Func<AppFunc, AppFunc>(next => async env =>
            {
                var requestHeaders = (IDictionary<string, string[]>)env["owin.RequestHeaders"];
                var policy = await options.PolicyProvider.PolicyResolver(env);
                // Only an any-origin policy gets CORS headers here; Microsoft.Owin.Cors also
                // checks the Origin against the policy's listed origins and applies exposed
                // headers and preflight max age.
                if (!requestHeaders.TryGetValue("Origin", out var origin) || !policy.AllowAnyOrigin)
                {
                    await next(env);
                    return;
                }

                var responseHeaders = (IDictionary<string, string[]>)env["owin.ResponseHeaders"];
                responseHeaders["Access-Control-Allow-Origin"] = policy.SupportsCredentials ? origin : new[] { "*" };
                if (policy.SupportsCredentials) responseHeaders["Access-Control-Allow-Credentials"] = new[] { "true" };

                if ((string)env["owin.RequestMethod"] == "OPTIONS" && requestHeaders.TryGetValue("Access-Control-Request-Method", out var method))
                {
                    if (policy.AllowAnyMethod) responseHeaders["Access-Control-Allow-Methods"] = method;
                    if (policy.AllowAnyHeader && requestHeaders.TryGetValue("Access-Control-Request-Headers", out var headers)) responseHeaders["Access-Control-Allow-Headers"] = headers;
                    env["owin.ResponseStatusCode"] = 200;
                    return;
                }
                await next(env);
            }));
        }
    }
}
