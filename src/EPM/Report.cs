/*
 * Describes a report that belongs to a Database, with a unique name, description and contents
 * stored under literal keys. Parent finds the owning database through a DatabaseReport
 * relationship in the shared Context, and Search exposes the same object.
 */
using System;
using System.Collections.Generic;
using RalroRex;
using EPM;
using System.Xml.Serialization;

namespace EPM
{
        [CoreClassObject(IsComparable = true, IsSearchable = true)]
        public class Report : xObject
        {

            /// <summary>
            /// Looks the relationship up by Database, DatabaseReport, this object's type and ID,
            /// then returns its Source. It gives null when none is found, and the explicit cast
            /// throws if the Source is not a Database.
            /// </summary>
            public Database Parent { get { xRelationship child = Context.Relationships.GetFirstByTypes(typeof(Database), typeof(DatabaseReport), GetType(), ID); return (Database)child?.Source; } }

            [NonSearchable("")]
            public Database Search { get => Parent; }

            public override string UniqueName { get { return ValueString("UniqueName"); } set { SetData("UniqueName", value); } }

            public string Description { get { return ValueString("Description"); } set { SetData("Description", value); } }

            public string Contents { get { return ValueString("Contents"); } set { SetData("Contents", value); } }


            public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules() { throw new NotImplementedException(); }



        }
}
