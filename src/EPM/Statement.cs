/*
 * Statement maps a <statement> element onto a data-model object that can sit under a
 * CalculationManagerRule or under a Loop. Its kind, name, seq and type attributes are stored by
 * property name, while a nested component, loops and an if block become plain properties. Parent
 * resolves the owner, and Search returns that same object.
 */
using System;
using System.Collections.Generic;
using RalroRex;
using RalroRex.Data_Model;
using RalroRex.Data_Model.Collections;
using System.Xml.Serialization;
using RalroRex.Hyperion;

namespace EPM
{
    using Hyperion = RalroRex.Hyperion;
    [XmlRoot(ElementName="statement")] [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class Statement : IXmlObject
    {
        public xObject Parent
        {
            get
            {
                // The ?? fallback queries LoopStatement only when no
                // CalculationManagerRuleStatement link matches, so a rule owner wins over a Loop;
                // if neither exists, rel is null and Parent returns null. Loop.Parent points back
                // to a Statement, so nested statements can be walked upward by alternating these
                // two lookups.
                xRelationship rel = this.Context.Relationships.GetFirstByTypes(
                    sourceType: typeof(CalculationManagerRule),
                    relationshipType: typeof(CalculationManagerRuleStatement),
                    targetType: this.GetType(),
                    senderObject: this.ID
                    ) ?? this.Context.Relationships.GetFirstByTypes(
                    sourceType: typeof(Loop),
                    relationshipType: typeof(LoopStatement),
                    targetType: this.GetType(),
                    senderObject: this.ID
                    );
                return rel?.Source;
            }
        }

        [NonSearchable("")]
        public xObject Search
        {
            get
            {
                return Parent;
            }
        }
        [XmlElement(ElementName="component")]
        [Hyperion.FlattenXmlAttribute(ParentIsEmpty: false, Property = "ComponentId")]
        public EPM.Component Component { get; set; }
        /// <summary>
        /// Repeated &lt;loop&gt; children are gathered directly into this list, without a wrapping
        /// element.
        /// </summary>
        [XmlElement(ElementName = "loop")]
        [Hyperion.FlattenXmlAttribute(ParentIsEmpty: false, Override = "Loop")]
        public List<EPM.Loop> Loops { get; set; }
        /// <summary>
        /// Only one &lt;if&gt; element maps here, because the property is a single object and not a
        /// list.
        /// </summary>
        [XmlElement(ElementName="if")]
        [Hyperion.FlattenXmlAttribute(ParentIsEmpty: false, Override = "If")]
        public EPM.If If { get; set; }
        [XmlAttribute(AttributeName="kind")] [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Kind { get {return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4),value);}}
        [XmlAttribute(AttributeName="name")] [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string Name { get {return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4),value);}}
        /// <summary>
        /// Seq is stored as a string, so any ordering by it compares text: "10" sorts before "9".
        /// </summary>
        [XmlAttribute(AttributeName="seq")] [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public string Seq { get {return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4),value);}}
        [XmlAttribute(AttributeName="type")] [CoreDefault(Order = 4, IsSearchable = true, IsComparable = true)]
        public string Type { get {return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4),value);}}
    }
}
