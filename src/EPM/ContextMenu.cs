/*
 * Holds a planning form's context menu: one menu element stored under the key "Menu". Parent finds
 * the owning PlanningForm through a PlanningFormContextMenu relationship and is null when none
 * exists.
 */
using RalroRex;
using System.Xml.Serialization;
using RalroRex.Hyperion;

namespace EPM
{
    [XmlRoot(ElementName = "contextMenu")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class ContextMenu : IXmlObject
    {
        [CoreDefault(Order = 1, IsSearchable = false, IsComparable = false)]
        public string Name => "Context Menu";
        public PlanningForm Parent
        {
            get
            {
                xRelationship relationship = Context.Relationships.GetFirstByTypes(typeof(PlanningForm), typeof(PlanningFormContextMenu), GetType(), ID);

                return (PlanningForm)relationship?.Source;

            }
        }

    	[NonSearchable("")]
		public PlanningForm Search => Parent;

        [XmlElement(ElementName = "menu")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string Menu
        {
            // nameof(Menu) yields the key "Menu", the same key the accessor-name pattern elsewhere
            // would derive.
            get => ValueString(nameof(Menu))			;
            set => SetData(nameof(Menu), value);
        }
    }
}
