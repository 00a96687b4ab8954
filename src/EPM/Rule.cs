using System;
using System.Collections.Generic;
using RalroRex;
using EPM;
using System.Xml.Serialization;

namespace EPM
{
    /// <summary>
    /// Describes a rule owned by a Database, holding a unique name, description and checksum under
    /// literal keys. Parent locates the owner through a DatabaseRule relationship in the shared
    /// Context.
    /// </summary>
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class Rule : xObject
    {

        /// <summary>
        /// Same lookup as Report.Parent but keyed on DatabaseRule. It yields null when no match
        /// exists and throws on a Source that is not a Database.
        /// </summary>
        public Database Parent { get { xRelationship child = Context.Relationships.GetFirstByTypes(typeof(Database), typeof(DatabaseRule), GetType(), ID); return (Database)child?.Source; } }

        [NonSearchable("")]
        public Database Search { get => Parent; }

        public override string UniqueName { get { return ValueString("UniqueName"); } set { SetData("UniqueName", value); } }

        public string Description { get { return ValueString("Description"); } set { SetData("Description", value); } }

        /// <summary>
        /// Stored as text under the literal key Checksum.
        /// </summary>
        public string Checksum { get { return ValueString("Checksum"); } set { SetData("Checksum", value); } }


        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules() { throw new NotImplementedException(); }

    }
}
