/*
 * Selects a lock breakpoint's object name, object type or lock mode, numbered 0 to 2.
 */
namespace Integration.Services.Api.Processes
{
    public enum ProcessDebugContextLockBreakpointProperties
    {
        ObjectName = 0,
        ObjectType = 1,
        LockMode = 2
    }
}
