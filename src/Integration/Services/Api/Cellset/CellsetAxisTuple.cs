using Integration.Services.Api.Members;
using System.Collections.Generic;

namespace Integration.Services.Api.Cellset
{
    /// <summary>
    /// Tuple at one position on an axis, made up of one member per hierarchy.
    /// </summary>
    public class CellsetAxisTuple : OData
    {
        /// <summary>
        /// Tuple Ordinal (an integer)
        /// </summary>
        public int Ordinal { get; set; }

        /// <summary>
        /// Axis Tuple Member(s)
        /// </summary>
        public IEnumerable<Member> Members { get; set; }
    }
}
