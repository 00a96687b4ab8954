/*
 * Describes one member entity: name, unique name, MemberType, ordinal, placeholder flag, double
 * weight and string attributes. Each related entity (hierarchy, level, element, parent, children,
 * localized attributes) is typed as a sequence, so single relations such as Parent are collections
 * too. These properties are null until something assigns them.
 */
using System.Collections.Generic;
using Integration.Services.Api.Elements;
using Integration.Services.Api.Hierachies;
using Integration.Services.Api.Levels;
using Integration.Services.Api.Localisations;

namespace Integration.Services.Api.Members
{
    public class Member : OData
    {
        public string Name { get; set; }

        public string UniqueName { get; set; }

        public MemberType Type { get; set; }

        public int Ordinal { get; set; }

        public bool IsPlaceholder { get; set; }

        public double Weight { get; set; }

        public Dictionary<string, string> Attributes { get; set; }

        public IEnumerable<Hierarchy> Hierarchy { get; set; }

        public IEnumerable<Level> Level { get; set; }

        public IEnumerable<Element> Element { get; set; }

        public IEnumerable<Member> Parent { get; set; }

        public IEnumerable<Member> Children { get; set; }

        public IEnumerable<LocalizedAttributes> LocalizedAttributes { get; set; }
    }
}
