/*
 * Models the application preferences of a planning server export and links them back to the owning
 * PlanningServer through the context's relationship store. The nested sections are plain
 * auto-properties, and each one is tagged for flattening: application properties, system settings,
 * application settings, display options and audit options. CustomTools and Xsi are different: they
 * keep their text in the base object's keyed store through ValueString and SetData.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using RalroRex;
using RalroRex.Hyperion;

namespace EPM;

[RalroRex.CoreClassObject(IsComparable = true, IsSearchable = true)]
[XmlRoot(ElementName = "ApplicationPreferences")]
public class ApplicationPreferences : RalroRex.IXmlObject
{
    /// <summary>
    /// Finds the first PlanningServerApplicationPreferences relationship whose target matches this
    /// object's type and ID, and returns its source. The result is null when no such link exists or
    /// when the source is not a PlanningServer.
    /// </summary>
    public PlanningServer Parent =>
        this.Context
            .Relationships
            .GetFirstByTypes(typeof(PlanningServer), typeof(PlanningServerApplicationPreferences), this.GetType(), this.ID)?
            .Source as PlanningServer;

    [RalroRex.NonSearchable("")]
    public PlanningServer Search => this.Parent;

    [FlattenXmlAttribute(true, null, null)] [XmlElement(ElementName = "ApplicationProperties")]
    public ApplicationProperties ApplicationProperties { get; set; }

    [RalroRex.Hyperion.FlattenXmlAttribute(false, null, null, Override = "SystemSettings")]
    [XmlElement(ElementName = "SystemSettings")]
    public SystemSettings SystemSettings { get; set; }

    [XmlElement(ElementName = "CustomTools")]
    [RalroRex.CoreDefaultAttribute(Order = 2, IsSearchable = true, IsComparable = true)]
    public string CustomTools
    {
        get
        {
            return ValueString("CustomTools");
        }
        set
        {
            SetData("CustomTools", value, null);
        }
    }


    [RalroRex.Hyperion.FlattenXmlAttribute(false, null, null, Property = "MemberNameAliasDisplay")]
    [XmlElement(ElementName = "ApplicationSettings")]
    public ApplicationSettings ApplicationSettings { get; set; }

    [XmlElement(ElementName = "DisplayOptions")]
    [FlattenXmlAttribute(true, null, null)]
    public DisplayOptions DisplayOptions { get; set; }

    [XmlElement(ElementName = "auditOptions")]
    [FlattenXmlAttribute(false, null, null, Override = "AuditOptions")]
    public AuditOptions AuditOptions { get; set; }


    /// <summary>
    /// An attribute named xsi in the xmlns namespace is the xmlns:xsi namespace declaration, so
    /// this holds the declared URI.
    /// </summary>
    [XmlAttribute(AttributeName = "xsi", Namespace = "http://www.w3.org/2000/xmlns/")]
    [CoreDefaultAttribute(Order = 3, IsSearchable = false, IsComparable = false)]
    public string Xsi
    {
        get
        {
            return ValueString("Xsi");
        }
        set
        {
            SetData("Xsi", value, null);
        }
    }

    public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
    {
        throw new System.NotSupportedException();
    }
}
