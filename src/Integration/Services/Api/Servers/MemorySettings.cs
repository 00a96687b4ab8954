/*
 * Plain holder for the memory part of PerformanceSettings.
 */
namespace Integration.Services.Api.Servers
{
    /// <summary>
    /// Memory limits.
    /// </summary>
    public class MemorySettings
    {
        public int MaximumViewSizeMB { get; set; }

        public bool LockPagesInMemory { get; set; }
    }
}
