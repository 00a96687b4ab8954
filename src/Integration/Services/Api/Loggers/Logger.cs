namespace Integration.Services.Api.Loggers
{
    /// <summary>
    /// A named server logger together with its level.
    /// </summary>
    public class Logger:OData
    {
        /// <summary>
        /// Logger Name value
        /// </summary>
        /// <example>TM1IntegrationWizard.Server.ExecutionLogger</example>
        public string Name { get; set; }

        /// <summary>
        /// Level value
        /// </summary>
        public LogLevel Level { get; set; }
    }
}
