/*
 * Ties a content item to a document version, with its own Value and an integer Order; holds no
 * logic.
 */
using System;


namespace DordaTix.Data_Model.Documents
{
    public class DocumentContent
    {
        public Guid ID { get; set; }
        public Guid DocumentVersionID { get; set; }
        public Guid ContentID { get; set; }
        public Content Content { get; set; }
        public string Value { get; set; }
        public int Order { get; set; }
    }
}
