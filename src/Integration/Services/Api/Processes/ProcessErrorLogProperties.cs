/*
 * Selects a process error log's Timestamp (0) or Content (1).
 */
namespace Integration.Services.Api.Processes
{
    public enum ProcessErrorLogProperties
    {
        Timestamp = 0,
        Content = 1
    }
}
