/*
 * Plain holder for the two rule evaluation switches within ModellingSettings.
 */
namespace Integration.Services.Api.Servers
{
    /// <summary>
    /// Rule evaluation settings.
    /// </summary>
    public class RulesSettings
    {
        public bool AllowSeparateNandCRules { get; set; }

        public bool ForceReevaluationOfFeedersForFedCellsOnDataChange { get; set; }
    }
}
