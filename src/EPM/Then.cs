/*
 * Then maps a <then> element whose repeated <statement> children deserialize into one list,
 * without any wrapping element.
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
    [XmlRoot(ElementName="then")]
    public class Then : IXmlObject
    {
        [XmlElement(ElementName="statement")]
        [Hyperion.FlattenXmlAttribute(ParentIsEmpty: false, Property = "Seq")]
        public List<EPM.Statement> Statement { get; set; }
    }
}
