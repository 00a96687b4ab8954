using System.Collections.Generic;

namespace Integration.Services.Api.Applications
{
    /// <summary>
    /// Single facet value, linked back to the facet it belongs to.
    /// </summary>
    public class ApplicationContextFacetValue : OData
    {
        /// <summary>
        /// Specifies the Application Context Facet's value.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Specifies the references Application Context Facet object.
        /// </summary>
        public IEnumerable<ApplicationContextFacet> Facet { get; set; }
    }
}
