/*
 * Base for API entities; maps the "@odata.etag" field onto OTag.
 */
using RestSharp.Deserializers;

namespace Integration.Services.Api
{
    public class OData
    {
        [DeserializeAs(Name = "@odata.etag")]
        public object OTag { get; set; }
    }
}
