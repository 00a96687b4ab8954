namespace LogFileSearchAnalysisLib.Elasticsearch.Clients
{
    /// <summary>
    /// Raw Elasticsearch query texts used by ElasticsearchClient.
    /// </summary>
    internal static class Queries
    {
        /// <summary>
        /// The saved objects of type "dashboard" in the Kibana index.
        /// </summary>
        internal static string GetDashboards
        {
            get { return "{\"term\":{\"type\":\"dashboard\"}}"; }
        }
    }
}
