using System;
using System.Runtime.Serialization.Json;
using System.Linq;

namespace RalroRex.Diagrams
{
    /// <summary>
    /// Random is fixed at 3, leaving 2 unused; keep stored values stable.
    /// </summary>
    public enum FlowCategory
    {
        /// <summary>
        /// The flow is going into the focused node.
        /// </summary>
        ToFocusNode,
        /// <summary>
        /// The flow is going from the focused node.
        /// </summary>
        FromFocusNode,
        /// <summary>
        /// The flow is to any other node.
        /// </summary>
        Random = 3
    }
}
