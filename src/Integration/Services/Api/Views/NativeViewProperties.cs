/*
 * Selects among three native view properties, numbered 0 to 2.
 */
namespace Integration.Services.Api.Views
{
    public enum NativeViewProperties
    {
        SuppressEmptyColumns = 0,
        SuppressEmptyRows = 1,
        FormatString = 2
    }
}
