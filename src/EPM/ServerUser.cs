/*
 * Relationship type User.Parent uses to find its owning Server.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using RalroRex;

namespace EPM
{
    public class ServerUser : xRelationship
    {
        public ServerUser() : base() { }
    }
}
