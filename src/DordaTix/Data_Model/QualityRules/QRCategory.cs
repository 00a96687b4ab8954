/*
 * Areas a quality rule can be grouped under, from design to content search.
 */
namespace DordaTix.Data_Model.QualityRules
{
    public enum QRCategory
    {
        Design, Naming, Security, Usage, Performance, Reliability,
        Consistency, Redundancy, Globalization, Manteinability, ContentSearch
    }
}
