using System;
using System.Collections.Generic;
using System.Linq;
using Integration.Services.Api;
using Integration.Services.Api.Processes;
using Integration.Services.Clients.v1.Localisations;

namespace Integration.Services.Clients.v1.Processes
{
    /// <summary>
    ///     A query for Processes
    ///     Add a `.Expand()` to the end of your query in order to expand all results
    ///     to their `ProcessProperties` template.
    /// </summary>
    public class SingleProcessQuery : ProcessQuery
    {
        public SingleProcessQuery()
        {
            Name = "Process";
        }
    }

    /// <summary>
    ///     A query for Processes
    ///     Add a `.Expand()` to the end of your query in order to expand all results
    ///     to their `ProcessProperties` template.
    /// </summary>
    public class ProcessQuery : OQuery<ProcessQuery, ProcessProperties>
    {
        public ProcessQuery()
        {
            Name = "Processes";
        }

        public ProcessQuery ExpandLocalizedAttributes(Func<LocalizedAttributeQuery, LocalizedAttributeQuery> query)
        {
            var subQuery = query(new LocalizedAttributeQuery());
            Expansions.Add(subQuery.Build());
            return this;
        }

        public ProcessQuery ExpandErrorLogs(Func<ProcessErrorLogsQuery, ProcessErrorLogsQuery> query)
        {
            var subQuery = query(new ProcessErrorLogsQuery());
            Expansions.Add(subQuery.Build());
            return this;
        }

        public void RunCommand(Client<Process> processClient)
        {
            processClient.Post(Build(true) + "/tm1.ExecuteWithReturn");
        }

        public IEnumerable<Process> BatchExecute(Client<Process> processClient, int totalSize, int batchSize)
        {
            Parameter(ODataParameter.Top, "{0}");
            Parameter(ODataParameter.Skip, "{1}");
            return processClient.Get(Build(true), totalSize, batchSize);
        }

        public IEnumerable<Process> Execute(Client<Process> processClient)
        {
            return processClient.Get(Build(true));
        }
    }
}
