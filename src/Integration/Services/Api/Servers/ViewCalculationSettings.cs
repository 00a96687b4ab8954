/*
 * View calculation settings: an integer magnitude difference for zeroing, long limits for feeder
 * checks and storage, and a consolidation optimization flag with its method name.
 */
namespace Integration.Services.Api.Servers
{
    public class ViewCalculationSettings
    {
        public int MagnitudeDifferenceToBeZero { get; set; }

        public long CheckFeedersMaximumCells { get; set; }

        public long CalculationThresholdForStorage { get; set; }

        public bool ViewConsolidationOptimization { get; set; }

        public string ViewConsolidationOptimizationMethod { get; set; }
    }
}
