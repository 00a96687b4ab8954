/*
 * Holds one value of an attribute, found by a dotted unique name, with an 80-character cap on the
 * value and references to its object attribute and connection that are marked as not editable.
 */
using System;
using System.Web.Script.Serialization;
using System.ComponentModel.DataAnnotations;

namespace RalroRex.Data_Model.Attributes
{
   public class ModelAttribute
    {
        [Key]
        public Guid ID { get; set; }
        //e.g. "dcoument.datasourceconnection", "database.accesspermissions"
        public string UniqueName { get; set; }
        //e.g Oracle,MySQL,MSSQL
        [MinLength(1)]
        [MaxLength(80)]
        public string Value { get; set; }

        [Editable(false)]
        public Guid ObjectAttributeID { get; set; }
        [Editable(false)]
        public Guid ConnectionID { get; set; }

    }
}
