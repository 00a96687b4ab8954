using FenleTia.Activation.v1.Information;

namespace FenleTia.Activation.v1.Requests
{
    /// <summary>
    /// Request used to verify whether a qd token is valid or not.
    /// </summary>
    public class VerifyInstanceRequest
    {
        /// <summary>
        /// Attempt token.
        /// </summary>
        public string QdToken { get; set; }

        /// <summary>
        /// Environment information that will always be sent (used in monitoring).
        /// </summary>
        public EnvironmentInfo EnvironmentInfo { get; set; }
    }
}
