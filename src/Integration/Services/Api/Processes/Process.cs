using Integration.Services.Api.Localisations;
using System.Collections.Generic;

namespace Integration.Services.Api.Processes
{
    /// <summary>
    /// A process object represents a TM1 TurboIntegrator process.
    /// </summary>
    public class Process : OData
    {
        /// <summary>
        /// This property indicates the process name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// This property indicates if the user has security access to the object.
        /// </summary>
        public bool HasSecurityAccess { get; set; }

        /// <summary>
        /// This property indicates the prolog script.
        /// </summary>
        public string PrologProcedure { get; set; }

        /// <summary>
        /// This property indicates the metadata script.
        /// </summary>
        public string MetadataProcedure { get; set; }

        /// <summary>
        /// This property indicates the data script.
        /// </summary>
        public string DataProcedure { get; set; }

        /// <summary>
        /// This property indicates the epilog script.
        /// </summary>
        public string EpilogProcedure { get; set; }

        /// <summary>
        /// This property indicates the data-source.
        /// </summary>
        public ProcessDataSource DataSource { get; set; }

        /// <summary>
        /// List of parameters
        /// </summary>
        public IEnumerable<ProcessParameter> Parameters { get; set; }

        /// <summary>
        /// List of variables
        /// </summary>
        public IEnumerable<ProcessVariable> Variables { get; set; }

        /// <summary>
        /// Attributes
        /// </summary>
        public Dictionary<string, string> Attributes { get; set; }

        /// <summary>
        /// Localized Attributes
        /// </summary>
        public IEnumerable<LocalizedAttributes> LocalizedAttributes { get; set; }

        /// <summary>
        /// List of error logs
        /// </summary>
        public IEnumerable<ProcessErrorLog> ErrorLogs { get; set; }
    }
}
