namespace Integration.Services.Api.Configurations
{
    /// <summary>
    /// Server configuration values as reported by the server.
    /// </summary>
    public class Configuration : OData
    {
        /// <summary>
        /// Gets defines the server name of the tm1 server
        /// </summary>
        public string ServerName { get; set; }

        /// <summary>
        /// Gets defines the admin host of the tm1 server
        /// </summary>
        public string AdminHost { get; set; }

        /// <summary>
        /// Gets defines the version of the tm1 server
        /// </summary>
        public string ProductVersion { get; set; }

        /// <summary>
        /// Gets defines the port number of the tm1 server
        /// </summary>
        public int PortNumber { get; set; }

        /// <summary>
        /// Gets defines the client message port of the tm1 server
        /// </summary>
        public int ClientMessagePortNumber { get; set; }

        /// <summary>
        /// Gets defines the http port number of the tm1 server
        /// </summary>
        public int HTTPPortNumber { get; set; }

        /// <summary>
        /// Gets defines the state of integrated-security of the tm1 server
        /// </summary>
        public bool IntegratedSecurityMode { get; set; }

        /// <summary>
        /// Gets defines the security-mode of the tm1 server
        /// </summary>
        public string SecurityMode { get; set; }

        /// <summary>
        /// Gets defines the principal-name of the tm1 server
        /// </summary>
        public string PrincipalName { get; set; }

        /// <summary>
        /// Gets defines the security-package name of the tm1 server
        /// </summary>
        public string SecurityPackageName { get; set; }

        /// <summary>
        /// Gets defines the client-cam-uris of the tm1 server
        /// </summary>
        public string ClientCAMURIs { get; set; }

        /// <summary>
        /// Gets defines the web-cam-uris of the tm1 server
        /// </summary>
        public string WebCAMURIs { get; set; }

        /// <summary>
        /// Gets defines the client-ping-cam-passport of the tm1 server
        /// </summary>
        public int ClientPingCAMPassport { get; set; }

        /// <summary>
        /// Gets defines the server-cam-uri of the tm1 server
        /// </summary>
        public string ServerCAMURI { get; set; }

        /// <summary>
        /// Gets defines the allow-separate-n-and-c-rules directive of the tm1 server
        /// </summary>
        public bool AllowSeparateNandCRules { get; set; }

        /// <summary>
        /// Gets defines the ditributed-output-dir of the tm1 server
        /// </summary>
        public string DistributedOutputDir { get; set; }

        /// <summary>
        /// Gets defines the state of sandboxing the tm1 server
        /// </summary>
        public bool DisableSandboxing { get; set; }

        /// <summary>
        /// Gets defines the state of job-queuing the tm1 server
        /// </summary>
        public bool JobQueuing { get; set; }

        /// <summary>
        /// Gets defines the state of force-reevaluation-of-feeders-for-fed-cells-on-data-change the tm1 server
        /// </summary>
        public bool ForceReevaluationOfFeedersForFedCellsOnDataChange { get; set; }

        /// <summary>
        /// Gets defines the database directory of the tm1 server
        /// </summary>
        public string DataBaseDirectory { get; set; }

        /// <summary>
        /// Gets defines the state of unicode-upper/lower-case of the tm1 server
        /// </summary>
        public bool UnicodeUpperLowerCase { get; set; }
    }
}
