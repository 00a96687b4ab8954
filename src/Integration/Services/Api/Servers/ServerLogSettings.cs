/*
 * Server log enable flag and an integer release line count.
 */
namespace Integration.Services.Api.Servers
{
    public class ServerLogSettings
    {
        public bool Enable { get; set; }

        public int LogReleaseLineCount { get; set; }
    }
}
