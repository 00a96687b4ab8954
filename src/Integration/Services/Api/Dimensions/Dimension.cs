using Integration.Services.Api.Attribute;
using Integration.Services.Api.Cubes;
using Integration.Services.Api.Hierachies;
using Integration.Services.Api.Localisations;
using System.Collections.Generic;

namespace Integration.Services.Api.Dimensions
{
    /// <summary>
    /// Dimension together with its hierarchies and the hierarchy attribute definitions.
    /// </summary>
    public class Dimension : OData
    {
        /// <summary>
        /// The Dimension name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// A Dimension unique name.
        /// </summary>
        public string UniqueName { get; set; }

        /// <summary>
        /// The name of the hierarchy used. 
        /// </summary>
        public string AllLeavesHierarchyName { get; set; }

        /// <summary>
        /// A dictionary of attributes that describes this object.
        /// </summary>
        public Dictionary<string, string> Attributes { get; set; }

        /// <summary>
        /// Returns a reference of hierarchies in this dimension. Best fetched via $expand.
        /// </summary>
        public IEnumerable<Hierarchy> Hierarchies { get; set; }

        /// <summary>
        /// properties of the Attributes dimension governing hierarchy attributes in this dimension 
        /// </summary>
        public IEnumerable<AttributeDefinition> HierarchyAttributes { get; set; }

        /// <summary>
        /// Per-locale copies of the dimension's attributes.
        /// </summary>
        public IEnumerable<LocalizedAttributes> LocalizedAttributes { get; set; }
    }
}
