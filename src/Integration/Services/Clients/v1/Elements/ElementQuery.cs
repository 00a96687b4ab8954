using Integration.Services.Api;
using Integration.Services.Api.Elements;

namespace Integration.Services.Clients.v1.Elements
{
    /// <summary>
    ///     A query for Elements
    ///     Add a `.Expand()` to the end of your query in order to expand all results
    ///     to their `ElementProperties` template.
    /// </summary>
    public class ElementQuery : OQuery<ElementQuery, ElementProperties>
    {
        public ElementQuery()
        {
            Name = "Elements";
        }
    }
}
