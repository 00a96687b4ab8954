/*
 * Reads a rules element into a list with one CalculationManagerRule per rule child.
 */
using System.Collections.Generic;
using RalroRex;
using System.Xml.Serialization;
using RalroRex.Hyperion;

namespace EPM
{
    using Hyperion = RalroRex.Hyperion;
    /// <summary>
    /// The list carries XmlElement, not XmlArray, so rule elements sit directly under rules.
    /// </summary>
    [XmlRoot(ElementName="rules")]
    public class Rules
    {
        /// <summary>
        /// Rules are flattened and keyed by CalculationManagerRuleId.
        /// </summary>
        [Hyperion.FlattenXmlAttribute(ParentIsEmpty: false, Property = "CalculationManagerRuleId")]
        [XmlElement(ElementName="rule")]
        public List<EPM.CalculationManagerRule> CalculationManagerRule { get; set; }
    }
}
