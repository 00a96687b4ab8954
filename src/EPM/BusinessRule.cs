/*
 * Represents one business rule attached to a planning form, with all six fields mapped as XML
 * attributes. Each field is kept through ValueString and SetData under a key equal to its property
 * name. Parent resolves the owning PlanningForm through a PlanningFormBusinessRule relationship in
 * Context. BusinessRules wraps the list of rule elements, and BusinessRulesBusinessRule is a
 * relationship type with no members.
 */
using RalroRex;
using System.Collections.Generic;
using System.Xml.Serialization;
using RalroRex.Hyperion;

namespace EPM
{
    [XmlRoot(ElementName = "businessRule")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class BusinessRule : IXmlObject
    {
        public PlanningForm Parent
        {
            get
            {
                // The lookup is keyed by source type, relationship type, this object's runtime
                // type and its ID. When nothing matches, the null result passes through the cast
                // as null.
                xRelationship relationship = Context.Relationships.GetFirstByTypes(typeof(PlanningForm), typeof(PlanningFormBusinessRule), GetType(), ID);

                // The cast expects the source to be a PlanningForm, because this relationship type
                // is tied to that source type.
                return (PlanningForm)relationship?.Source;

            }
        }

    	[NonSearchable("")]
		public PlanningForm Search => Parent;

        [XmlAttribute(AttributeName = "calcType")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string CalcType
        {
            // The accessor name "get_CalcType" minus its prefix gives "CalcType", the same key the
            // setter derives from "set_CalcType".
            get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4))			;
            set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }

        /// <summary>
        /// The Order numbers do not follow declaration order: Name is 1 although it is declared
        /// after CalcType, which is 2.
        /// </summary>
        [XmlAttribute(AttributeName = "name")]
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Name
        {
            get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4))			;
            set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }

        /// <summary>
        /// The XML attribute names are camel case ("planType"), while the stored keys are the
        /// property names ("PlanType").
        /// </summary>
        [XmlAttribute(AttributeName = "planType")]
        [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public string PlanType
        {
            get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4))			;
            set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }

        [XmlAttribute(AttributeName = "runOnSave")]
        [CoreDefault(Order = 4, IsSearchable = true, IsComparable = true)]
        public string RunOnSave
        {
            get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4))			;
            set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }

        [XmlAttribute(AttributeName = "hidePrompt")]
        [CoreDefault(Order = 5, IsSearchable = true, IsComparable = true)]
        public string HidePrompt
        {
            get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4))			;
            set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }

        [XmlAttribute(AttributeName = "useMRU")]
        [CoreDefault(Order = 6, IsSearchable = true, IsComparable = true)]
        public string UseMRU
        {
            get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4))			;
            set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
    }
    [XmlRoot(ElementName = "businessRules")]
    public class BusinessRules
    {
        /// <summary>
        /// Property = "Name" refers to BusinessRule.Name by string, so the two must be renamed
        /// together.
        /// </summary>
        [FlattenXml(false, null, null, Property = "Name")]
        [XmlElement(ElementName = "businessRule")]
        public List<BusinessRule> BusinessRule { get; set; }
    }

    [CoreClassObject(IsComparable = true)]
    public class BusinessRulesBusinessRule : xRelationship
    {
    }
}
