namespace Integration.Services.Api.Applications
{
    /// <summary>
    /// Facet value property names that can be used in queries.
    /// </summary>
    public enum ApplicationContextFacetValueProperties
    {
        /// <summary>
        /// Specifies the Application Context Facet's value.
        /// </summary>
        Value
    }
}
