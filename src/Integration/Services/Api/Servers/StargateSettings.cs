namespace Integration.Services.Api.Servers
{
    /// <summary>
    /// Stargate view cache settings.
    /// </summary>
    public class StargateSettings
    {
        public bool UseStargateForRules { get; set; }
    }
}
