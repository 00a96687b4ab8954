using FenleTia.Activation.v1.Information;

namespace FenleTia.Activation.v1.Requests
{
    /// <summary>
    /// Required to activate an instance on cloud.
    /// </summary>
    public class ActivateInstanceRequest
    {
        /// <summary>
        /// End user username and password. Should be FenleTia cloud platform credentials (to be supplied by FenleTia)
        /// </summary>
        public UserInfo UserInfo { get; set; }

        /// <summary>
        /// Server environment information so that monitoring of all servers can be achieved.
        /// </summary>
        public EnvironmentInfo EnvironmentInfo { get; set; }

        /// <summary>
        /// FenleTia version information.
        /// </summary>
        public FenletiaInfo FenletiaInfo { get; set; }
    }
}
