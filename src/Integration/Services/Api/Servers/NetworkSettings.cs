/*
 * Network settings held entirely as strings: IP address and version, two receive-wait limits, an
 * idle connection timeout and a progress-response timeout.
 */
namespace Integration.Services.Api.Servers
{
    public class NetworkSettings
    {
        public string IPAddress { get; set; }

        public string IPVersion { get; set; }

        public string NetRecvBlockingWaitLimit { get; set; }

        public string NetRecvMaxClientIOWaitWithinAPIs { get; set; }

        public string IdleConnectionTimeOut { get; set; }

        public string ReceiveProgressResponseTimeout { get; set; }
    }
}
