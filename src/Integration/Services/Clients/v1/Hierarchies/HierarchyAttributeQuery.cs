using Integration.Services.Api;
using Integration.Services.Api.Attribute;

namespace Integration.Services.Clients.v1.Hierarchies
{
    /// <summary>
    ///     A query for HierarchyAttributes
    ///     Add a `.Expand()` to the end of your query in order to expand all results
    ///     to their `HierarchyAttributeProperties` template.
    /// </summary>
    public class HierarchyAttributeQuery : OQuery<HierarchyAttributeQuery, AttributeDefinitionProperties>
    {
        public HierarchyAttributeQuery()
        {
            Name = "HierarchyAttributes";
        }
    }
}
