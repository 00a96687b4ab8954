using System.Collections.Generic;

namespace Integration.Services.Api.Documents
{
    /// <summary>
    /// Reference that holds a collection of document references.
    /// </summary>
    public class DocumentReference : OData
    {
        /// <summary>
        /// This collection has the same type as its owner, so references can nest.
        /// </summary>
        public IEnumerable<DocumentReference> Document { get; set; }
    }
}
