/*
 * Models one member of a planning dimension hierarchy. It has about thirty attribute properties
 * and several lists computed from relationships in the shared Context. Most attribute accessors
 * build their storage key at run time from the name of the accessor method, so the key always
 * follows the property name. Parent resolves either a PlanningDimension owner or a parent
 * StandardDimension. ChildMembers, StandardDimensionSettings and ObjectLevelSecurity each query
 * Context.Relationships afresh on every read. PlanDetails is an ordinary list created in the
 * constructor and is independent of those queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Xml.Serialization;
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class StandardDimension : xObject
    {
        /// <summary>
        /// The constructor exists to give PlanDetails an empty list, so callers can add to it
        /// without a null check.
        /// </summary>
        public StandardDimension()
        {
            PlanDetails = new List<DimensionPlanDetails>();
        }

        /// <summary>
        /// First looks for a PlanningDimensionStandardDimension relationship in
        /// Context.Relationships, searched with PlanningDimension, this object's type and its ID.
        /// </summary>
        public xObject Parent { get { xRelationship child = Context.Relationships.GetFirstByTypes(typeof(PlanningDimension), typeof(PlanningDimensionStandardDimension), GetType(), ID);

                // Used only when the first lookup finds nothing. It scans this object's own
                // Relationships, not the Context, for the first StandardDimensionChild whose
                // TargetID equals this ID, which makes the parent another member. The ?? operator
                // keeps a match from the first lookup.
                child = child ?? Relationships.OfType<StandardDimensionChild>().Where(x => x.TargetID.Equals(this.ID)).FirstOrDefault();

                // Returns the Source of whichever relationship matched, or null when neither
                // lookup did; the result is typed xObject because it may be either owner kind.
                return child?.Source; } }

        [NonSearchable("")]
        public xObject Search { get => Parent; }
        /// <summary>
        /// Collects the Target of every StandardDimensionChild relationship from this member and
        /// casts each one to StandardDimension; Cast throws if a target has another type. ToList
        /// builds a new list on each read, so adding to or removing from it changes no
        /// relationships. An empty list means no children.
        /// </summary>
        public List<StandardDimension> ChildMembers { get { return Context.Relationships.GetByTypes(typeof(StandardDimensionChild), this.GetType(), typeof(StandardDimension), ID).Select(x => x.Target).Cast<StandardDimension>().ToList(); } }

        /// <summary>
        /// Built the same way from StandardDimensionDimensionPlanDetails relationships. It is
        /// recomputed on each read and is separate from the PlanDetails property below.
        /// </summary>
        public List<DimensionPlanDetails> StandardDimensionSettings { get { return Context.Relationships.GetByTypes(typeof(StandardDimensionDimensionPlanDetails), this.GetType(), typeof(DimensionPlanDetails), ID).Select(x => x.Target).Cast<DimensionPlanDetails>().ToList(); } }

        /// <summary>
        /// XmlIgnore keeps the XmlSerializer from writing this computed list; it still queries
        /// ObjectLevelSecurityRelationship targets on every read.
        /// </summary>
        [XmlIgnore]
        public List<ObjectLevelSecurity> ObjectLevelSecurity { get { return Context.Relationships.GetByTypes(typeof(ObjectLevelSecurityRelationship), this.GetType(), typeof(ObjectLevelSecurity), ID).Select(x => x.Target).Cast<ObjectLevelSecurity>().ToList(); } }

        /// <summary>
        /// The key comes from the accessor's own method name with its first four characters
        /// removed. In the getter, get_Account becomes Account; in the setter, set_Account also
        /// becomes Account. Both sides therefore agree, and renaming the property renames the key.
        /// Order numbering in this class starts at 2.
        /// </summary>
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string Account { get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public string StandardDimensionParent { get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [CoreDefault(Order = 4, IsSearchable = true, IsComparable = true)]
        public string Alias { get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        /// <summary>
        /// Uses the same name-derived key but reads through ValueBoolean because the property is
        /// bool.
        /// </summary>
        [CoreDefault(Order = 5, IsSearchable = true, IsComparable = true)]
        public bool ValidForConsolidations { get { return ValueBoolean(MethodBase.GetCurrentMethod().Name.Remove(0,4)); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0,4), value); } }

        [CoreDefault(Order = 6, IsSearchable = true, IsComparable = true)]
        public string DataStorage { get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [CoreDefault(Order = 7, IsSearchable = true, IsComparable = true)]
        public bool TwoPassCalculation { get { return ValueBoolean(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [CoreDefault(Order = 8, IsSearchable = true, IsComparable = true)]
        public string Scale { get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [CoreDefault(Order = 9, IsSearchable = true, IsComparable = true)]
        public string TriangulationCurrency { get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [CoreDefault(Order = 10, IsSearchable = true, IsComparable = true)]
        public string ReportingCurrency { get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        /// <summary>
        /// Seperator is spelled this way in the property name, and the derived key carries that
        /// spelling.
        /// </summary>
        [CoreDefault(Order = 11, IsSearchable = true, IsComparable = true)]
        public string ThousandsSeperator { get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [CoreDefault(Order = 12, IsSearchable = true, IsComparable = true)]
        public string DecimalSeperator { get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [CoreDefault(Order = 13, IsSearchable = true, IsComparable = true)]
        public string NegativeStyle { get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [CoreDefault(Order = 14, IsSearchable = true, IsComparable = true)]
        public string NegativeColor { get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [CoreDefault(Order = 15, IsSearchable = true, IsComparable = true)]
        public string Precision { get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [CoreDefault(Order = 16, IsSearchable = true, IsComparable = true)]
        public string Description { get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [CoreDefault(Order = 17, IsSearchable = true, IsComparable = true)]
        public string Formula { get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [CoreDefault(Order = 18, IsSearchable = true, IsComparable = true)]
        public string UDA { get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [CoreDefault(Order = 19, IsSearchable = true, IsComparable = true)]
        public string SmartList { get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [CoreDefault(Order = 20, IsSearchable = true, IsComparable = true)]
        public string DataType { get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [CoreDefault(Order = 21, IsSearchable = true, IsComparable = true)]
        public string HierarchyType { get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        /// <summary>
        /// Stored as a string, like NumberofPossibleDynamicChildren, even though both names suggest
        /// non-text values.
        /// </summary>
        [CoreDefault(Order = 22, IsSearchable = true, IsComparable = true)]
        public string EnableforDynamicChildren { get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [CoreDefault(Order = 23, IsSearchable = true, IsComparable = true)]
        public string Symbol { get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [CoreDefault(Order = 24, IsSearchable = true, IsComparable = true)]
        public string NumberofPossibleDynamicChildren { get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [CoreDefault(Order = 25, IsSearchable = true, IsComparable = true)]
        public string AccessGrantedtoMemberCreator { get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [CoreDefault(Order = 26, IsSearchable = true, IsComparable = true)]
        public string AccountType { get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [CoreDefault(Order = 27, IsSearchable = true, IsComparable = true)]
        public string TimeBalance { get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [CoreDefault(Order = 28, IsSearchable = true, IsComparable = true)]
        public string SkipValue { get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [CoreDefault(Order = 29, IsSearchable = true, IsComparable = true)]
        public string ExchangeRateType { get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [CoreDefault(Order = 30, IsSearchable = true, IsComparable = true)]
        public string VarianceReporting { get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [CoreDefault(Order = 31, IsSearchable = true, IsComparable = true)]
        public string SourcePlanType { get { return ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        /// <summary>
        /// Unlike the other attributes, it uses the literal key Order, reads through ValueInt, and
        /// is neither searchable nor comparable.
        /// </summary>
        [CoreDefault(Order = 32, IsSearchable = false, IsComparable = false)]
        public int Order { get { return ValueInt("Order"); } set { SetData("Order", value); } }

        /// <summary>
        /// A plain auto-property filled by callers. It starts empty from the constructor and is not
        /// linked to the relationship-backed StandardDimensionSettings.
        /// </summary>
        public List<DimensionPlanDetails> PlanDetails { get; set; }

        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules() { throw new NotImplementedException(); }
    }
}
