/*
 * Defines the per-plan settings record that PlanningDimension.ReadXml builds from Density,
 * EnumOrder, PerfOrder and ValidFor elements, storing each value through ValueString and SetData
 * under its property name. It also declares two relationship types.
 */
using EPMLib.Enums;
using RalroRex;
using RalroRex.Hyperion;

namespace EPM
{

    [CoreClassObject(ObjectCode = 53, IsComparable = true, IsSearchable = true)]
    public class PlanningDimensionSettings : xObject
    {
        /// <summary>
        /// Holds the plan name that ReadXml matches when it applies PerfOrder and ValidFor values.
        /// The accessor names get_Name and set_Name lose their four-character prefix, which gives
        /// the key Name.
        /// </summary>
        [CoreDefault(Order = 2, IsComparable = true, IsSearchable = true)]
        public string Name { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        #region Core Values

        /// <summary>
        /// Set from an EnumOrderN element according to this entry's position in the parent's
        /// Settings list, not by Name.
        /// </summary>
        [CoreDefault(Order = 3, IsComparable = true, IsSearchable = true)]
        public string EnumOrder { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [CoreDefault(Order = 4, IsComparable = true, IsSearchable = true)]
        public string PerfOrder { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [CoreDefault(Order = 5, IsComparable = true, IsSearchable = true)]
        public string IsValidForPlan { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        /// <summary>
        /// Taken from the text of the Density element that created this entry.
        /// </summary>
        [CoreDefault(Order = 6, IsComparable = true, IsSearchable = true)]
        public string Density { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        #endregion

    }

    /// <summary>
    /// The relationship type that PlanningDimension.PlanningDimensionSettings queries; it adds only
    /// a parameterless constructor.
    /// </summary>
    public class PlanningDimensionPlanningDimensionSettings : xRelationship
    {
        /* Do not modify below this line */
        public PlanningDimensionPlanningDimensionSettings() : base() { }
    }

    public class StandardDimensionDimensionPlanDetails : xRelationship
    {
        /* Do not modify below this line */
        public StandardDimensionDimensionPlanDetails() : base() { }
    }
}
