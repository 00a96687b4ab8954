using Integration.Services.Api.Annotations;
using Integration.Services.Api.Folders;
using Integration.Services.Api.Localisations;
using System.Collections.Generic;

namespace Integration.Services.Api.Entries
{
    /// <summary>
    /// Folder entry that keeps a link back to the folders that contain it.
    /// </summary>
    public class Entry : OData
    {
        /// <summary>
        /// The UUID for the entry.
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// The unique and identifiable entry name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// A dictionary of attributes that specifies the existence of this object.
        /// </summary>
        public Dictionary<string, string> Attributes { get; set; }

        /// <summary>
        /// Returns the containing folders.
        /// </summary>
        public IEnumerable<Folder> ContainedBy { get; set; }

        /// <summary>
        /// Per-locale copies of the entry's attributes.
        /// </summary>
        public IEnumerable<LocalizedAttributes> LocalizedAttributes { get; set; }
    }
}
