/*
 * Represents one security group as an xObject whose five string properties and one flag live in
 * the base object's keyed data, not in fields. Each accessor takes its key from its own accessor
 * name, so the get and set of a property share one entry. The CoreClassObject attribute marks the
 * type comparable and searchable. No relationships carry custom serialisation rules.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using RalroRex;
using EPM;




namespace EPM
{
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class SecurityGroup : xObject
    {
        public string GroupId
        {
            get
            {
                // Here GetCurrentMethod returns "get_GroupId", and dropping the four-character
                // prefix gives the key "GroupId". The setter below reaches the same key from
                // "set_GroupId" in the same way.
                return ValueString(System.Reflection.MethodInfo.GetCurrentMethod().Name.Remove(0, 4));
            }

            set
            {
                SetData(System.Reflection.MethodInfo.GetCurrentMethod().Name.Remove(0, 4), value);
            }
        }
        public string Provider
        {
            get
            {
                return ValueString(System.Reflection.MethodInfo.GetCurrentMethod().Name.Remove(0, 4));
            }

            set
            {
                SetData(System.Reflection.MethodInfo.GetCurrentMethod().Name.Remove(0, 4), value);
            }
        }
        public string Name
        {
            get
            {
                return ValueString(System.Reflection.MethodInfo.GetCurrentMethod().Name.Remove(0, 4));
            }

            set
            {
                SetData(System.Reflection.MethodInfo.GetCurrentMethod().Name.Remove(0, 4), value);
            }
        }
        public string Description
        {
            get
            {
                return ValueString(System.Reflection.MethodInfo.GetCurrentMethod().Name.Remove(0, 4));
            }

            set
            {
                SetData(System.Reflection.MethodInfo.GetCurrentMethod().Name.Remove(0, 4), value);
            }
        }
        public string InternalId
        {
            get
            {
                return ValueString(System.Reflection.MethodInfo.GetCurrentMethod().Name.Remove(0, 4));
            }

            set
            {
                SetData(System.Reflection.MethodInfo.GetCurrentMethod().Name.Remove(0, 4), value);
            }
        }
        public bool IsInvalid
        {
            get
            {
                // This is the only property that isn't a string. It reads the "IsInvalid" entry
                // through ValueBoolean, and its setter hands SetData a bool under the same key.
                return ValueBoolean(System.Reflection.MethodInfo.GetCurrentMethod().Name.Remove(0, 4));
            }

            set
            {
                SetData(System.Reflection.MethodInfo.GetCurrentMethod().Name.Remove(0, 4), value);
            }
        }

        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
        {
            // Returns a fresh empty list on each call, so no relationship gets custom rules.
            return new List<xRelationship>();
        }
    }
}
