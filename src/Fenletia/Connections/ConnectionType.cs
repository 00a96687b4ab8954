/*
 * Lists the connection kinds, each pinned to an explicit numeric value.
 */
namespace Fenletia.Connections
{
    public enum ConnectionType
    {
        File = 0,
        Ftp = 1,
        PlanningAnalytics = 3,
        FenletiaAgent = 4
    }
}
