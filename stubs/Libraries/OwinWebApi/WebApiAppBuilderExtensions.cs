// Stand-in for Microsoft.AspNet.WebApi.Owin (app.UseWebApi), which is not served here: hands each
// OWIN request to System.Web.Http's HttpServer; a request no route matches goes on down the pipeline.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Hosting;

namespace Owin
{
    using AppFunc = Func<IDictionary<string, object>, Task>;

    public static class WebApiAppBuilderExtensions
    {
        public static IAppBuilder UseWebApi(this IAppBuilder builder, HttpConfiguration configuration)
        {
            var invoker = new HttpMessageInvoker(new HttpServer(configuration));
            return builder.Use(new Func<AppFunc, AppFunc>(next => async env =>
            {
                var requestHeaders = (IDictionary<string, string[]>)env["owin.RequestHeaders"];
                var host = requestHeaders.TryGetValue("Host", out var hosts) ? hosts[0] : "localhost";
                var query = (string)env["owin.RequestQueryString"];
                var uri = new UriBuilder((string)env["owin.RequestScheme"] + "://" + host)
                {
                    Path = (string)env["owin.RequestPathBase"] + (string)env["owin.RequestPath"],
                    Query = query
                }.Uri;

                // Unlike the Microsoft.Owin adapter, this stub does not attach the OWIN context or
                // environment to the request, so Web API code cannot read them from the
                // HttpRequestMessage.
                using (var request = new HttpRequestMessage(new HttpMethod((string)env["owin.RequestMethod"]), uri))
                {
                    request.Content = new StreamContent((Stream)env["owin.RequestBody"]);
                    foreach (var header in requestHeaders)
                    {
                        if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value)) request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }

                    using (var response = await invoker.SendAsync(request, (CancellationToken)env["owin.CallCancelled"]))
                    {
                        if (response.StatusCode == HttpStatusCode.NotFound && request.Properties.ContainsKey(HttpPropertyKeys.NoRouteMatched))
                        {
                            await next(env);
                            return;
                        }

                        env["owin.ResponseStatusCode"] = (int)response.StatusCode;
                        env["owin.ResponseReasonPhrase"] = response.ReasonPhrase;
                        var responseHeaders = (IDictionary<string, string[]>)env["owin.ResponseHeaders"];
                        foreach (var header in response.Headers) responseHeaders[header.Key] = header.Value.ToArray();
                        if (response.Content != null)
                        {
                            foreach (var header in response.Content.Headers) responseHeaders[header.Key] = header.Value.ToArray();
                            await response.Content.CopyToAsync((Stream)env["owin.ResponseBody"]);
                        }
                    }
                }
            }));
        }
    }
}
