namespace FenleTia.Activation.v1.Information
{
    /// <summary>
    /// Information regarding version of FenleTia server. Used to monitor which servers should be updated with fixes/features.
    /// </summary>
    public class FenletiaInfo
    {
        /// <summary>
        /// Version of FenleTia.Server
        /// </summary>
        public string FenletiaVersion { get; set; }

        /// <summary>
        /// Last time this instance of FenleTia server was used
        /// </summary>
        public string LastActive { get; set; }
    }
}
