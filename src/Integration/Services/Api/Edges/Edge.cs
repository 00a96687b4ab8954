using Integration.Services.Api.Elements;
using Integration.Services.Api.Hierachies;
using System.Collections.Generic;

namespace Integration.Services.Api.Edges
{
    /// <summary>
    /// Parent-to-component link whose Weight scales the child when it is consolidated; for example,
    /// a weight of 0.5 adds half the child's value to the parent.
    /// </summary>
    public class Edge : OData
    {
        /// <summary>
        /// The name of the parent element of hierarchy edge.
        /// </summary>
        public string ParentName { get; set; }

        /// <summary>
        /// The name of the child element or component of a hierarchy edge.
        /// </summary>
        public string ComponentName { get; set; }

        /// <summary>
        /// The numeric value that is used in consolidating the child element to a parent element.
        /// 1.0 = add the component to the parent.
        /// -1.0 = subtract the component from the parent.
        /// 0.0 = ignore the component.
        /// Any other numeric value = multiply the component by that value and add it to the parent.
        /// </summary>
        public double Weight { get; set; }

        /// <summary>
        /// Navigation link to the hierarchy.
        /// </summary>
        public IEnumerable<Hierarchy> Hierachy { get; set; }

        /// <summary>
        /// Navigation link to the parent.
        /// </summary>
        public IEnumerable<Element> Parent { get; set; }

        /// <summary>
        /// Navigation link to the component.
        /// </summary>
        public IEnumerable<Element> Component { get; set; }
    }
}
