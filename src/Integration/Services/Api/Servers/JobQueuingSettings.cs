/*
 * Job queuing settings: an enable flag, sleep and maximum wait times as strings, and a thread pool
 * size.
 */
namespace Integration.Services.Api.Servers
{
    public class JobQueuingSettings
    {
        public bool Enable { get; set; }

        public string ThreadSleepTime { get; set; }

        public int ThreadPoolSize { get; set; }

        public string MaxWaitTime { get; set; }
    }
}
