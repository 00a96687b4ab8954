/*
 * Names numeric, string and consolidated elements as 1 to 3; the default value 0 matches none.
 */
namespace Integration.Services.Api.Elements
{
    public enum ElementType
    {
        Numeric = 1,
        String = 2,
        Consolidated = 3
    }
}
