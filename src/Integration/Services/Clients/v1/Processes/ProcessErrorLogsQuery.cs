/*
 * Names the "ErrorLogs" collection; ProcessQuery.ExpandErrorLogs builds it into an expansion of
 * process queries.
 */
using Integration.Services.Api;
using Integration.Services.Api.Processes;
using Newtonsoft.Json;
using RestSharp;

namespace Integration.Services.Clients.v1.Processes
{
    public class ProcessErrorLogsQuery : OQuery<ProcessErrorLogsQuery, ProcessErrorLogProperties>
    {
        public ProcessErrorLogsQuery()
        {
            Name = "ErrorLogs";
        }
    }
}
