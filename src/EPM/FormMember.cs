/*
 * Represents a named form member with a visibility flag, which can belong to either a FormFunction
 * or a FormDimension. Both values are stored under keys equal to their property names.
 */
using RalroRex;
using System.Xml.Serialization;

namespace EPM
{
    [XmlRoot(ElementName = "member")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class FormMember : IXmlObject
    {
        [XmlAttribute(AttributeName = "name")]
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Name
        {
            // The key "Name" comes from the accessor name "get_Name" with its four-character
            // prefix removed.
            get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4))			;
            set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
        public xObject Parent
        {
            get
            {
                // FormFunction is checked first, and the FormDimension lookup runs only if that
                // returns null. Parent is null when neither link exists.
                xRelationship relationship =
                 Context.Relationships.GetFirstByTypes(typeof(FormFunction), typeof(FormFunctionFormMember), GetType(), ID) ??
                 Context.Relationships.GetFirstByTypes(typeof(FormDimension), typeof(FormDimensionFormMember), GetType(), ID);
                 return relationship?.Source;
            }
        }

		[NonSearchable("")]
		public xObject Search => Parent;

        [XmlAttribute(AttributeName = "visible")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string Visible
        {
            get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4))			;
            set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
    }
}
