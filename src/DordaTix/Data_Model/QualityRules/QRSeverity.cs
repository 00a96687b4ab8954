/*
 * Severity levels for quality rules, ordered from Informative (0) to Error (2).
 */
namespace DordaTix.Data_Model.QualityRules
{
    public enum QRSeverity
    {
        Informative,
        Warning,
        Error
    }
}
