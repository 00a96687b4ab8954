/*
 * Lists the deployment environment kinds, with explicit values from 0 to 3.
 */
namespace Fenletia.Connections
{
    public enum EnvironmentType
    {
        Development = 0,
        Test = 1,
        Production = 2,
        Other = 3
    }
}
