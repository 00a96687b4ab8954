/*
 * Represents a back colour entry owned by a CellStyleValues parent and identified only by its id
 * attribute.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using RalroRex;

namespace EPM;

[System.Xml.Serialization.XmlRoot(ElementName = "backColor")]
[RalroRex.CoreClassObject(IsComparable = true, IsSearchable = true)]
public class BackColor : RalroRex.IXmlObject
{
    /// <summary>
    /// Built from the id, so an id of "3" gives "BackColor(3)"; an id that reads as null gives
    /// "BackColor()".
    /// </summary>
    [RalroRex.CoreDefaultAttribute(Order = 1, IsSearchable = true, IsComparable = true)]
    public string Name => $"BackColor({this.BackColorId})";

    public CellStyleValues Parent =>
        this.Context
            .Relationships
            .GetFirstByTypes(typeof(CellStyleValues), typeof(CellStyleValuesBackColor), this.GetType(), this.ID)?
            .Source as CellStyleValues;

    [RalroRex.NonSearchable("")]
    public CellStyleValues Search => this.Parent;

    // Needs to be an Attribute!
    [XmlAttribute(AttributeName = "id")]
    [RalroRex.CoreDefaultAttribute(Order = 2, IsSearchable = true, IsComparable = true)]
    public string BackColorId
    {
        // The key comes from the accessor name. get_BackColorId and set_BackColorId both lose
        // their first four characters, which gives BackColorId, so renaming the property renames
        // the key.
        get
        {
            return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
        }
        set
        {
            SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value, null);
        }
    }

    public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
    {
        throw new System.NotSupportedException();
    }
}
