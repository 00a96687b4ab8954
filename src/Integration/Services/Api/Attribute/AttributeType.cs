/*
 * Lists three attribute value kinds, Number, String and Alias, numbered 0 to 2.
 */
namespace Integration.Services.Api.Attribute
{
    public enum AttributeType
    {
        Number = 0,
        String = 1,
        Alias = 2
    }
}
