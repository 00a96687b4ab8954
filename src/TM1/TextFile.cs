/*
 * Holds a persisted, searchable object with a file path and a unique name, both kept in the base
 * keyed data store. Both properties are excluded from search, and FilePath is the only one marked
 * comparable, even though the class attribute sets comparison off.
 */
using System;
using System.Collections.Generic;
using RalroRex;

namespace TM1
{
    [CoreClassObject(PersistObject = true, IsComparable = false, IsSearchable = true)]
    public class TextFile : xObject
    {
        public TextFile() : base()
        {
          

        }

        [NonSearchable]
        [CoreDefault(IsComparable = true)]
        public string FilePath
        {
            get { return base.ValueString("FilePath"); }
            set { base.SetData("FilePath", value); }
        }
        [NonSearchable]
        public string UniqueName
        {
            get { return base.ValueString("UniqueName"); }
            set { base.SetData("UniqueName", value); }
        }

        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
        {
            throw new NotImplementedException();
        }
    }
}
