/*
 * Groups the performance section of ServerSettings with one nested settings object per area, each
 * of which stays null until it is set.
 */
namespace Integration.Services.Api.Servers
{
    /// <summary>
    /// Threading, memory and calculation settings.
    /// </summary>
    public class PerformanceSettings
    {
        public MTQSettings MTQ { get; set; }

        public MemorySettings Memory { get; set; }

        public StargateSettings Stargate { get; set; }

        public ViewCalculationSettings ViewCalculation { get; set; }

        public JobQueuingSettings JobQueuing { get; set; }
    }
}
