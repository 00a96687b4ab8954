/*
 * Whether a mapping was set manually or automatically; Manual is the default.
 */
namespace TM1
{
    public enum MappingTypes
    {
        Manual,
        Automatic
    }
}
