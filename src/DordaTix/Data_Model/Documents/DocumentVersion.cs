/*
 * Plain data holder for one version of a document: the owning DocumentID, nullable creation and
 * update times, an IsCurrent flag, its own name, description, category and icon, contents keyed by
 * int, connected Guids and a Profile string.
 */
using System;
using System.Collections.Generic;


namespace DordaTix.Data_Model.Documents
{
    public class DocumentVersion
    {
        public Guid VersionID { get; set; }
        public Guid DocumentID { get; set; }
        public DateTime? CreatedDate { get; set; }
        public DateTime? UpdatedDate { get; set; }
        public bool IsCurrent { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Guid CategoryId { get; set; }
        public string Icon { get; set; }
        public Dictionary<int, DocumentContent> DocumentContents { get; set; }
        public IEnumerable<Guid> Connections{ get; set; }
        public string Profile { get; set; }
    }
}
