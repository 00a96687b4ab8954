using System.Collections.Generic;

namespace Integration.Services.Api.Documents
{
    /// <summary>
    /// Reference that holds a collection of documents.
    /// </summary>
    public class DocumentReference : OData
    {
        public IEnumerable<Document> Document { get; set; }
    }
}
