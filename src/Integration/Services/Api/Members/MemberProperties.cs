/*
 * Selects among seven member properties, numbered 0 to 6, from Name to Attributes.
 */
namespace Integration.Services.Api.Members
{
    public enum MemberProperties
    {
        Name = 0,
        UniqueName = 1,
        Type = 2,
        Ordinal = 3,
        IsPlaceholder = 4,
        Weight = 5,
        Attributes = 6
    }
}
