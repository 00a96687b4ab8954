/*
 * Plain data holder for a category's name, description, icon and a CanEdit flag.
 */
using System;


namespace DordaTix.Data_Model.Documents
{
    public class DocumentCategory
    {
        public Guid ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Icon { get; set; }
        public bool CanEdit { get; set; }
    }
}
