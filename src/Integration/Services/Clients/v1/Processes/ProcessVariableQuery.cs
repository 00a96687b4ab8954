using Integration.Services.Api;
using Integration.Services.Api.Processes;

namespace Integration.Services.Clients.v1.Processes
{
    /// <summary>
    ///     A query for ProcessVariables
    ///     Add a `.Expand()` to the end of your query in order to expand all results
    ///     to their `ProcessVariableProperties` template.
    /// </summary>
    public class ProcessVariableQuery : OQuery<ProcessVariableQuery, ProcessVariableProperties>
    {
        public ProcessVariableQuery()
        {
            Name = "Variables";
        }
    }
}
