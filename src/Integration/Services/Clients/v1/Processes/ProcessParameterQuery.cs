using Integration.Services.Api;
using Integration.Services.Api.Processes;

namespace Integration.Services.Clients.v1.Processes
{
    /// <summary>
    ///     A query for ProcessParameters
    ///     Add a `.Expand()` to the end of your query in order to expand all results
    ///     to their `ProcessParameterProperties` template.
    /// </summary>
    public class ProcessParameterQuery : OQuery<ProcessParameterQuery, ProcessParameterProperties>
    {
        public ProcessParameterQuery()
        {
            Name = "Parameters";
        }
    }
}
