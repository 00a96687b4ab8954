/*
 * Holds one name/value property element: its name attribute maps to Name and its text to Text, and
 * both are kept in the xObject store. IXmlObject supplies UniqueName, Order and flattening.
 */
using System;
using System.Collections.Generic;
using RalroRex;
using System.Xml.Serialization;
using RalroRex.Hyperion;
using System.Reflection;

namespace EPM
{
    [CoreClassObject(IsComparable = false, IsSearchable = true)]
    [XmlRoot(ElementName = "property")]
    public class CalculationManagerBusinessRuleProperty: IXmlObject
    {
        /// <summary>
        /// The key is the accessor name with set_ removed, so values are stored under Name and
        /// Text.
        /// </summary>
        [XmlAttribute(AttributeName = "name")]
        public string Name { get { return ValueString(); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlText]
        public string Text { get { return ValueString(); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
        {
            throw new NotImplementedException();
        }
    }
}
