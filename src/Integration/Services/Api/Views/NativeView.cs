/*
 * View definition for writing: column and row axis selections, titles, two empty-suppression flags
 * and a format string. Type is get-only and returns a fixed string, which Newtonsoft writes as
 * "@odata.type" so every serialized view states its type.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Integration.Services.Api.Views
{
    public class NativeView : OData
    {
        [JsonProperty(PropertyName = "@odata.type")]
        public string Type
        {
            get
            {
                return "ibm.tm1.api.v1.NativeView";
            }
        }

        public IEnumerable<ViewAxisSelection> Columns { get; set; }
        public IEnumerable<ViewAxisSelection> Rows { get; set; }

        public IEnumerable<ViewTitle> Titles { get; set; }
        
        public bool SuppressEmptyColumns { get; set; }

        public bool SuppressEmptyRows { get; set; }

        public string FormatString { get; set; }
    }
}
