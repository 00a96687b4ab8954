/*
 * Holds one axis selection property, Subset, numbered 0.
 */
namespace Integration.Services.Api.Views
{
    public enum ViewAxisSelectionProperties
    {
        Subset = 0
    }
}
