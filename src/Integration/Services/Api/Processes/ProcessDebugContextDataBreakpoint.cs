/*
 * Breakpoint data naming only the variable it refers to.
 */
namespace Integration.Services.Api.Processes
{
    public class ProcessDebugContextDataBreakpoint : OData
    {
        public string VariableName { get; set; }
    }
}
