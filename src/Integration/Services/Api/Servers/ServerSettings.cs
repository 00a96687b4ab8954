namespace Integration.Services.Api.Servers
{
    /// <summary>
    /// Active configuration of the server, as returned by ActiveConfiguration.
    /// </summary>
    public class ServerSettings
    {
        public string ServerName { get; set; }

        public AccessSettings Access { get; set; }

        public AdministrationSettings Administration { get; set; }

        public ModellingSettings Modelling { get; set; }

        public PerformanceSettings Performance { get; set; }
    }
}
