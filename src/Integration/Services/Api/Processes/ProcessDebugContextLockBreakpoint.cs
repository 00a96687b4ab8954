/*
 * Breakpoint keyed on an object name and object type, plus a lock mode.
 */
namespace Integration.Services.Api.Processes
{
    public class ProcessDebugContextLockBreakpoint : OData
    {
        public string ObjectName { get; set; }

        public string ObjectType { get; set; }

        public ProcessDebugContextLockMode LockMode { get; set; }
    }
}
