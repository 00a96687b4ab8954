/*
 * Wraps a NEST client pointed at a configured Elasticsearch URL and turns its responses into small
 * result types: Kibana dashboards, cluster health, per-index statistics, and deletion of a yearly
 * index. Server-wide and per-connection statistics share one private method that differs only in
 * the index pattern and in the connection id stamped on the result. Index names for a connection
 * come from the ToPrefix extension, so statistics and deletion use the same naming scheme.
 */
using LogFileSearchAnalysisLib.Kibana;
using Elasticsearch.Net;
using Nest;
using NorraNix.Helpers.DataAccess;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using RalroRex.Cache;

namespace LogFileSearchAnalysisLib.Elasticsearch.Clients
{
    public class ElasticsearchClient
    {
        private readonly ElasticClient _client;

        public ElasticsearchClient()
        {

            var repository = new ConfigRepository();

            // The lambda reads the server config value, and the cache helper decides when that
            // read actually runs.
            var elasticSearchUrl = CacheExtensions.GetFromCache("ElasticSearchUrl",
                 () => repository.GetServerConfigValue<string>("ElasticSearchUrl"));


            // new Uri throws if the configured value is null or not a valid URI, so the
            // constructor fails before any client exists.
            var settings = new ConnectionSettings(new Uri(elasticSearchUrl))
                .DisableAutomaticProxyDetection()
                .BasicAuthentication("<username>", "<password>");


            _client = new ElasticClient(settings);
        }

        /// <summary>
        /// Get list of Kibana dashboards
        /// </summary>
        /// <returns></returns>
        public List<KibanaDashboardDetails> GetDashboards()
        {
            // Searches the ".kibana" index with the raw query text from Queries.GetDashboards, and
            // each hit deserializes into the dashboard wrapper.
            var searchResult = _client.Search<KibanaDashboardWrapper<KibanaDashboardDetails>>(x => x.Query(q => q
                    .Raw(Queries.GetDashboards))
                    .Index(".kibana")
                    );

            // The hit's document id becomes the dashboard id, while title and options come from
            // the nested dashboard object in the source.
            var enumerable = searchResult.Hits.Select(hit => new KibanaDashboardDetails
            {
                Id = hit.Id,
                OptionsJSON = hit.Source.Dashboard.OptionsJSON,
                Title = hit.Source.Dashboard.Title
            });
            var list = enumerable.ToList();
            return list;
        }

        /// <summary>
        /// Check Elasticsearch Cluster health
        /// </summary>
        /// <returns></returns>
        public HealthCheck GetClusterHealth()
        {
            var healthResponse = _client.Cluster.Health();

            // Yellow maps to Orange, and every status other than Green or Yellow maps to Red.
            var healthCheck = new HealthCheck
            {
                ActiveShardsPercentAsNumber = healthResponse.ActiveShardsPercentAsNumber,
                NumberOfNodes = healthResponse.NumberOfNodes,
                ClusterHealth = healthResponse.Status == Health.Green ? ClusterHealth.Green
                    : healthResponse.Status == Health.Yellow ? ClusterHealth.Orange : ClusterHealth.Red,
            };

            return healthCheck;
        }

        /// <summary>
        /// Get statistics for all indices in elasticsearch
        /// </summary>
        /// <returns></returns>
        public ElasticsearchConnectionStats GetStatisticsForServer()
        {
            string indexPrefix = "logstash-tenant*";
            return GetStatistics(indexPrefix);
        }

        /// <summary>
        /// Get statistics for all indices for a given connection id
        /// </summary>
        /// <param name="connectionId"></param>
        /// <returns></returns>
        public ElasticsearchConnectionStats GetStatisticsForConnection(Guid connectionId)
        {
            // Yields a pattern of the form "logstash-tenant" + 32 hex digits + "-*", which matches
            // every yearly index of that connection.
            string indexPrefix = connectionId.ToPrefix() + "-*";
            return GetStatistics(indexPrefix, connectionId);
        }

        private ElasticsearchConnectionStats GetStatistics(string indexPrefix, Guid? connectionId = null)
        {
            var stat = _client.Indices.Stats(indexPrefix);

            // An invalid response returns an object with zero counts, Guid.Empty and an empty
            // index list.
            if (!stat.IsValid)
            {
                return new ElasticsearchConnectionStats();
            }
            else if (stat.Indices.Count == 0) // stat.Indices has count 0 if there were no valid indices for the connection
            {
                // With no connection id, as for the server-wide call, ConnectionId is Guid.Empty.
                return new ElasticsearchConnectionStats
                {
                    ConnectionId = connectionId ?? new Guid()
                };
            }
            else
            {
                // Year comes from the index name, e.g. "logstash-tenantabc-2021" gives 2021.
                var indices = stat.Indices.Select(x => new ElasticsearchIndexStats
                {
                    Size = x.Value.Total.Store.SizeInBytes,
                    Indice = x.Key,
                    DocumentCount = x.Value.Total.Documents.Count,

                    Year = ElasticsearchHelper.TryToGetYear(x.Key)
                })
                    .OrderBy(x => x.PeriodBeginning)
                    .ToList();

                // Totals come from the response's aggregate figures rather than from summing the
                // per-index list.
                var result = new ElasticsearchConnectionStats
                {
                    Size = stat.Stats.Total.Store.SizeInBytes,
                    ConnectionId = connectionId ?? new Guid(),
                    DocumentCount = stat.Stats.Total.Documents.Count,
                    Indices = indices
                };
                return result;
            }
        }

        /// <summary>
        /// Delete the index of a connection for a given year
        /// </summary>
        /// <param name="connectionId"></param>
        /// <param name="year"></param>
        public void DeleteIndex(Guid connectionId, int year)
        {
            // For year 2021 this deletes "logstash-tenant<hex>-2021", which is the same name
            // pattern the statistics methods match.
            _client.Indices.Delete(string.Format("{0}-{1}", connectionId.ToPrefix(), year));
        }
    }
}
