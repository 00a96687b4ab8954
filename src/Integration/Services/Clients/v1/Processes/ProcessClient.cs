/*
 * Serves Process results and declares IProcessHandler without adding members of its own; the using
 * alias makes Process mean the Api type throughout this file.
 */
using Integration.Services.Api;
using Integration.Services.Api.Processes;
using Integration.Services.Clients.v1.Localisations;
using RestSharp;
using Process = Integration.Services.Api.Processes.Process;

namespace Integration.Services.Clients.v1.Processes
{
    /// <summary>
    ///     Process based operations
    /// </summary>
    public class ProcessClient : Client<Process>, IProcessHandler
    {
        public ProcessClient(AuthenticationDetails details) : base(details)
        {
        }
    }
}
