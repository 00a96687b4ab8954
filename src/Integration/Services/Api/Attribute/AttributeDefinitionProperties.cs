/*
 * Lists the two AttributeDefinition properties, Name and Type, as enum members.
 */
namespace Integration.Services.Api.Attribute
{
    public enum AttributeDefinitionProperties
    {
        Name,
        Type
    }
}
