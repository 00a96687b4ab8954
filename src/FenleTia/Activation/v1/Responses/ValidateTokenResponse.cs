using FenleTia.Activation.v1.Information;

namespace FenleTia.Activation.v1.Responses
{
    /// <summary>
    /// Response to a request to validate license token.
    /// </summary>
    public class ValidateTokenResponse : CloudToLocalResponse
    {
        /// <summary>
        /// A JSON Web Token (JWT) that has the same license validity and usage, but has a short life. This should always be used when communicating with FenleTia cloud.
        /// </summary>
        public string AttemptToken { get; set; }

        /// <summary>
        /// Various bits of information regarding the purchase (license) that the customer has.
        /// </summary>
        public PurchaseInfo PurchaseInfo { get; set; }
    }
}
