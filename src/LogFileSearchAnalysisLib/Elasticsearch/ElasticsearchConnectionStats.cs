using System;
using System.Collections.Generic;

namespace LogFileSearchAnalysisLib.Elasticsearch
{
    /// <summary>
    /// A class that contains statistics for all indices belonging to a connection (or all connections, in case of a server)
    /// </summary>
    public class ElasticsearchConnectionStats
    {

        /// <summary>
        /// Sum over all matched indices, taken from the cluster's total stats rather than summed
        /// from Indices.
        /// </summary>
        public long DocumentCount { get; set; }
        public double Size { get; set; }
        public Guid ConnectionId { get; set; }
        /// <summary>
        /// Empty, never null, when the stats call fails or matches no index.
        /// </summary>
        public IList<ElasticsearchIndexStats> Indices { get; set; } = new List<ElasticsearchIndexStats>();
    }
}
