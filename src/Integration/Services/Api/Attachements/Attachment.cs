namespace Integration.Services.Api.Attachements
{
    /// <summary>
    /// File attachment stored on an annotation.
    /// </summary>
    public class Attachment : OData
    {
        /// <summary>
        /// Specifies the Name of the Attachment, the name must be unique.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Specifies a description for the Attachment.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Specifies the content type of the Attachment.
        /// </summary>
        public string ContentType { get; set; }

        /// <summary>
        /// Specifies the size of the Attachment.
        /// </summary>
        public long Size { get; set; }
    }
}
