/*
 * Holds the size, document count and name of one index, plus the year parsed from that name, or
 * null when none parses.
 */
using System;

namespace LogFileSearchAnalysisLib.Elasticsearch
{
    /// <summary>
    /// Statistics for an elasticsearch-index
    /// </summary>
    public class ElasticsearchIndexStats
    {
        public double Size { get; set; }
        public string Indice { get; set; }
        public long DocumentCount { get; set; }

        public int? Year { get; set; }

        public DateTime? PeriodBeginning { get; set; }
    }
}
