/*
 * Script maps a <script> element onto a data-model object, storing its text content and its type
 * attribute by property name. Parent finds the owner by trying a ComponentScript link from a
 * Component first, then a CalculationManagerRuleScript link from a CalculationManagerRule; Search
 * returns the same result.
 */
using System.Collections.Generic;
using RalroRex;
using RalroRex.Data_Model;
using RalroRex.Data_Model.Collections;
using System.Xml.Serialization;
using RalroRex.Hyperion;

namespace EPM
{
    [XmlRoot(ElementName="script")] [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class Script : IXmlObject
    {

        public xObject Parent
        {
            get
            {
                xRelationship rel = this.Context.Relationships.GetFirstByTypes(
                sourceType: typeof(Component),
                relationshipType: typeof(ComponentScript),
                targetType: this.GetType(),
                senderObject: this.ID
                );
                // Runs only when no Component link was found, so a Component owner takes
                // precedence over a rule; if both are missing, Parent is null.
                if (rel == null) rel = this.Context.Relationships.GetFirstByTypes(
                sourceType: typeof(CalculationManagerRule),
                relationshipType: typeof(CalculationManagerRuleScript),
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

        /// <summary>
        /// XmlText binds the element's character content, so the script body is stored under the
        /// key "Text".
        /// </summary>
        [XmlText]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string Text { get {return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4),value);}}
        [XmlAttribute(AttributeName="type")] [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public string ScriptType { get {return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4),value);}}


    }
}
