/*
 * CAM options: an SSL flag, one client URI, a sequence of server URIs, certificate and portal file
 * strings, ping passport text, a retry count and a client-creation flag.
 */
using System.Collections.Generic;

namespace Integration.Services.Api.Servers
{
    public class CAMSettings
    {
        public bool CAMUseSSL { get; set; }
        public string ClientURI { get; set; }
        public IEnumerable<string> ServerURIs { get; set; }
        public string SSLCertificate { get; set; }
        public string PortalVariableFile { get; set; }
        public string ClientPingCAMPassport { get; set; }
        public int ServerCAMURIRetryAttempts { get; set; }
        public bool CreateNewCAMClients { get; set; }
    }
}
