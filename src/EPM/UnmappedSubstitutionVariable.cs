/*
 * Reads XML laid out as a java element holding one object, whose void children each pair a
 * property attribute with a string value, and turns it into a SubstitutionVariable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace EPM
{
    [XmlRoot(ElementName = "void")]
    public class Void
    {
        [XmlElement(ElementName = "string")]
        public string String { get; set; }

        [XmlAttribute(AttributeName = "property")]
        public string Property { get; set; }

        public Void()
        {
        }
    }

    [XmlRoot(ElementName = "object")]
    public class Object
    {
        [XmlElement(ElementName = "void")] public List<Void> Void { get; set; }

        [XmlAttribute(AttributeName = "class")]
        public string Class { get; set; }

        public Object()
        {
        }
    }

    [XmlRoot(ElementName = "java")]
    public class UnmappedSubstitutionVariable
    {
        [XmlElement(ElementName = "object")] public Object Object { get; set; }

        [XmlAttribute(AttributeName = "version")]
        public string Version { get; set; }

        [XmlAttribute(AttributeName = "class")]
        public string Class { get; set; }

        /// <summary>
        /// Takes the string of the first void whose property is varName as Name, and of the first
        /// whose property is varValue as VariableValue. For example, property varName with string
        /// CurYear gives Name CurYear. First throws InvalidOperationException if either entry is
        /// absent, and later duplicates are ignored.
        /// </summary>
        public SubstitutionVariable MapToVariable() =>
            new SubstitutionVariable()
            {
                Name = Object.Void.First(x => x.Property == "varName").String,
                VariableValue = Object.Void.First(x => x.Property == "varValue").String
            };
    }
}
