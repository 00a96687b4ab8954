/*
 * Reads text elements, each with value and id attributes, into Text objects linked to a
 * PlanningServer. Texts wraps the texts root as a list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using RalroRex;
using RalroRex.Hyperion;

namespace EPM
{
    [XmlRoot(ElementName = "text")]
    [CoreClassObject(IsSearchable = true, IsComparable = true)]
    public class Text : IXmlObject
    {
        public PlanningServer Parent
        {
            get
            {
                // Finds the parent through PlanningServerMappedText, and returns null when no such
                // relationship exists.
                xRelationship rel = Context.Relationships.GetFirstByTypes(typeof(PlanningServer), typeof(PlanningServerMappedText), GetType(), ID);
                return (PlanningServer)rel?.Source;
            }
        }

        [NonSearchable]
        public PlanningServer Search => Parent;

        /// <summary>
        /// The getter always returns Text, and the setter ignores its argument and stores Text
        /// under the key Name.
        /// </summary>
        [NonSearchable]
        public string Name { get => "Text"; set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), "Text"); }

        [XmlAttribute(AttributeName = "value")]
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string TextValue
        {
            // Held under the key TextValue, while the XML attribute is called value.
            get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }

        [XmlAttribute(AttributeName = "id")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string TextId
        {
            get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
    }

    [XmlRoot(ElementName = "texts")]
    public class Texts
    {
        /// <summary>
        /// Not initialized here, so the list is null until something assigns it.
        /// </summary>
        [XmlElement(ElementName = "text")]
        public List<Text> Text { get; set; }
    }
}
