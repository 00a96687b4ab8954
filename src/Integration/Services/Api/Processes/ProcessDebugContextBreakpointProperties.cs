/*
 * Selects among five breakpoint properties, numbered 0 to 4, from ID to Expression.
 */
namespace Integration.Services.Api.Processes
{
    public enum ProcessDebugContextBreakpointProperties
    {
        ID = 0,
        Enabled = 1,
        HitMode = 2,
        HitCount = 3,
        Expression = 4
    }
}
