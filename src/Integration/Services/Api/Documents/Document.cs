using System;

namespace Integration.Services.Api.Documents
{
    /// <summary>
    /// Stored document; Content is typed object because it can arrive either as CSV text or as
    /// bytes.
    /// </summary>
    public class Document : OData
    {
        /// <summary>
        /// The stored document byte size.
        /// </summary>
        public long Size { get; set; }

        /// <summary>
        /// The time this stored document was last saved.
        /// </summary>
        public DateTime LastUpdated { get; set; }

        /// <summary>
        /// beta functionality, interface might change
        /// Load the document content as a csv or byte array. Can be used to load multiple csv files as a zip.
        /// </summary>
        public object Content { get; set; }
    }
}
