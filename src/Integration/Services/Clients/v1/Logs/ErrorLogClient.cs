/*
 * Declares ErrorLogClient, an empty class with no base type or members, and ErrorLogNameClient, a
 * Client<ErrorLogName> whose constructor only forwards authentication details.
 */
using Integration.Services.Api.ErrorLog;
using Integration.Services.Api;

namespace Integration.Services.Clients.v1.Logs
{
    public class ErrorLogClient
    {
        public ErrorLogClient()
        {

        }
    }
}

namespace Integration.Services.Clients.v1.Logs
{
    /// <summary>
    ///     Message log based operations
    /// </summary>
    public class ErrorLogNameClient : Client<ErrorLogName>
    {
        public ErrorLogNameClient(AuthenticationDetails details)
            : base(details)
        {
        }
    }
}
