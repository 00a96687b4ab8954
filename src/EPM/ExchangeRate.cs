/*
 * Represents one exchange rate row attached to a planning server, with its fields held through
 * ValueString and SetData under keys taken from the accessor names. Parent finds the owning
 * PlanningServer by looking for a PlanningServerExchangeRates relationship that targets this
 * object's type and ID. Search exposes the same object. The CoreDefault Order values rank the
 * columns from Table through Ending.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class ExchangeRate : IXmlObject
    {
        [CoreDefault(Order = 1, IsSearchable = false, IsComparable = false)]
        public string Name => "Exchange Rate";

        public PlanningServer Parent
        {
            get
            {
                // When no relationship matches, rel is null, and the conditional access makes
                // Parent return null.
                var rel = Context.Relationships.GetFirstByTypes(typeof(PlanningServer), typeof(PlanningServerExchangeRates),
                    GetType(), ID);

                return (PlanningServer) rel?.Source;
            }
        }

        /// <summary>
        /// Returns the same object as Parent, but is marked NonSearchable, which Parent is not.
        /// </summary>
        [NonSearchable]
        public PlanningServer Search => Parent;

        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Table
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            // Setters trim before storing, so a CSV field read as " USD" after a comma is stored
            // as "USD". Trim needs a non-null value, so assigning null throws
            // NullReferenceException.
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value.Trim());
        }

        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string Description
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value.Trim());
        }

        [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public string FromCurrency
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value.Trim());
        }

        [CoreDefault(Order = 4, IsSearchable = true, IsComparable = true)]
        public string ToCurrency
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value.Trim());
        }

        [CoreDefault(Order = 5, IsSearchable = true, IsComparable = true)]
        public string Method
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value.Trim());
        }

        [CoreDefault(Order = 6, IsSearchable = true, IsComparable = true)]
        public string Historical
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value.Trim());
        }

        [CoreDefault(Order = 7, IsSearchable = true, IsComparable = true)]
        public string BegBalance
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            // Unlike the other setters in this class, this one stores the value untrimmed, so any
            // surrounding spaces are kept as read.
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }

        [CoreDefault(Order = 8, IsSearchable = true, IsComparable = true)]
        public string Year
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value.Trim());
        }

        [CoreDefault(Order = 9, IsSearchable = true, IsComparable = true)]
        public string Period
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value.Trim());
        }

        [CoreDefault(Order = 10, IsSearchable = true, IsComparable = true)]
        public string Average
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value.Trim());
        }

        [CoreDefault(Order = 11, IsSearchable = true, IsComparable = true)]
        public string Ending
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value.Trim());
        }
    }

}
