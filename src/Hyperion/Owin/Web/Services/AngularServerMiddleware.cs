/*
 * Serves static files and retries client-side routes with the app's entry page. It first lets the
 * static file middleware handle the request as given. If that ends in a 404 for a GET or HEAD and
 * no response headers have been set, it rewrites the request path to the entry page and runs the
 * middleware once more.
 */
using Microsoft.Owin;
using Microsoft.Owin.FileSystems;
using Microsoft.Owin.StaticFiles;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Hyperion.Owin.Web.Services
{
	public class AngularServerMiddleware
	{
		private readonly AngularServerOptions _options;
		private readonly Func<IDictionary<string, object>, Task> _next;
		private readonly StaticFileMiddleware _innerMiddleware;
		public AngularServerMiddleware(Func<IDictionary<string, object>, Task> next, AngularServerOptions options)
		{
			_next = next;
			_options = options;

			_innerMiddleware = new Microsoft.Owin.StaticFiles.StaticFileMiddleware(next, options.FileServerOptions.StaticFileOptions);
		}

		public async Task Invoke(IDictionary<string, object> arg)
		{
			await _innerMiddleware.Invoke(arg);

			var method = (string)arg["owin.RequestMethod"];
			var responseHeaders = (IDictionary<string, string[]>)arg["owin.ResponseHeaders"];
			// The empty-headers check stops the retry when the first attempt has already begun a
			// response. Example: GET /reports/5 finds no file, so the server returns /index.html
			// and the browser keeps the original URL.
			if ((int)arg["owin.ResponseStatusCode"] == 404
				&& _options.Html5Mode
				&& (string.Equals(method, "GET", StringComparison.OrdinalIgnoreCase)
					|| string.Equals(method, "HEAD", StringComparison.OrdinalIgnoreCase))
				&& responseHeaders.Count == 0)
			{
				arg["owin.RequestPath"] = _options.EntryPath.Value;
				await _innerMiddleware.Invoke(arg);
			}
		}
	}
}
