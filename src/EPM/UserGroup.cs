/*
 * A searchable, comparable xObject for a server user group, with keyed SetData and ValueString or
 * ValueInt properties. Parent resolves the owning Server through the first ServerGroup
 * relationship tied to this object's runtime type and ID. Search returns that same lookup.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class UserGroup : xObject
    {
        public Server Parent
        {
            get
            {
                // When no ServerGroup link exists this returns null; otherwise the link's Source
                // is cast to Server.
                xRelationship ss = Context.Relationships.GetFirstByTypes(typeof(Server), typeof(ServerGroup), this.GetType(), this.ID);
                return ss != null ? (Server)ss.Source : null;
            }
        }

        [NonSearchable]
        public Server Search { get => Parent; }

        public override string UniqueName { get { return this.ValueString("UniqueName"); } set { this.SetData("UniqueName", value); } }
        public long Access { get { return this.ValueInt("Access"); } set { this.SetData("Access", value); } }
        public string Description { get { return this.ValueString("Description"); } set { this.SetData("Description", value); } }
        public string EmailId { get { return this.ValueString("EmailId"); } set { this.SetData("EmailId", value); } }
    }
}
