namespace Integration.Services.Api.Servers
{
    /// <summary>
    /// How clients reach and log in to the server.
    /// </summary>
    public class AccessSettings
    {
        public NetworkSettings Network { get; set; }

        public AuthenticationSettings Authentication { get; set; }

        public SSLSettings SSL { get; set; }

        public HTTPSettings HTTP { get; set; }

        public CAPISettings CAPI { get; set; }

        public CAMSettings CAM { get; set; }

        public LDAPSettings LDAP { get; set; }
    }
}
