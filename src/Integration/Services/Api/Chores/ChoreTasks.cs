using Integration.Services.Api.Processes;
using System.Collections.Generic;

namespace Integration.Services.Api.Chores
{
    /// <summary>
    /// Value is typed object because a parameter can be either numeric or string.
    /// </summary>
    public class ChoreTaskParameter : OData
    {
        /// <summary>
        /// Gets or sets the chore task parameter name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the chore task parameter value
        /// </summary>
        public object Value { get; set; }
    }

    /// <summary>
    /// One step of a chore, which runs the given process with the given parameters.
    /// </summary>
    public class ChoreTask : OData
    {
        /// <summary>
        /// Gets or sets the chore task step
        /// </summary>
        public long Step { get; set; }

        /// <summary>
        /// Gets or sets the chore task parameters
        /// </summary>
        public IEnumerable<ChoreTaskParameter> Parameters { get; set; }

        /// <summary>
        /// Gets or sets the chore task process
        /// </summary>
        public Process Process { get; set; }

        /// <summary>
        /// Gets or sets the chore 
        /// </summary>
        public Chore Chore { get; set; }
    }
}
