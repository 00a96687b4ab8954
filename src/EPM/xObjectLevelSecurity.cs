/*
 * Models access-control entries. AccessControlList collects acl elements, and each
 * ObjectLevelSecurity stores its XML fields as strings. Derived properties turn those strings into
 * enum values and resolve the related server, user or group, and secured object through the
 * relationship store. ObjectType chooses which object type Obj looks for, and IsUser chooses
 * whether User looks for users or groups.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using RalroRex;
using RalroRex.Hyperion;
using EPM.Enums;
using System;

namespace EPM
{
    [XmlRoot(ElementName = "acls")]
    public class AccessControlList : IXmlObject
    {
        [XmlElement(ElementName = "acl")]
        public List<ObjectLevelSecurity> ObjectLevelSecurities { get; set; }
    }

    [XmlRoot(ElementName = "acl")]
    [CoreClassObject(IsSearchable = true, IsComparable = true)]
    public class ObjectLevelSecurity : IXmlObject
    {
        public PlanningServer PlanningServer
        {
            get
            {
                xRelationship rel = Context.Relationships.GetFirstByTypes(typeof(PlanningServerObjectLevelSecurity), typeof(PlanningServer), GetType(), ID);
                return (PlanningServer)rel?.Source;
            }
        }

        public xObject User
        {
            get
            {
                // Y in any case searches for a SecurityUser; any other value searches for a
                // SecurityGroup. In both cases ObjectLevelSecurityRelationship is tried before
                // UserAndGroupObjectLevelSecurity. IsUser is dereferenced here, so it must not be
                // null.
                xRelationship rel = IsUser.Equals("Y", StringComparison.InvariantCultureIgnoreCase)
                    ? Context.Relationships.GetFirstByTypes(typeof(ObjectLevelSecurityRelationship), typeof(SecurityUser), GetType(), ID) ?? Context.Relationships.GetFirstByTypes(typeof(UserAndGroupObjectLevelSecurity), typeof(SecurityUser), GetType(), ID)
                    : Context.Relationships.GetFirstByTypes(typeof(ObjectLevelSecurityRelationship), typeof(SecurityGroup), GetType(), ID) ?? Context.Relationships.GetFirstByTypes(typeof(UserAndGroupObjectLevelSecurity), typeof(SecurityGroup), GetType(), ID);
                return rel?.Source;
            }
        }

        public xObject Obj
        {
            get
            {
                // Object types other than the two mapped ones return null without doing a lookup.
                Type type = GetObjectType();
                if (type == null) return null;
                xRelationship rel = Context.Relationships.GetFirstByTypes(typeof(ObjectLevelSecurityRelationship), type, GetType(), ID);
                return rel?.Source;
            }
        }

        [XmlElement(ElementName = "name")]
        public string Name { get => ValueString("Name"); set => SetData("Name", value); }

        [XmlElement(ElementName = "objectName")]
        public string ObjectName { get => ValueString("ObjectName"); set => SetData("ObjectName", value); }

        [XmlElement(ElementName = "objectType")]
        public string ObjectType { get => ValueString("ObjectType"); set => SetData("ObjectType", value); }

        public SecurityObjectType SecurityObjectType
        {
            // The parse is case-sensitive. An unmatched or null ObjectType falls back to
            // SecurityObjectTypeUser.
            get => Enum.TryParse<SecurityObjectType>(ObjectType, out var e) ? e : SecurityObjectType.SecurityObjectTypeUser;
        }

        [XmlElement(ElementName = "accessMode")]
        public string AccessMode { get => ValueString("AccessMode"); set => SetData("AccessMode", value); }
        public EPM.Enums.AccessMode AccessModeEnum
        {
            // A member name matching in any case wins. Otherwise READWRITE maps to Write and every
            // other value maps to Read. AccessMode must not be null here.
            get => Enum.TryParse<EPM.Enums.AccessMode>(AccessMode.ToUpper(), true, out var e) ? e
                : AccessMode.Equals("READWRITE", StringComparison.InvariantCultureIgnoreCase) 
                    ? EPM.Enums.AccessMode.Write
                    : EPM.Enums.AccessMode.Read;
        }

        [XmlElement(ElementName = "flag")]
        public string Flag { get => ValueString("Flag"); set => SetData("Flag", value); }

        public AccessFlag FlagEnum
        {
            // The @ signs are removed and the rest is upper-cased before a case-sensitive parse,
            // so a member name containing lower-case letters never matches; on failure the result
            // is Default. Example: @abc is parsed as ABC.
            get => Enum.TryParse<AccessFlag>(Flag.Replace("@", "").ToUpper(), out var e) ? e
                : AccessFlag.Default;
        }

        [XmlElement(ElementName = "isUser")]
        public string IsUser { get => ValueString("IsUser"); set => SetData("IsUser", value); }

        private Type GetObjectType()
        {
            // Matching ignores case, so sl_form also selects PlanningForm.
            switch (ObjectType.ToUpper())
            {
                case "SL_DIMENSION": return typeof(StandardDimension);
                case "SL_FORM": return typeof(PlanningForm);
                default: return null;
            }
        }

        /// <summary>
        /// A plain property that is not kept in the stored data.
        /// </summary>
        public bool Priority { get; set; }
    }
}
