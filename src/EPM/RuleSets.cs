/*
 * Root <rulesets> element whose repeated <ruleset> children deserialize straight into one list,
 * with no wrapping element between them.
 */
using System.Collections.Generic;
using RalroRex;
using System.Xml.Serialization;
using RalroRex.Hyperion;

namespace EPM
{
    using Hyperion = RalroRex.Hyperion;
    [XmlRoot(ElementName="rulesets")]
    public class RuleSets
    {
        [Hyperion.FlattenXmlAttribute(ParentIsEmpty: false, Property = "id")]
        [XmlElement(ElementName="ruleset")]
        public List<EPM.RuleSet> Ruleset { get; set; }
    }
}
