namespace Integration.Services.Api.Servers
{
    /// <summary>
    /// Rule and start-up settings of the model.
    /// </summary>
    public class ModellingSettings
    {
        public RulesSettings Rules { get; set; }

        public StartupSettings Startup { get; set; }
    }
}
