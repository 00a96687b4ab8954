using System;

namespace Integration.Services.Api.Attribute
{
    /// <summary>
    /// Name and type of an attribute.
    /// </summary>
    public class AttributeDefinition : OData
    {
        /// <summary>
        /// Specified the Attribute Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Specifies the Attributre type which can be a Text, Numeric or Alias
        /// </summary>
        public AttributeType Type { get; set; }
    }

    /// <summary>
    /// Attributes type with no fields of its own.
    /// </summary>
    public class Attributes : OData
    {
    }
}
