using Integration.Services.Api.Hierachies;
using Integration.Services.Api.Members;
using RestSharp.Deserializers;
using System.Collections.Generic;

namespace Integration.Services.Api.Levels
{
    /// <summary>
    /// Hierarchy level; Type is a bit value where anything above 256 marks the level invalid, and
    /// Number 0 is the leaf level.
    /// </summary>
    public class Level : OData
    {
        /// <summary>
        /// A number identifying a level in a hierarchy. 
        /// Level 0 is the leaf level, and increasing numbers are further consolidations of level 0.
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// The level name. 
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The level Unique Name. 
        /// </summary>
        public string UniqueName { get; set; }

        /// <summary>
        /// The count of members. 
        /// </summary>
        public int Cardinality { get; set; }

        /// <summary>
        /// he type of a Level is an integer with the following defined values:
        /// 1 = repeating (a level that does not have unique names for each member)
        /// 2 = string
        /// 4 = long integer 
        /// 8 = short integer 
        /// 16 = real numeric
        /// 32 = 
        /// 64 = date 
        /// 128 = time
        /// 256 = 
        /// Any value greater than 256 signifies that the level is invalid.
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// Navigation link to the parent hierarchy.
        /// </summary>
        public IEnumerable<Hierarchy> Hierarchy { get; set; }

        /// <summary>
        /// Navigation link to the consolidation if applicable.
        /// </summary>
        public IEnumerable<Member> Members { get; set; }
    }
}
