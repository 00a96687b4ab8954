/*
 * Defines a named attribute belonging to a connection, with length limits from data annotations on
 * name and description and a list of object attribute links.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace RalroRex.Data_Model.Attributes
{
    public class FenletiaAttribute
    {
        [Key]
        public Guid ID { get; set; }

        public Guid ConnectionID { get; set; }

        [MinLength(1)]
        [MaxLength(80)]
        public string Name { get; set; }

        [MinLength(0)]
        [MaxLength(100)]
        public string Description { get; set; }

        public List<ObjectAttribute> ObjectAttributes { get; set; }

        public FenletiaAttribute()
        {
            // Assigned here so each new instance already has its own distinct key.
            ID = Guid.NewGuid();
        }

        public bool ReadOnly { get; set; }
    }
}
