using System.Collections.Generic;

namespace Integration.Services.Api.Applications
{
    /// <summary>
    /// Named facet that holds a set of application context values.
    /// </summary>
    public class ApplicationContextFacet : OData
    {
        /// <summary>
        /// Specifies the Application Context Facet Name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Specifies the Application Context Facet's values.
        /// </summary>
        public IEnumerable<ApplicationContextFacetValue> Values { get; set; }
    }
}
