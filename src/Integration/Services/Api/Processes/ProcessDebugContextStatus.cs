/*
 * Gives four debug context states, with Unknown as 0, the default value.
 */
namespace Integration.Services.Api.Processes
{
    public enum ProcessDebugContextStatus
    {
        Unknown = 0,
        Running = 1,
        Paused = 2,
        Complete = 3
    }
}
