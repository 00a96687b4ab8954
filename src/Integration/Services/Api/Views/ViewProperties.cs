/*
 * Selects among six view properties, numbered 0 to 5, from Type to FormatString.
 */
namespace Integration.Services.Api.Views
{
    public enum ViewProperties
    {
        Type = 0,
        Name = 1,
        Attributes = 2,
        SuppressEmptyColumns = 3,
        SuppressEmptyRows = 4,
        FormatString = 5
    }
}
