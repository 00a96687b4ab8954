/*
 * Loop maps a <loop> XML element onto a data-model object. Its type and product attributes are
 * stored by name through ValueString and SetData, while nested property, statement and test
 * elements go into ordinary lists and a single Test. Parent finds the enclosing Statement through
 * a StatementLoop relationship, and Search returns that same object.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using RalroRex;
using RalroRex.Data_Model;
using RalroRex.Data_Model.Collections;
using RalroRex.Hyperion;

namespace EPM
{
    using Hyperion = RalroRex.Hyperion;
    [XmlRoot(ElementName="loop")] [CoreClassObject(IsComparable = true, IsSearchable = true )]
    public class Loop : IXmlObject
    {
        /// <summary>
        /// A constant name with no setter, so XmlSerializer skips it and nothing read from XML can
        /// change it.
        /// </summary>
        public string Name { get { return "Loop"; } }

        public Statement Parent
        {
            get
            {
                xRelationship rel = this.Context.Relationships.GetFirstByTypes(
                    sourceType: typeof(Statement),
                    relationshipType: typeof(StatementLoop),
                    targetType: this.GetType(),
                    senderObject: this.ID
                    );
                return (Statement)rel?.Source;
            }
        }

        [NonSearchable("")]
        public Statement Search
        {
            get
            {
                return Parent;
            }
        }

        /// <summary>
        /// XmlElement on a list writes each item as a repeated &lt;property&gt; child directly
        /// under &lt;loop&gt;, with no wrapping element around them.
        /// </summary>
        [Hyperion.FlattenXmlAttribute(ParentIsEmpty: false, Property = "Name")]
        [XmlElement(ElementName="property")]
        public List<CalculationManagerRuleProperty> CalculationManagerRuleProperty { get; set; }
        [Hyperion.FlattenXmlAttribute(ParentIsEmpty: false, Property = "Seq")]
        [XmlElement(ElementName="statement")]
        public List<EPM.Statement> Statements { get; set; }
        [Hyperion.FlattenXmlAttribute(ParentIsEmpty: true)]
        [XmlElement(ElementName="test")]
        public EPM.Test Test { get; set; }
        [XmlAttribute(AttributeName="product")] [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Product { get {return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4),value);}}
        /// <summary>
        /// The XML attribute is named "type", but the storage key comes from the property name, so
        /// the value is stored under "LoopType".
        /// </summary>
        [XmlAttribute(AttributeName="type")] [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string LoopType { get {return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4),value);}}
    }
}
