/*
 * Step is a plain XML-serialization class for a <step> element: its id, name, seq and type
 * attributes are kept as strings, and repeated <property> children are collected into one list.
 */
using System;
using System.Collections.Generic;
using RalroRex;
using System.Xml.Serialization;
using RalroRex.Hyperion;

namespace EPM
{
    [XmlRoot(ElementName="step")]
    public class Step
    {
        [XmlElement(ElementName="property")]
        public List<EPM.Property> Property { get; set; }
        [XmlAttribute(AttributeName="id")]
        public string Id { get; set; }
        [XmlAttribute(AttributeName="name")]
        public string Name { get; set; }
        [XmlAttribute(AttributeName="seq")]
        public string Seq { get; set; }
        [XmlAttribute(AttributeName="type")]
        public string Type { get; set; }
    }
}
