/*
 * Server entity: name, product version, three port numbers (main, client message, HTTP), an SSL
 * flag, security package and principal names, a SecurityMode enum, the client CAM URI and an
 * integer ping passport value.
 */
namespace Integration.Services.Api.Servers
{
    public class Server : OData
    {
        public string Name { get; set; }

        public string ProductVersion { get; set; }

        public int PortNumber { get; set; }

        public int ClientMessagePortNumber { get; set; }

        public int HTTPPortNumber { get; set; }

        public bool UsingSSl { get; set; }

        public string SecurityPackageName { get; set; }

        public string ServicePrincipalName { get; set; }

        public SecurityMode IntegratedSecurityMode { get; set; }

        public string ClientCAMURI { get; set; }

        public int ClientPingCAMPassport { get; set; }
    }
}
