namespace Integration.Services.Api.Configurations
{
    /// <summary>
    /// Selectable sections of the active configuration.
    /// </summary>
    public enum ConfigurationProperties
    {
        ServerName = 0,
        Access = 1,
        Administration = 2,
        Modelling = 3,
        Performance = 4
    }
}
