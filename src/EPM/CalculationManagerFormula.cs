/*
 * Holds a formula element with its destination and expression children. Parent finds the owning
 * Component through a ComponentCalculationManagerFormula relationship. During flattening, the
 * FlattenXml marks make Destination and Expression candidates for links whose type names join this
 * class name with the child's type name.
 */
using System;
using System.Collections.Generic;
using RalroRex;
using RalroRex.Common;
using System.Xml.Serialization;
using RalroRex.Hyperion;
using EPM;

namespace EPM
{
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    [XmlRoot(ElementName = "formula")]
    public class CalculationManagerFormula :IXmlObject
    {
        public Component Parent
        {
            get
            {
                // Returns the Source of the first matching relationship, or null when this formula
                // has no such link.
                xRelationship relationship = Context.Relationships.GetFirstByTypes(typeof(Component), typeof(ComponentCalculationManagerFormula), GetType(), ID);
                return (Component)relationship?.Source;
            }
        }

        [FlattenXml(false, null, "Destination")]
        [XmlElement(ElementName = "destination")]
        public Destination Destination { get; set; }

        [FlattenXml(false, null, "Expression")]
        [XmlElement(ElementName = "expression")]
        public Expression Expression { get; set; }

        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
        {
            throw new NotImplementedException();
        }
    }
}
