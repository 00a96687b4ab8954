using Integration.Services.Api;
using Integration.Services.Api.Edges;

namespace Integration.Services.Clients.v1.Edges
{
    /// <summary>
    ///     A query for Edges
    ///     Add a `.Expand()` to the end of your query in order to expand all results
    ///     to their `EdgeProperties` template.
    /// </summary>
    public class EdgeQuery : OQuery<EdgeQuery, EdgeProperties>
    {
        public EdgeQuery()
        {
            Name = "Edges";
        }
    }
}
