/*
 * Extends FilterSuggustionObject with a ConnectionID string and adds no behavior.
 */
namespace DordaTix.Data_Model.Filters
{
    public class EnvironmentFilterSuggustionObject : FilterSuggustionObject
    {
        public string ConnectionID { get; set; }
    }
}
