namespace Integration.Services.Api.Annotations
{
    /// <summary>
    /// Annotation property names that can be used in queries.
    /// </summary>
    public enum AnnotationProperties
    {
        /// <summary>
        /// The ID specified by the client or auto-generated as a GUID.
        /// </summary>
        ID,

        /// <summary>
        /// Specifies the text for the Annotation.
        /// </summary>
        Text,

        /// <summary>
        /// Specifies the user who created the Annotation.
        /// </summary>
        Creator,

        /// <summary>
        /// Specifies the date when the Annotation is created.
        /// </summary>
        Created,

        /// <summary>
        /// Specifies the user who last updated the Annotation.
        /// </summary>
        LastUpdatedBy,

        /// <summary>
        /// Specifies the time when the Annotation was last updated.
        /// </summary>
        LastUpdated
    }
}
