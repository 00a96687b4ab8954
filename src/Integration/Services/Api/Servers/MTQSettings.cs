/*
 * Plain holder for the multi-threaded query options within PerformanceSettings: thread use, split
 * and consolidation switches, and a progress check size.
 */
namespace Integration.Services.Api.Servers
{
    /// <summary>
    /// Multi-threaded query settings.
    /// </summary>
    public class MTQSettings
    {
        public bool UseAllThreads { get; set; }

        public int NumberOfThreadsToUse { get; set; }

        public bool SingleCellConsolidation { get; set; }

        public bool ImmediateCheckForSplit { get; set; }

        public int OperationsProgressCheckSkipLoopSize { get; set; }
    }
}
