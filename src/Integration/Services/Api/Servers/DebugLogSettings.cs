/*
 * Holds only the debug log's logging directory path.
 */
namespace Integration.Services.Api.Servers
{
    public class DebugLogSettings
    {
        public string LoggingDirectory { get; set; }
    }
}
