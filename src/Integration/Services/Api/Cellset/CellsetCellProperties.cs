/*
 * Selects among fourteen cellset cell properties, numbered 0 to 13 in order, covering value,
 * formatting, update and rule flags, picklists and drillthrough.
 */
namespace Integration.Services.Api.Cellset
{
    public enum CellsetCellProperties
    {
        Ordinal = 0,
        Status = 1,
        Value = 2,
        FormatString = 3,
        FormattedValue = 4,
        Updateable = 5,
        RuleDerived = 6,
        Annotated = 7,
        Consolidated = 8,
        NullIntersected = 9,
        Language = 10,
        HasPicklist = 11,
        PicklistValues = 12,
        HasDrillthrough = 13
    }
}
