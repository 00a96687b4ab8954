/*
 * Authentication settings: security package and service principal names, integrated security mode
 * as text, and a maximum login-attempt count.
 */
namespace Integration.Services.Api.Servers
{
    public class AuthenticationSettings
    {
        public string SecurityPackageName { get; set; }

        public string ServicePrincipalName { get; set; }

        public string IntegratedSecurityMode { get; set; }

        public int MaximumLoginAttempts { get; set; }
    }
}
