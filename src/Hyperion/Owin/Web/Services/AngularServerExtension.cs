/*
 * Adds a single-page-app file server to an OWIN pipeline. Default-file handling comes first,
 * followed by middleware that serves files from a folder under the application base directory and
 * falls back to an entry page for paths it cannot find. Passing an entry path is what turns that
 * fallback on.
 */
using Microsoft.Owin;
using Owin;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Hyperion.Owin.Web.Services
{
	public static class AngularServerExtension
	{
		public static IAppBuilder UseAngularServer(this IAppBuilder builder, string rootPath, string entryPath)
		{

			var options = new AngularServerOptions()
			{
				FileServerOptions = new Microsoft.Owin.StaticFiles.FileServerOptions()
				{
					EnableDirectoryBrowsing = false,
					FileSystem = new Microsoft.Owin.FileSystems.PhysicalFileSystem(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, rootPath))
				},
				EntryPath = new Microsoft.Owin.PathString(entryPath)
			};

			// Serve default files
			builder.UseDefaultFiles(options.FileServerOptions.DefaultFilesOptions);

			// Wraps the middleware in the raw OWIN delegate shape. next is the rest of the
			// pipeline, so each middleware built here holds its own successor.
			return builder.Use(new Func<Func<IDictionary<string, object>, Task>, Func<IDictionary<string, object>, Task>>(next => new Func<IDictionary<string, object>, Task>(
				new AngularServerMiddleware(next, options).Invoke)));
		}
	}
}
