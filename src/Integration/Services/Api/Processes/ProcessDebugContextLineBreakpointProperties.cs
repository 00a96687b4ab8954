/*
 * Selects a line breakpoint's process name, procedure or line number, numbered 0 to 2.
 */
namespace Integration.Services.Api.Processes
{
    public enum ProcessDebugContextLineBreakpointProperties
    {
        ProcessName = 0,
        Procedure = 1,
        LineNumber = 2
    }
}
