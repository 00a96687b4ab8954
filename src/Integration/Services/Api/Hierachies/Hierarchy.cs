using Integration.Services.Api.Attribute;
using Integration.Services.Api.Dimensions;
using Integration.Services.Api.Edges;
using Integration.Services.Api.Elements;
using Integration.Services.Api.Levels;
using Integration.Services.Api.Localisations;
using Integration.Services.Api.Members;
using Integration.Services.Api.Subsets;
using RestSharp.Deserializers;
using System.Collections.Generic;

namespace Integration.Services.Api.Hierachies
{
    public class Hierarchy : OData
    {
        /// <summary>
        /// The Hierarchy name in the "0:Product" format.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// A combined value of its containing dimension name and its own name with colon. 
        /// </summary>
        public string UniqueName { get; set; }

        /// <summary>
        /// The total count of grandtotal (dimension total), consolidated members and base members.
        /// </summary>
        public int Cardinality { get; set; }

        /// <summary>
        /// he structure property indicates whether the hierarchy has a simple or ragged structure. 
        /// (That is, a structure in which all leaf members are on the same level.)
        /// 1 = simple hierarchy
        /// 2 = ragged hierarchy
        /// </summary>
        public int Structure { get; set; }

        /// <summary>
        /// Indicates whether the hierarchy is visible or not.
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// A dictionary of attributes that describes this object.
        /// </summary>
        public Dictionary<string, string> Attributes { get; set; }

        /// <summary>
        /// Returns the dimension that this hierarchy belongs to. Best fetched via $expand.
        /// </summary>
        public IEnumerable<Dimension> Dimension { get; set; }

        /// <summary>
        /// Get a reference to all elements in this hierarchy.
        /// </summary>
        [DeserializeAs(Name = "Elements@odata.count")]
        public int ElementCount { get; set; }
        /// <summary>
        /// Returning false keeps this count out of serialized request bodies, since the server
        /// provides it as an annotation only.
        /// </summary>
        public bool ShouldSerializeElementCount() { return false; }

        /// <summary>
        /// Returns a reference to all elements in this dimension. Best fetched via $expand.
        /// </summary>
        public IEnumerable<Element> Elements { get; set; }

        /// <summary>
        /// Returns a reference to all edges in this dimension. Best fetched via $expand.
        /// </summary>
        public IEnumerable<Edge> Edges { get; set; }

        /// <summary>
        /// Get a refenece to all subsets in this hierarchy.
        /// </summary>
        [DeserializeAs(Name = "Subsets@odata.count")]
        public int SubsetCount { get; set; }
        /// <summary>
        /// Keeps this annotation-only count out of serialized requests.
        /// </summary>
        public bool ShouldSerializeSubsetCount() { return false; }

        /// <summary>
        /// Returns a reference to all subsets in this hierarchy. Best fetched via $expand.
        /// </summary>
        public IEnumerable<Subset> Subsets { get; set; }

        /// <summary>
        /// Returns a reference to the private subsets in this hierarchy. Best fetched via $expand.
        /// </summary>
        public IEnumerable<Subset> PrivateSubsets { get; set; }

        /// <summary>
        /// Returns a reference to the session subsets in this hierarchy. Best fetched via $expand.
        /// </summary>
        public IEnumerable<Subset> SessionSubsets { get; set; }

        /// <summary>
        /// Returns a reference to all members in this hierarchy.
        /// </summary>
        [DeserializeAs(Name = "Members@odata.count")]
        public int MemberCount { get; set; }
        /// <summary>
        /// Keeps this annotation-only count out of serialized requests.
        /// </summary>
        public bool ShouldSerializeMemberCount() { return false; }

        /// <summary>
        /// Returns a reference to the default members in this hierarchy. Best fetched via $expand.
        /// </summary>
        public IEnumerable<Member> Members { get; set; }

        /// <summary>
        /// an API serializable reference to all members of the hierarchy. Equal to ?$expand=Members
        /// </summary>
        public IEnumerable<Member> AllMembers { get; set; }

        /// <summary>
        /// an API serializable reference to all members of the hierarchy. Equal to ?$expand=DefaultMember
        /// </summary>
        public IEnumerable<Member> DefaultMember { get; set; }

        /// <summary>
        /// Returns a reference to all levels in this hierarchy. Best fetched via $expand.
        /// </summary>
        public IEnumerable<Level> Levels { get; set; }

        /// <summary>
        /// A dictionary of attributes that describes this object.
        /// </summary>
        public IEnumerable<LocalizedAttributes> LocalizedAttributes { get; set; }

        /// <summary>
        /// properties of the Attributes dimension governing edge attributes in this hierarchy 
        /// </summary>
        public IEnumerable<AttributeDefinition> ElementAttributes { get; set; }

        /// <summary>
        /// properties of the Attributes dimension governing subset attributes in this hierarchy
        /// </summary>
        public IEnumerable<AttributeDefinition> SubsetAttributes { get; set; }

    }
}
