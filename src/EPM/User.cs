/*
 * A searchable, comparable xObject for a server user. Parent finds the owning Server by asking
 * Context.Relationships for the first ServerUser relationship tied to this object's type and ID.
 * Search returns the same result. The remaining properties go through keyed SetData and Value
 * calls, except the three DateTime values, which are auto-properties.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class User : xObject
    {
        public Server Parent
        {
            get
            {
                // this.GetType() gives the runtime type, so a subclass of User is looked up under
                // its own type rather than User. The lookup runs again on every read.
                xRelationship ss = Context.Relationships.GetFirstByTypes(typeof(Server), typeof(ServerUser), this.GetType(), this.ID);
                // A null result means no owning server was linked; otherwise the link's Source is
                // cast to Server.
                return ss != null ? (Server)ss.Source : null;
            }
        }

        [NonSearchable]
        public Server Search { get => Parent; }


        public override string UniqueName { get { return this.ValueString("UniqueName"); } set { this.SetData("UniqueName", value); } }
        public long Access { get { return this.ValueInt("Access"); } set { this.SetData("Access", value); } }
        public string ApplicationName { get { return this.ValueString("ApplicationName"); } set { this.SetData("ApplicationName", value); } }
        public string AuthenticationConnectionParam { get { return this.ValueString("AuthenticationConnectionParam"); } set { this.SetData("AuthenticationConnectionParam", value); } }
        public string AuthenticationProtocol { get { return this.ValueString("AuthenticationProtocol"); } set { this.SetData("AuthenticationProtocol", value); } }
        /// <summary>
        /// CubeConnectionTime, LastLoginDate and PasswordExpirationDate skip SetData and hold
        /// DateTime.MinValue until assigned.
        /// </summary>
        public DateTime CubeConnectionTime { get; set; }
        public string CubeName { get { return this.ValueString("CubeName"); } set { this.SetData("CubeName", value); } }
        public string Description { get { return this.ValueString("Description"); } set { this.SetData("Description", value); } }
        public string EmailId { get { return this.ValueString("EmailId"); } set { this.SetData("EmailId", value); } }
        public int FailedLoginCount { get { return this.ValueInt("FailedLoginCount"); } set { this.SetData("FailedLoginCount", value); } }
        public DateTime LastLoginDate { get; set; }
        public bool Login { get { return this.ValueBoolean("Login"); } set { this.SetData("Login", value); } }
        public int LoginId { get { return this.ValueInt("LoginId"); } set { this.SetData("LoginId", value); } }
        public long MaxAccess { get { return this.ValueInt("MaxAccess"); } set { this.SetData("MaxAccess", value); } }
        /// <summary>
        /// Unlike SecurityUser.Password, this Password goes through SetData under the key Password.
        /// </summary>
        public string Password { get { return this.ValueString("Password"); } set { this.SetData("Password", value); } }
        public DateTime PasswordExpirationDate { get; set; }
        /// <summary>
        /// The narrowing cast keeps the low 16 bits in the default unchecked context, so a stored
        /// 40000 would read back as -25536.
        /// </summary>
        public Int16 UserType { get { return (Int16)this.ValueInt("UserType"); } set { this.SetData("UserType", value); } }
        public bool LockedOut { get { return this.ValueBoolean("LockedOut"); } set { this.SetData("LockedOut", value); } }
        public bool PasswordChangeNeededNow { get { return this.ValueBoolean("PasswordChangeNeededNow"); } set { this.SetData("PasswordChangeNeededNow", value); } }
    }
}
