/*
 * Records an object name and type together with a lock mode and a lock scope.
 */
namespace Integration.Services.Api.Processes
{
    public class ProcessDebugContextObjectLock : OData
    {
        public string ObjectName { get; set; }

        public string ObjectType { get; set; }

        public ProcessDebugContextLockMode LockMode { get; set; }

        public ProcessDebugContextObjectLockScope Scope { get; set; }
    }
}
