using System.Collections.Generic;
using FenleTia.Activation.v1.Instance;

namespace FenleTia.Activation.v1.Information
{
    /// <summary>
    /// Purchase information
    /// </summary>
    public class PurchaseInfo
	{
        /// <summary>
        /// Name of customer
        /// </summary>
        public string CustomerName { get; set; }

        /// <summary>
        /// Licensing information on purchase
        /// </summary>
        public LicenseProductInfo LicenseProductInfo { get; set; }

        /// <summary>
        /// Number and list of activated instances
        /// </summary>
        public List<ActivatedInstance> ActivatedInstances { get; set; }
    }
}
