namespace Integration.Services.Api.Applications
{
    /// <summary>
    /// Facet property names that can be used in queries.
    /// </summary>
    public enum ApplicationContextFacetProperties
    {
        /// <summary>
        /// Specifies the Application Context Facet Name.
        /// </summary>
        Name
    }
}
