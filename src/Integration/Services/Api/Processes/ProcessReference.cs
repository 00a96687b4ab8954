using System.Collections.Generic;

namespace Integration.Services.Api.Processes
{
    /// <summary>
    /// Wrapper holding a process navigation collection.
    /// </summary>
    public class ProcessReference : OData
    {
        /// <summary>
        /// List of Process
        /// </summary>
        public IEnumerable<Process> Process { get; set; }
    }
}
