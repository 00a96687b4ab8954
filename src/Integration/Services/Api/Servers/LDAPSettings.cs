/*
 * LDAP settings: an enable flag, host and port, and whether to use the server account. Certificate
 * options cover a sequence of server names to verify and flags to verify or skip certificate and
 * CRL checks. It also holds a well-known user name, password and key file paths, and the search
 * base and field.
 */
using System.Collections.Generic;

namespace Integration.Services.Api.Servers
{
    public class LDAPSettings
    {
        public bool Enable { get; set; }

        public string Host { get; set; }

        public int Port { get; set; }

        public bool UseServerAccount { get; set; }

        public IEnumerable<string> VerifyCertServerName { get; set; }

        public bool VerifyServerSSLCert { get; set; }

        public bool SkipSSLCertVerification { get; set; }

        public bool SkipSSLCRLVerification { get; set; }

        public string WellKnownUserName { get; set; }

        public string PasswordFile { get; set; }

        public string PasswordKeyFile { get; set; }

        public string SearchBase { get; set; }

        public string SearchField { get; set; }
    }
}
