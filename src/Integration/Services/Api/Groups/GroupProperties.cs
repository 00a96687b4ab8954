/*
 * Holds one group property, Name, numbered 0.
 */
namespace Integration.Services.Api.Groups
{
    public enum GroupProperties
    {
        Name = 0
    }
}
