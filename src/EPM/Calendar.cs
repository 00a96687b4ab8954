/*
 * Holds the calendar settings of a PlanningApplication as text fields, each kept in the base
 * object's keyed store under its property name. Parent finds the owning application through the
 * PlanningApplicationCalendar relationship. The class attribute sets IsSearchable to false, while
 * each of the seven settings fields sets it to true on its own attribute.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using RalroRex;

namespace EPM;

[RalroRex.CoreClassObject(IsComparable = true, IsSearchable = false)]
[XmlRoot(ElementName = "Calendar")]
public class Calendar : RalroRex.IXmlObject
{
    /// <summary>
    /// A constant label that is the same for every calendar, so it cannot tell two calendars apart;
    /// it is left out of search and comparison.
    /// </summary>
    [RalroRex.CoreDefaultAttribute(Order = 1, IsSearchable = false, IsComparable = false)]
    public string Name => "Calendar";

    /// <summary>
    /// Returns the source of the first PlanningApplicationCalendar link whose target matches this
    /// type and ID. It is null when no link exists or when the source is not a PlanningApplication.
    /// </summary>
    public PlanningApplication Parent =>
        this.Context
            .Relationships
            .GetFirstByTypes(typeof(PlanningApplication), typeof(PlanningApplicationCalendar), this.GetType(), this.ID)?
            .Source as PlanningApplication;

    [RalroRex.NonSearchable("")]
    public PlanningApplication Search => this.Parent;

    [XmlElement(ElementName = "BaseTimePeriod")]
    [RalroRex.CoreDefaultAttribute(Order = 1, IsSearchable = true, IsComparable = true)]
    public string BaseTimePeriod
    {
        get
        {
            return ValueString("BaseTimePeriod");
        }
        set
        {
            SetData("BaseTimePeriod", value, null);
        }
    }


    [XmlElement(ElementName = "WeeksDistribution")]
    [RalroRex.CoreDefaultAttribute(Order = 2, IsSearchable = true, IsComparable = true)]
    public string WeeksDistribution
    {
        get
        {
            return ValueString("WeeksDistribution");
        }
        set
        {
            SetData("WeeksDistribution", value, null);
        }
    }


    /// <summary>
    /// Years, months and dates are kept as the text read from XML, not as numbers or DateTime
    /// values, so no format or range is checked when they are set.
    /// </summary>
    [XmlElement(ElementName = "AppStartYear")]
    [RalroRex.CoreDefaultAttribute(Order = 3, IsSearchable = true, IsComparable = true)]
    public string AppStartYear
    {
        get
        {
            return ValueString("AppStartYear");
        }
        set
        {
            SetData("AppStartYear", value, null);
        }
    }


    [XmlElement(ElementName = "FiscalYearStartDate")]
    [RalroRex.CoreDefaultAttribute(Order = 4, IsSearchable = true, IsComparable = true)]
    public string FiscalYearStartDate
    {
        get
        {
            return ValueString("FiscalYearStartDate");
        }
        set
        {
            SetData("FiscalYearStartDate", value, null);
        }
    }


    [XmlElement(ElementName = "StartMonth")]
    [RalroRex.CoreDefaultAttribute(Order = 5, IsSearchable = true, IsComparable = true)]
    public string StartMonth
    {
        get
        {
            return ValueString("StartMonth");
        }
        set
        {
            SetData("StartMonth", value, null);
        }
    }


    /// <summary>
    /// Like its siblings, it stores whatever text the element holds under a key equal to the
    /// property name, which here also equals the XML element name.
    /// </summary>
    [XmlElement(ElementName = "NumberOfYear")]
    [RalroRex.CoreDefaultAttribute(Order = 6, IsSearchable = true, IsComparable = true)]
    public string NumberOfYear
    {
        get
        {
            return ValueString("NumberOfYear");
        }
        set
        {
            SetData("NumberOfYear", value, null);
        }
    }


    [XmlElement(ElementName = "AllYearsParent")]
    [RalroRex.CoreDefaultAttribute(Order = 7, IsSearchable = true, IsComparable = true)]
    public string AllYearsParent
    {
        get
        {
            return ValueString("AllYearsParent");
        }
        set
        {
            SetData("AllYearsParent", value, null);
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
