/*
 * Models one planning application from a server export. Most settings come from attributes of the
 * application element, while the calendar, the currencies and the plan types come from child
 * elements. The settings are kept as text in the base object's keyed store. Parent walks the
 * PlanningServerApplication relationship back to the owning PlanningServer. SourceFile and
 * LastUpdateFile return a fixed or derived value and ignore writes.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using RalroRex;
using RalroRex.Hyperion;

namespace EPM;

[RalroRex.CoreClassObject(IsComparable = true, IsSearchable = true)]
[XmlRoot(ElementName = "application")]
public class PlanningApplication : RalroRex.IXmlObject
{
    /// <summary>
    /// Writes false under isInvalid, so a new application reads as valid until it is told
    /// otherwise.
    /// </summary>
    public PlanningApplication()
    {
        this.IsInvalid = false;
    }

    /// <summary>
    /// Takes the source of the first PlanningServerApplication link that targets this type and ID.
    /// It is null when no link exists or when its source is not a PlanningServer.
    /// </summary>
    public PlanningServer Parent =>
        this.Context
            .Relationships
            .GetFirstByTypes(typeof(PlanningServer), typeof(PlanningServerApplication), this.GetType(), this.ID)?
            .Source as PlanningServer;

    [RalroRex.NonSearchable("")]
    public PlanningServer Search => this.Parent;

    [XmlElement(ElementName = "PlanningAppType")]
    [RalroRex.CoreDefaultAttribute(Order = 1, IsSearchable = true, IsComparable = true)]
    public string PlanningAppType
    {
        get
        {
            return ValueString("PlanningAppType");
        }
        set
        {
            SetData("PlanningAppType", value, null);
        }
    }


    [FlattenXmlAttribute(false, null, null, Override = "Calendar")]
    [XmlElement(ElementName = "Calendar")]
    public Calendar Calendar { get; set; }

    [FlattenXmlAttribute(false, null, null, Override = "Currencies")]
    [XmlElement(ElementName = "Currencies")]
    public Currencies Currencies { get; set; }

    /// <summary>
    /// PlanTypes reads this element with its own ReadXml, where each ValidFor{key} element starts a
    /// new PlanType. For example, ValidForPlan1 with the text true gives Valid "true" and the key
    /// "Plan1", and later elements such as Plan1Name, Plan1Type and Plan1CubeName fill that plan.
    /// WriteXml throws, so this element can be read but not written back.
    /// </summary>
    [FlattenXmlAttribute(true, null, null, Property = "Name")]
    [XmlElement(ElementName = "PlanTypes")]
    public PlanTypes PlanTypes { get; set; }

    [XmlAttribute(AttributeName = "datasource")]
    [RalroRex.CoreDefaultAttribute(Order = 1, IsSearchable = true, IsComparable = true)]
    public string Datasource
    {
        get
        {
            return ValueString("Datasource");
        }
        set
        {
            SetData("Datasource", value, null);
        }
    }


    [XmlAttribute(AttributeName = "appMode")]
    [RalroRex.CoreDefaultAttribute(Order = 2, IsSearchable = true, IsComparable = true)]
    public string AppMode
    {
        get
        {
            return ValueString("AppMode");
        }
        set
        {
            SetData("AppMode", value, null);
        }
    }


    /// <summary>
    /// Hides the inherited Name with new, so code that holds the object as its base type sees the
    /// base Name and not this name attribute.
    /// </summary>
    [XmlAttribute(AttributeName = "name")]
    public new string Name
    {
        get
        {
            return ValueString("Name");
        }
        set
        {
            SetData("Name", value, null);
        }
    }


    /// <summary>
    /// The attribute values are kept as raw text; flags such as extXactEnabled and dpBREnabled are
    /// not converted to Booleans.
    /// </summary>
    [XmlAttribute(AttributeName = "calculationModule")]
    [RalroRex.CoreDefaultAttribute(Order = 3, IsSearchable = true, IsComparable = true)]
    public string CalculationModule
    {
        get
        {
            return ValueString("CalculationModule");
        }
        set
        {
            SetData("CalculationModule", value, null);
        }
    }


    [XmlAttribute(AttributeName = "extXactEnabled")]
    [RalroRex.CoreDefaultAttribute(Order = 4, IsSearchable = true, IsComparable = true)]
    public string ExtXactEnabled
    {
        get
        {
            return ValueString("ExtXactEnabled");
        }
        set
        {
            SetData("ExtXactEnabled", value, null);
        }
    }


    [XmlAttribute(AttributeName = "project")]
    [RalroRex.CoreDefaultAttribute(Order = 5, IsSearchable = true, IsComparable = true)]
    public string Project
    {
        get
        {
            return ValueString("Project");
        }
        set
        {
            SetData("Project", value, null);
        }
    }


    [XmlAttribute(AttributeName = "instanceName")]
    [RalroRex.CoreDefaultAttribute(Order = 6, IsSearchable = true, IsComparable = true)]
    public string InstanceName
    {
        get
        {
            return ValueString("InstanceName");
        }
        set
        {
            SetData("InstanceName", value, null);
        }
    }


    [XmlAttribute(AttributeName = "description")]
    [RalroRex.CoreDefaultAttribute(Order = 7, IsSearchable = true, IsComparable = true)]
    public string Description
    {
        get
        {
            return ValueString("Description");
        }
        set
        {
            SetData("Description", value, null);
        }
    }


    [XmlAttribute(AttributeName = "dpBREnabled")]
    [RalroRex.CoreDefaultAttribute(Order = 8, IsSearchable = true, IsComparable = true)]
    public string DpBREnabled
    {
        get
        {
            return ValueString("DpBREnabled");
        }
        set
        {
            SetData("DpBREnabled", value, null);
        }
    }

    /// <summary>
    /// Stored under the lowercase key "isInvalid" and, unlike the other fields, left out of
    /// comparison while still searchable.
    /// </summary>
    [RalroRex.CoreDefaultAttribute(Order = 9, IsSearchable = true, IsComparable = false)]
    public bool IsInvalid
    {
        get
        {
            return ValueBoolean("isInvalid");
        }
        set
        {
            SetData("isInvalid", value, null);
        }

    }

    /// <summary>
    /// Always reads as an empty string, and the setter discards any value it is given.
    /// </summary>
    public string SourceFile
    {
        get
        {
            return "";
        }
        set
        {

        }
    }

    /// <summary>
    /// Reports the inherited GenerateDate; assignments are discarded, so that date cannot be
    /// changed through this property.
    /// </summary>
    public System.DateTime? LastUpdateFile
    {
        get
        {
            return this.GenerateDate;
        }
        set
        {

        }
    }

    /// <summary>
    /// Throws NotSupportedException on every call.
    /// </summary>
    public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
    {
        throw new System.NotSupportedException();
    }
}
