/*
 * Gives three row status choices, with AutoDetect as 0, the default value.
 */
namespace Integration.Services.Api.Servers
{
    public enum OracleErrorForceRowStatus
    {
        AutoDetect = 0,
        Default = 1,
        UseSQLULEN = 2
    }
}
