/*
 * Names the "DataSource" collection for OData-style queries over process data source properties;
 * everything else comes from OQuery.
 */
using Integration.Services.Api;
using Integration.Services.Api.Processes;
using Newtonsoft.Json;
using RestSharp;

namespace Integration.Services.Clients.v1.Processes
{
    public class DataSourceQuery : OQuery<DataSourceQuery, ProcessDataSourceProperties>
    {
        public DataSourceQuery()
        {
            Name = "DataSource";
        }
    }
}
