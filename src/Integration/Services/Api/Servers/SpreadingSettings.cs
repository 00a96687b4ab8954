/*
 * A double spreading precision value and a flag for spreading into zero cells.
 */
namespace Integration.Services.Api.Servers
{
    public class SpreadingSettings
    {
        public double SpreadingPercision { get; set; }

        public bool ProportionSpreadToZeroCells { get; set; }
    }
}
