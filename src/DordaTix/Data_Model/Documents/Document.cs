/*
 * Plain data holder for a document: descriptive fields, a type given as both int ID and object,
 * connected Guids, and versions in a Guid-keyed dictionary.
 */
using System;
using System.Collections.Generic;


namespace DordaTix.Data_Model.Documents
{
    public class Document
    {
        public Guid ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Guid CategoryId { get; set; }
        public string Icon { get; set; }
        public int DocumentTypeId { get; set; }
        public DocumentType DocumentType { get; set; }
        public IEnumerable<Guid> Connections { get; set; }
        public Dictionary<Guid, DocumentVersion> DocumentVersions { get; set; }
    }
}
