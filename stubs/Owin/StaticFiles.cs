// Stand-in for Microsoft.Owin.StaticFiles and Microsoft.Owin.FileSystems (FileServerOptions,
// StaticFileMiddleware, app.UseDefaultFiles, PhysicalFileSystem), which are not served here.
// A file that is missing (or of an unknown type) passes the request on to the next middleware.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Owin.FileSystems;
using Microsoft.Owin.StaticFiles;

namespace Microsoft.Owin.FileSystems
{
    public class PhysicalFileSystem
    {
        private readonly string _root;

        public PhysicalFileSystem(string root)
        {
            _root = Path.GetFullPath(root);
        }

        public bool TryGetFileInfo(string subpath, out FileInfo fileInfo)
        {
            fileInfo = null;
            var path = Path.GetFullPath(Path.Combine(_root, subpath.TrimStart('/', '\\')));
            // Nothing outside the root is served.
            if (!path.StartsWith(_root, StringComparison.Ordinal) || !File.Exists(path)) return false;
            fileInfo = new FileInfo(path);
            return true;
        }
    }
}

namespace Microsoft.Owin.StaticFiles
{
    using AppFunc = Func<IDictionary<string, object>, Task>;

    public class StaticFileOptions
    {
        public PhysicalFileSystem FileSystem { get; set; }
    }

    public class DefaultFilesOptions
    {
        public PhysicalFileSystem FileSystem { get; set; }
        public IList<string> DefaultFileNames { get; set; } = new List<string> { "default.htm", "default.html", "index.htm", "index.html" };
    }

    /// <summary>
    /// The file system set here is shared by the default-files and static-file options.
    /// </summary>
    public class FileServerOptions
    {
        public FileServerOptions()
        {
            StaticFileOptions = new StaticFileOptions();
            DefaultFilesOptions = new DefaultFilesOptions();
        }

        /// <summary>
        /// Nothing in this stub reads this flag, whereas UseFileServer in
        /// Microsoft.Owin.StaticFiles uses it to add directory browsing.
        /// </summary>
        public bool EnableDirectoryBrowsing { get; set; }
        public StaticFileOptions StaticFileOptions { get; private set; }
        public DefaultFilesOptions DefaultFilesOptions { get; private set; }

        public PhysicalFileSystem FileSystem
        {
            get => StaticFileOptions.FileSystem;
            set
            {
                StaticFileOptions.FileSystem = value;
                DefaultFilesOptions.FileSystem = value;
            }
        }
    }

    public class StaticFileMiddleware
    {
        /// <summary>
        /// Far fewer extensions than the library's content type provider; any other extension
        /// passes on, as there with unknown types not served.
        /// </summary>
        private static readonly Dictionary<string, string> ContentTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".html", "text/html" }, { ".htm", "text/html" }, { ".js", "application/javascript" }, { ".css", "text/css" },
            { ".json", "application/json" }, { ".map", "application/json" }, { ".txt", "text/plain" }, { ".xml", "text/xml" },
            { ".png", "image/png" }, { ".jpg", "image/jpeg" }, { ".jpeg", "image/jpeg" }, { ".gif", "image/gif" },
            { ".svg", "image/svg+xml" }, { ".ico", "image/x-icon" }, { ".woff", "font/woff" }, { ".woff2", "font/woff2" },
            { ".ttf", "font/ttf" }, { ".eot", "application/vnd.ms-fontobject" }
        };

        private readonly AppFunc _next;
        private readonly StaticFileOptions _options;

        public StaticFileMiddleware(AppFunc next, StaticFileOptions options)
        {
            _next = next;
            _options = options;
        }

        public async Task Invoke(IDictionary<string, object> environment)
        {
            var method = (string)environment["owin.RequestMethod"];
            var path = (string)environment["owin.RequestPath"];
            if ((method == "GET" || method == "HEAD")
                && _options.FileSystem != null
                && ContentTypes.TryGetValue(Path.GetExtension(path), out var contentType)
                && _options.FileSystem.TryGetFileInfo(path, out var file))
            {
                var headers = (IDictionary<string, string[]>)environment["owin.ResponseHeaders"];
                environment["owin.ResponseStatusCode"] = 200;
                headers["Content-Type"] = new[] { contentType };
                // Unlike the library, no ETag is sent, and conditional or range requests get the
                // full file rather than 304 or 206.
                headers["Last-Modified"] = new[] { file.LastWriteTimeUtc.ToString("r", CultureInfo.InvariantCulture) };
                if (method == "GET")
                {
                    using (var stream = file.OpenRead())
                    {
                        await stream.CopyToAsync((Stream)environment["owin.ResponseBody"]);
                    }
                }
                return;
            }
            await _next(environment);
        }
    }
}

namespace Owin
{
    using AppFunc = Func<IDictionary<string, object>, Task>;

    public static class DefaultFilesExtensions
    {
        /// <summary>
        /// A request for a folder ("/" or "/dir/") is rewritten to the first default file found in it.
        /// </summary>
        public static IAppBuilder UseDefaultFiles(this IAppBuilder builder, DefaultFilesOptions options)
        {
            return builder.Use(new Func<AppFunc, AppFunc>(next => env =>
            {
                var path = (string)env["owin.RequestPath"];
                var method = (string)env["owin.RequestMethod"];
                // A folder path without a trailing slash passes on here; the library's
                // default-files middleware redirects it to the slashed path.
                if ((method == "GET" || method == "HEAD") && path.EndsWith("/") && options.FileSystem != null)
                {
                    foreach (var name in options.DefaultFileNames)
                    {
                        if (options.FileSystem.TryGetFileInfo(path + name, out _))
                        {
                            env["owin.RequestPath"] = path + name;
                            break;
                        }
                    }
                }
                return next(env);
            }));
        }
    }
}
