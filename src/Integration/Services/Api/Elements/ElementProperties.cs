/*
 * Selects among six element properties, numbered 0 to 5, from Name to Attributes.
 */
namespace Integration.Services.Api.Elements
{
    public enum ElementProperties
    {
        Name = 0,
        UniqueName = 1,
        Type = 2,
        Level = 3,
        Index = 4,
        Attributes = 5
    }
}
