namespace FenleTia.Activation.v1.Information
{
    /// <summary>
    /// Masked license information regarding the license (license key)
    /// </summary>
    public class LicenseInfo
    {
        /// <summary>
        /// Name of the customer
        /// </summary>
        public string CustomerName { get; set; }

        /// <summary>
        /// License key provided by FenleTia used to validate packages.
        /// </summary>
        public string LicenseKey { get; set; }

        /// <summary>
        /// Masked details of the product that the license key is based on
        /// </summary>
        public LicenseProductInfo Product { get; set; }
    }
}
