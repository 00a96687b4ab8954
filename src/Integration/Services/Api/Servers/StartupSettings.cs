namespace Integration.Services.Api.Servers
{
    /// <summary>
    /// Cube loading at server start.
    /// </summary>
    public class StartupSettings
    {
        public bool PersistentFeeders { get; set; }

        public int MaximumCubeLoadThreads { get; set; }
    }
}
