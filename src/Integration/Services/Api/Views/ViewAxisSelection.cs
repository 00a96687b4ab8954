using Integration.Services.Api.Subsets;
using Newtonsoft.Json;

namespace Integration.Services.Api.Views
{
    public class ViewAxisSelection : OData
    {
        public Subset Subset { get; set; }

        /// <summary>
        /// The two checks are exact opposites on Subset.UniqueName, so exactly one of Subset and
        /// SubsetReference is written; Subset must be set before serializing.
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
                // Expects a unique name of the form [dim].[subset]: "[Region].[All]" splits on
                // "].[" into "[Region" and "All]", the outer brackets are trimmed, and the result
                // is Dimensions('Region')/Hierarchies('Region')/Subsets('All'), with the dimension
                // name reused for the hierarchy.
                var parse = Subset.UniqueName.Split(new []{"].["}, System.StringSplitOptions.None);
                var dimension = parse[0].Substring(1);
                var subset = parse[1].Substring(0, parse[1].Length - 1);
                return "Dimensions('"+dimension+"')/Hierarchies('"+dimension+"')/Subsets('"+subset+"')";
            }
        }
    }
}
