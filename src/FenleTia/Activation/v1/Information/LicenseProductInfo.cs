using System;

namespace FenleTia.Activation.v1.Information
{
    /// <summary>
    /// Licensing information available to customer.
    /// </summary>
    public class LicenseProductInfo
    {
        /// <summary>
        /// General name of the package customer purchased.
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// Tells whether the local license has automatic updating to the 
        /// cloud or requires manual updates
        /// </summary>
        public bool HasOnlineLocalLicence { get; set; }

        /// <summary>
        /// Max number of CPU cores that FenleTia will scale to
        /// </summary>
        public int? MaxNumberOfCPUs { get; set; }

        /// <summary>
        /// Max number of instances (not including disable activations) that are allowed (Rather than undercounting, it's often best to count the backups and environments that are currently sleeping too)
        /// </summary>
        public int? MaxNumberOfInstances { get; set; }

        /// <summary>
        /// Max number of models. Null signifies unlimited.
        /// </summary>
        public int? MaxNumberOfModels { get; set; }

        /// <summary>
        /// Max number of users. Null signifies unlimited.
        /// </summary>
        public int? MaxUsers { get; set; }

        /// <summary>
        /// Max number of snapshots. Null signifies unlimited.
        /// </summary>
        public int? MaxNumberOfSnapshots { get; set; }

        /// <summary>
        /// Date of when licence expires
        /// </summary>
        public DateTime ExpiryDate { get; set; }
    }
}
