using System.Collections.Generic;
using Integration.Services.Api.Elements;
using Integration.Services.Api.Hierachies;
using Integration.Services.Api.Localisations;
using Newtonsoft.Json;

namespace Integration.Services.Api.Subsets
{
    public class Subset : OData
    {
        public string Name { get; set; }

        public string UniqueName { get; set; }

        public string Expression { get; set; }

        public Dictionary<string, string> Attributes { get; set; }

        public Hierarchy Hierarchy { get; set; }

        [JsonProperty(PropertyName = "Elements@odata.count")]
        public int ElementCount { get; set; }

        /// <summary>
        /// Newtonsoft calls ShouldSerialize{Property} before writing a property, so returning false
        /// leaves ElementCount out of every serialized body.
        /// </summary>
        public bool ShouldSerializeElementCount()
        {
            return false;
        }

        public IEnumerable<Element> Elements { get; set; }

        public IEnumerable<LocalizedAttributes> LocalizedAttributes { get; set; }
    }
}
