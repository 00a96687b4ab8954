/*
 * Selects a view title's Subset (0) or Element (1).
 */
namespace Integration.Services.Api.Views
{
    public enum ViewTitleProperties
    {
        Subset = 0,
        Element = 1
    }
}
