/*
 * A searchable, comparable xObject for a server variable. Parent resolves the owning Server
 * through a ServerVariable relationship tied to this object's runtime type and ID, and Search
 * returns the same. Its string properties store values through SetData and read them through
 * ValueString under literal keys.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class Variable : xObject
    {
        public Server Parent
        {
            get
            {
                // Lookup runs again on every read of Parent or Search. It yields null when no
                // ServerVariable link to this ID exists; otherwise the link's Source is cast to
                // Server.
                xRelationship ss = Context.Relationships.GetFirstByTypes(typeof(Server), typeof(ServerVariable), this.GetType(), this.ID);
                return ss != null ? (Server)ss.Source : null;
            }
        }

        [NonSearchable]
        public Server Search { get => Parent; }

        /// <summary>
        /// Description, VariableValue, ApplicationName, CubeName and ServerName carry identical
        /// CoreDefault settings, all with Order = 1, while UniqueName has none.
        /// </summary>
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Description { get { return this.ValueString("Description"); } set { this.SetData("Description", value); } }
        public override string UniqueName { get { return this.ValueString("UniqueName"); } set { this.SetData("UniqueName", value); } }
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string VariableValue { get { return this.ValueString("VariableValue"); } set { this.SetData("VariableValue", value); } }
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string ApplicationName { get { return this.ValueString("ApplicationName"); } set { this.SetData("ApplicationName", value); } }
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string CubeName { get { return this.ValueString("CubeName"); } set { this.SetData("CubeName", value); } }
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string ServerName { get { return this.ValueString("ServerName"); } set { this.SetData("ServerName", value); } }
    }
}
