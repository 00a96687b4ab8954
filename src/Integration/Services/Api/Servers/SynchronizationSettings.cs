/*
 * Sync unit size and maximum sync attempt count, both integers.
 */
namespace Integration.Services.Api.Servers
{
    public class SynchronizationSettings
    {
        public int SyncUnitSize { get; set; }

        public int MaximumSynchAttempts { get; set; }
    }
}
