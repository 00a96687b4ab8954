/*
 * Describes a data source: its type, client and server source names, view, subset and query.
 * RestSharp reads the camel-case DeserializeAs names, while DataSourceQuery carries only a
 * Newtonsoft name, "query". Newtonsoft writes the other properties under their C# names.
 */
using Newtonsoft.Json;
using RestSharp.Deserializers;

namespace Integration.Services.Api.Processes
{
    public class ProcessDataSource : OData
    {
        public string Type { get; set; }

        [DeserializeAs(Name = "dataSourceNameForClient")]
        public string DataSourceNameForClient { get; set; }

        [DeserializeAs(Name = "dataSourceNameForServer")]
        public string DataSourceNameForServer { get; set; }

        [DeserializeAs(Name = "view")]
        public string View { get; set; }

        [DeserializeAs(Name = "subset")]
        public string Subset { get; set; }

        [JsonProperty(PropertyName = "query")]
        public string DataSourceQuery { get; set; }
    }
}
