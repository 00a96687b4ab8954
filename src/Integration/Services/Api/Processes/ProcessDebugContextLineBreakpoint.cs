/*
 * Breakpoint located by process name, procedure and integer line number.
 */
namespace Integration.Services.Api.Processes
{
    public class ProcessDebugContextLineBreakpoint : OData
    {
        public string ProcessName { get; set; }

        public ProcessProcedure Procedure { get; set; }

        public int LineNumber { get; set; }
    }
}
