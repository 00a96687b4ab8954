/*
 * Holds the settings for the Angular file server. The entry-page fallback is on only when
 * EntryPath holds a value, and the default empty path leaves it off.
 */
using Microsoft.Owin;
using Microsoft.Owin.StaticFiles;

namespace Hyperion.Owin.Web.Services
{
	public class AngularServerOptions
	{
		public Microsoft.Owin.StaticFiles.FileServerOptions FileServerOptions { get; set; }
		public PathString EntryPath { get; set; }
		public bool Html5Mode { get => EntryPath.HasValue; }

		public AngularServerOptions()
		{
			FileServerOptions = new FileServerOptions();
			EntryPath = PathString.Empty;
		}
	}
}
