/*
 * Value record for one side of a comparison: identity, parent link, type, name, file details, raw
 * content, modification date and hash values.
 */
using System;

namespace DordaTix.Deployment
{
    public struct CompareObject
    {
        public Guid ID;
        public Guid? ParentID;
        public string ObjectType;
        public string ObjectName;
        [NonSerialized]
        public string ObjectFullFileName;
        public string ObjectFileName;
[NonSerialized]
        public string RawContent;
        public DateTime? LastModifiedDate;
        /// <summary>
        /// HashValue is marked NonSerialized, unlike RelHashValue below it.
        /// </summary>
        [NonSerialized]
        public ulong HashValue;
        public ulong RelHashValue;
        public string ConnectionType;
        public bool SourceQDPackage;
        public string ObjectFileSize;

    }
}
