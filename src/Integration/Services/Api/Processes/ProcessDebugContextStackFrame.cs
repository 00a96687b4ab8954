using System.Collections.Generic;

namespace Integration.Services.Api.Processes
{
    /// <summary>
    /// Stack frame of a paused process as returned by a debug context; Process and Variables are
    /// navigation collections that stay null unless the response includes them.
    /// </summary>
    public class ProcessDebugContextStackFrame : OData
    {
        /// <summary>
        /// This property indicates the ID of the debug context
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// This property indicates the procedure details.
        /// </summary>
        public ProcessProcedure Procedure { get; set; }

        /// <summary>
        /// This property indicates the linenumber where the process stops while debugging.
        /// </summary>
        public int LineNumber { get; set; }

        /// <summary>
        /// This property indicates the record number
        /// </summary>
        public int RecordNumber { get; set; }

        /// <summary>
        /// List of Process
        /// </summary>
        public IEnumerable<Process> Process { get; set; }

        /// <summary>
        /// This property indicates the current list of variables in the process
        /// </summary>
        public IEnumerable<ProcessDebugContextVariable> Variables { get; set; }
    }
}
