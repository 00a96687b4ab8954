/*
 * Represents one substitution variable of a planning server. Parent follows the first
 * PlanningServerSubstitutionVariable relationship that targets this object and returns null if
 * none exists.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class SubstitutionVariable : IXmlObject
    {
        public PlanningServer Parent
        {
            get
            {
                var rel = Context.Relationships.GetFirstByTypes(typeof(PlanningServer), typeof(PlanningServerSubstitutionVariable),
                    GetType(), ID);

                return (PlanningServer) rel?.Source;
            }
        }

        [NonSearchable]
        public PlanningServer Search => Parent;


        /// <summary>
        /// Stored under the key VariableValue; MapToVariable in UnmappedSubstitutionVariable fills
        /// it from the varValue entry.
        /// </summary>
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string VariableValue
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
    }
}
