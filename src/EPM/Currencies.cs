/*
 * Holds the currency settings of a PlanningApplication, which it reaches through the
 * PlanningApplicationCurrencies relationship. Both values are kept as text in the base object's
 * keyed store.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using RalroRex;

namespace EPM;

[RalroRex.CoreClassObject(IsComparable = true, IsSearchable = true)]
[XmlRoot(ElementName = "Currencies")]
public class Currencies : RalroRex.IXmlObject
{
    /// <summary>
    /// Every instance reports the fixed name "Currency", which is left out of search and
    /// comparison.
    /// </summary>
    [RalroRex.CoreDefaultAttribute(Order = 1, IsSearchable = false, IsComparable = false)]
    public string Name => "Currency";

    public PlanningApplication Parent =>
        this.Context
            .Relationships
            .GetFirstByTypes(typeof(PlanningApplication), typeof(PlanningApplicationCurrencies), this.GetType(), this.ID)?
            .Source as PlanningApplication;

    [RalroRex.NonSearchable("")]
    public PlanningApplication Search => this.Parent;

    [XmlElement(ElementName = "DefaultCurrency")]
    [RalroRex.CoreDefaultAttribute(Order = 1, IsSearchable = true, IsComparable = true)]
    public string DefaultCurrency
    {
        get
        {
            return ValueString("DefaultCurrency");
        }
        set
        {
            SetData("DefaultCurrency", value, null);
        }
    }


    /// <summary>
    /// Kept as the text read from XML and not converted to a Boolean, so any value the export
    /// contains is stored unchanged.
    /// </summary>
    [XmlElement(ElementName = "MultiCurrency")]
    [RalroRex.CoreDefaultAttribute(Order = 1, IsSearchable = true, IsComparable = true)]
    public string MultiCurrency
    {
        get
        {
            return ValueString("MultiCurrency");
        }
        set
        {
            SetData("MultiCurrency", value, null);
        }
    }

    public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
    {
        throw new System.NotSupportedException();
    }
}
