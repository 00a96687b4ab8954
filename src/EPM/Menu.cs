/*
 * Models a planning server's menu and its items, both for XML serialization and for the comparison
 * and search framework. Each Menu finds its owning PlanningServer through a PlanningServerMenu
 * relationship, and each MenuItem finds its Menu through a MenuMenuItem relationship; both return
 * null when no link exists. Item fields are stored through ValueString and SetData, keyed by
 * property name, while Menu.MenuItems is a plain list that the serializer fills.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;
using RalroRex;
using RalroRex.Hyperion;

namespace EPM
{
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class MenuItem : IXmlObject
    {
        public Menu Parent
        {
            get
            {
                // Looks for the first MenuMenuItem relationship whose source type is Menu and
                // whose target is this item's type and ID.
                var rel = Context.Relationships.GetFirstByTypes(typeof(Menu), typeof(MenuMenuItem),
                    GetType(), ID);

                return (Menu) rel?.Source;
            }
        }

        [NonSearchable]
        public Menu Search => Parent;



        /// <summary>
        /// dataForm, requiredDim and openInNewWindow are child elements, while name, label, type
        /// and icon are XML attributes. CoreDefault Order ranks Name first and Icon last, whatever
        /// the order of declaration.
        /// </summary>
        [XmlElement(ElementName = "dataForm")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string DataForm
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
        [XmlElement(ElementName = "requiredDim")]
        [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public string RequiredDim
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
        [XmlElement(ElementName = "openInNewWindow")]
        [CoreDefault(Order = 4, IsSearchable = true, IsComparable = true)]
        public string OpenInNewWindow
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
        [XmlAttribute(AttributeName = "name")]
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Name
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
        [XmlAttribute(AttributeName = "label")]
        [CoreDefault(Order = 5, IsSearchable = true, IsComparable = true)]
        public string Label
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
        [XmlAttribute(AttributeName = "type")]
        [CoreDefault(Order = 6, IsSearchable = true, IsComparable = true)]
        public string Type
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
        [XmlAttribute(AttributeName = "icon")]
        [CoreDefault(Order = 7, IsSearchable = true, IsComparable = true)]
        public string Icon
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
    }

    public class MenuMenuItem : xRelationship
    {

    }

    [XmlRoot(ElementName = "menu")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class Menu : IXmlObject
    {
        public PlanningServer Parent
        {
            get
            {
                var rel = Context.Relationships.GetFirstByTypes(typeof(PlanningServer), typeof(PlanningServerMenu),
                    GetType(), ID);

                return (PlanningServer)rel?.Source;
            }
        }

        [NonSearchable]
        public PlanningServer Search => Parent;

        /// <summary>
        /// Each menuItem element sits directly under menu, with no wrapper. Unlike the other
        /// members, this list is an auto-property and is not stored through SetData.
        /// </summary>
        [FlattenXml(false, Property = "Name")]
        [XmlElement(ElementName = "menuItem")]
        public List<MenuItem> MenuItems { get; set; }


        /// <summary>
        /// Binds the xsi attribute in the xmlns namespace, which is the xmlns:xsi namespace
        /// declaration, so the declared URI is kept as a value. It is flagged neither searchable
        /// nor comparable.
        /// </summary>
        [XmlAttribute(AttributeName = "xsi", Namespace = "http://www.w3.org/2000/xmlns/")]
        [CoreDefault(Order = 2, IsSearchable = false, IsComparable = false)]
        public string Xsi
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }

        [XmlAttribute(AttributeName = "name")]
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Name
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
    }
}
