/*
 * Selects among six user properties, numbered 0 to 5, from Name to Enabled.
 */
namespace Integration.Services.Api.Users
{
    public enum UserProperties
    {
        Name = 0,
        FriendlyName = 1,
        Password = 2,
        Type = 3,
        IsActive = 4,
        Enabled = 5
    }
}
