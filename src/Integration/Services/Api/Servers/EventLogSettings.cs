/*
 * Event log settings: an enable flag, scan frequency and thread running and waiting thresholds as
 * strings, and integer thresholds for blocking count and pooled memory.
 */
namespace Integration.Services.Api.Servers
{
    public class EventLogSettings
    {
        public bool Enable { get; set; }

        public string ScanFrequency { get; set; }

        public string ThresholdForThreadRunningTime { get; set; }

        public string ThresholdForThreadWaitingTime { get; set; }

        public int ThresholdForThreadBlockingNumber { get; set; }

        public int ThresholdForPooledMemoryInMB { get; set; }
    }
}
