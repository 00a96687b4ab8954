/*
 * Holds one data breakpoint property, VariableName, numbered 0.
 */
namespace Integration.Services.Api.Processes
{
    public enum ProcessDebugContextDataBreakpointProperties
    {
        VariableName = 0
    }
}
