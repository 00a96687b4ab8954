/*
 * Pairs a Guid identifier with a name and holds no logic.
 */
using System;

namespace DordaTix.Data_Model.Documents
{
    public class ContentType
    {
        public Guid ID { get; set; }
        public string Name { get; set; }
    }
}
