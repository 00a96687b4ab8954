/*
 * Holds one plan's settings for a standard dimension. Each value is stored in the base object's
 * data under its property name, and the owning dimension is found through the relationship store.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using RalroRex;
using RalroRex.Hyperion;

namespace EPM
{
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class DimensionPlanDetails : xObject
    {
        public StandardDimension Parent
        {
            get
            {
                // Finds the first relationship that links a StandardDimension to this object's ID
                // through StandardDimensionDimensionPlanDetails, and returns null when there is
                // none.
                xRelationship rel = Context.Relationships.GetFirstByTypes(typeof(StandardDimension), typeof(StandardDimensionDimensionPlanDetails), GetType(), ID);
                return (StandardDimension)rel?.Source;
            }
        }

        /// <summary>
        /// Exposes the same parent for search, while keeping it out of searchable values itself.
        /// </summary>
        [NonSearchable]
        public StandardDimension Search => Parent;

		/// <summary>
		/// Unlike the other values, Order is held in an ordinary property rather than in the stored
		/// data, and it has no CoreDefault.
		/// </summary>
		public int Order { get; set; }

		[CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string Plan
        {
			// The accessor names are get_Plan and set_Plan, so dropping the first four characters
			// gives the key Plan. Renaming a property therefore changes its storage key.
			get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
			set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }

		[CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
		public bool PlanType
		{
			// The value is read and written as a boolean under the key PlanType.
			get => ValueBoolean(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
			set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
		}

		[CoreDefault(Order = 4, IsSearchable = true, IsComparable = true)]
        public string Aggregation
        {
            get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }

		[CoreDefault(Order = 5, IsSearchable = true, IsComparable = true)]
		public string DataStorage
		{
			get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
			set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
		}

		[CoreDefault(Order = 6, IsSearchable = true, IsComparable = true)]
		public string Formula
		{
			get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
			set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
		}
    }
}
