/*
 * Selects among four debug context properties, numbered 0 to 3, from ID to CurrentBreakpoint.
 */
namespace Integration.Services.Api.Processes
{
    public enum ProcessDebugContextProperties
    {
        ID = 0,
        LastActivityDuration = 1,
        ObjectLocks = 2,
        CurrentBreakpoint = 3
    }
}
