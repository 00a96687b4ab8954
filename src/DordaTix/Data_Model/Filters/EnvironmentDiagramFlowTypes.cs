/*
 * Names three data-source flow kinds; each constant's value equals its own identifier.
 */
namespace DordaTix.Data_Model.Filters
{
    public static class EnvironmentDiagramFlowTypes
    {
        public const string OdbcDataSource = "OdbcDataSource";
        public const string TextDataSource = "TextDataSource";
        public const string OtherDataSource = "OtherDataSource";
    }
}
