/*
 * Plain XML-serialization class for one <variable_reference> element: id and name attributes, plus
 * repeated <property> children gathered into a list.
 */
using System.Collections.Generic;
using RalroRex;
using System.Xml.Serialization;
using RalroRex.Hyperion;

namespace EPM
{
    [XmlRoot(ElementName="variable_reference")]
    public class VariableReference 
    {
        [XmlElement(ElementName="property")]
        public List<EPM.Property> Property { get; set; }
        [XmlAttribute(AttributeName="id")]
        public string Id { get; set; }
        [XmlAttribute(AttributeName="name")]
        public string Name { get; set; }
    }
}
