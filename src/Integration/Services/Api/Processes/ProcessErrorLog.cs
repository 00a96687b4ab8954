using System;

namespace Integration.Services.Api.Processes
{
    /// <summary>
    /// One error log file of a process, stamped with the time the error occurred.
    /// </summary>
    public class ProcessErrorLog : OData
    {
        /// <summary>
        /// This property indicates the time when the error occurred.
        /// </summary>
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// This property indicates the error log content.
        /// </summary>
        public string Content { get; set; }
    }
}
