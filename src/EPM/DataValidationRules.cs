/*
 * DataValidationRules is a plain XML wrapper holding one dataValidationRulesOptions element. The
 * options class is the IXmlObject: it stores three form-level validation flags as strings, under
 * keys equal to their property names. Its Parent finds the owning PlanningForm through a
 * PlanningFormDataValidationRulesOptions relationship. The wrapper is never the relationship
 * source, so Parent skips over it.
 */
using RalroRex;
using System.Xml.Serialization;
using RalroRex.Hyperion;

namespace EPM
{
    /// <summary>
    /// Not an IXmlObject, so it has no Context, Parent or stored values of its own.
    /// </summary>
    [XmlRoot(ElementName = "dataValidationRules")]
    public class DataValidationRules
    {
        [FlattenXml(false, null, null, Override = "DataValidationRulesOptions")]
        [XmlElement(ElementName = "dataValidationRulesOptions")]
        public DataValidationRulesOptions DataValidationRulesOptions { get; set; }
    }

    [CoreClassObject(IsComparable = true)]
    public class DataValidationRulesDataValidationRulesOptions : xRelationship
    {
    }

    [XmlRoot(ElementName = "dataValidationRulesOptions")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class DataValidationRulesOptions : IXmlObject
    {
        [CoreDefault(Order = 1, IsSearchable = false, IsComparable = false)]
        public string Name => "Data Validation Rules Options";
        public PlanningForm Parent
        {
            get
            {
                // Returns null when no relationship links this options object to a form.
                xRelationship relationship = Context.Relationships.GetFirstByTypes(typeof(PlanningForm), typeof(PlanningFormDataValidationRulesOptions), GetType(), ID);

                return (PlanningForm)relationship?.Source;

            }
        }

    	[NonSearchable("")]
		public PlanningForm Search => Parent;

        /// <summary>
        /// These element names are capitalized exactly like the properties, unlike the camel-case
        /// names in the other EPM classes, so the XML must match that case.
        /// </summary>
        [XmlElement(ElementName = "RunValidationsAsLoggedInUser")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string RunValidationsAsLoggedInUser
        {
            // The flags are kept as strings; no conversion to bool happens here.
            get => ValueString(nameof(RunValidationsAsLoggedInUser))			;
            set => SetData(nameof(RunValidationsAsLoggedInUser), value);
        }

        [XmlElement(ElementName = "ValidateOnlyForPagesWithBlocks")]
        [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public string ValidateOnlyForPagesWithBlocks
        {
            get => ValueString(nameof(ValidateOnlyForPagesWithBlocks))			;
            set => SetData(nameof(ValidateOnlyForPagesWithBlocks), value);
        }

        [XmlElement(ElementName = "ValidateOnlyForUsersWithAccessToForm")]
        [CoreDefault(Order = 4, IsSearchable = true, IsComparable = true)]
        public string ValidateOnlyForUsersWithAccessToForm
        {
            get => ValueString(nameof(ValidateOnlyForUsersWithAccessToForm))			;
            set => SetData(nameof(ValidateOnlyForUsersWithAccessToForm), value);
        }
    }
}
