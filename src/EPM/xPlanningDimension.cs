/*
 * Defines two children of a PlanningDimension, an alias entry and a settings record. Each stores
 * its values in the base object's data under the property name and finds its parent through the
 * relationship store. The empty xRelationship subclasses at the end are type markers passed to
 * those lookups, including the one DimensionPlanDetails uses.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using RalroRex;
using RalroRex.Hyperion;

namespace EPM
{
    [XmlRoot(ElementName = "Alias")]
    [CoreClassObject(IsSearchable = true, IsComparable = true)]
    public class Alias : IXmlObject
    {
        public PlanningDimension Parent
        {
            get
            {
                // Returns the PlanningDimension that is the source of the first
                // PlanningDimensionAlias relationship to this object's ID, or null.
                xRelationship rel = Context.Relationships.GetFirstByTypes(typeof(PlanningDimension), typeof(PlanningDimensionAlias), GetType(), ID);
                return (PlanningDimension)rel?.Source;
            }
        }

        [NonSearchable]
        public PlanningDimension Search => Parent;

        /// <summary>
        /// The name is a constant and is neither searchable nor comparable, so every alias shows as
        /// Alias and aliases differ only by Table.
        /// </summary>
        [CoreDefault(Order = 1, IsSearchable = false, IsComparable = false)]
		public string Name => "Alias";

		[XmlAttribute(AttributeName = "table")]
		[CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
		public string Table
		{
			// Read from the table attribute and stored under the key Table.
			get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
			set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
		}
    }

    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class PlanningDimensionSettings : IXmlObject
	{
		public PlanningDimension Parent
		{
			get
			{
				// The same lookup as for Alias, but through
				// PlanningDimensionPlanningDimensionSettings.
				xRelationship rel = Context.Relationships.GetFirstByTypes(typeof(PlanningDimension), typeof(PlanningDimensionPlanningDimensionSettings), GetType(), ID);
				return (PlanningDimension)rel?.Source;
			}
		}

        [NonSearchable]
        public PlanningDimension Search => Parent;

		[CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
		public string Name
		{
			get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
			set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
		}

		[CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
		public string Density
		{
			get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
			set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
		}

		[CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
		public string EnumOrder
		{
			get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
			set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
		}

		[CoreDefault(Order = 4, IsSearchable = true, IsComparable = true)]
		public string PerfOrder
		{
			get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
			set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
		}

		/// <summary>
		/// Stored as text like the other settings; nothing here converts it to a boolean.
		/// </summary>
		[CoreDefault(Order = 5, IsSearchable = true, IsComparable = true)]
		public string IsValidForPlan
		{
			get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
			set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
		}
    }

    /// <summary>
    /// These classes have no members; only the type itself is used to pick relationships.
    /// </summary>
    public class PlanningDimensionPlanningDimensionSettings : xRelationship { }
    public class PlanningDimensionAlias : xRelationship { }
    public class StandardDimensionDimensionPlanDetails : xRelationship { }
}
