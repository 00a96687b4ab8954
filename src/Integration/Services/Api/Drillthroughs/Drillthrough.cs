/*
 * Named drillthrough entity that carries the inherited OData etag.
 */
namespace Integration.Services.Api.Drillthroughs
{
    public class Drillthrough : OData
    {
        public string Name { get; set; }
    }
}
