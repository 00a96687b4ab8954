/*
 * Gives three breakpoint hit modes, always, equal and greater-or-equal, numbered 0 to 2.
 */
namespace Integration.Services.Api.Processes
{
    public enum ProcessDebugContextHitMode
    {
        BreakAlways = 0,
        BreakEqual = 1,
        BreakGreaterOrEqual = 2
    }
}
