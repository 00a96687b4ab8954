using System;
using Integration.Services.Api.Elements;
using Integration.Services.Api.Subsets;
using Newtonsoft.Json;

namespace Integration.Services.Api.Views
{
    public class ViewTitle : OData
    {
        public Subset Subset { get; set; }

        /// <summary>
        /// A null or empty UniqueName writes the full subset inline; any other value writes only
        /// the bind path below, never both.
        /// </summary>
        public bool ShouldSerializeSubset()
        {
            return string.IsNullOrEmpty(Subset.UniqueName);
        }

        public bool ShouldSerializeSubsetReference()
        {
            return !string.IsNullOrEmpty(Subset.UniqueName);
        }

        // /Dimensions('Dim1')/Hierarchies('Dim1')/Subsets('subset1')
        [JsonProperty(PropertyName = "Subset@odata.bind")]
        public string SubsetReference
        {
            get
            {
                // Splits "[Dim].[Sub]" on "].[" and strips the outer brackets, giving
                // Dimensions('Dim')/Hierarchies('Dim')/Subsets('Sub'); the dimension name also
                // serves as the hierarchy name.
                var parse = Subset.UniqueName.Split(new[] { "].[" }, System.StringSplitOptions.None);
                var dimension = parse[0].Substring(1);
                var subset = parse[1].Substring(0, parse[1].Length - 1);
                return "Dimensions('" + dimension + "')/Hierarchies('" + dimension + "')/Subsets('" + subset + "')";
            }
        }

        public Element Selected { get; set; }
    }
}
