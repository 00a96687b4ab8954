using Integration.Services.Api.Edges;
using Integration.Services.Api.Hierachies;
using Integration.Services.Api.Localisations;
using System.Collections.Generic;

namespace Integration.Services.Api.Elements
{
    /// <summary>
    /// Element of a hierarchy; Parents and Components are navigation collections that are filled
    /// only when the response includes them.
    /// </summary>
    public class Element : OData
    {
        /// <summary>
        /// An identifiable unique element name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Unique element name, consisting of the HIERARCHY_NAME and the Element Name.
        /// </summary>
        public string UniqueName { get; set; }

        /// <summary>
        /// Element types. Numeric, String, Consolidated, Other.
        /// </summary>
        public ElementType Type { get; set; }

        /// <summary>
        /// An integer value to represent the level in the Element Tree.
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// Element index number.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// A dictionary of attributes that describes this object.
        /// </summary>
        public Dictionary<string, string> Attributes { get; set; }

        /// <summary>
        /// Returns a reference to the hierarchy that this element belongs to. Best fetched via $expand.
        /// </summary>
        public IEnumerable<Hierarchy> Hierarchy { get; set; }

        /// <summary>
        /// Get a refenece to all parents in this element.
        /// </summary>
        public IEnumerable<Element> Parents { get; set; }

        /// <summary>
        /// Returns a reference to all components of this element. Best fetched via $expand.
        /// </summary>
        public IEnumerable<Element> Components { get; set; }

        /// <summary>
        /// the edges in which the element is a parent or a child (with names containing a colon will require alternative URI syntax; To avoid ambiguity when using some client software, a trailing slash may be used as in the example.)
        /// </summary>
        public IEnumerable<Edge> Edges { get; set; }

        /// <summary>
        /// Per-locale copies of the element's attributes.
        /// </summary>
        public IEnumerable<LocalizedAttributes> LocalizedAttributes { get; set; }
    }
}
