/*
 * Gives three lock scopes numbered 1 to 3; the default value 0 matches none.
 */
namespace Integration.Services.Api.Processes
{
    public enum ProcessDebugContextObjectLockScope
    {
        Sandbox = 1,
        Shared = 2,
        Temporary = 3
    }
}
