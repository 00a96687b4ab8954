using Integration.Services.Api.Configurations;
using Integration.Services.Api.Localisations;
using System;
using System.Collections.Generic;

namespace Integration.Services.Api.Chores
{
    /// <summary>
    /// Scheduled chore; LocalizedAttributes is a single object here, whereas other types hold a
    /// collection of them.
    /// </summary>
    public class Chore : OData
    {
        /// <summary>
        /// Gets or sets the chore name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the chore start time
        /// </summary>
        public DateTime StartTime { get; set; }

        /// <summary>
        /// Gets or sets whether the chore is daylight saving time sensitive
        /// </summary>
        public bool DSTSensitive { get; set; }

        /// <summary>
        /// Gets or sets the chore status, supported values are  true or false
        /// </summary>
        public bool Active { get; set; }

        /// <summary>
        /// Gets or sets the execution mode
        /// </summary>
        public ChoreExecutionMode ExecutionMode { get; set; }

        /// <summary>
        /// Gets or sets the chore frequency in string
        /// </summary>
        public string Frequency { get; set; }

        /// <summary>
        /// Gets or sets the chore attributes
        /// </summary>
        public Dictionary<string, string> Attributes { get; set; }

        /// <summary>
        /// Gets or sets the chore localized attributes
        /// </summary>
        public LocalizedAttributes LocalizedAttributes { get; set; }

        /// <summary>
        /// Gets or sets the chore tasks
        /// </summary>
        public IEnumerable<ChoreTask> Tasks { get; set; }
    } 
}
