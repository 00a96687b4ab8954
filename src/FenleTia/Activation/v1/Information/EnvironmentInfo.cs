namespace FenleTia.Activation.v1.Information
{
    /// <summary>
    /// Environment information. Sent to Cloud to allow monitoring of running instances.
    /// </summary>
    public class EnvironmentInfo
    {
        /// <summary>
        /// IIS Ardware Machine Name
        /// </summary>
        public string MachineName { get; set; }

        /// <summary>
        /// IP Address of this server. In the form of XXX.XXX.XXX.XXX
        /// </summary>
        public string IpAddress { get; set; }

        /// <summary>
        /// User that IIS is running the application with
        /// </summary>
        public string ApplicationPoolUser { get; set; }

        /// <summary>
        /// Number of logical processors
        /// </summary>
        public int NumberOfCPUs { get; set; }

        /// <summary>
        /// Windows OS version information
        /// </summary>
        public string OsVersion { get; set; }

        /// <summary>
        /// Whether the host application is 64 bit.
        /// </summary>
        public bool Is64 { get; set; }

        /// <summary>
        /// Version of SQL Server
        /// </summary>
        public string SqlVersion { get; set; }
    }
}
