/*
 * Link record joining an attribute to an object attribute type by their IDs; ID stays Guid.Empty
 * until it is assigned.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DordaTix.Data_Model.Attributes
{
    public class ObjectAttribute
    {
        [Key]
        public Guid ID { get; set; }
        public Guid ObjectAttributeTypeID { get; set; }
        public Guid AttributeID { get; set; }
    }
}
