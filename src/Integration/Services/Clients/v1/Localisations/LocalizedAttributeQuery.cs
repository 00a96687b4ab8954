using Integration.Services.Api;
using Integration.Services.Api.Localisations;

namespace Integration.Services.Clients.v1.Localisations
{
    /// <summary>
    ///     A query for LocalizedAttributes
    ///     Add a `.Expand()` to the end of your query in order to expand all results
    ///     to their `LocalizedAttributeProperties` template.
    /// </summary>
    public class LocalizedAttributeQuery : OQuery<LocalizedAttributeQuery, LocalizedAttributeProperties>
    {
        public LocalizedAttributeQuery()
        {
            Name = "LocalizedAttributes";
        }
    }
}
