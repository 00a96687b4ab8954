/*
 * Plain data holder with four string properties and no behavior; EnvironmentFilterSuggustionObject
 * extends it.
 */
namespace DordaTix.Data_Model.Filters
{
    public class FilterSuggustionObject
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string ClusterName { get; set; }
        public string IconImagePath { get; set; }
    }
}
