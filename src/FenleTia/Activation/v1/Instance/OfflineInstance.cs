using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace FenleTia.Activation.v1.Instance
{
    /// <summary>
    /// Returned from token request. Encapsulates usage.
    /// </summary>
    public class OfflineInstance
    {
        /// <summary>
        /// Initialize OfflineInstance.
        /// </summary>
        public OfflineInstance()
        {
            LicenseProperties = new Dictionary<string, string>();
        }

        /// <summary>
        /// License token (to be converted into UTF8 bytes, converted to base64 string if placed into a license key).
        /// </summary>
        public Dictionary<string, string> LicenseProperties { get; set; }

        /// <summary>
        /// UTC date when the license was issued.
        /// </summary>
        public DateTime DateIssuedUtc => PropertyToDateTime("DateIssuedUtc");

        /// <summary>
        /// UTC date when the license stopped being valid.
        /// </summary>
        public DateTime LicenseValidUtc => PropertyToDateTime("LicenseValidUtc");

        /// <summary>
        /// Product Id State what FenleTia product this license is for. Used in v2 packages to change which features are available.
        /// </summary>
        public int ProductId
        {
            get => PropertyToInt("ProductId");
            set => LicenseProperties["ProductId"] = value.ToString();
        }

        /// <summary>
        /// Max number of users that are allowed to connect at the same time (any more is an unlicensed environment).
        /// </summary>
        public int? MaxUsers
        {
            get => PropertyToNullableInt("MaxUsers");
            set => LicenseProperties["MaxUsers"] = value?.ToString();
        }


        /// <summary>
        /// Max number of CPUs that are available to this license, this is in the range between the servers minimum CPUs and PhysicalCores.
        /// </summary>
        public int? MaxCpus
        {
            get => PropertyToNullableInt("MaxCpus");
            set => LicenseProperties["MaxCpus"] = value?.ToString();
        }


        /// <summary>
        /// Max number of models that the license is allowed to export (null is unlimited).
        /// </summary>
        public int? MaxModels
        {
            get => PropertyToNullableInt("MaxModels");
            set => LicenseProperties["MaxModels"] = value?.ToString();
        }


        /// <summary>
        /// Name of the machine that will run this license.
        /// </summary>
        [Required(ErrorMessage = "The Machine Name field is required")]
        public string MachineName
        {
            get => PropertyToString("MachineName");
            set => LicenseProperties["MachineName"] = value;
        }


        /// <summary>
        /// Version State what this package is suitable to run. Used in  v2 build packages.
        /// </summary>
        public string Version
        {
            get => PropertyToString("Version");
            set => LicenseProperties["Version"] = value;
        }

        /// <summary>
        /// Signature of the active instance (only returned with a GetInstances call).
        /// </summary>
        public string Signature { get; set; }

        /// <summary>
        /// Environment State what FenleTia environment this license is for. Used in v2 packages to change which features are available.
        /// </summary>
        [Required]
        public string Environment
        {
            get => PropertyToString("Environment");
            set => LicenseProperties["Environment"] = value;
        }

        /// <summary>
        /// Whether the machine name should be ignored or not. By default this is false.
        /// </summary>
        /// <returns></returns>
        public bool IgnoreServerName() { return PropertyToBoolean("IgnoreServerName"); }

        /// <summary>
        /// Number of server snapshots that are allowed to exist on the server (any change requires a snapshot to be taken). Null is unlimited.
        /// </summary>
        public int? MaxSnapshots() { return PropertyToNullableInt("MaxSnapshots"); }

        /// <summary>
        /// Determines whether license has a dict property.
        /// </summary>
        /// <param name="dictProperty">Dictionary property</param>
        /// <returns>Property value</returns>
        protected int? PropertyToNullableInt(string dictProperty)
        {
            if (!LicenseProperties.ContainsKey(dictProperty))
            {
                return null;
            }

            return int.TryParse(LicenseProperties[dictProperty], out int result) ? result : (int?)null;
        }

        /// <summary>
        /// Retrieves a license property (default is null).
        /// </summary>
        /// <param name="dictProperty">Dictionary property name</param>
        /// <returns>Property value</returns>
        protected string PropertyToString(string dictProperty)
        {
            return !LicenseProperties.ContainsKey(dictProperty) ? null : LicenseProperties[dictProperty];
        }

        /// <summary>
        /// Retrieves a license integer property (default is 0).
        /// </summary>
        /// <param name="dictProperty">Dictionary property name</param>
        /// <returns>Property value</returns>
        protected int PropertyToInt(string dictProperty)
        {
            return !LicenseProperties.ContainsKey(dictProperty) ? 0 : int.Parse(LicenseProperties[dictProperty]);
        }

        /// <summary>
        /// Retrieves a license boolean property (default is false).
        /// </summary>
        /// <param name="dictProperty">Dictionary property name</param>
        /// <returns>Property value</returns>
        protected bool PropertyToBoolean(string dictProperty)
        {
            return LicenseProperties.ContainsKey(dictProperty) && bool.Parse(LicenseProperties[dictProperty]);
        }

        /// <summary>
        /// Retrieves a license DateTime property (default is 0001-01-01 12:00:00AM).
        /// </summary>
        /// <param name="dictProperty">Dictionary property name</param>
        /// <returns>Property value</returns>
        protected DateTime PropertyToDateTime(string dictProperty)
        {
            return !LicenseProperties.ContainsKey(dictProperty) ? DateTime.MinValue : DateTime.Parse(LicenseProperties[dictProperty]);
        }
    }
}
