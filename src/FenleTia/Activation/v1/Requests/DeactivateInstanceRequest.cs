using System;

namespace FenleTia.Activation.v1.Requests
{
    /// <summary>
    /// Required to remove instance from being activated. It will stop the remote instance from being validated (contacting cloud each day to check license). 
    /// </summary>
    public class DeactivateInstanceRequest
    {
        /// <summary>
        /// The instance Id (generated locally) that will be removed.
        /// </summary>
        public Guid InstanceToDeactivate { get; set; }
    }
}
