/*
 * Test wraps a <test> element that holds a single <expression> child, which is bound to the
 * Expression property.
 */
using RalroRex;
using System.Xml.Serialization;
using RalroRex.Hyperion;

namespace EPM
{
    [XmlRoot(ElementName="test")]
    public class Test 
    {
        [XmlElement(ElementName="expression")]
        [RalroRex.Hyperion.FlattenXmlAttribute(ParentIsEmpty: false, Override = "Expression")]
        public EPM.Expression Expression { get; set; }

    }
}
