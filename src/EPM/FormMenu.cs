/*
 * A marker subclass of xRelationship with only a parameterless constructor.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using RalroRex;

namespace EPM
{
    public class FormMenu : xRelationship
    {
        public FormMenu() : base() { }
    }
}
