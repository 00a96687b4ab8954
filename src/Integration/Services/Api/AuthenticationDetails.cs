/*
 * Holds what API access needs: user name, password, URL, an AuthenticationType, a CAM namespace, a
 * cookie container shared across requests, and a flag for ignoring SSL errors.
 */
using System.Net;

namespace Integration.Services.Api
{
    public class AuthenticationDetails
    {
        public AuthenticationDetails() { }
        public string Username { get; set; }

        public string Password { get; set; }

        public string Url { get; set; }

        public AuthenticationType Type { get; set; }

        public string CamNamespace { get; set; }

        public CookieContainer CookieJar { get; set; }
        
        public bool IgnoreSslErrors { get; set; }
    }
}
