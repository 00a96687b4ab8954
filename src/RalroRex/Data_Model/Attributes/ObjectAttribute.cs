/*
 * Links an attribute to an object attribute type by their IDs, under a key of its own.
 */
using System;
using System.Web.Script.Serialization;
using System.ComponentModel.DataAnnotations;

namespace RalroRex.Data_Model.Attributes
{
   public class ObjectAttribute
    {
        [Key]
        public Guid ID { get; set; }
        public Guid ObjectAttributeTypeID { get; set; }
        public Guid AttributeID { get; set; }
    }
}
