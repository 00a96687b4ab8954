/*
 * Selects among four object lock properties, numbered 0 to 3, from ObjectName to Scope.
 */
namespace Integration.Services.Api.Processes
{
    public enum ProcessDebugContextObjectLockProperties
    {
        ObjectName = 0,
        ObjectType = 1,
        LockMode = 2,
        Scope = 3
    }
}
