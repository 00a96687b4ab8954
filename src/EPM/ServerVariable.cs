/*
 * Relationship type Variable.Parent passes when looking up its owning Server.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using RalroRex;

namespace EPM
{
    public class ServerVariable : xRelationship
    {
        public ServerVariable() : base() { }
    }
}
