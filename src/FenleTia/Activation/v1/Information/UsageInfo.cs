namespace FenleTia.Activation.v1.Information
{
    /// <summary>
    /// Information regarding number of when validating token.
    /// </summary>
    public class UsageInfo
    {
        /// <summary>
        /// Number of users authenticated on FenleTia
        /// </summary>
        public int NumberOfUsers { get; set; }

        /// <summary>
        /// Number of TCP connections to SQL Server by FenleTia
        /// </summary>
        public int NumberOfConnections { get; set; }

        /// <summary>
        /// Number of snapshots of a FenleTia model
        /// </summary>
        public int NumberOfSnapshots { get; set; }
    }
}
