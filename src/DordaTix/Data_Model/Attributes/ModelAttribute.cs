/*
 * Two attribute records, each given a fresh Guid in its constructor, so a new instance never
 * starts with an empty ID. FenletiaAttribute is a named attribute tied to a connection, with its
 * list of ObjectAttribute links. ModelAttribute stores a single Value linked to one object
 * attribute and one connection by their IDs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using RalroRex;

namespace DordaTix.Data_Model.Attributes
{
    public class FenletiaAttribute
    {
        public FenletiaAttribute()
        {
            ID = Guid.NewGuid();
        }
        [Key]
        public Guid ID { get; set; }
        public Guid ConnectionID { get; set; }
        [MaxLength(80)]
        [MinLength(1)]
        public string Name { get; set; }
        [MaxLength(100)]
        [MinLength(0)]
        public string Description { get; set; }
        /// <summary>
        /// The constructor does not create this list, so it stays null until it is assigned.
        /// </summary>
        public List<ObjectAttribute> ObjectAttributes { get; set; }
        public bool ReadOnly { get; set; }
    }
    [CoreClassObject(IsComparable = false, IsSearchable = true)]
    public class ModelAttribute
    {
        public ModelAttribute()
        {
            ID = Guid.NewGuid();
        }
        /// <summary>
        /// This key is created in the constructor; deserialisation or an explicit assignment can
        /// overwrite it.
        /// </summary>
        [Key]
        [CoreDefault(IsSearchable = false)]
        public Guid ID { get; set; }
        [CoreDefault(IsSearchable = false)]
        public string UniqueName { get; set; }
        [MaxLength(80)]
        [MinLength(1)]
        public string Value { get; set; }
        /// <summary>
        /// ObjectAttributeID and ConnectionID are foreign-key style links and are marked as not
        /// editable.
        /// </summary>
        [Editable(false)]
        [CoreDefault(IsSearchable = false)]
        public Guid ObjectAttributeID { get; set; }
        [Editable(false)]
        [CoreDefault(IsSearchable = false)]
        public Guid ConnectionID { get; set; }
    }
}
