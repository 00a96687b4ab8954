/*
 * Plain holder for the client API part of AccessSettings: message port, client version bounds and
 * messaging switches.
 */
namespace Integration.Services.Api.Servers
{
    /// <summary>
    /// Client API port, versions and messaging.
    /// </summary>
    public class CAPISettings
    {
        public int ClientMessagePort { get; set; }

        public bool ProgressMessage { get; set; }

        public string ClientVersionMinimum { get; set; }

        public string ClientVersionMaximum { get; set; }

        public bool MessageCompression { get; set; }
    }
}
