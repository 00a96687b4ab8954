/*
 * HTTP port number and session timeout, with the timeout held as text.
 */
namespace Integration.Services.Api.Servers
{
    public class HTTPSettings
    {
        public int Port { get; set; }

        public string SessionTimeout { get; set; }
    }
}
