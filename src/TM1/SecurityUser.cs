/*
 * Represents a security user whose group membership is derived from UserOfSecurityGroup
 * relationships rather than stored on the user. Its other details are plain string values kept
 * through SetData, and ToString returns Name.
 */
using System.Collections.Generic;
using System.Linq;
using RalroRex;

namespace TM1
{
    [System.Serializable]
    public class SecurityUser : xObject
    {
        public SecurityUser()
            : base()
        {

        }

        public SecurityUser(xContext Model)
            : base(Model)
        {

        }

        [NonSearchable]
        public List<SecurityGroup> SecurityGroups
        {
            get
            {
                // Builds a fresh list on each read from this user's relationships whose type is
                // UserOfSecurityGroup and whose source is a SecurityGroup. Adding to or removing
                // from the returned list does not change membership.
                return (from d in Relationships where d.Source.GetType() == typeof(SecurityGroup) && d.GetType() == typeof(UserOfSecurityGroup) select d.Source).Cast<SecurityGroup>().ToList();
            }
        }

        [CoreDefaultAttribute(Order = 1)]
        public string Description
        {
            get { return ValueString(); }
            set { SetData("Description", value); }
        }

        [CoreDefaultAttribute(Order = 2)]
        public string DisplayName
        {
            get { return ValueString(); }
            set { SetData("DisplayName", value); }
        }

        [CoreDefaultAttribute(Order = 3)]
        public string ReadOnlyUser
        {
            get { return ValueString(); }
            set { SetData("ReadOnlyUser", value); }
        }

        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
        {
            throw new System.NotImplementedException();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
