/*
 * View entity: Newtonsoft maps Type to "@odata.type" and Mdx to "MDX". It also holds the name,
 * attributes, a cube sequence, localized attributes, column and row selections, titles,
 * suppression flags and a format string.
 */
using System.Collections.Generic;
using Integration.Services.Api.Cubes;
using Integration.Services.Api.Localisations;
using Newtonsoft.Json;
using RestSharp.Deserializers;

namespace Integration.Services.Api.Views
{
    public class View : OData
    {
        /// <summary>
        /// Settable, unlike NativeView's fixed Type, so whatever annotation is read or assigned is
        /// kept and written back.
        /// </summary>
        [JsonProperty(PropertyName = "@odata.type")]
        public string Type { get; set; }

        public string Name { get; set; }

        [JsonProperty(PropertyName = "MDX")]
        public string Mdx { get; set; }

        public Dictionary<string, string> Attributes { get; set; }

        public IEnumerable<Cube> Cube { get; set; }

        public IEnumerable<LocalizedAttributes> LocalizedAttributes { get; set; }

        public IEnumerable<ViewAxisSelection> Columns { get; set; }
        public IEnumerable<ViewAxisSelection> Rows { get; set; }

        public IEnumerable<ViewTitle> Titles { get; set; }

        public bool SuppressEmptyColumns { get; set; }

        public bool SuppressEmptyRows { get; set; }

        public string FormatString { get; set; }
    }
}
