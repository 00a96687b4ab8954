/*
 * Represents a security group with a description and display name. It records membership by adding
 * UserOfSecurityGroup relationships from the group to each user, which is the direction
 * SecurityUser.SecurityGroups reads back. ToString returns the group's Name.
 */
using System;
using System.Collections.Generic;
using RalroRex;

namespace TM1
{
    [Serializable]
    [CoreClassObject(PersistObject = true, IsComparable = true, IsSearchable = true)]
    public class SecurityGroup : xObject
    {
        public SecurityGroup()
            : base()
        {

        }

        public SecurityGroup(xContext Model)
            : base(Model)
        {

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

        /// <summary>
        /// A null user adds nothing and returns null. Otherwise the same user is returned after the
        /// link is added, so calls can be chained. This method does not filter out duplicates.
        /// </summary>
        public SecurityUser AddSecurityUser(SecurityUser SecurityUser)
        {
            if (SecurityUser != null)
            {
                AddRelationship(typeof(UserOfSecurityGroup), SecurityUser);
                return SecurityUser;
            }

            return null;
        }

        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
        {
            throw new NotImplementedException();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
