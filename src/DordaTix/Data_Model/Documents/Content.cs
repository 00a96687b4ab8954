/*
 * Holds a text value with its content type, as both an ID and an object.
 */
using System;

namespace DordaTix.Data_Model.Documents
{
    public class Content
    {
        public Guid ID { get; set; }
        public Guid ContentTypeID { get; set; }
        public ContentType ContentType { get; set; }
        public string Value { get; set; }
    }
}
