using FenleTia.Activation.v1.Information;

namespace FenleTia.Activation.v1.Responses
{
    /// <summary>
    /// Returned from ActivateInstance, is the license token for the local instance.
    /// </summary>
    public class TokenResponse : CloudToLocalResponse
    {
        /// <summary>
        /// FenleTia issued license token that encapsulates the license validity period, allowed usage, etc
        /// </summary>
        public string qdToken { get; set; }

        /// <summary>
        /// Masked license information regarding the license (license key). This can be presented to the customer should a monitoring tool be being used.
        /// </summary>
        public LicenseProductInfo LicenseInfo { get; set; }

        /// <summary>
        /// Message to be passed to end user.
        /// </summary>
        public string Message { get; set; }
    }
}
