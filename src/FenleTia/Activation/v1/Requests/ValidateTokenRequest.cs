using FenleTia.Activation.v1.Information;

namespace FenleTia.Activation.v1.Requests
{
    /// <summary>
    /// Explicitly request for token validation by cloud. Used to periodically update usages to monitor and/or validate the token.
    /// </summary>
    public class ValidateTokenRequest
    {
        /// <summary>
        /// Current license token string (FenleTia issued Json Web Token).
        /// </summary>
        public string QdToken { get; set; }

        /// <summary>
        /// Environment information that will always be sent (used in monitoring).
        /// </summary>
        public EnvironmentInfo EnvironmentInfo { get; set; }

        /// <summary>
        /// FenleTia version information (used in monitoring).
        /// </summary>
        public FenletiaInfo FenletiaInfo { get; set; }

        /// <summary>
        /// Number of connects/users. Used purely for monitoring and no validations are done on this (apart from a basic check that it's more than 0).
        /// </summary>
        public UsageInfo UsageInfo { get; set; }
    }
}
