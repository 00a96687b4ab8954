/*
 * Simplified cluster status. Orange stands for Elasticsearch's yellow state, and the numbers are
 * copied from the health response.
 */
namespace LogFileSearchAnalysisLib.Elasticsearch
{
    public enum ClusterHealth
    {
        Red,
        Orange,
        Green
    }

    public class HealthCheck
    {
        public ClusterHealth ClusterHealth { get; set; }

        public double ActiveShardsPercentAsNumber { get; set; }

        public int NumberOfNodes { get; set; }
    }
}
