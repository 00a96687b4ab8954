/*
 * Stores a form's precision settings, the currency, non-currency and percentage maxima and minima
 * plus whether currency precision is used, as strings in the IXmlObject data store keyed by
 * property name. No value is parsed or range-checked here, so a minimum above its maximum is kept
 * as given. The owning form is reached through a PlanningFormPrecision relationship, and Search
 * repeats it.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using RalroRex;

namespace EPM
{
    [XmlRoot(ElementName = "precision")]
    [CoreClassObject(IsSearchable = true, IsComparable = true)]
    public class Precision : IXmlObject
    {
        /// <summary>
        /// Constant label shared by every instance; Order 1, excluded from search and comparison.
        /// </summary>
        [CoreDefaultAttribute(Order = 1, IsSearchable = false, IsComparable = false)]
        public string Name => "Precision";

        /// <summary>
        /// Returns null if no PlanningFormPrecision link exists or the linked Source is not a
        /// PlanningForm.
        /// </summary>
        public PlanningForm Parent => Context.Relationships.GetFirstByTypes(typeof(PlanningForm), typeof(PlanningFormPrecision), this.GetType(), this.ID)?.Source as PlanningForm;

        [NonSearchable("")]
        public PlanningForm Search => Parent;

        /// <summary>
        /// Kept as the raw attribute text; no boolean conversion is done.
        /// </summary>
        [XmlAttribute(AttributeName = "useCurrencyPrecision")]
        [CoreDefaultAttribute(Order = 2, IsSearchable = true, IsComparable = true)]
        public string UseCurrencyPrecision
        {
            // Runs as set_UseCurrencyPrecision; Remove(0, 4) strips set_ to leave
            // UseCurrencyPrecision, the same key the getter reads after stripping get_.
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }

        /// <summary>
        /// Declaration order differs from Order: the non-currency bounds take 3 and 4, currency max
        /// 5, percentage max 6, currency min 7 and percentage min 8, and CoreDefaultAttribute
        /// carries these numbers, not the declaration order.
        /// </summary>
        [XmlAttribute(AttributeName = "nonCurrencyMax")]
        [CoreDefaultAttribute(Order = 3, IsSearchable = true, IsComparable = true)]
        public string NonCurrencyMax
        {
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }

        [XmlAttribute(AttributeName = "nonCurrencyMin")]
        [CoreDefaultAttribute(Order = 4, IsSearchable = true, IsComparable = true)]
        public string NonCurrencyMin
        {
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }

        [XmlAttribute(AttributeName = "currencyMax")]
        [CoreDefaultAttribute(Order = 5, IsSearchable = true, IsComparable = true)]
        public string CurrencyMax
        {
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }

        [XmlAttribute(AttributeName = "percentageMax")]
        [CoreDefaultAttribute(Order = 6, IsSearchable = true, IsComparable = true)]
        public string PercentageMax
        {
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }

        [XmlAttribute(AttributeName = "currencyMin")]
        [CoreDefaultAttribute(Order = 7, IsSearchable = true, IsComparable = true)]
        public string CurrencyMin
        {
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }

        [XmlAttribute(AttributeName = "percentageMin")]
        [CoreDefaultAttribute(Order = 8, IsSearchable = true, IsComparable = true)]
        public string PercentageMin
        {
            set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
            get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
        }
    }
}
