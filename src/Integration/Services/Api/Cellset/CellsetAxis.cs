using Integration.Services.Api.Hierachies;
using System.Collections.Generic;

namespace Integration.Services.Api.Cellset
{
    /// <summary>
    /// One cellset axis; Cardinality is the number of tuples on the axis.
    /// </summary>
    public class CellsetAxis : OData
    {
        /// <summary>
        /// Axis Ordinal (an integer)
        /// Rows/Columns/Slicer/...
        /// </summary>
        public int Ordinal { get; set; }

        /// <summary>
        /// Axis Cardinality (an integer)
        /// </summary>
        public int Cardinality { get; set; }

        /// <summary>
        /// Axis hierarchies
        /// </summary>
        public IEnumerable<Hierarchy> Hierarchies { get; set; }

        /// <summary>
        /// Axis tuples
        /// </summary>
        public IEnumerable<CellsetAxisTuple> Tuples { get; set; }
    }
}
