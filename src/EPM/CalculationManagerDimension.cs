/*
 * Holds one dimension entry of a statement: Name and Seq from its attributes, plus an expression
 * child. Parent finds the owning Statement through a StatementComponent relationship.
 * CalculationManagerDimensionExpression reads the linked expression back from Context rather than
 * from the deserialized property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using RalroRex;
using RalroRex.Common;
using RalroRex.Hyperion;

namespace EPM
{
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    [XmlRoot(ElementName = "dimension")]
    public class CalculationManagerDimension : IXmlObject
    {
        public Statement Parent
        {
            get
            {
                xRelationship relationship = Context.Relationships.GetFirstByTypes(typeof(Statement), typeof(StatementComponent), GetType(), ID);
                return (Statement)relationship?.Source;
            }
        }

        [NonSearchable("")]
        public Statement Search { get => Parent; }

        [NonSearchable("")]
        [FlattenXml(false, Override = "Expression")]
        [XmlElement(ElementName = "expression")]
        public Expression Expression { get; set; }

        /// <summary>
        /// Unlike Expression, which holds the deserialized child, this returns the Target of the
        /// first CalculationManagerDimensionExpression relationship for this ID. It is null when no
        /// such relationship has been added, for example before flattening has run.
        /// </summary>
        public Expression CalculationManagerDimensionExpression { get { return Context.Relationships.GetByTypes(typeof(CalculationManagerDimensionExpression), GetType(), typeof(Expression), ID).Select(x=>x.Target).Cast<Expression>().FirstOrDefault(); }}

        [XmlAttribute(AttributeName = "name")]
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Name { get { return ValueString(); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// Kept as the attribute's text; it is never parsed as a number here.
        /// </summary>
        [XmlAttribute(AttributeName = "seq")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string Seq { get { return ValueString(); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
        {
            throw new NotImplementedException();
        }
    }
}
