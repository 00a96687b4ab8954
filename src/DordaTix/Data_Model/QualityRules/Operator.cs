/*
 * Quality-rule comparison operators, including Soundex phonetic matching and an existence check.
 */
namespace DordaTix.Data_Model.QualityRules
{
    public enum Operator
    {
        Equal,
        NotEqual,
        StartsWith,
        EndsWith,
        Contains,
        Soundex,
        Exists
    }
}
