/*
 * String identifiers for the kinds of flow drawn in graphics, such as rule, feeder, process,
 * summary and data-source flows.
 */
namespace DordaTix.Graphics
{
    public static class TM1FlowTypes
    {
        public const string RuleLinkFlow = "RuleLinkFlow";
        public const string RuleFlow = "RuleFlow";
        public const string FeederFlow = "FeederFlow";
        public const string ProcessFlow = "ProcessFlow";
        public const string SummaryFlow = "SummaryFlow";
        public const string SummaryFlowWithAllCubes = "SummaryFlowWithAllCubes";
        /// <summary>
        /// This value contains spaces and differs from its identifier, as do ExternalModelFlow and
        /// UserDefinedFlow; compare stored values against the constant, not its name.
        /// </summary>
        public const string DataSourceFlow = "Data Source Flow";
        public const string MetadataUpdate = "MetadataUpdate";
        public const string ExternalModelFlow = "External Model Flow";
        public const string UserDefinedFlow = "User Defined Flow";
        public const string ManualSummaryFlow = "ManualSummaryFlow";
        public const string AutomatedSummaryFlow = "AutomatedSummaryFlow";

    }
}
