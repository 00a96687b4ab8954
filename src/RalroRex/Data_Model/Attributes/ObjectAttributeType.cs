/*
 * Describes a kind of object that attributes can attach to, with a logical name, an 80-character
 * display name and a selection flag.
 */
using System;
using System.Web.Script.Serialization;
using System.ComponentModel.DataAnnotations;

namespace RalroRex.Data_Model.Attributes
{
   public class ObjectAttributeType
    {
        [Key]
        public Guid ID { get; set; }
        public string LogicalName { get; set; }

        [MinLength(1)]
        [MaxLength(80)]
        public string DisplayName { get; set; }
        public bool Selected { get; set; }

    }
}
