/*
 * Represents one security role as an xObject, keeping its values in the base object's keyed data
 * under keys taken from each accessor's name. RoleId doubles as the role's unique name. The
 * UniqueName property reads it back, and setting RoleId also stores the value under a second
 * "UniqueName" key. No relationships carry custom serialisation rules.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using RalroRex;
using EPM;

namespace EPM
{
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class SecurityRole : xObject
    {
        public string UniqueName
        {
            get
            {
                // Has no setter and reads no entry of its own. It always returns whatever RoleId
                // returns, so the two can't differ through this property.
                return RoleId;
            }
        }
        public string RoleId
        {
            get
            {
                return ValueString(System.Reflection.MethodInfo.GetCurrentMethod().Name.Remove(0, 4));
            }

            set
            {
                SetData(System.Reflection.MethodInfo.GetCurrentMethod().Name.Remove(0, 4), value);
                // Writes the same value under the literal key "UniqueName" after writing it under
                // "RoleId", so the stored data holds both entries. For example, setting RoleId to
                // "R1" stores "R1" under each key.
                SetData("UniqueName", value);
            }
        }
        public string ProductType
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

        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
        {
            return new List<xRelationship>();
        }
    }
}
