using Integration.Services.Api.Entries;
using System.Collections.Generic;

namespace Integration.Services.Api.Folders
{
    /// <summary>
    /// Folder listing that separates public contents from private contents.
    /// </summary>
    public class Folder : OData
    {
        /// <summary>
        /// The object contents of files and folders in the current folder.
        /// </summary>
        public IEnumerable<Entry> Contents { get; set; }

        /// <summary>
        /// The [private] object contents of files and folders in the current folder.
        /// </summary>
        public IEnumerable<Entry> PrivateContents { get; set; }
    }
}
