/*
 * RuleSet is a plain XML-serialization class for a <ruleset> element. Its id, name and product
 * attributes sit in ordinary auto-properties rather than the named data store, and repeated <step>
 * children collect into one list next to a single variable_references element.
 */
using System.Collections.Generic;
using RalroRex;
using RalroRex.Data_Model;
using RalroRex.Data_Model.Collections;
using System.Xml.Serialization;
using RalroRex.Hyperion;

namespace EPM
{
    using Hyperion = RalroRex.Hyperion;
    [XmlRoot(ElementName="ruleset")]
    [Hyperion.FlattenXmlAttribute(ParentIsEmpty: false, Property = "id")]
    public class RuleSet
    {
        [XmlElement(ElementName="variable_references")]
        public EPM.VariableReferences VariableReferences { get; set; }
        [XmlElement(ElementName="step")]
        public List<EPM.Step> Step { get; set; }
        [XmlAttribute(AttributeName="id")]
        public string Id { get; set; }
        [XmlAttribute(AttributeName="name")]
        public string Name { get; set; }
        [XmlAttribute(AttributeName="product")]
        public string Product { get; set; }
    }
}
