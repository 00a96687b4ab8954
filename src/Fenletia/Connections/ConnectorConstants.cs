/*
 * Integer codes for connector and environment kinds. Connection stores ConnectorType as an int and
 * defaults it to File.
 */
namespace Fenletia.Connections
{
    public enum ConnectionType
    {
        File = 0,
        Ftp = 1,
        /// <summary>
        /// There is no member with the value 2.
        /// </summary>
        PlanningAnalytics = 3
    }
    public enum EnvironmentType
    {
        Development = 0,
        Test = 1,
        Production = 2,
        Other = 3
    }
}
