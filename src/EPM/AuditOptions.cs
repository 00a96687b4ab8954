/*
 * Holds the audit switches of the application preferences, one text value per audited area, and
 * reaches the owning ApplicationPreferences through the relationship store. Every switch reads and
 * writes the base object's keyed store under a key equal to its property name, while its XML
 * element uses the camel-cased form. Renaming a property therefore changes its stored key, but the
 * element name stays as fixed by XmlElement.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using RalroRex;

namespace EPM;

[RalroRex.CoreClassObject(IsComparable = true, IsSearchable = true)]
[XmlRoot(ElementName = "auditOptions")]
public class AuditOptions : RalroRex.IXmlObject
{
    /// <summary>
    /// A constant label, so every AuditOptions instance reports the same name; it is left out of
    /// search and comparison, which leaves the switches to tell instances apart.
    /// </summary>
    [RalroRex.CoreDefaultAttribute(Order = 1, IsSearchable = false, IsComparable = false)]
    public string Name => "Audit Options";

    /// <summary>
    /// Takes the source of the first ApplicationPreferencesAuditOptions relationship that targets
    /// this type and ID. With no such link, or with a source of another type, the result is null,
    /// and so is Search.
    /// </summary>
    public ApplicationPreferences Parent =>
        this.Context
            .Relationships
            .GetFirstByTypes(typeof(ApplicationPreferences), typeof(ApplicationPreferencesAuditOptions), this.GetType(), this.ID)?
            .Source as ApplicationPreferences;

    [RalroRex.NonSearchable("")]
    public ApplicationPreferences Search => this.Parent;

    /// <summary>
    /// Values are kept as the raw text read from XML; nothing parses or checks them, so any string
    /// the export holds is stored as given.
    /// </summary>
    [XmlElement(ElementName = "auditMembers")]
    [RalroRex.CoreDefaultAttribute(Order = 2, IsSearchable = true, IsComparable = true)]
    public string AuditMembers
    {
        get
        {
            return ValueString("AuditMembers");
        }
        set
        {
            SetData("AuditMembers", value, null);
        }
    }


    /// <summary>
    /// The Order values run one per switch, from 2 here up to 16 on the last switch, following
    /// Name's 1.
    /// </summary>
    [XmlElement(ElementName = "auditAliasTables")]
    [RalroRex.CoreDefaultAttribute(Order = 3, IsSearchable = true, IsComparable = true)]
    public string AuditAliasTables
    {
        get
        {
            return ValueString("AuditAliasTables");
        }
        set
        {
            SetData("AuditAliasTables", value, null);
        }
    }


    /// <summary>
    /// The store key is the literal "AuditData" in both accessors; getter and setter must use the
    /// same string, or a written value would not be read back.
    /// </summary>
    [XmlElement(ElementName = "auditData")]
    [RalroRex.CoreDefaultAttribute(Order = 4, IsSearchable = true, IsComparable = true)]
    public string AuditData
    {
        get
        {
            return ValueString("AuditData");
        }
        set
        {
            SetData("AuditData", value, null);
        }
    }


    [XmlElement(ElementName = "auditCalcs")]
    [RalroRex.CoreDefaultAttribute(Order = 5, IsSearchable = true, IsComparable = true)]
    public string AuditCalcs
    {
        get
        {
            return ValueString("AuditCalcs");
        }
        set
        {
            SetData("AuditCalcs", value, null);
        }
    }


    [XmlElement(ElementName = "auditForms")]
    [RalroRex.CoreDefaultAttribute(Order = 6, IsSearchable = true, IsComparable = true)]
    public string AuditForms
    {
        get
        {
            return ValueString("AuditForms");
        }
        set
        {
            SetData("AuditForms", value, null);
        }
    }


    [XmlElement(ElementName = "auditFormFolders")]
    [RalroRex.CoreDefaultAttribute(Order = 7, IsSearchable = true, IsComparable = true)]
    public string AuditFormFolders
    {
        get
        {
            return ValueString("AuditFormFolders");
        }
        set
        {
            SetData("AuditFormFolders", value, null);
        }
    }


    [XmlElement(ElementName = "auditProcessManagement")]
    [RalroRex.CoreDefaultAttribute(Order = 8, IsSearchable = true, IsComparable = true)]
    public string AuditProcessManagement
    {
        get
        {
            return ValueString("AuditProcessManagement");
        }
        set
        {
            SetData("AuditProcessManagement", value, null);
        }
    }


    [XmlElement(ElementName = "auditCopyVersion")]
    [RalroRex.CoreDefaultAttribute(Order = 9, IsSearchable = true, IsComparable = true)]
    public string AuditCopyVersion
    {
        get
        {
            return ValueString("AuditCopyVersion");
        }
        set
        {
            SetData("AuditCopyVersion", value, null);
        }
    }


    /// <summary>
    /// auditSecurity, auditUsers and auditGroups are separate elements with separate keys, so one
    /// of them can be set or compared without touching the others.
    /// </summary>
    [XmlElement(ElementName = "auditSecurity")]
    [RalroRex.CoreDefaultAttribute(Order = 10, IsSearchable = true, IsComparable = true)]
    public string AuditSecurity
    {
        get
        {
            return ValueString("AuditSecurity");
        }
        set
        {
            SetData("AuditSecurity", value, null);
        }
    }


    [XmlElement(ElementName = "auditUsers")]
    [RalroRex.CoreDefaultAttribute(Order = 11, IsSearchable = true, IsComparable = true)]
    public string AuditUsers
    {
        get
        {
            return ValueString("AuditUsers");
        }
        set
        {
            SetData("AuditUsers", value, null);
        }
    }


    [XmlElement(ElementName = "auditGroups")]
    [RalroRex.CoreDefaultAttribute(Order = 12, IsSearchable = true, IsComparable = true)]
    public string AuditGroups
    {
        get
        {
            return ValueString("AuditGroups");
        }
        set
        {
            SetData("AuditGroups", value, null);
        }
    }


    [XmlElement(ElementName = "auditOffline")]
    [RalroRex.CoreDefaultAttribute(Order = 13, IsSearchable = true, IsComparable = true)]
    public string AuditOffline
    {
        get
        {
            return ValueString("AuditOffline");
        }
        set
        {
            SetData("AuditOffline", value, null);
        }
    }


    [XmlElement(ElementName = "auditTaskLists")]
    [RalroRex.CoreDefaultAttribute(Order = 14, IsSearchable = true, IsComparable = true)]
    public string AuditTaskLists
    {
        get
        {
            return ValueString("AuditTaskLists");
        }
        set
        {
            SetData("AuditTaskLists", value, null);
        }
    }


    [XmlElement(ElementName = "auditCopyData")]
    [RalroRex.CoreDefaultAttribute(Order = 15, IsSearchable = true, IsComparable = true)]
    public string AuditCopyData
    {
        get
        {
            return ValueString("AuditCopyData");
        }
        set
        {
            SetData("AuditCopyData", value, null);
        }
    }


    /// <summary>
    /// The element auditClearCellDetails and the key AuditClearCellDetails differ only in the case
    /// of the first letter; the key must match the property name, not the element name.
    /// </summary>
    [XmlElement(ElementName = "auditClearCellDetails")]
    [RalroRex.CoreDefaultAttribute(Order = 16, IsSearchable = true, IsComparable = true)]
    public string AuditClearCellDetails
    {
        get
        {
            return ValueString("AuditClearCellDetails");
        }
        set
        {
            SetData("AuditClearCellDetails", value, null);
        }
    }

    /// <summary>
    /// Any call throws NotSupportedException instead of returning a list.
    /// </summary>
    public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
    {
        throw new System.NotSupportedException();
    }
}
