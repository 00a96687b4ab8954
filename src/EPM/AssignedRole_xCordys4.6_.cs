/*
 * Holds one role assignment row as an xObject that has no fields of its own. Every property reads
 * and writes through ValueString and SetData, keyed by the property's own name, so a stored key
 * always matches its property. CSV columns reach these properties through AssignedRoleMap. No
 * relationships get custom serialisation rules.
 */
using CsvHelper.Configuration;
using System.Collections.Generic;
using RalroRex;

namespace EPM
{
    public class AssignedRole : xObject
    {
        public string ProjectName
        {
            get
            {
               // Inside a getter, GetCurrentMethod names the accessor, for example
               // "get_ProjectName". Remove(0, 4) cuts the four-character "get_" prefix and leaves
               // "ProjectName", the key that ValueString looks up. Renaming the property therefore
               // renames the stored key.
               return ValueString(System.Reflection.MethodInfo.GetCurrentMethod().Name.Remove(0, 4));
            }

            set
            {
                // The setter's method is named "set_ProjectName", so the same four-character cut
                // gives the same key the getter reads. This keeps get and set of one property on
                // one entry.
                SetData(System.Reflection.MethodInfo.GetCurrentMethod().Name.Remove(0, 4), value);
            }
        }
        public string ApplicationName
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
        public string  RoleId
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
        public string UserId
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
        public string UserProvider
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
        public string GroupId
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
        public string GroupProvider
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
        /// <summary>
        /// Builds a new empty list on each call, so no relationship of this type gets custom
        /// serialisation rules. Because the list isn't shared, a caller that changes it affects no
        /// one else.
        /// </summary>
        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
        {
            return new List<xRelationship>();
        }
    }
}
