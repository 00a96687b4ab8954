/*
 * Relationship type UserGroup.Parent uses to find its owning Server.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using RalroRex;

namespace EPM
{
    public class ServerGroup : xRelationship
    {
        public ServerGroup() : base() { }
    }
}
