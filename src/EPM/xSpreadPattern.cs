/*
 * Maps a spreadPattern element, with its name, label and pattern children, onto a SpreadPattern
 * linked to its PlanningServer. SpreadPatterns wraps the spreadPatterns root.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using RalroRex;
using RalroRex.Hyperion;

namespace EPM
{
    [XmlRoot(ElementName = "spreadPattern")]
    [CoreClassObject(IsSearchable = true, IsComparable = true)]
    public class SpreadPattern : IXmlObject
    {
        public PlanningServer Parent
        {
            get
            {
                // Returns the source of the first PlanningServerSpreadPattern relationship to this
                // object, or null when it is not linked.
                xRelationship rel = Context.Relationships.GetFirstByTypes(typeof(PlanningServer), typeof(PlanningServerSpreadPattern), GetType(), ID);
                return (PlanningServer)rel?.Source;
            }
        }

        [NonSearchable]
        public PlanningServer Search => Parent;

        [XmlElement(ElementName = "name")]
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Name
        {
            // Each element is stored under its property name, not its element name: name goes
            // under Name and label under Label.
            get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }

        [XmlElement(ElementName = "label")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string Label
        {
            get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }

        [XmlElement(ElementName = "pattern")]
        [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public string Pattern
        {
            // The pattern text is kept whole as one string; nothing here splits or checks it.
            get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
    }

    [XmlRoot(ElementName = "spreadPatterns")]
    public class SpreadPatterns
    {
        /// <summary>
        /// This is a single object rather than a list, so the wrapper holds one spreadPattern.
        /// </summary>
        [RalroRex.Hyperion.FlattenXmlAttribute(false, (string)null, (string)null)]
        [XmlElement(ElementName = "spreadPattern")]
        public SpreadPattern SpreadPattern { get; set; }
    }
}
